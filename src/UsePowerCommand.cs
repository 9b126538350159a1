using strange.extensions.command.impl;
using UnityEngine;
using Branono;

public class UsePowerCommand : EventCommand
{
	
	public UsePowerCommand() { }
	
	public override void Execute ()
	{
		//check level > 0 pour ne pas compter les poussées du level0
		if(Level.currentLevel.Id > 0){
			Tracker.Instance.TrackAction(1);
			Balloon.PlayingBalloon.Power--;
			dispatcher.Dispatch(BalloonEvent.UPDATED, Balloon.PlayingBalloon);
		}
	}
}
