/*
 * Handles the popup shown after a successful connection. Both the close and continue buttons only
 * close popups, and removal resets Time.timeScale to 1.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;

public class WellConnectedPopupMediator : EventMediator 
{
	[Inject]
	public WellConnectedPopupView view {get;set;}

	
	public WellConnectedPopupMediator() 
	{}
	
	public override void OnRegister()
	{		
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(WellConnectedPopupView.PRESS_CONTINUE_BUTTON, OnConnectionButtonClick);
		Tracker.Instance.TrackPush(1);
		
	}
	
	protected void OnCloseButtonClick (IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	/// <summary>
	/// Continue does the same as close; no connection step happens here.
	/// </summary>
	protected void OnConnectionButtonClick (IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.RemoveListener(WellConnectedPopupView.PRESS_CONTINUE_BUTTON, OnConnectionButtonClick);
		Time.timeScale = 1;
	}
}
