/*
 * Base mediator for scene views; on removal it calls Main.activeNewScene before the framework's
 * own teardown.
 */
using UnityEngine;
using strange.extensions.mediation.impl;


public class MediatorScene : EventMediator
{
	public MediatorScene ()
	{
	}
	
	
	public override void OnRegister ()
	{
		base.OnRegister();
	}
	
	public override void OnRemove() {
		UnityProjectTemplate.Main.activeNewScene();
		base.OnRemove();
	}
}
