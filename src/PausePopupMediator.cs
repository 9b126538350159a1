/*
 * Mediates the pause popup, hiding the banner while it is open and showing it again on removal.
 * Continue, close, restart and quit all ask to close popups and record the choice in
 * actionAfterClose. The action itself waits until the view reports HIDDEN. Then leave goes to the
 * Map scene, restart replays the level, and anything else just resumes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PausePopupMediator : EventMediator {

	[Inject]
	public PausePopupView view { get; set; }
	
	/// <summary>
	/// Null until a button is pressed; continue and null both lead only to the time scale being
	/// reset.
	/// </summary>
	private string actionAfterClose;
	
	public override void OnRegister(){
		view.dispatcher.AddListener(PausePopupView.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		view.dispatcher.AddListener(PausePopupView.PRESS_RESTART_BUTTON, OnRestartButtonClick);
		view.dispatcher.AddListener(PausePopupView.PRESS_QUIT_BUTTON, OnQuitButtonClick);
		// The close button reuses the continue handler, so closing resumes play.
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnContinueButtonClick);
		view.dispatcher.AddListener(BasePopupView.HIDDEN, OnHidden);
		dispatcher.Dispatch(MoPubEvent.HIDE_BANNER);
	}
	
	protected void OnContinueButtonClick(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
		actionAfterClose = "continue";
	}
	
	protected void OnRestartButtonClick(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
		actionAfterClose = "restart";
	}
	
	protected void OnQuitButtonClick(IEvent evt){
		actionAfterClose = "leave";
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnHidden(IEvent evt){
		// The time scale is restored before changing scene or replaying, so the next scene or
		// level runs at normal speed.
		Time.timeScale = 1;
		if (actionAfterClose == "leave"){
			dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
		}
		else if(actionAfterClose == "restart"){
			dispatcher.Dispatch(GameEvent.WANT_TO_PLAY_LEVEL);
		}
	}
	
	public override void OnRemove(){
		view.dispatcher.RemoveListener(PausePopupView.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		view.dispatcher.RemoveListener(PausePopupView.PRESS_RESTART_BUTTON, OnRestartButtonClick);
		view.dispatcher.RemoveListener(PausePopupView.PRESS_QUIT_BUTTON, OnQuitButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnContinueButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.HIDDEN, OnHidden);
		Time.timeScale = 1;
		dispatcher.Dispatch(MoPubEvent.SHOW_BANNER);
	}
}
