/*
 * Starts a purchase for the product identifier carried by the event; a missing or non-string
 * payload returns without calling the service.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Branono;

public class InAppPurchaseBuyProductCommand : EventCommand
{
    [Inject]
    public IInAppPurchaseService InAppPurchaseService { get; set;}

    public override void Execute()
    {
        string productIdentifier = evt.data as string;
        if (productIdentifier == null) {
            return;
        }

        this.InAppPurchaseService.Purchase(productIdentifier);
    }
}
