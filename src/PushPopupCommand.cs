/*
 * Every fifth win, counted in the static Level.winLevels, resets that counter and opens one prompt
 * popup. Candidates are tried in a fixed order, rating then inbox then Facebook login, and the
 * first that applies opens its popup and ends the chain. When none applies, the command requests
 * the player's friends and picks a popup from the reply.
 */
using System.Collections.Generic;
using UnityEngine;
using Branono.Services;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;


public class PushPopupCommand : EventCommand
{
	public PushPopupCommand() {}
	
	// Injections
	[Inject]
	public InboxModel inboxModel { get; set; }
	
	[Inject]
	public ICloudUserData user { get; set; }
	
	[Inject]
	public IFacebookAdapter FacebookAdapter {get; set;}
	
	public override void Execute()
	{
		Debug.Log("PushPopupCommand :: Execute -> Level.winLevels = "+Level.winLevels);
		
		// Only an exact count of 5 triggers; resetting to 0 first means the next prompt comes
		// after five more wins.
		if(Level.winLevels == 5) {
			Level.winLevels = 0;
			tryToShowPush();
		}
	}
	
	private void tryToShowPush() {
		if(pushNotation()) {
			return;
		}
		
		if(pushInbox()) {
			return;
		}
		
		if(pushFacebook()) {
			return;
		}
		
		checkForFriends();
	}
	
	private bool pushInbox() {
		if(inboxModel.messages != null && inboxModel.messages.Count > 0) {
			Tracker.Instance.TrackNavigation(21);
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP,"InboxPopup");
			return true;
		}
		
		return false;
	}
	
	private bool pushLike() 
	{
		if((user as UserDataModel).MyUser.LikeState == string.Empty || (user as UserDataModel).MyUser.LikeState == "later") {
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "LikePopup");
			return true;
		}
		
		return false;
	}
	
	private bool pushNotation()
	{
		// An empty state or "later" means no final answer was given, so the rating popup opens
		// again.
		if((user as UserDataModel).MyUser.NotationState == string.Empty || (user as UserDataModel).MyUser.NotationState == "later") {
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "NotationPopup");
			return true;
		}
		
		return false;
	}
	
	private bool pushFacebook() 
	{
		if(FacebookAdapter.IsLoggedIn){
			return false;
		}
		
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "FBInfosPopup");
		return true;
	}
	
	private void checkForFriends() {
		dispatcher.AddListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		dispatcher.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(50, FriendRequest.PLAYERS));
	}
	
	/// <summary>
	/// The handler removes itself on the first reply; an empty friend list opens the invitation
	/// popup in invite mode, and any other list opens HelpPopup.
	/// </summary>
	protected void onFriendsSend(IEvent evt) {
		dispatcher.RemoveListener(FacebookEvent.SEND_FRIENDS, onFriendsSend);
		if((evt.data as List<Friend>).Count == 0) {
			InvitationPopup.TYPE = InvitationPopup.TYPE_INVITE;
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "InvitationPopup");
		}else {
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "HelpPopup");
		}
	}
}
