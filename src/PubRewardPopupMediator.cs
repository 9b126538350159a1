/*
 * Drives the reward-ad popup. Closing it closes all popups and returns to the Map scene, while the
 * look button asks for the reward patch. Removal resets Time.timeScale to 1, so the game clock
 * runs again if it was paused.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PubRewardPopupMediator : EventMediator 
{
	[Inject]
	public PubRewardPopupView view {get;set;}

	
	public PubRewardPopupMediator() 
	{}
	
	public override void OnRegister()
	{
		Tracker.Instance.TrackPush(10);
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, _OnCloseButtonClick);
		view.dispatcher.AddListener(PubRewardPopupView.PRESS_LOOK_BUTTON, _OnLookButtonClick);
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, _OnCloseButtonClick);
		view.dispatcher.RemoveListener(PubRewardPopupView.PRESS_LOOK_BUTTON, _OnLookButtonClick);
		Time.timeScale = 1;
	}
	
	private void _OnCloseButtonClick(IEvent evt)
	{
		// Popups are closed before the scene change is requested.
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
		dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
	}
	
	private void _OnLookButtonClick(IEvent evt)
	{
		dispatcher.Dispatch(AdColonyEvent.SHOW_REWARD_PATCH);
	}
}
