/*
 * Drives the help popup, where the player sends balloons to Facebook friends. If the player is
 * already logged in, it requests friends at once; otherwise it logs in first and requests friends
 * once LOGGED arrives. Its one-shot listeners remove themselves when they fire, and OnRemove
 * removes any still pending. When the view reports a send, the chosen friend ids get a Facebook
 * invite, an open graph share and one inbox gift message each, followed by a virality tracking
 * call with the friend count.
 */
using Branono;
using Branono.Services;
using Branono.Tasks;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

public class HelpPopupMediator : EventMediator
{
	[Inject]
	public HelpPopupView view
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
		// Only the logged-out branch subscribes to LOGGED; the logged-in branch goes straight to
		// the friends request.
		if (this.FacebookAdapter.IsLoggedIn)
		{
			this.showFriends();
		}
		else
		{
			this.connect();
		}
		this.view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.AddListener(HelpPopupView.PRESS_SEND_BUTTON, new EventCallback(this.OnSendButtonClick));
		Tracker.Instance.TrackPush(9);
	}

	private void connect()
	{
		// The listener is added before login is dispatched, so a LOGGED event raised synchronously
		// is not missed.
		this.dispatcher.AddListener(FacebookEvent.LOGGED, new EventCallback(this.OnConnect));
		this.dispatcher.Dispatch(FacebookEvent.LOGIN, null);
	}

	private void showFriends()
	{
		this.dispatcher.AddListener(FacebookEvent.SEND_FRIENDS, new EventCallback(this.onFriendsSend));
		// Requests three friends of the FriendRequest.PLAYERS kind.
		this.dispatcher.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(3, FriendRequest.PLAYERS));
	}

	protected void OnConnect(IEvent evt)
	{
		// This listener removes itself before calling showFriends, so a later login event does not
		// request the friend list again.
		this.dispatcher.RemoveListener(FacebookEvent.LOGGED, new EventCallback(this.OnConnect));
		this.showFriends();
	}

	protected void OnCloseButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
	}

	protected void OnSendButtonClick(IEvent evt)
	{
		// sendBalloons reads friends.Length, so this path relies on the view supplying a string
		// array.
		string[] friends = evt.data as string[];
		this.sendBalloons(friends);
	}

	private void sendBalloons(string[] friends)
	{
		string message = ServiceLocator.Instance.Localization.Get("Here's an extra balloon to help you reach the next level. Good luck!");
		string title = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
		InviteData toSend = new InviteData(message, title, null, friends, null);
		this.dispatcher.Dispatch(FacebookEvent.INVITE, toSend);
		string ogTitle = ServiceLocator.Instance.Localization.Get("Explosive Balloon");
		string ogDesc = ServiceLocator.Instance.Localization.Get("More balloons to reach the next levels!");
		// The image URL is protocol-relative: "//", then the configured app center host, then a
		// fixed image path.
		OGData ogdata = new OGData(ogTitle, ogDesc, "//" + Config.Instance.AppCenterUrl + "/img/SP3_Send_Ask_Balloon.png", "send", "balloons", false, null);
		this.dispatcher.Dispatch(FacebookEvent.SHARE, ogdata);
		// Each friend gets a separate Message, with this player's PlayerPrefs name and picture URL
		// and Facebook user id as the sender. For example, three ids produce three SET_INBOX
		// dispatches and a tracking count of 3.
		for (int i = 0; i < friends.Length; i++)
		{
			string friendId = friends[i];
			Message giftMessage = new Message();
			giftMessage.sender = new Friend();
			giftMessage.sender.name = PlayerPrefs.GetString("myName");
			giftMessage.sender.id = this.FacebookAdapter.UserId;
			giftMessage.sender.imgURL = PlayerPrefs.GetString("myUrlPicture");
			giftMessage.type = "sendBalloon";
			giftMessage.receiverId = friendId;
			this.dispatcher.Dispatch(AppCenterEvent.SET_INBOX, giftMessage);
		}
		Tracker.Instance.TrackVirality(5, friends.Length);
	}

	/// <summary>
	/// Sends only an invitation, with its own message text; unlike sendBalloons, it makes no share
	/// and no inbox messages.
	/// </summary>
	private void inviteFriends(string[] friends)
	{
		string message = ServiceLocator.Instance.Localization.Get("Join Stupid Pigeon on the skyline and use balloons to fly high the bucket of paint and pour it out on Gary's head!");
		string title = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
		InviteData toSend = new InviteData(message, title, null, friends, null);
		this.dispatcher.Dispatch(FacebookEvent.INVITE, toSend);
		Tracker.Instance.TrackVirality(2, friends.Length);
	}

	protected void onFriendsSend(IEvent evt)
	{
		// Removing itself first means only the first friend list received is applied to the view.
		this.dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, new EventCallback(this.onFriendsSend));
		this.view.setFriends(evt.data as List<Friend>);
	}

	public override void OnRemove()
	{
		this.view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, new EventCallback(this.onFriendsSend));
		this.dispatcher.RemoveListener(FacebookEvent.LOGGED, new EventCallback(this.OnConnect));
		this.view.dispatcher.RemoveListener(HelpPopupView.PRESS_SEND_BUTTON, new EventCallback(this.OnSendButtonClick));
		Time.timeScale = 1f;
	}
}
