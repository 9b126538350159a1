/*
 * Shows one friend as an invitation row with a name, a downloaded picture and a check toggle; each
 * click flips the active flag and then dispatches PRESS_CHECK_BUTTON. Setting Friend fills the
 * label and starts the picture coroutine, while setEmpty turns the row into a blank placeholder
 * with no clickable button.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

public class FriendInvit :  EventView {
	public const string PRESS_CHECK_BUTTON = "FriendInvit.pressCheckButton";
	public UILabel firstname;
	
	private Friend	friend;
	public UITexture picture;
	public GameObject checkButton;
	public bool active;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(checkButton).onClick += OnCheckButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnCheckButtonClick(GameObject go) {
		check(!active);
		dispatcher.Dispatch(PRESS_CHECK_BUTTON);
	}
	
	public Friend Friend {
		get {
			return friend;
		}
		
		set {
			friend = value;
			firstname.text = friend.name;
			
			StartCoroutine(loadPicture());
		}
	}
	
	public void setEmpty() {
		this.transform.FindChild("EmptyBackground").gameObject.SetActive(true);
		this.transform.FindChild("Background").gameObject.SetActive(true);
		this.firstname.gameObject.SetActive(false);
		this.picture.gameObject.SetActive(false);
		this.checkButton.gameObject.SetActive(false);
	}
	
	System.Collections.IEnumerator loadPicture () {
		WWW www = new WWW(friend.imgURL);
		
		// Waits until the download finishes; the texture then goes on a newly created material, so
		// each row's picture has its own material.
		yield return www;
		
		Material mat = new Material(picture.shader);
		picture.material = mat;
		picture.material.mainTexture = www.texture;
		picture.depth = 20;
	}
	
	public void check(bool isChecked) {
		checkButton.transform.FindChild("Check").gameObject.SetActive(isChecked);
		active = isChecked;
	}
}
