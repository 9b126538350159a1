using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;


public class HudMediator : EventMediator
{
	public HudMediator() {}
	
	// Injections
	[Inject]
	public HudView view { get; set; }
	
	public override void OnRegister()
	{
		Debug.Log("hudView onRegister");
		
		view.dispatcher.AddListener(HudView.PRESS_PAUSE_BUTTON, _OnPauseButtonClick);
		view.dispatcher.AddListener(HudView.GAME_OVER, _OnGameOver);
		// Every open request disables HUD touch and every close request enables it again,
		// whichever popup it is.
		dispatcher.AddListener(PopupsEvent.WANT_TO_OPEN_POPUP,_OnOpenPopup);
		dispatcher.AddListener(PopupsEvent.WANT_TO_CLOSE_POPUPS,_OnClosePopup);
		dispatcher.AddListener(BalloonEvent.UPDATED, _OnBalloonUpdated);
		
		// Fills the HUD from the current balloon right away, before any UPDATED event arrives.
		view.update(Balloon.PlayingBalloon);
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(HudView.PRESS_PAUSE_BUTTON, _OnPauseButtonClick);
		view.dispatcher.RemoveListener(HudView.GAME_OVER, _OnGameOver);
		dispatcher.RemoveListener(PopupsEvent.WANT_TO_OPEN_POPUP,_OnOpenPopup);
		dispatcher.RemoveListener(PopupsEvent.WANT_TO_CLOSE_POPUPS,_OnClosePopup);
		dispatcher.RemoveListener(BalloonEvent.UPDATED, _OnBalloonUpdated);
	}
	
	private void _OnPauseButtonClick(IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "PausePopup");
	}
	
	private void _OnGameOver(IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "GameOverPopup");
	}
	
	private void _OnOpenPopup(IEvent evt) {
		//call method for all widget that pass an bool : for disable and enable touch for all the widget
		view.activeTouch(false);
	}
	
	private void _OnClosePopup(IEvent evt) {
		//call method for all widget that pass an bool : for disable and enable touch for all the widget
		view.activeTouch(true);
	}
	
	private void _OnBalloonUpdated(IEvent evt) {
		// The payload is expected to be a Balloon, and anything else passes null to the view.
		view.update(evt.data as Balloon);
	}
}
