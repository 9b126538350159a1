/*
 * Shows one friend as a row with a name label, a downloaded picture and a check toggle, and
 * reports each toggle through the view's dispatcher. Setting Friend fills the label and starts the
 * picture download. A click flips the active flag before dispatching, so listeners read the new
 * state.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

public class FriendHelp : EventView {
	public const string PRESS_CHECK_BUTTON = "FriendHelp.pressCheckButton";
	public UILabel firstname;
	private Friend	friend = null;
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
		// Flipped before dispatching so anything handling PRESS_CHECK_BUTTON sees the updated
		// active value.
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
	
	System.Collections.IEnumerator loadPicture () {
		WWW www = new WWW(friend.imgURL);
		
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
