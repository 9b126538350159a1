/*
 * Mediates the game over popup. Opening it hides the ad banner, and the close button asks for all
 * popups to close. Once the view reports that it has finished hiding, time resumes at normal speed
 * and the app is asked to switch to the Map scene. The scene change waits for HIDDEN rather than
 * for the close press, so the hide completes first.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class GameOverPopupMediator : EventMediator
{
	[Inject]
	public GameOverPopupView view
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		this.view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.AddListener(BasePopupView.HIDDEN, new EventCallback(this.OnHidden));
		this.dispatcher.Dispatch(MoPubEvent.HIDE_BANNER, null);
	}

	public override void OnRemove()
	{
		this.view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.RemoveListener(BasePopupView.HIDDEN, new EventCallback(this.OnHidden));
	}

	protected void OnCloseButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
	}

	protected void OnHidden(IEvent evt)
	{
		// Time is restored before leaving, so the map scene does not inherit a paused or slowed
		// scale.
		Time.timeScale = 1f;
		this.dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
	}
}
