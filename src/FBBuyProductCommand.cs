/*
 * Starts a payment for the product id carried by the event, and dispatches PRODUCT_BOUGHT with
 * that id when the payment result reports completion.
 */
using strange.extensions.command.impl;
using Facebook;
using Branono.Services;
using UnityEngine;

public class FBBuyProductCommand : EventCommand
{
    #region inject FacebookAdapter
    [Inject]
    public IFacebookAdapter FacebookAdapter { get; set; }
    #endregion

    public override void Execute()
    {       
        string product = evt.data as string;

        // A missing or non-string payload ends the command before any payment starts.
        if (product == null)
        {
            return;
        }

        // Requests a quantity of one; the delegate runs when the payment flow answers.
        FacebookPaymentData data = new FacebookPaymentData(product, 1, null, delegate (FBResult result)
        {
            // INFO :: data.status = completed if payment is complete else "failed"
            if (string.IsNullOrEmpty(result.Error))
            {
                if (!string.IsNullOrEmpty(result.Text))
                {
                    Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse(result.Text);
                    string productId = json.GetString("productId");
                    string status = json.GetString("status");

                    // Any other status is dropped silently, with no event and no log.
                    if (status == "completed")
                    {
                        dispatcher.Dispatch(InAppPurchaseEvent.PRODUCT_BOUGHT, productId);
                    }
                }
            }
            else
            {
                // On failure the error text is itself parsed as JSON with productId and error
                // fields.
                Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse(result.Error);
                string productId = json.GetString("productId");
                string error = json.GetString("error");

                Debug.Log(string.Format("{0}: {1}", productId, error));
            }
        });

        FacebookAdapter.Payment(data);
    }
}
