/*
 * Applies a reward to the current balloon, then returns the game to the last checkpoint and shows
 * the banner.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;

public class RewardPatchBalloonCommand : EventCommand
{
    #region inject userData
	[Inject]
	public ICloudUserData userData{ get; set;}
	#endregion

    #region inject notification
	[Inject]
	public INotificationService notification{ get; set;}
	#endregion
	public override void Execute ()
	{
        if (Balloon.CurrentBalloon.type == BalloonType.EXPLOSIVE)
        {
            // For explosive balloons the payload is an int count added to the quantity.
            Balloon.CurrentBalloon.Quantity += (int)evt.data;
            Balloon.Save();
        }
        else
        {
            // Other types get DeathTime reset to zero and their scheduled notification, keyed by
            // prefix plus id, cancelled.
            Balloon.CurrentBalloon.DeathTime = 0;
            Balloon.Save();
            notification.CancelLocalNotification(NotificationConsts.BALLONS + Balloon.CurrentBalloon.Id);

        }
        
		dispatcher.Dispatch(GameEvent.WANT_TO_GO_TO_LAST_CHECKPOINT);
		dispatcher.Dispatch(MoPubEvent.SHOW_BANNER);
	}
}
