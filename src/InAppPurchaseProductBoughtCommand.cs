/*
 * Grants a completed purchase. It looks up the pack and the product for the bought identifier,
 * adds the pack's credits to the user's coins, updates purchase statistics and saves. It then
 * reports the payment to the tracker and sends one Adjust event chosen by the identifier's last
 * character.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using Branono;
using Branono.Services;

public class InAppPurchaseProductBoughtCommand : EventCommand
{
    [Inject]
    public IInAppPacksModel PacksModel { get; set;}

    [Inject]
    public IInAppProductsModel ProductsModel { get; set;}

    [Inject]
    public ICloudUserData user { get; set; }

    public override void Execute()
    {
        string productIdentifier = evt.data as string;
        // Empty or non-string identifiers, and identifiers with no matching pack, end the command
        // without granting anything.
        if (string.IsNullOrEmpty(productIdentifier)) {
            return;
        }

        InAppPack pack = PacksModel.GetPack(productIdentifier);
        InAppPurchaseProduct product = ProductsModel.getProduct(productIdentifier);
        if (pack == null) {
            return;
        }
            
        int productsQuantity = 0;
        // A pack without a "credits" entry grants nothing but is still tracked; the USER_UPDATED
        // payload is a clone of the saved user.
        if (pack.Products.TryGetValue("credits", out productsQuantity)) {
            ((UserDataModel)user).MyUser.CoinCount += productsQuantity;
            ((UserDataModel)user).MyUser.TotalIAP++;
            ((UserDataModel)user).MyUser.LastIAP = (int)DateUtils.TimeStamp();
            user.Save();
            dispatcher.Dispatch(UserEvent.USER_UPDATED, ((UserDataModel)user).MyUser.clone());
            dispatcher.Dispatch(MapHudView.WANT_TO_REFRESH_CURRENCY_COUNT);
        }
            
        // Converts micros back to units with two decimals, e.g. 2500000 becomes "2.50".
        var price = (product.PriceAmountMicros / 1000000.0).ToString("F2"); /* scale from micros */
        Tracker.Instance.TrackPayment(Convert.ToInt32(pack.InsightsId), string.Empty, price, product.CurrencyCode);

        // A string ends in one character, so at most one of these fires; identifiers ending in
        // anything other than 1 to 5 send no Adjust event.
        if (productIdentifier.EndsWith("1")) {
            Adjust.trackEvent ("ADJUST_EVENT_TOKEN_1");
        }
        if (productIdentifier.EndsWith("2")) {
            Adjust.trackEvent ("ADJUST_EVENT_TOKEN_2");
        }
        if (productIdentifier.EndsWith("3")) {
            Adjust.trackEvent ("ADJUST_EVENT_TOKEN_3");
        }
        if (productIdentifier.EndsWith("4")) {
            Adjust.trackEvent ("ADJUST_EVENT_TOKEN_4");
        }
        if (productIdentifier.EndsWith("5")) {
            Adjust.trackEvent ("ADJUST_EVENT_TOKEN_5");
        }
    }

}
