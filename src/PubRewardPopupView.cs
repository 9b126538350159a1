/*
 * A popup offering a video to continue the game. Awake localizes its texts and wires the watch
 * button to dispatch PRESS_LOOK_BUTTON, Start pauses game time, and Resize scales the popup to the
 * screen width.
 */
using System;
using UnityEngine;
using Branono;

public class PubRewardPopupView : BasePopupView
{
	public const String	PRESS_LOOK_BUTTON = "PubRewardPopupView.PRESS_LOOK_BUTTON";
	
	protected override void Awake() 
	{	
		base.Awake();
	
		(transform.FindChild("txtTitle").GetComponent<UILabel>()).text = ServiceLocator.Instance.Localization.Get("Continue the game!");
			
		(transform.FindChild("descriptionText").GetComponent<UILabel>()).text = ServiceLocator.Instance.Localization.Get("Watch a video and continue your game!");
		
		
		GameObject lookButton = transform.FindChild("lookButton").gameObject;
		(lookButton.transform.FindChild("txtLabel").GetComponent<UILabel>()).text = ServiceLocator.Instance.Localization.Get("Watch");
		UIEventListener.Get(lookButton).onClick	+= _OnLookButtonClick;
	}
	
	protected override void Start()
	{
		base.Start();
		// A time scale of 0 freezes time-scaled updates while the popup is up; this class never
		// restores it.
		Time.timeScale = 0f;
	}
	
	private void _OnLookButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_LOOK_BUTTON);
	}
	
	override protected void Resize() {
		GameObject bg = transform.FindChild("background").gameObject;
		int totalHeight = transform.GetComponentInParent<UIRoot>().manualHeight;
		float totalRatio = 1.5f * totalHeight / GetComponent<UIPanel>().GetViewSize().y;
		
		// Fits the background to 90% of the screen width. With manualHeight 1280 and a view height
		// of 1280, totalRatio is 1.5; a 600-wide background then counts as 400, so a 480-pixel
		// screen gives 432 / 400 = 1.08, and wider screens are capped at 1.2.
		this.popupRatio = Screen.width * 0.9f / (bg.GetComponent<UISprite>().width/totalRatio);
		if(popupRatio>1.2) {
			popupRatio = 1.2f;
		}
		
		this.transform.localScale = new Vector3(popupRatio, popupRatio , 1);
		this.tweenScale.to = new Vector3(popupRatio,popupRatio, 1);
	}
}
