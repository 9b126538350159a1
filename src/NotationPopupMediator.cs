/*
 * Mediates the rating prompt, sending a tracker push when it registers and another for each
 * button. Close stores later, and the check button stores never and hides its check mark. The rate
 * button opens the store page for the device's operating system and stores a version string as the
 * status. Every button closes popups afterwards.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;

public class NotationPopupMediator : EventMediator {

	[Inject]
	public NotationPopupView view { get; set; }

	public override void OnRegister(){
		view.dispatcher.AddListener(NotationPopupView.PRESS_CHECK_BUTTON, OnCheckButtonClick);
		view.dispatcher.AddListener(NotationPopupView.PRESS_NOTE_BUTTON, OnNoteButtonClick);
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		
		Tracker.Instance.TrackPush(8);
	}
	
	
	protected void OnCloseButtonClick(IEvent evt){
		Tracker.Instance.TrackPush(101);
		dispatcher.Dispatch(UserEvent.UPDATE_NOTATION_STATUS, "later");
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnCheckButtonClick(IEvent evt){
		Tracker.Instance.TrackPush(102);
		dispatcher.Dispatch(UserEvent.UPDATE_NOTATION_STATUS, "never");
		view.transform.FindChild("checkButton/check").gameObject.SetActive(false);
		
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnNoteButtonClick(IEvent evt){
		// Only ios and android open a store page; on any other system the status is still updated
		// and popups still close.
		if (ServiceLocator.Instance.DeviceInfos.OperatingSystem == "ios"){
			Application.OpenURL("https://appstore.example/app/id000000000");
		}
		else if (ServiceLocator.Instance.DeviceInfos.OperatingSystem == "android"){
			Application.OpenURL("https://playstore.example/details?id=com.example.game");
		}
		Tracker.Instance.TrackPush(103);
		// Here the status is a version string, not a keyword like later or never.
		dispatcher.Dispatch(UserEvent.UPDATE_NOTATION_STATUS, "0.0.1");
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	public override void OnRemove(){
		view.dispatcher.RemoveListener(NotationPopupView.PRESS_CHECK_BUTTON, OnCheckButtonClick);
		view.dispatcher.RemoveListener(NotationPopupView.PRESS_NOTE_BUTTON, OnNoteButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		Time.timeScale = 1;		
	}
}
