/*
 * Runs the currency shop popup. On register it listens for close presses and the pack list
 * response, then asks for store products and the pack list. OnPacksListResponse rebuilds the
 * scroll list with one product row prefab per pack, naming each row after the pack's product id so
 * that row's own mediator can request its data. Closing closes all popups when the loaded scene is
 * "Map", and otherwise opens the second-chance popup.
 */
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurrencyShopPopupMediator : EventMediator
{
	[Inject]
	public CurrencyShopPopupView View
	{
		get;
		set;
	}

	public override void OnRegister()
	{
		this.View.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, new EmptyCallback(this.OnCloseButtonClick));
		// Close is heard from two sources: the view's dispatcher under the base popup event, and
		// the shared dispatcher under the shop view's own event.
		this.dispatcher.AddListener(CurrencyShopPopupView.PRESS_CLOSE_BUTTON, new EmptyCallback(this.OnCloseButtonClick));
		this.dispatcher.AddListener(ResponseEvent.PACKS_LIST, new EventCallback(this.OnPacksListResponse));
		this.dispatcher.Dispatch(InAppPurchaseEvent.GET_PRODUCTS, null);
		this.dispatcher.Dispatch(RequestEvent.PACKS_LIST, null);
		Adjust.trackEvent("ADJUST_EVENT_TOKEN", null);
	}

	public override void OnRemove()
	{
		this.View.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, new EmptyCallback(this.OnCloseButtonClick));
		this.dispatcher.RemoveListener(CurrencyShopPopupView.PRESS_CLOSE_BUTTON, new EmptyCallback(this.OnCloseButtonClick));
		this.dispatcher.RemoveListener(ResponseEvent.PACKS_LIST, new EventCallback(this.OnPacksListResponse));
	}

	public void OnPacksListResponse(IEvent evt)
	{
		for (int i = 0; i < this.View.scrollContent.transform.childCount; i++)
		{
			this.View.scrollContent.RemoveChild(this.View.scrollContent.transform.GetChild(i));
			UnityEngine.Object.Destroy(this.View.scrollContent.transform.GetChild(i).gameObject);
		}
		if (evt.data == null)
		{
			return;
		}
		List<InAppPack> packs = evt.data as List<InAppPack>;
		// Packs are sorted by ascending Index, so rows are added in that order; for example, Index
		// values 2, 0, 1 produce rows in the order 0, 1, 2.
		packs.Sort(delegate(InAppPack a, InAppPack b)
		{
			return a.Index.CompareTo(b.Index);
		});
		if (packs == null)
		{
			return;
		}
		foreach (InAppPack pack in packs)
		{
			GameObject rowPrefab = Resources.Load<GameObject>("Prefabs/Views/Popups/InApp/ProductRow");
			GameObject row = UnityEngine.Object.Instantiate(rowPrefab) as GameObject;
			// The row name is the product id, which CurrencyProductRowMediator uses both to make
			// its requests and to filter responses.
			row.name = pack.ProductId;
			this.View.scrollContent.AddChild(row.transform);
			NGUITools.BringForward(row);
			// Scale is set back to one after parenting and layering, so the row keeps its prefab
			// size under the scroll content.
			row.transform.localScale = Vector3.one;
		}
		// The scroll bars and position are refreshed once, after every row is added, so the view
		// measures the final content size.
		this.View.scrollView.UpdateScrollbars();
		this.View.scrollView.UpdatePosition();
	}

	public void OnGetPackFail(IEvent evt)
	{
		if (Application.loadedLevelName == "Map")
		{
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
		}
		else
		{
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "SecondChancePopup");
		}
	}

	public void OnCloseButtonClick()
	{
		if (Application.loadedLevelName == "Map")
		{
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS, null);
		}
		else
		{
			this.dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "SecondChancePopup");
		}
	}
}
