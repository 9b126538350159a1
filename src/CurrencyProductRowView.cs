/*
 * Row in a currency shop list. Initialize must be called once the row's children exist: it routes
 * clicks on the child named BuyButton to OnBuy, which dispatches PRESS_BUY with no payload.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class CurrencyProductRowView : EventView
{
	#region const
	public const string PRESS_BUY = "CurrencyProductRowView.pressBuyButton";
	#endregion

	#region public var
	public UILabel price;
	public UILabel quantity;
	public Transform discount;
	#endregion
	
	public CurrencyProductRowView ()
	{

	}

	public void Initialize() {
		GameObject buyButton = transform.FindChild ("BuyButton").gameObject;
		// Each call adds another handler, so calling Initialize twice makes one click dispatch
		// PRESS_BUY twice.
		UIEventListener.Get (buyButton).onClick += OnBuy;
	}

	public void OnBuy(GameObject go) {
		dispatcher.Dispatch (PRESS_BUY);
	}

	public void Clear() {
	}
	
}
