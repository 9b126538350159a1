/*
 * Mediates the map HUD. The balloons, shop, settings and inbox buttons each become a popup open
 * request, preceded by a navigation tracking call. It keeps the HUD in step with app state: it
 * refreshes currency from user events, enables touch only while no popup is open, and turns on the
 * inbox once Facebook is logged in. On register it requests the user and, if already logged in,
 * the inbox. The shop button also shrinks the top bar until the next close-popups event restores
 * it.
 */
using Branono;
using Branono.Services;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

public class MapHudMediator : EventMediator
{
	[Inject]
	public MapHudView view
	{
		get;
		set;
	}

	[Inject]
	public IFacebookAdapter FacebookAdapter
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		this.view.dispatcher.AddListener(MapHudView.PRESS_BALLOONS_BUTTON, new EventCallback(this.OnBallonsButtonClick));
		this.view.dispatcher.AddListener(MapHudView.PRESS_CURRENCY_SHOP_BUTTON, new EventCallback(this.OnShopButtonClick));
		this.view.dispatcher.AddListener(MapHudView.PRESS_SETTINGS_BUTTON, new EventCallback(this.OnSettingsButtonClick));
		// Both USER_UPDATED and SEND_USER lead to OnUserUpdated, so the reply to GET_USER and
		// later changes follow the same path.
		this.dispatcher.AddListener(UserEvent.USER_UPDATED, new EventCallback(this.OnUserUpdated));
		this.dispatcher.AddListener(PopupsEvent.WANT_TO_OPEN_POPUP, new EventCallback(this.OnOpenPopup));
		this.dispatcher.AddListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, new EventCallback(this.OnClosePopup));
		this.view.dispatcher.AddListener(MapHudView.PRESS_INBOX_BUTTON, new EventCallback(this.OnInboxButtonClick));
		this.dispatcher.AddListener(FacebookEvent.LOGGED, new EventCallback(this.OnConnected));
		this.dispatcher.AddListener(AppCenterEvent.SEND_INBOX, new EventCallback(this.OnInboxSend));
		this.dispatcher.AddListener(UserEvent.SEND_USER, new EventCallback(this.OnUserUpdated));
		// All listeners are in place before GET_USER and GET_INBOX are dispatched, so their
		// replies are received.
		this.dispatcher.Dispatch(UserEvent.GET_USER, null);
		// This is the same connect-and-fetch step that OnConnected performs, applied to a session
		// already logged in at registration.
		if (this.FacebookAdapter.IsLoggedIn)
		{
			this.view.connect(true);
			this.dispatcher.Dispatch(AppCenterEvent.GET_INBOX, true);
		}
		else
		{
			this.view.connect(false);
		}
	}

	public override void OnRemove()
	{
		this.dispatcher.RemoveListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, new EventCallback(this.onPopupClose));
		this.view.dispatcher.RemoveListener(MapHudView.PRESS_BALLOONS_BUTTON, new EventCallback(this.OnBallonsButtonClick));
		this.view.dispatcher.RemoveListener(MapHudView.PRESS_INBOX_BUTTON, new EventCallback(this.OnInboxButtonClick));
		this.view.dispatcher.RemoveListener(MapHudView.PRESS_CURRENCY_SHOP_BUTTON, new EventCallback(this.OnShopButtonClick));
		this.view.dispatcher.RemoveListener(MapHudView.PRESS_SETTINGS_BUTTON, new EventCallback(this.OnSettingsButtonClick));
		this.dispatcher.RemoveListener(UserEvent.USER_UPDATED, new EventCallback(this.OnUserUpdated));
		this.dispatcher.RemoveListener(UserEvent.SEND_USER, new EventCallback(this.OnUserUpdated));
		this.dispatcher.RemoveListener(PopupsEvent.WANT_TO_OPEN_POPUP, new EventCallback(this.OnOpenPopup));
		this.dispatcher.RemoveListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, new EventCallback(this.OnClosePopup));
		this.dispatcher.RemoveListener(FacebookEvent.LOGGED, new EventCallback(this.OnConnected));
		this.dispatcher.RemoveListener(AppCenterEvent.SEND_INBOX, new EventCallback(this.OnInboxSend));
	}

	protected void OnInboxSend(IEvent evt)
	{
		this.view.setInbox(evt.data as List<Message>);
	}

	protected void OnConnected(IEvent evt)
	{
		this.view.connect(true);
		this.dispatcher.Dispatch(AppCenterEvent.GET_INBOX, true);
	}

	protected void OnOpenPopup(IEvent evt)
	{
		// Any popup open request disables HUD touch and any close-all request re-enables it;
		// nested popups are not counted.
		this.view.activeTouch(false);
	}

	protected void OnClosePopup(IEvent evt)
	{
		this.view.activeTouch(true);
	}

	protected void OnInboxButtonClick(IEvent evt)
	{
		Tracker.Instance.TrackNavigation(20);
		// With messages waiting, the inbox popup opens. With none, the invitation popup opens
		// instead, and its TYPE is set to ask mode before the dispatch.
		if (this.view.messagesCount > 0)
		{
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "InboxPopup");
		}
		else
		{
			InvitationPopup.TYPE = InvitationPopup.TYPE_ASK;
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "invitationPopup");
		}
	}

	protected void OnBallonsButtonClick(IEvent evt)
	{
		Tracker.Instance.TrackNavigation(10);
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "BalloonsPopup");
	}

	protected void OnShopButtonClick(IEvent evt)
	{
		Tracker.Instance.TrackNavigation(30);
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "CurrencyShopPopup");
		// A one-shot close listener is added on each shop press; onPopupClose restores the full
		// top bar on the next close-all event.
		this.dispatcher.AddListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, new EventCallback(this.onPopupClose));
		this.view.switchToMiniTop();
	}

	protected void onPopupClose(IEvent evt)
	{
		// Because it removes itself first, later close events leave the top bar alone until the
		// shop is pressed again.
		this.dispatcher.RemoveListener(PopupsEvent.WANT_TO_CLOSE_POPUPS, new EventCallback(this.onPopupClose));
		this.view.switchToTop();
	}

	protected void OnSettingsButtonClick(IEvent evt)
	{
		Tracker.Instance.TrackNavigation(40);
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "SettingsPopup");
	}

	protected void OnUserUpdated(IEvent evt)
	{
		// The payload is passed to the view exactly as cast, so the view receives whatever user
		// value the event carried.
		VOUser user = evt.data as VOUser;
		this.view.updateCurrencyCount(user);
	}
}
