/*
 * Wraps the wheel screen's turn button. Awake runs the base setup, finds the child named
 * turnButton and sends PRESS_TURN_BUTTON through the dispatcher on each click. If that child is
 * missing, Awake throws.
 */
using Branono;
using Newtonsoft.Json;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;

public class WheelView : EventView {

	public const string PRESS_TURN_BUTTON = "WheelView.pressTurnButton";

	protected override void Awake()
	{
		base.Awake();
		
		GameObject TurnBtn = base.transform.FindChild("turnButton").gameObject;
		UIEventListener.Get(TurnBtn).onClick += TurnButtonClick;
	}

	public void TurnButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_TURN_BUTTON);
	}
}
