/*
 * Drives the home screen. Awake wires and hides the start, info and Facebook buttons, starts the
 * map music, localizes the labels and picks the logo sprite by language. OnStartUpFinish must run
 * later to reveal the buttons; it shows info and Facebook only while the user is not logged in to
 * Facebook, and Connected hides those two again. Button clicks only dispatch events for listeners
 * to handle.
 */
using System;
using UnityEngine;
using Branono;
using strange.extensions.mediation.impl;

public class HomeView : EventView
{
	public const String PRESS_START_BUTTON = "HomeView.pressStartButton";
	public const String PRESS_FACEBOOK_BUTTON = "HomeView.pressFacebookButton";
	public const String PRESS_INFO_BUTTON = "HomeView.pressInfoButton";
	
	public UISprite Logo;
	public UILabel playTxt;
	public UILabel connectTxt;
	protected override void Awake() 
	{	
		base.Awake();
		GameObject startButton = transform.FindChild("startButton").gameObject;
		UIEventListener.Get(startButton).onClick	+= StartButtonClick;
		// Kept hidden until OnStartUpFinish runs, so the player cannot start before startup is
		// done.
		startButton.SetActive(false);
		
		GameObject infoButton = transform.FindChild("infoButton").gameObject;
		UIEventListener.Get(infoButton).onClick	+= InfoButtonClick;
		infoButton.SetActive(false);

		GameObject facebookPopupButton = transform.FindChild("facebookPopupButton").gameObject;
		UIEventListener.Get(facebookPopupButton).onClick	+= FacebookPopupButtonClick;
		facebookPopupButton.SetActive(false);

		AudioEngine.Instance.PlayMusic("Sounds/Bgm/1 music map", true);
		
		playTxt.text = ServiceLocator.Instance.Localization.Get("Play").ToUpper();
		connectTxt.text = ServiceLocator.Instance.Localization.Get("Connection");
				
		
		// Picks the logo by the first two letters of the language filename: names starting with
		// "fr" or "es" get their own title, and anything else, such as "de", falls back to the
		// English one.
		if(Branono.ServiceLocator.Instance.Localization.LanguageFilename.Substring(0,2) == "fr") {
			Logo.spriteName = "splash-pigeon-title-fr";
		}
		else if(Branono.ServiceLocator.Instance.Localization.LanguageFilename.Substring(0,2) == "es") {
			Logo.spriteName = "splash-pigeon-title-es";
		}
		else {
			Logo.spriteName = "splash-pigeon-title-en";
		}
    }
	public void OnStartUpFinish()
	{
		transform.FindChild("startButton").gameObject.SetActive(true);
		// Both checks matter: before initialization the user counts as not logged in, so the
		// connect buttons stay visible.
		if(FB.IsInitialized && FB.IsLoggedIn) {
			transform.FindChild("infoButton").gameObject.SetActive(false);
			transform.FindChild("facebookPopupButton").gameObject.SetActive(false);
		}
		else {
			transform.FindChild("infoButton").gameObject.SetActive(true);
			transform.FindChild("facebookPopupButton").gameObject.SetActive(true);
		}
	}
	
	public void StartButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_START_BUTTON);
	}
	
	public void InfoButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_INFO_BUTTON);
	}

	public void FacebookPopupButtonClick(GameObject go)
	{	
		// Records the connection attempt with Tracker before dispatching.
		Tracker.Instance.TrackSocialConnection(10, String.Empty);
		dispatcher.Dispatch(PRESS_FACEBOOK_BUTTON);
	}
	
	public void Connected()
	{
		GameObject infoButton = transform.FindChild("infoButton").gameObject;
		GameObject facebookPopupButton = transform.FindChild("facebookPopupButton").gameObject;
		
		infoButton.SetActive(false);
		facebookPopupButton.SetActive(false);
	}
}
