/*
 * Fills one in-app product row whose GameObject name serves as the product id. On register it
 * initializes the view, subscribes to product and pack responses, then requests both for its own
 * id. It also reveals the decoration image matching the last digit of the name. Responses are
 * shared by all rows, so each handler ignores payloads for other ids before writing price,
 * quantity, discount and highlight. Pressing buy dispatches a purchase request carrying the same
 * id.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

public class CurrencyProductRowMediator : EventMediator
{
	[Inject]
	public CurrencyProductRowView View
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		this.View.Initialize();
		this.View.dispatcher.AddListener(CurrencyProductRowView.PRESS_BUY, new EmptyCallback(this.OnBuy));
		this.dispatcher.AddListener(ResponseEvent.PRODUCT, new EventCallback(this.OnProductResponse));
		this.dispatcher.AddListener(ResponseEvent.PACK, new EventCallback(this.OnPackResponse));
		// The requests go out after the listeners are added, so a response dispatched
		// synchronously still reaches this row.
		this.dispatcher.Dispatch(RequestEvent.PRODUCT, this.View.name);
		this.dispatcher.Dispatch(RequestEvent.PACK, this.View.name);
		// Example: a row named "pack3" activates child "img3". A name ending in any other
		// character leaves all five images unchanged.
		if (this.View.name.EndsWith("1"))
		{
			this.View.transform.FindChild("img1").gameObject.SetActive(true);
		}
		else if (this.View.name.EndsWith("2"))
		{
			this.View.transform.FindChild("img2").gameObject.SetActive(true);
		}
		else if (this.View.name.EndsWith("3"))
		{
			this.View.transform.FindChild("img3").gameObject.SetActive(true);
		}
		else if (this.View.name.EndsWith("4"))
		{
			this.View.transform.FindChild("img4").gameObject.SetActive(true);
		}
		else if (this.View.name.EndsWith("5"))
		{
			this.View.transform.FindChild("img5").gameObject.SetActive(true);
		}
	}

	public override void OnRemove()
	{
		this.View.dispatcher.RemoveListener(CurrencyProductRowView.PRESS_BUY, new EmptyCallback(this.OnBuy));
		this.dispatcher.RemoveListener(ResponseEvent.PRODUCT, new EventCallback(this.OnProductResponse));
		this.dispatcher.RemoveListener(ResponseEvent.PACK, new EventCallback(this.OnPackResponse));
		this.View.Clear();
		base.OnRemove();
	}

	private void OnProductResponse(IEvent evt)
	{
		Branono.InAppPurchaseProduct inAppPurchaseProduct = evt.data as Branono.InAppPurchaseProduct;
		// Every row hears every product response, so this filter keeps a row from showing another
		// product's price.
		if (inAppPurchaseProduct == null || inAppPurchaseProduct.ProductIdentifier != this.View.name)
		{
			return;
		}
		this.View.price.text = inAppPurchaseProduct.Price;
	}

	private void OnPackResponse(IEvent evt)
	{
		Branono.InAppPack inAppPack = evt.data as Branono.InAppPack;
		if (inAppPack == null || inAppPack.ProductId != this.View.name)
		{
			return;
		}
		int amount = 0;
		// Credits are checked first, so a pack holding both shows only its credits amount. A pack
		// with neither leaves the quantity label as it was.
		if (inAppPack.Products.TryGetValue("credits", out amount))
		{
			this.View.quantity.text = amount.ToString();
		}
		else if (inAppPack.Products.TryGetValue("bones", out amount))
		{
			this.View.quantity.text = amount.ToString();
		}
		// The badge shows only when the discount is neither empty nor "0". Its label text is set
		// in either case.
		this.View.discount.gameObject.SetActive(inAppPack.Discount != string.Empty && inAppPack.Discount != "0");
		this.View.discount.FindChild("valueDiscount").GetComponent<UILabel>().text = inAppPack.Discount;
		if (inAppPack.Top)
		{
			// Top packs get the promo background; other packs keep the sprite the row already has.
			this.View.transform.FindChild("backRow").GetComponent<UISprite>().spriteName = "background-credits-promo";
		}
	}

	private void OnBuy()
	{
		this.dispatcher.Dispatch(InAppPurchaseEvent.BUY_PRODUCT, this.View.name);
	}
}
