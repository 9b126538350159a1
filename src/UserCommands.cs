/*
 * Two commands spend the coins held in UserDataModel. One clears the pumping wait for a given
 * balloon type. The other spends 40 coins to revive the current balloon, or add one to an
 * explosive balloon's quantity, and then returns to the last checkpoint. Both deduct only when the
 * balance covers the price, and otherwise open "CurrencyShopPopup".
 */
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using Branono;
using Branono.MVCS;
using Branono.Services;
using Statosphere;
using UnityEngine;

public class PassPumpingBalloon : EventCommand
{
	[Inject]
	public Branono.Services.ICloudUserData userData { get; set; }

	public override void Execute()
	{	
		// The event data is unboxed as a BalloonType, so data of any other type throws here.
		BalloonType type = (BalloonType)evt.data;

		// The check uses >=, so an exact balance is enough: 50 coins against a price of 50 leaves
		// 0.
		if ((userData as UserDataModel).MyUser.CoinCount >= Balloon.Balloons[type].PricePassPumping)
		{
			(userData as UserDataModel).MyUser.CoinCount -= Balloon.Balloons[type].PricePassPumping;
			userData.Save();
			// Listeners receive clone() of the user rather than the model's own user object.
			dispatcher.Dispatch(UserEvent.USER_UPDATED, (userData as UserDataModel).MyUser.clone());
			Tracker.Instance.TrackBuy(50);
			// Setting DeathTime to 0 is the pass itself, and Balloon.Save below stores it.
			Balloon.Balloons [type].DeathTime = 0;
			AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/5 money use");
			dispatcher.Dispatch(MapHudView.WANT_TO_REFRESH_CURRENCY_COUNT);
			dispatcher.Dispatch (BalloonEvent.UPDATED, type);
			Balloon.Save ();
		}
		else
		{
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "CurrencyShopPopup");
		}
	}
}

public class PatchBalloonCommand : EventCommand
{
	[Inject]
	public Branono.Services.ICloudUserData userData { get; set; }

	[Inject]
	public INotificationService notification { get; set; }

	public override void Execute()
	{	
		if ((userData as UserDataModel).MyUser.CoinCount >= 40)
		{
			(userData as UserDataModel).MyUser.CoinCount -= 40;
			(userData as UserDataModel).Save();
			dispatcher.Dispatch(UserEvent.USER_UPDATED, (userData as UserDataModel).MyUser.clone());
			AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/5 money use");
			Tracker.Instance.TrackBuy(51);

			// An explosive balloon gains quantity. Any other balloon has its DeathTime reset and
			// its pending local notification cancelled, the notification id being the prefix plus
			// the balloon Id.
			if (Balloon.CurrentBalloon.type == BalloonType.EXPLOSIVE)
			{
				Balloon.CurrentBalloon.Quantity++;
				Balloon.Save ();
			} else
			{ 
				Balloon.CurrentBalloon.DeathTime = 0;
				Balloon.Save ();
				notification.CancelLocalNotification(NotificationConsts.BALLONS + Balloon.CurrentBalloon.Id);
			}


			// Both branches end by returning to the last checkpoint and showing the banner.
			dispatcher.Dispatch(GameEvent.WANT_TO_GO_TO_LAST_CHECKPOINT);
			dispatcher.Dispatch(MoPubEvent.SHOW_BANNER);
		}
		else
		{
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "CurrencyShopPopup");
		}
	}
}
