/*
 * Mediates the first-time-use view, listening for its screen-touch event while registered; on
 * removal it detaches that listener and clears the static FtuView.ftuRunning flag.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FtuMediator : EventMediator
{
	private int ftuStep;
	
	public FtuMediator() {}
	
	// Injections
	[Inject]
	public FtuView view { get; set; }
	
	public override void OnRegister()
	{
		view.dispatcher.AddListener(FtuView.SCREEN_TOUCHED, OnStep1Validated);
	}
	
	protected void OnStep1Validated(IEvent evt)
	{
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(FtuView.SCREEN_TOUCHED, OnStep1Validated);
		
		FtuView.ftuRunning = false;
	}
}
