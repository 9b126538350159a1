/*
 * Prepares the purchase service. It routes the buy, consume and get-products callbacks to one
 * injected delegate, registers the product id of every pack in the packs model, then initializes
 * the service.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using Boomlagoon.JSON;
using Branono;

public class InAppPurchaseInitCommand : EventCommand
{
    
    [Inject]
    public IInAppPurchaseService InAppPurchaseService { get; set; }

    [Inject]
    public IInAppPurchaseServiceDelegate InAppPurchaseServiceDelegate { get; set; }

    [Inject]
    public IInAppPacksModel PacksModel { get; set; }

    public override void Execute()
    {
        UnityEngine.Debug.Log("Executing InAppPurchase Init Command");

        this.InAppPurchaseService.BuyProductDelegate = this.InAppPurchaseServiceDelegate;
        this.InAppPurchaseService.ConsumeProductDelegate = this.InAppPurchaseServiceDelegate;
        this.InAppPurchaseService.GetProductsDelegate = this.InAppPurchaseServiceDelegate;

        TextAsset jsonPacks = Resources.Load<TextAsset>("AppCenterLocalData/packs.json");
        string dataAsJson = jsonPacks.text;

        JSONArray packs = JSONArray.Parse(dataAsJson);
        
        List<string> productsIds = new List<string>();
        
        // Ids come from PacksModel, not from the packs.json asset parsed above, so the packs must
        // already be loaded; an empty model registers no products.
        foreach(InAppPack pack in PacksModel.PackList)
        {
            productsIds.Add(pack.ProductId);
        }
        
        // Setup receives the ids before Initialize is called.
        this.InAppPurchaseService.Setup(productsIds.ToArray());
        this.InAppPurchaseService.Initialize();
    }
}
