/*
 * Mediates the balloon selection popup. It tracks which balloon type is on screen, lets the player
 * step through types, and turns button presses into app-wide events. OnRegister subscribes to the
 * view's button events and to the shared BalloonEvent.UPDATED, chooses the starting type, then
 * renders it. OnRemove drops the same subscriptions. Each change to currentDisplayedType is
 * followed by updateInfos. Validation commits the displayed type through Balloon.SetCurrentType,
 * while purchase and pass hand that type to other listeners.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class BalloonsPopupMediator : EventMediator
{
	/// <summary>
	/// The type being browsed. It can differ from the equipped balloon until the validation button
	/// commits it.
	/// </summary>
	public BalloonType currentDisplayedType;

	[Inject]
	public BalloonsPopupView view
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_VALIDATION_BUTTON, new EventCallback(this.OnValidationButtonClick));
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_PURCHASE_BUTTON, new EventCallback(this.OnPurchaseButtonClick));
		this.view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_NEXT_BALLOON_BUTTON, new EventCallback(this.OnNextBalloonButtonClick));
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_PREVIOUS_BALLOON_BUTTON, new EventCallback(this.OnPreviousBalloonButtonClick));
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_ASK_BUTTON, new EventCallback(this.OnAskBalloonButtonClick));
		this.view.dispatcher.AddListener(BalloonsPopupView.PRESS_PASS_BUTTON, new EventCallback(this.OnPassButtonClick));
		// The popup opens on the equipped balloon's type; with no current balloon it falls back to
		// SHIELD.
		if (Balloon.CurrentBalloon != null)
		{
			this.currentDisplayedType = Balloon.CurrentBalloon.type;
		}
		else
		{
			this.currentDisplayedType = BalloonType.SHIELD;
		}
		// This listener is on the shared dispatcher, not the view's, so balloon updates raised
		// elsewhere in the app reach this popup.
		this.dispatcher.AddListener(BalloonEvent.UPDATED, new EventCallback(this.OnBalloonUpdated));
		this.updateInfos();
	}

	public override void OnRemove()
	{
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_VALIDATION_BUTTON, new EventCallback(this.OnValidationButtonClick));
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_PURCHASE_BUTTON, new EventCallback(this.OnPurchaseButtonClick));
		this.view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, new EventCallback(this.OnCloseButtonClick));
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_NEXT_BALLOON_BUTTON, new EventCallback(this.OnNextBalloonButtonClick));
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_PREVIOUS_BALLOON_BUTTON, new EventCallback(this.OnPreviousBalloonButtonClick));
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_ASK_BUTTON, new EventCallback(this.OnAskBalloonButtonClick));
		this.view.dispatcher.RemoveListener(BalloonsPopupView.PRESS_PASS_BUTTON, new EventCallback(this.OnPassButtonClick));
		this.dispatcher.RemoveListener(BalloonEvent.UPDATED, new EventCallback(this.OnBalloonUpdated));
	}

	protected void OnBalloonUpdated(IEvent evt)
	{
		// The payload is read as an int and converted to the enum. Updates for other types are
		// ignored, so the view refreshes only for the type on screen.
		BalloonType balloonType = (BalloonType)((int)evt.data);
		if (balloonType == this.currentDisplayedType)
		{
			this.view.updateInfos(balloonType);
		}
	}

	protected void OnAskBalloonButtonClick(IEvent evt)
	{
		// TYPE is set before the open request is dispatched, so the invitation popup is already in
		// ask mode when it is opened by name.
		InvitationPopup.TYPE = InvitationPopup.TYPE_ASK;
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "invitationPopup");
	}

	protected void OnPassButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(BalloonEvent.PASS_PUMPING, this.currentDisplayedType);
	}

	protected void OnPurchaseButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(BalloonEvent.PURCHASE, this.currentDisplayedType);
	}

	protected void OnValidationButtonClick(IEvent evt)
	{
		AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/2 item equip back", false, 1f, null);
		// Commits the browsed type as the equipped one, then re-renders so the view reflects the
		// new selection.
		Balloon.SetCurrentType(this.currentDisplayedType);
		this.updateInfos();
	}

	protected void OnCloseButtonClick(IEvent evt)
	{
		this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
	}

	public void OnNextBalloonButtonClick(IEvent evt)
	{
		// Stepping starts from the displayed type, not the equipped one, so browsing never changes
		// the equipped balloon.
		this.currentDisplayedType = Balloon.getNextBalloonType(this.currentDisplayedType, true);
		this.updateInfos();
	}

	public void OnPreviousBalloonButtonClick(IEvent evt)
	{
		this.currentDisplayedType = Balloon.getPreviousBalloonType(this.currentDisplayedType, true);
		this.updateInfos();
	}

	/// <summary>
	/// The single render path used by registration, browsing and validation; OnBalloonUpdated
	/// instead calls the view directly after checking that the type matches.
	/// </summary>
	private void updateInfos()
	{
		this.view.updateInfos(this.currentDisplayedType);
	}
}
