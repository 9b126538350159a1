/*
 * Turns a touch on the Gary view into GameEvent.GAME_WIN on the shared dispatcher.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GaryMediator : EventMediator
{
	public GaryMediator() {}
	
	// Injections
	[Inject]
	public GaryScript view { get; set; }
	
	public override void OnRegister()
	{
		view.dispatcher.AddListener(GaryScript.GARY_TOUCHED, OnGaryTouched);
	}
	
	protected void OnGaryTouched(IEvent evt) {
		
		// The listener is dropped before dispatching, so later touches cannot raise a second win;
		// OnRemove repeats the removal.
		view.dispatcher.RemoveListener(GaryScript.GARY_TOUCHED, OnGaryTouched);
		
		dispatcher.Dispatch(GameEvent.GAME_WIN);
	}
	
	public override void OnRemove() {
		view.dispatcher.RemoveListener(GaryScript.GARY_TOUCHED, OnGaryTouched);
	}
}
