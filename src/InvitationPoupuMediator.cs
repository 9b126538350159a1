/*
 * Mediates the friend-picker popup used both to invite friends and to ask them for a balloon. On
 * registration it shows friends at once if the Facebook adapter is logged in. Otherwise it
 * dispatches a login and fetches friends only after the LOGGED event. When the invite button sends
 * the chosen friend ids, the static InvitationPopup.TYPE picks either a plain invite or the
 * ask-balloon flow. That flow also shares an open-graph story, queues one inbox message per friend
 * and reports to the tracker.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;

public class InvitationPoupuMediator : EventMediator {

	[Inject]
	public InvitationPopup view { get; set; }

	[Inject]
	public IFacebookAdapter FacebookAdapter { get; set; }
	
	public override void OnRegister(){
		if (FacebookAdapter.IsLoggedIn){
			showFriends();
		}
		else{
			connect();
		}
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(InvitationPopup.PRESS_INVITE_BUTTON, OnInviteButtonClick);
	}
	
	private void connect(){
		dispatcher.AddListener(FacebookEvent.LOGGED, OnConnect);
		dispatcher.Dispatch(FacebookEvent.LOGIN);
	}
	
	private void showFriends(){
		dispatcher.AddListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		// The SEND_FRIENDS listener is attached before the request is dispatched, so the reply is
		// caught even if it comes back during the dispatch.
		dispatcher.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(50, FriendRequest.ALL));
	}
	
	protected void OnConnect(IEvent evt){
		// Unsubscribes first, so a later LOGGED event does not fetch and set the friends a second
		// time.
		dispatcher.RemoveListener(FacebookEvent.LOGGED, OnConnect);
		showFriends();
	}
	
	protected void OnCloseButtonClick(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnInviteButtonClick(IEvent evt){
		string[] friends = evt.data as string[];
		// TYPE is static and set by the caller before opening; any value other than TYPE_ASK
		// sends a plain invite.
		if (InvitationPopup.TYPE == InvitationPopup.TYPE_ASK){
			askBalloons(friends);
		}
		else{
			inviteFriends(friends);
		}
	}
	
	private void askBalloons(string[] friends){
		// Each text is fetched through the localization service by passing its English wording.
		string messageAskBalloon = ServiceLocator.Instance.Localization.Get("Help! I need an extra balloon to reach the next level, could you please send me one?");
		string titleAskBalloon = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
		InviteData inviteData = new InviteData(messageAskBalloon, titleAskBalloon, null, friends, null);
		dispatcher.Dispatch(FacebookEvent.INVITE, inviteData);
		
		string ogTitleAskBalloon = ServiceLocator.Instance.Localization.Get("Explosive Balloon");
		string ogMessageAskBalloon = ServiceLocator.Instance.Localization.Get("More balloons to reach the next levels!");
		
		// The image URL is protocol-relative, built from the configured app-center host.
		OGData ogDataAskBalloon = new OGData(ogTitleAskBalloon, ogMessageAskBalloon,
		                                     "//" + Config.Instance.AppCenterUrl + "/img/SP3_Send_Ask_Balloon.png",
		                                     "askfor", "balloons", false, null);
		dispatcher.Dispatch(FacebookEvent.SHARE, ogDataAskBalloon);

		// One SET_INBOX message is sent per selected friend, carrying the sender's name and
		// picture URL cached in PlayerPrefs and the adapter's user id; with three friends, three
		// messages are dispatched.
		foreach (string friendId in friends){
			Message message = new Message();
			message.sender = new Friend();
			message.sender.name = PlayerPrefs.GetString("myName");
			message.sender.id = FacebookAdapter.UserId;
			message.sender.imgURL = PlayerPrefs.GetString("myUrlPicture");
			message.type = "askBalloon";
			message.receiverId = friendId;
			dispatcher.Dispatch(AppCenterEvent.SET_INBOX, message); 
		}

		// The ask flow reports 3 with the number of friends, while the plain invite below reports
		// 2.
		Tracker.Instance.TrackVirality(3, friends.Length);
	}
	
	private void inviteFriends(string[] friends){

		string message = ServiceLocator.Instance.Localization.Get("Join Stupid Pigeon on the skyline and use balloons to fly high the bucket of paint and pour it out on Gary's head!");
		string title = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
		
		InviteData data = new InviteData(message, title, null, friends, null);
		dispatcher.Dispatch(FacebookEvent.INVITE, data);
		
		Tracker.Instance.TrackVirality(2, friends.Length);
	}
	
	protected void onFriendsSend(IEvent evt){
		dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		view.setFriends(evt.data as List<Friend>);
	}
	
	/// <summary>
	/// Both one-shot listeners are removed, because the popup can close before the login or the
	/// friend list arrives.
	/// </summary>
	public override void OnRemove(){
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		dispatcher.RemoveListener(FacebookEvent.LOGGED, OnConnect);
		view.dispatcher.RemoveListener(InvitationPopup.PRESS_INVITE_BUTTON, OnInviteButtonClick);
		// Resets the global time scale to 1, so the game runs at normal speed once the popup is
		// gone.
		Time.timeScale = 1;
	}
}
