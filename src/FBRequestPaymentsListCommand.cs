/*
 * Builds the in-app product list in three chained asynchronous steps. It reads the Facebook user's
 * currency, logging in first if needed, then downloads the pack list, then requests one product
 * description per pack and fills the products model. Each step starts the next from inside its
 * success callback, so UserCurrency is set before any product callback reads it. PACKS_LIST is
 * dispatched once after the packs arrive and again after every product response has been counted.
 */
using System;
using System.Globalization;
using Facebook;
using strange.extensions.command.impl;
using Boomlagoon.JSON;
using Branono;
using Branono.Services;

public class FBRequestPaymentsListCommand : EventCommand
{
    [Inject]
    public IInAppPacksModel PacksModel { get; set; }

    [Inject]
    public IFacebookAdapter FacebookAdapter { get; set; }

    [Inject]
    public IInAppProductsModel ProductsModel { get; set; }

    /// <summary>
    /// Currency code from the Graph response, matched against each price entry's "currency" field
    /// and appended to the displayed price.
    /// </summary>
    private string UserCurrency;

    public override void Execute()
    {
        UnityEngine.Debug.Log("FBRequestPaymentsListCommand : Execute");
        RequestUserCurrency();
    }

    protected void RequestUserCurrency()
    {
        if (FacebookAdapter.IsLoggedIn)
        {
            FacebookApiData data = new FacebookApiData("me?fields=currency",HttpMethod.GET, (FBResult result) => {
            
                // An error or an empty response ends the chain here, and nothing is dispatched.
                if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.Text)) {
                    JSONObject json = JSONObject.Parse(result.Text);
                    UserCurrency = json["currency"].Obj["user_currency"].Str;
                    RequestPacks();
                }

            }, null);
            FacebookAdapter.Api(data);
        } else {
            FacebookLoginData loginData = new FacebookLoginData(string.Empty, (FBResult result) => {
                
                // A successful login calls this method again, which then takes the logged-in
                // branch; the IsLoggedIn check keeps a failed login from repeating the attempt.
                if (result.Error == null && result.Text != null && FacebookAdapter.IsLoggedIn) {
                    RequestUserCurrency();
                }

            });
            FacebookAdapter.Login(loginData);
        }
    }

    protected void RequestPacks()
    {
        HttpServiceComponent packsHttpService = HttpServiceComponent.Create("FBRequestPaymentsListCommand_GetPacks",
            delegate(object result)
        {
            UnityEngine.Debug.Log("FBRequestPaymentsListCommand : GetPacks Succeeded");
            // The raw response is both parsed into the model and stored, and PACKS_LIST goes out
            // before any product request starts.
            this.PacksModel.UpdateFromJson(result as string);
            this.PacksModel.Save(result as string);

            this.dispatcher.Dispatch(ResponseEvent.PACKS_LIST, PacksModel.PackList);
            RequestOgProducts();
        });
        ServiceLocator.Instance.AppCenter.Get(packsHttpService, "pack", string.Empty, string.Empty);
    }

    protected void RequestOgProducts()
    {
        // Both collections are emptied first so a repeated run does not stack products; the
        // callbacks below refill them.
        ProductsModel.ProductsList.Clear();
        ProductsModel.ProductsDict.Clear();

        // Captured by every callback in the loop and counts successful product responses only.
        int productsReceived = 0;

        foreach(InAppPack pack in PacksModel.PackList) {

            // Dots become dashes for the URL path, e.g. an id "a.b.c" requests
            // ".../OpenGraphs/product/a-b-c.json".
            string productId = pack.ProductId.Replace(".", "-");
            
            // RequestHttp
            HttpRequest httpRequest = new HttpRequest();
            httpRequest.Url = string.Format("{0}/OpenGraphs/product/{1}.json", Config.Instance.AppCenterUrl, productId);
            UnityEngine.Debug.Log(string.Format("FBRequestPaymentsListCommand : Request {0}", httpRequest.Url));
            httpRequest.Method = "GET";

            // Success callback
            HttpServiceComponent requestHttpService = HttpServiceComponent.Create(string.Format("FBRequestPaymentsListCommand_GetProduct_{0}", productId),
                delegate(object result) {
                    UnityEngine.Debug.Log(result);
                    JSONObject product = JSONObject.Parse(result as string);
                    InAppPurchaseProduct ogProduct = new InAppPurchaseProduct();
                ogProduct.ProductIdentifier = product["id"].Str;
                ogProduct.Title = product["title"].Str;
                ogProduct.Description = product["description"].Str;

                // "-" marks that no price entry matched UserCurrency; otherwise the first matching
                // entry wins.
                string localPrice = "-";
                foreach (JSONValue value in product["prices"].Array) {
                    if (value.Obj["currency"].Str == UserCurrency) {
                        localPrice = value.Obj["amount"].Str;
                        break;
                    }
                }

                ogProduct.Price = string.Format("{0} {1}", localPrice, UserCurrency);
                ogProduct.CurrencyCode = UserCurrency;

                // With no match the price text is "- " plus the currency and the amount is 0
                // micros; otherwise an amount "2.5", parsed with invariant culture, gives 2500000
                // micros.
                if (localPrice == "-") {
                    ogProduct.PriceAmountMicros = 0;
                } else {
                    ogProduct.PriceAmountMicros = (long)(Convert.ToDouble(localPrice, CultureInfo.InvariantCulture) * 1000000); /* google price format */
                }
                    
                ProductsModel.ProductsList.Add(ogProduct);
                ProductsModel.ProductsDict.Add(ogProduct.ProductIdentifier, ogProduct);

                productsReceived++;
                // Fires only when the successful responses equal the pack count; a failed request
                // only logs, so the count stays below that total and this second dispatch does not
                // happen.
                if (productsReceived == PacksModel.PackList.Count) {
                    this.dispatcher.Dispatch(ResponseEvent.PACKS_LIST, PacksModel.PackList);
                }

            }, delegate(string error) {
                UnityEngine.Debug.Log(error);
            });

            // Load
            new HttpRequestLoaderMobile{ Go=requestHttpService.gameObject }.Send(httpRequest, requestHttpService);
        }
    }
}
