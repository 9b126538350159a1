/*
 * Buys the balloon type carried by the event with coins when the player can afford it, otherwise
 * opens the currency shop popup.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class PurchaseBalloon : EventCommand
{

    #region inject user

    [Inject]
    public Branono.Services.ICloudUserData user { get; set; }

    #endregion inject user
	public override void Execute ()
	{
        UserDataModel userModel = user as UserDataModel;
        // The payload must be a boxed BalloonType; any other type throws on unboxing.
        BalloonType type = (BalloonType)evt.data;
        // Equality is enough: 60 coins buy a 60-coin balloon, leaving 0.
        if (userModel.MyUser.CoinCount >= Balloon.Balloons[type].Price)
        {
			userModel.MyUser.CoinCount -= Balloon.Balloons[type].Price;
			user.Save();
            dispatcher.Dispatch(UserEvent.USER_UPDATED, userModel.MyUser.clone());

            Tracker.Instance.TrackBuy(Balloon.Balloons[type].Id);
            // Sets the quantity to one rather than adding to it.
            Balloon.Balloons[type].Quantity = 1;
            AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/5 money use", false, 1.0f);
            dispatcher.Dispatch(MapHudView.WANT_TO_REFRESH_CURRENCY_COUNT);
			dispatcher.Dispatch(BalloonEvent.UPDATED, type);
			Balloon.Save();
        }
        else
        {
            dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "CurrencyShopPopup");
        }
                     
 	}
}
