/*
 * Mediates the level popup, where the player picks a balloon type and starts, buys or skips it,
 * asks for balloons or invites friends. The displayed type lives in currentDisplayedType: it
 * starts from the current balloon and changes with the arrow buttons. Play stores that type as
 * current and starts the level only once the popup's HIDDEN event arrives. Once the Facebook
 * adapter is logged in, either at registration or after LOGGED, it fetches a short list of
 * invitable friends. A friend is marked invited when the invite callback reports no error.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;

public class LevelPopupMediator : EventMediator {

	[Inject]
	public LevelPopupView view { get; set; }

	[Inject]
	public IFacebookAdapter FacebookAdapter { get; set; }
	
	/// <summary>
	/// The type shown in the view; buy, skip and play act on this value, not on
	/// Balloon.CurrentBalloon.
	/// </summary>
	private BalloonType currentDisplayedType;
	/// <summary>
	/// Set only by the play button; OnHidden checks it so that closing the popup any other way does
	/// not start a level.
	/// </summary>
	private bool playLevel = false;
	/// <summary>
	/// The friend from the last invite click, kept for OnInvitedCallback; a new click before the
	/// callback arrives replaces it.
	/// </summary>
	private FriendLevel _friendLevel;
	
	public override void OnRegister(){
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(BasePopupView.HIDDEN, OnHidden);
		view.dispatcher.AddListener(LevelPopupView.PRESS_PLAY_BUTTON, OnPlayButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_SKIP_BUTTON, OnSkipButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_BUY_BUTTON, OnBuyButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_ASK_BUTTON, OnAskButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_CONNECT_BUTTON, OnConnectButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_NEXT_BALLOON_BUTTON, OnNextBalloonButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_PREVIOUS_BALLOON_BUTTON, OnPreviousBalloonButtonClick);
		view.dispatcher.AddListener(LevelPopupView.PRESS_INVITE_BUTTON, OnInviteButtonClick);
		dispatcher.AddListener(BalloonEvent.UPDATED, OnBalloonUpdated);
		dispatcher.AddListener(FacebookEvent.LOGGED, OnConnected);

		currentDisplayedType = Balloon.CurrentBalloon.type;
		// If stepping forward returns the same type, cycling would change nothing, so the arrows
		// are hidden.
		if (Balloon.getNextBalloonType(currentDisplayedType, true) == currentDisplayedType){
			view.hideArrows();
		}
		updateInfos();
		
		if (FacebookAdapter.IsLoggedIn){
			view.connect(true);
			GetFriends();
			Tracker.Instance.TrackPush(3);
		}
		else{
			view.connect(false);
			Tracker.Instance.TrackPush(2);
		}
	}
	
	public override void OnRemove(){
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.HIDDEN, OnHidden);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_PLAY_BUTTON, OnPlayButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_NEXT_BALLOON_BUTTON, OnNextBalloonButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_PREVIOUS_BALLOON_BUTTON, OnPreviousBalloonButtonClick);
		dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		dispatcher.RemoveListener(FacebookEvent.LOGGED, OnConnected);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_CONNECT_BUTTON, OnConnectButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_SKIP_BUTTON, OnSkipButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_BUY_BUTTON, OnBuyButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_ASK_BUTTON, OnAskButtonClick);
		view.dispatcher.RemoveListener(LevelPopupView.PRESS_INVITE_BUTTON, OnInviteButtonClick);
		dispatcher.RemoveListener(BalloonEvent.UPDATED, OnBalloonUpdated);
		Time.timeScale = 1;
	}

	
	protected void OnConnectButtonClick(IEvent evt){
		dispatcher.Dispatch(FacebookEvent.LOGIN);
	}			
	
	protected void OnSkipButtonClick(IEvent evt){
		dispatcher.Dispatch(BalloonEvent.PASS_PUMPING, currentDisplayedType);
	}
	
	protected void OnBuyButtonClick(IEvent evt){
		dispatcher.Dispatch(BalloonEvent.PURCHASE, currentDisplayedType);
	}
	
	protected void OnAskButtonClick(IEvent evt){
		// TYPE is static, so it must be set before the open request for the invitation mediator to
		// choose the ask-balloon flow.
		InvitationPopup.TYPE = InvitationPopup.TYPE_ASK;
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "invitationPopup");
	}
	
	protected void OnInviteButtonClick(IEvent evt){
		_friendLevel = evt.data as FriendLevel;
		string message = ServiceLocator.Instance.Localization.Get("Join Stupid Pigeon on the skyline and use balloons to fly high the bucket of paint and pour it out on Gary's head!");
		string title = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
		
		// The invite takes an array of ids, so the single friend's id is wrapped in a one-element
		// array.
		string[] friends = new string[1];
		friends.SetValue(_friendLevel.Friend.id, 0);
		
		InviteData data = new InviteData(message, title, null, friends, OnInvitedCallback);
		dispatcher.Dispatch(FacebookEvent.INVITE, data);
		
	}
	
	protected void OnInvitedCallback(FBResult result){
		// The friend is marked only when one was stored and the result's Error is null or empty; a
		// failed invite leaves it unmarked.
		if (_friendLevel != null && string.IsNullOrEmpty(result.Error)){
			_friendLevel.Invited();
		}
	}

	protected void OnConnected(IEvent evt){
		view.connect(true);
		GetFriends();
	}
	
	protected void OnHidden(IEvent evt){
		if (playLevel){
			dispatcher.Dispatch(GameEvent.WANT_TO_PLAY_LEVEL);
		}
	}
	
	private void GetFriends(){
		dispatcher.AddListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		// The listener is attached before dispatching and removes itself on the first reply, so
		// each login or registration fills the view once.
		dispatcher.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(3, FriendRequest.INVITABLE));
	}
	
	protected void onFriendsSend(IEvent evt){
		dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		view.setFriends(evt.data as List<Friend>);
	}
		
	protected void OnBalloonUpdated(IEvent evt){
		// The data is unboxed as an int and then converted; updates for any type other than the
		// displayed one are ignored.
		BalloonType balloonType = (BalloonType)(int)evt.data;
		if (balloonType == currentDisplayedType){
			view.updateInfos(balloonType);
		}
	}
	
	protected void OnCloseButtonClick(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}	
	
	protected void OnPlayButtonClick(IEvent evt){
		Balloon.SetCurrentType(currentDisplayedType);
		// Resets the stored last selected level index to 0 before the level starts.
		PlayerPrefs.SetInt("lastSelectedLevelIndex", 0);
		// Starting the level is deferred to OnHidden, so the popup finishes hiding first.
		playLevel = true;
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	public void OnNextBalloonButtonClick(IEvent evt){
		currentDisplayedType = Balloon.getNextBalloonType(currentDisplayedType, true);
		updateInfos();
	}
	
	public void OnPreviousBalloonButtonClick(IEvent evt){
		currentDisplayedType = Balloon.getPreviousBalloonType(currentDisplayedType, true);
		updateInfos();
	}
	
	private void updateInfos(){
		view.updateInfos(currentDisplayedType);
	}
}
