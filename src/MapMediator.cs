/*
 * Links the map view to popup traffic. Tapping a level records it as the current level and asks
 * for the level popup, while open and close popup events switch the map's touch input off and on.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Branono;
using Assets.src.Quasario.Services;
using strange.extensions.dispatcher.eventdispatcher.api;

public class MapMediator : MediatorScene
{
	[Inject]
	public MapView view {get;set;}

	public MapMediator ()
	{
	}
	
	public override void OnRegister ()
	{
		Debug.Log("MapMediator :: OnRegister");
		
		base.OnRegister();
		
		// PUSH_POPUP is raised as soon as the map registers, before any listener here is in place.
		dispatcher.Dispatch(PopupsEvent.PUSH_POPUP);
		
		view.dispatcher.AddListener(MapView.PRESS_LEVEL, OnLevelClick);
		dispatcher.AddListener(PopupsEvent.WANT_TO_OPEN_POPUP, OnOpenPopup);
		
		dispatcher.AddListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, OnClosePopup);
	}

	public override void OnRemove() {
		Debug.Log("MapMediator :: OnRemove");
		
		dispatcher.RemoveListener(PopupsEvent.WANT_TO_OPEN_POPUP, OnOpenPopup);
		dispatcher.RemoveListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, OnClosePopup);
		
		view.dispatcher.RemoveListener(MapView.PRESS_LEVEL, OnLevelClick);
		
		base.OnRemove();
	}
	
	protected void OnOpenPopup (IEvent evt) {
		view.activeTouch(false);
		// Cancels any pending Invoke of showLevelPopup on the view while another popup opens.
		view.CancelInvoke("showLevelPopup");
	}
	
	protected void OnClosePopup (IEvent evt) {
		view.activeTouch(true);
	}

	protected void OnLevelClick (IEvent evt) {
		dispatcher.Dispatch(MoPubEvent.SHOW_INTERSTITIAL);
		// The cast uses as, so event data that is not a Level sets currentLevel to null.
		Level.currentLevel = evt.data as Level;
		Tracker.Instance.TrackNavigation(1);
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "LevelPopup");
	}
}
