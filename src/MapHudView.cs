/*
 * Heads-up bar shown over the map that turns clicks on its buttons into string events sent through
 * the view's dispatcher. It also exposes methods that update the coin display, the inbox count and
 * the inbox button's visibility, and that switch between the full top bar and the mini bar. Awake
 * runs the base setup first, then subscribes four button handlers; the Facebook and friends
 * handlers are public but not subscribed there. The coin count is written to both bars so they
 * agree whichever one is visible.
 */
using Branono;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;

public class MapHudView : EventView {
	public const string PRESS_FACEBOOK_BUTTON = "MapHudView.pressFacebookButton";
	public const string PRESS_FRIENDS_BUTTON = "MapHudView.pressFriendsButton";
	public const string PRESS_BALLOONS_BUTTON = "MapHudView.pressBalloonsButton";
	public const string PRESS_CURRENCY_SHOP_BUTTON = "MapHudView.pressCurrencyShopButton";
	public const string PRESS_SETTINGS_BUTTON = "MapHudView.pressSettingsButton";
	public const string WANT_TO_REFRESH_CURRENCY_COUNT = "MapHudView.wantToRefreshCurrencyCount";

	public const string PRESS_INBOX_BUTTON = "MapHudView.pressInboxButton";
	
	public UILabel currencyCount;
	
	public GameObject currencyShopBtn;
	public GameObject balloonsBtn;

	public GameObject inBoxBtn;
	public GameObject settingsBtn;

	public UILabel countInbox;

	public int messagesCount;

	public static bool facebookConnected = false;

	public GameObject miniHud;
	public GameObject topHud;

	//--------------------------------------
	// PUBLIC
	//--------------------------------------

	protected override void Awake()
	{
		base.Awake();
		
		UIEventListener.Get(balloonsBtn).onClick += BalloonsPopupButtonClick;
		UIEventListener.Get(inBoxBtn).onClick += InBoxButtonClick;
		UIEventListener.Get(currencyShopBtn).onClick += CurrencyShopPopupButtonClick;
		UIEventListener.Get(settingsBtn).onClick += SettingsPopupButtonClick;
	}

	public void switchToTop()
	{
		topHud.GetComponent<TweenPosition>().PlayForward();
		miniHud.GetComponent<TweenPosition>().PlayReverse();
	}
	
	public void switchToMiniTop()
	{
		// Depth 6 draws the mini bar's parent panel above panels of lower depth.
		miniHud.transform.parent.GetComponent<UIPanel>().depth = 6;
		// Setting from.x and to.x to the same value, minus half the top bar's width, keeps the
		// mini bar's x fixed during the tween; a 600-wide top sprite gives x = -300.
		miniHud.GetComponent<TweenPosition>().from.x = -topHud.GetComponent<UISprite>().localSize.x/2;
		miniHud.GetComponent<TweenPosition>().to.x = -topHud.GetComponent<UISprite>().localSize.x/2;
		topHud.GetComponent<TweenPosition>().PlayReverse();
		miniHud.GetComponent<TweenPosition>().PlayForward();
		miniHud.GetComponent<TweenPosition>().enabled = true;
	}

	public void connect(bool connected)
	{
		inBoxBtn.SetActive(connected);
	}

	public void FacebookPopupButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_FACEBOOK_BUTTON);
	}

	public void InBoxButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_INBOX_BUTTON);
	}
	
	public void FriendsPopupButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_FRIENDS_BUTTON);
	}

	public void BalloonsPopupButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_BALLOONS_BUTTON);
	}

	public void CurrencyShopPopupButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CURRENCY_SHOP_BUTTON);
	}

	public void SettingsPopupButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_SETTINGS_BUTTON);
	}
	
	public void updateCurrencyCount(VOUser user)
	{
		string nbCoins = user.CoinCount.ToString();
		
		// Left-pads to at least five digits: 42 becomes 00042, while 123456 keeps all six.
		while (nbCoins.Length < 5)
			nbCoins = "0" + nbCoins;

		currencyCount.text = nbCoins;
		
		// The mini bar needs a child named currencyCount holding a UILabel, or this line throws.
		miniHud.transform.FindChild("currencyCount").GetComponent<UILabel>().text = nbCoins;
	}

	public void setInbox(List<Message> messages)
	{
		countInbox.text = messages.Count.ToString();

		messagesCount = messages.Count;
	}
	public void activeTouch(bool active)
	{
		foreach(BoxCollider2D bc2D in GetComponentsInChildren<BoxCollider2D>())
		{
			// GetComponentInParent also checks the collider's own object, so colliders on or under
			// any BasePopupView keep their state and only the bar's other colliders are toggled.
			if(!bc2D.GetComponentInParent<BasePopupView>())
			{
				bc2D.enabled = active;
			}
		}
	}

}
