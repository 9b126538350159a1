/*
 * Relays the balloon view's own events onto the shared dispatcher: a balloon death becomes
 * GameEvent.GAME_OVER and a power use becomes GameEvent.USE_POWER.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class BalloonMediator : EventMediator
{
	public BalloonMediator() {}
	
	// Injections
	[Inject]
	public BalloonScript view { get; set; }
	
	public override void OnRegister()
	{
		view.dispatcher.AddListener(BalloonScript.DIE, OnDie);
		view.dispatcher.AddListener(BalloonScript.USE_POWER, OnUsePower);
	}
	
	protected void OnUsePower(IEvent evt) {
		dispatcher.Dispatch(GameEvent.USE_POWER);
	}
	
	protected void OnDie(IEvent evt) {
		dispatcher.Dispatch(GameEvent.GAME_OVER);
	}
	
	/// <summary>
	/// Detaches the same two handlers added in OnRegister, so a removed view stops raising
	/// game-wide events.
	/// </summary>
	public override void OnRemove() {
		view.dispatcher.RemoveListener(BalloonScript.DIE, OnDie);
		view.dispatcher.RemoveListener(BalloonScript.USE_POWER, OnUsePower);
	}
}
