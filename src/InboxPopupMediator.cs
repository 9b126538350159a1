/*
 * Mediates the inbox popup. On registration it listens to the view's close and validate buttons
 * and to the app-wide inbox events, then requests the inbox with a false argument. The messages
 * arrive through SEND_INBOX and are passed to the view once. A failed fetch closes popups, and
 * validating forwards the view's message list as VALIDATE_INBOX.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class InboxPopupMediator : EventMediator {

	[Inject]
	public InboxPopupView view { get; set; }

	public override void OnRegister(){
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(InboxPopupView.PRESS_VALID_BUTTON, OnValidateButtonClick);
		// Listeners are added before GET_INBOX is dispatched, so a reply sent during that dispatch
		// still reaches this mediator.
		dispatcher.AddListener(AppCenterEvent.GET_INBOX_SUCCESS, onGetInboxSuccess);
		dispatcher.AddListener(AppCenterEvent.GET_INBOX_FAIL, onGetInboxFail);
		dispatcher.AddListener(AppCenterEvent.SEND_INBOX, onInboxSend);
		dispatcher.Dispatch(AppCenterEvent.GET_INBOX, false);
	}
	
	public override void OnRemove(){
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.RemoveListener(InboxPopupView.PRESS_VALID_BUTTON, OnValidateButtonClick);
		dispatcher.RemoveListener(AppCenterEvent.GET_INBOX_SUCCESS, onGetInboxSuccess);
		dispatcher.RemoveListener(AppCenterEvent.GET_INBOX_FAIL, onGetInboxFail);
		dispatcher.RemoveListener(AppCenterEvent.SEND_INBOX, onInboxSend);
		Time.timeScale = 1;
	}

	protected void OnCloseButtonClick(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}	
	
	protected void OnValidateButtonClick(IEvent evt){
		// The as cast yields null when the event data is not a List<Message>, and that null is
		// forwarded unchanged.
		List<Message> messages = evt.data as List<Message>;
		dispatcher.Dispatch(AppCenterEvent.VALIDATE_INBOX, messages);
	}
	
	protected void onGetInboxSuccess(IEvent evt){
	}

	protected void onGetInboxFail(IEvent evt){
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}

	protected void onInboxSend(IEvent evt){
		// The listener removes itself, so only the first SEND_INBOX reply fills the view.
		dispatcher.RemoveListener(AppCenterEvent.SEND_INBOX, onInboxSend);
		view.setInbox(evt.data as List<Message>);
	}
}
