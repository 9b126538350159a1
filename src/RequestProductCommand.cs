/*
 * Answers a product query: the identifier in the event payload is looked up in the products model
 * and the result is dispatched as the PRODUCT response; a null payload sends nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class RequestProductCommand : EventCommand
{
    public RequestProductCommand() { }

    [Inject]
    public IInAppProductsModel InAppProductsModel { get; set; }

    public override void Execute()
    {
        if (evt.data == null) {
            return;
        }

        string productIdentifier = evt.data as string;

        this.dispatcher.Dispatch(ResponseEvent.PRODUCT, this.InAppProductsModel.getProduct(productIdentifier));
    }
}
