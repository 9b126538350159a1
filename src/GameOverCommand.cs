/*
 * Handles a lost level: the level with Id 0 and a balloon with lives left go back to the last
 * checkpoint, otherwise the balloon is spent and the second-chance popup opens. Lives are read
 * from PlayingBalloon, the per-level copy, while quantity and death time are written to
 * CurrentBalloon and saved.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using Branono;

public class GameOverCommand : EventCommand
{
	[Inject]
	public INotificationService notification {get;set;}
	
	public GameOverCommand() { }
	
	public override void Execute ()
	{
		Tracker.Instance.TrackLostLevel();

        if (Level.currentLevel.Id == 0){
            dispatcher.Dispatch(GameEvent.WANT_TO_GO_TO_LAST_CHECKPOINT);
            return;
        }

		// With 3 lives this leaves 2 and retries; at 1 life the else branch spends the balloon.
		if(Balloon.PlayingBalloon.Lives > 1) {
			Balloon.PlayingBalloon.Lives--;
			dispatcher.Dispatch(BalloonEvent.UPDATED, Balloon.PlayingBalloon);
			dispatcher.Dispatch(GameEvent.WANT_TO_GO_TO_LAST_CHECKPOINT);
		}else{
			if(Balloon.CurrentBalloon.type == BalloonType.EXPLOSIVE) {
				Balloon.CurrentBalloon.Quantity--;
				Balloon.Save();
			} else {
			
				Balloon.CurrentBalloon.DeathTime = (int)DateUtils.TimeStamp();
				Balloon.Save();
				
				LocalizationService localization = ServiceLocator.Instance.Localization;
				
				string title = localization.Get("Stupid Pigeon 3");
				string msg = localization.Get("Your {0} is inflated again! It's waiting for you in the garage.").Replace("{0}", Balloon.CurrentBalloon.name);	
				// Refill time is death time plus resting time, e.g. 1000 + 600 schedules the
				// notification at 1600; the id includes the balloon Id so each balloon keeps its
				// own notification.
				int refillDate = Balloon.CurrentBalloon.DeathTime + Balloon.CurrentBalloon.RestingRefillTime;
				
				notification.ScheduleLocalNotification(NotificationConsts.BALLONS + Balloon.CurrentBalloon.Id, title, msg, "utm_source=notification&utm_medium=actions&utm_campaign=balloons", refillDate, 0);
			}
			dispatcher.Dispatch(MoPubEvent.HIDE_BANNER);
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "SecondChancePopup");
		}
	}
}
