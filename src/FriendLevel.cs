/*
 * Shows a friend's name and downloaded picture in a row that has no dispatcher, and Invited
 * switches the row to its invited look by hiding the button and showing the check sprite.
 */
using UnityEngine;
using System.Collections;

public class FriendLevel : MonoBehaviour {
	public UILabel firstname;
	public UILabel inviteText;
	
	private Friend	friend;
	public UITexture picture;
	public GameObject checkSprite;
	public GameObject button;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Invited() {
		// Both references are optional; a missing one is skipped.
		if(button != null) {
			button.SetActive(false);
		}
		if(checkSprite != null) {
			checkSprite.gameObject.SetActive(true);			
		}
		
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
		picture.depth = 10;
	}
}
