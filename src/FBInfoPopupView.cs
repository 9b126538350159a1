/*
 * Facebook connection prompt. On Awake it fills its labels with localized text; when the connect
 * button is pressed, it records a social tracking event and dispatches PRESS_CONNECTION_BUTTON.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class FBInfoPopupView : BasePopupView
{
	public const string PRESS_CONNECTION_BUTTON = "FBInfoPopupView.pressConnectionButton";

	public UILabel title;
	public UILabel info1;
	public UILabel info2;
	public UILabel info3;
	public UILabel info4;
	public UILabel info5;
	public UILabel connectTxt;

	protected override void Awake(){
		base.Awake();
		// config
		GameObject connectionButton = transform.FindChild("facebookPopupButton").gameObject;

		// hook up all button presses
		UIEventListener.Get (connectionButton).onClick += ConnectionButtonClick;

		title.text = Branono.ServiceLocator.Instance.Localization.Get("Connect to Facebook!");
		info1.text = Branono.ServiceLocator.Instance.Localization.Get("Play with your friends!");
		info2.text = Branono.ServiceLocator.Instance.Localization.Get("Get exclusive balloons!");
		info3.text = Branono.ServiceLocator.Instance.Localization.Get("See your friends progress!");
		info4.text = Branono.ServiceLocator.Instance.Localization.Get("Get help to unlock levels!");
		// Only four info lines carry text, so the fifth label is hidden.
		info5.gameObject.SetActive (false);
		connectTxt.text = Branono.ServiceLocator.Instance.Localization.Get ("Connection");
	}

	public void ConnectionButtonClick(GameObject go){
		// The tracking call runs before the dispatch, on every press of the button.
		Tracker.Instance.TrackSocialConnection (FunnelEvent.SOCIAL, string.Empty);
		dispatcher.Dispatch(PRESS_CONNECTION_BUTTON);
	}
}
