/*
 * Shows one inbox message as a row: the sender's name, a localized line chosen by message type,
 * the sender's downloaded picture and a check toggle whose clicks are dispatched as
 * PRESS_CHECK_BUTTON. Setting Message fills everything and starts the download, while setEmpty
 * turns the row into a blank placeholder instead.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

public class FriendInbox : EventView {
	public const string PRESS_CHECK_BUTTON = "FriendInbox.pressCheckButton";
	public UILabel firstname;
	public UILabel messageTxt;
	
	private Message	message;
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
	
	public Message Message {
		get {
			return message;
		}
		
		set {
			message = value;
			firstname.text = message.sender.name;
			// Only "askBalloon" and "sendBalloon" set the text; any other type leaves messageTxt
			// as it was.
			if(message.type == "askBalloon") {
				// The "{0} " placeholder and its trailing space are removed because the name
				// already sits in firstname, so "{0} is asking you..." becomes "is asking you...".
				this.messageTxt.text = Branono.ServiceLocator.Instance.Localization.Get("{0} is asking you for an explosive balloon!").Replace("{0} ", string.Empty);
			}
			else if(message.type == "sendBalloon") {
				this.messageTxt.text = Branono.ServiceLocator.Instance.Localization.Get("sent you an explosive balloon");
			}
			
			StartCoroutine(loadPicture());
		}
	}
	
	public void setEmpty() {
		// Shows both backgrounds and hides every content widget, including the check button, so an
		// empty row cannot be toggled.
		this.transform.FindChild("EmptyBackground").gameObject.SetActive(true);
		this.transform.FindChild("Background").gameObject.SetActive(true);
		this.firstname.gameObject.SetActive(false);
		this.messageTxt.gameObject.SetActive(false);
		this.picture.gameObject.SetActive(false);
		this.checkButton.gameObject.SetActive(false);
	}
	
	System.Collections.IEnumerator loadPicture () {
		WWW www = new WWW(message.sender.imgURL);
		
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
