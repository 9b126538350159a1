/*
 * Asks the in-app purchase service to fetch product information; the injected products model is
 * not touched here.
 */
using strange.extensions.command.impl;
using Boomlagoon.JSON;
using Branono;

public class InAppPurchaseGetProductsCommand : EventCommand
{
    [Inject]
    public IInAppProductsModel inAppProductsModel { get; set;}

    [Inject]
    public IInAppPurchaseService InAppPurchaseService { get; set;}

    public override void Execute()
    {
        this.InAppPurchaseService.GetProductsInformations();
    }
}
