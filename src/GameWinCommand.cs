/*
 * Records a won level: it scores the played time, stores that score as the level's best on a first
 * clear or a higher score, consumes one explosive balloon and opens the win popup.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Branono;

public class GameWinCommand : EventCommand
{
	
	public GameWinCommand() { }
	
	public override void Execute ()
	{
		Level.winLevels++;

		Level.currentScore = new VOScore();
		Level.currentScore.Score = (int)ScoreUtils.GetScoreFromTime(MoveScript.playedTime);
		Level.currentScore.Time = MoveScript.playedTime;
		
		// A stored score of 0 means the level was never cleared, so only this branch tracks
		// reaching the level; an equal or lower score changes nothing that is saved.
		if(Level.currentLevel.Score == 0){
			Level.currentLevel.Score = Level.currentScore.Score;
			Level.currentLevel.Time = Level.currentScore.Time;
			Tracker.Instance.TrackReachLevel(Level.currentLevel.Id, Level.currentScore.Score);
			Level.Save();
		}else if(Level.currentScore.Score > Level.currentLevel.Score){
			Level.currentLevel.Score = Level.currentScore.Score;
			Level.currentLevel.Time = Level.currentScore.Time;
			Level.Save();
		}

		if(Balloon.CurrentBalloon.type == BalloonType.EXPLOSIVE) {
			Balloon.CurrentBalloon.Quantity--;
			Balloon.Save();
		}
		
		Tracker.Instance.TrackWinLevel(Level.currentScore.Score);
		
		dispatcher.Dispatch(MoPubEvent.HIDE_BANNER);
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "WinPopup");
	}
}
