using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;

/// <summary>
/// Prize wheel: gives the prize the wheel stops on (coins to the player, an upgrade to the equipped
/// balloon), shares it, and goes back to the map.
/// </summary>
public class WheelMediator : MediatorScene
{
	[Inject]
	public Wheel view { get; set; }

	[Inject]
	public ICloudUserData user { get; set; }

	private string gain;

	public override void OnRegister()
	{
		view.dispatcher.AddListener(Wheel.STOP_TO_TURN, OnStopToTurn);
		view.dispatcher.AddListener(Wheel.PRESS_SHARE_BUTTON, OnShareButtonClick);
		view.dispatcher.AddListener(Wheel.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		base.OnRegister();
	}

	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(Wheel.STOP_TO_TURN, OnStopToTurn);
		view.dispatcher.RemoveListener(Wheel.PRESS_SHARE_BUTTON, OnShareButtonClick);
		view.dispatcher.RemoveListener(Wheel.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		dispatcher.RemoveListener(FacebookEvent.SHARED, OnShared);
		// The Wheel is a scene: its removal activates the next one.
		base.OnRemove();
	}

	/// <summary>
	/// The payload is the name of the piece on top; the amounts are those the view shows.
	/// </summary>
	protected void OnStopToTurn(IEvent evt)
	{
		gain = evt.data as string;
		view.SwitchToGain(gain);

		Balloon balloon = Balloon.CurrentBalloon;
		switch (gain)
		{
		case "wheel_coin":
			AddCoins(20);
			break;
		case "wheel_big_coin":
			AddCoins(80);
			break;
		case "wheel_life":
			balloon.Lives = System.Math.Min(balloon.Lives + 1, balloon.MaxLives);
			Balloon.Save();
			break;
		case "wheel_maneuvrability":
			balloon.Maniability = System.Math.Min(balloon.Maniability + 1, balloon.MaxManiability);
			Balloon.Save();
			break;
		case "wheel_power":
			balloon.Power = System.Math.Min(balloon.Power + 1, balloon.MaxPower);
			Balloon.Save();
			break;
		}
	}

	private void AddCoins(int coins)
	{
		UserDataModel model = user as UserDataModel;
		model.MyUser.CoinCount += coins;
		user.Save();
		dispatcher.Dispatch(UserEvent.USER_UPDATED, model.MyUser.clone());
	}

	protected void OnShareButtonClick(IEvent evt)
	{
		dispatcher.AddListener(FacebookEvent.SHARED, OnShared);

		// The prize text the view shows is the story's title.
		string title = view.descriptionText.text;
		string desc = ServiceLocator.Instance.Localization.Get("I won it on the prize wheel. Spin it too!");
		string imgURL = "//" + Config.Instance.AppCenterUrl + "/img/" + gain + ".png";
		// Explicit: the player pressed Share, so the share may log in first.
		OGData data = new OGData(title, desc, imgURL, "win", "bonus", true, null);
		dispatcher.Dispatch(FacebookEvent.SHARE, data);
	}

	protected void OnShared(IEvent evt)
	{
		dispatcher.RemoveListener(FacebookEvent.SHARED, OnShared);
		view.onShared();
	}

	protected void OnContinueButtonClick(IEvent evt)
	{
		dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
	}
}
