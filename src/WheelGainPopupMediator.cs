/*
 * Handles the wheel reward popup. Its close button requests the Map scene, and removal drops that
 * listener and resets Time.timeScale to 1.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class WheelGainPopupMediator : EventMediator 
{
	[Inject]
	public WheelGainPopupView view {get;set;}

	
	public WheelGainPopupMediator() 
	{}
	
	public override void OnRegister()
	{		
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
	}
	
	protected void OnCloseButtonClick (IEvent evt)
	{
		dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
	}
	
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		Time.timeScale = 1;
	}
}
