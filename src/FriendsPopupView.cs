/*
 * Friends popup that turns presses on its receive and send buttons, found by child name in Awake,
 * into dispatched event strings.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class FriendsPopupView : BasePopupView
{
	public const string PRESS_CLOSE_BUTTON = "FriendsPopupView.pressCloseButton";
	public const string PRESS_RECEIVE_BUTTON = "FriendsPopupView.pressReceiveButton";
	public const string PRESS_SEND_BUTTON = "FriendsPopupView.pressSendButton";

	protected override void Awake(){
		base.Awake();

		// Both children must exist, or Awake throws on .gameObject.
		GameObject receiveButton = transform.FindChild("receiveButton").gameObject;
		UIEventListener.Get (receiveButton).onClick += ReceiveButtonClick;

		GameObject sendButton = transform.FindChild("sendButton").gameObject;
		UIEventListener.Get (sendButton).onClick += SendButtonClick;
	}

	public void CloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}

	public void ReceiveButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_RECEIVE_BUTTON);
	}

	public void SendButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_SEND_BUTTON);
	}
}
