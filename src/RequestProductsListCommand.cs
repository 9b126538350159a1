/*
 * Dispatches the products model's current list as the PRODUCTS_LIST response without refreshing it
 * first.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class RequestProductsListCommand : EventCommand
{
    public RequestProductsListCommand() { }

    [Inject]
    public IInAppProductsModel inAppProductModel { get; set; }

    public override void Execute()
    {
        dispatcher.Dispatch(ResponseEvent.PRODUCTS_LIST, this.inAppProductModel.ProductsList);
    }
}
