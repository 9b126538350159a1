/*
 * Handles the second-chance popup as a two-step flow. A button press stores the chosen outcome in
 * actionAfterClose and closes the popups. The view's HIDDEN event then acts on that stored choice.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Branono;
using Assets.src.Quasario.Services;
using strange.extensions.dispatcher.eventdispatcher.api;


public class SecondChancePopupMediator : EventMediator 
{
	/// <summary>
	/// Holds "leave" or "restart"; while it is null, OnHidden only resets timeScale.
	/// </summary>
	private string actionAfterClose;
	
	[Inject]
	public SecondChancePopupView view {get;set;}
	
	
	public SecondChancePopupMediator() 
	{}
	
	public override void OnRegister()
	{		
		
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(BasePopupView.HIDDEN, OnHidden);
		view.dispatcher.AddListener(SecondChancePopupView.PRESS_VALIDATION_BUTTON, OnValidationButtonClick);
		dispatcher.Dispatch(MoPubEvent.HIDE_BANNER);
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.RemoveListener(SecondChancePopupView.PRESS_VALIDATION_BUTTON, OnValidationButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.HIDDEN, OnHidden);
		
	}
	
	protected void OnCloseButtonClick (IEvent evt) {
		actionAfterClose = "leave";
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	/// <summary>
	/// Runs when the view reports it is hidden. "leave" opens the reward popup if Pub allows one
	/// and otherwise returns to Map; "restart" dispatches BalloonEvent.PATCH.
	/// </summary>
	protected void OnHidden (IEvent evt) {
		
		Time.timeScale = 1;
		if (actionAfterClose == "leave") {
			
			if (Pub.Instance.canShowPubReward()) {
				dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "PubRewardPopup");
			}
			else {
				dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
			}

		} else if (actionAfterClose == "restart") {
			dispatcher.Dispatch(BalloonEvent.PATCH, "CurrencyShopPopup");
		}
	}
	
	protected void OnValidationButtonClick (IEvent evt) {
		actionAfterClose = "restart";
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
}
