/*
 * Puts the balloon and its lifter back at the last caught star with all motion cleared and closes
 * popups. If either object is missing or no checkpoint position is set, the level restarts
 * instead.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Views;

public class GoToLastCheckpointCommand : EventCommand
{
	
	public GoToLastCheckpointCommand() { }
	
	public override void Execute ()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Ballon");
		GameObject lifter = GameObject.FindGameObjectWithTag ("Gag");

		// A star position of Vector3.zero is treated as having no checkpoint.
		if (lifter && player && StarScript.lastCaughedStarPosition != Vector3.zero) {
			player.transform.position = StarScript.lastCaughedStarPosition;
			player.GetComponentInParent<BalloonScript>().Restore();
			// Velocities are zeroed on both bodies so neither keeps the momentum it had when the
			// level was lost.
			player.rigidbody2D.velocity = Vector2.zero;
			player.rigidbody2D.angularVelocity = 0;
			lifter.transform.position = StarScript.lastCaughedStarPosition;
			lifter.rigidbody2D.velocity = Vector2.zero;
			lifter.rigidbody2D.angularVelocity = 0;
			dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
		} else {
			dispatcher.Dispatch (GameEvent.WANT_TO_RESTART_LEVEL);
		}
	}

}
