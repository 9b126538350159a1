/*
 * Mediates the popup that asks the player to connect to Facebook. It records a tracking push when
 * it opens. The close button becomes a close-all-popups request and the connection button becomes
 * a Facebook login request. On removal it drops both listeners and sets Time.timeScale back to 1.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class FBInfoPopupMediator : EventMediator
{
	[Inject]
	public FBInfoPopupView view
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		Tracker.Instance.TrackPush(0);
		this.view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.AddListener(FBInfoPopupView.PRESS_CONNECTION_BUTTON, new EventCallback(this.OnConnectionButtonClick));
	}

	protected void OnCloseButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
	}

	protected void OnConnectionButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(FacebookEvent.LOGIN, null);
	}

	public override void OnRemove()
	{
		this.view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.RemoveListener(FBInfoPopupView.PRESS_CONNECTION_BUTTON, new EventCallback(this.OnConnectionButtonClick));
		// Time is restored to normal speed on removal, whatever scale was in effect while the
		// popup was shown.
		Time.timeScale = 1f;
	}
}
