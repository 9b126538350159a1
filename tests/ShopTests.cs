/*
 * Tests the currency shop. Served serves two packs out of index order with their store prices,
 * OpenShop goes from Home to the Map and opens the shop, and Label reads a row's child label.
 * Tests check row order and contents, and that a buy credits nothing unless InAppPurchase.PayNext
 * has queued a paid result. They also check the alert shown when no packs are served, and that
 * closing the shop inside a level opens second chance.
 */
using System.IO;
using Branono;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// Served packs out of index order (ids known at start-up from the bundled list), with their store prices.
	static World Served()
	{
		// pack1 is listed second with index 1, a 30 discount and top set, yet is expected as the
		// first row. In the store files, 4990000 micros is 4.99.
		return new World()
			.Serve("pack.json", "[{\"productId\":\"coins.pack2\",\"index\":\"2\",\"discount\":\"0\",\"insightsId\":\"12\",\"products\":{\"credits\":\"50\"}},"
				+ "{\"productId\":\"coins.pack1\",\"index\":\"1\",\"discount\":\"30\",\"top\":\"true\",\"insightsId\":\"11\",\"products\":{\"credits\":\"500\"}}]")
			.Serve("store/coins.pack1.json", "{\"price\":\"$4.99\",\"priceAmountMicros\":4990000,\"currencyCode\":\"USD\"}")
			.Serve("store/coins.pack2.json", "{\"price\":\"$0.99\",\"priceAmountMicros\":990000,\"currencyCode\":\"USD\"}")
			.Start();
	}

	// From the Home screen to the Map, then the shop button of its top bar.
	static Transform OpenShop(World world)
	{
		world.Click("startButton");
		world.Click("currencyShopBtn");
		// scrollContent holds one child row per pack, named by product id.
		return world.Find("scrollContent").transform;
	}

	static string Label(Transform row, string name)
	{
		return row.FindChild(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void TheShopListsTheServedPacksInOrderAndBuyEndsUnpaid()
	{
		using (World world = Served())
		{
			Transform rows = OpenShop(world);
			Assert.Equal(2, rows.childCount);
			Transform first = rows.GetChild(0), second = rows.GetChild(1);
			Assert.Equal("coins.pack1", first.name);
			Assert.Equal("$4.99", Label(first, "price"));
			Assert.Equal("500", Label(first, "quantity"));
			Assert.True(first.FindChild("discount").gameObject.activeSelf);
			Assert.Equal("30", Label(first, "discount/valueDiscount"));
			// The top pack gets the promo background and the img1 badge, while pack2, with
			// discount 0, hides its discount.
			Assert.Equal("background-credits-promo", first.FindChild("backRow").GetComponent<UISprite>().spriteName);
			Assert.True(first.FindChild("img1").gameObject.activeSelf);
			Assert.Equal("coins.pack2", second.name);
			Assert.Equal("$0.99", Label(second, "price"));
			Assert.Equal("50", Label(second, "quantity"));
			Assert.False(second.FindChild("discount").gameObject.activeSelf);

			world.Click("coins.pack1/BuyButton");
			// Without PayNext, the buy stays unpaid: saved coins and the bar stay at zero.
			Assert.Equal(0, world.SavedCoins);
			Assert.Equal("00000", world.Text("currencyCount"));
		}
	}

	[Fact]
	public void APaidPurchaseCreditsTheCoinsCountsItAndUpdatesTheTopBar()
	{
		using (World world = Served())
		{
			OpenShop(world);
			// PayNext queues a paid result for coins.pack1, so the click below credits its 500
			// coins.
			ServiceLocator.Instance.InAppPurchase.PayNext("coins.pack1");
			world.Click("coins.pack1/BuyButton");
			Assert.Equal(500, world.SavedCoins);
			string user = File.ReadAllText(Path.Combine(world.SaveDir, "user.json"));
			// TotalIAP in user.json counts one purchase; the tracker event uses insightsId 11 and
			// 4990000 / 1,000,000 = 4.99 USD.
			Assert.Equal(1, (int)Boomlagoon.JSON.JSONObject.Parse(user).GetValue("TotalIAP").Number);
			Assert.Equal("00500", world.Text("currencyCount"));
			Assert.Contains("Payment 11 4.99 USD", Tracker.Instance.Events);
		}
	}

	[Fact]
	public void AFailedPackFetchShowsTheNetworkAlert()
	{
		using (World world = new World().Start())
		{
			// With no pack.json served, the shop has no rows and an alert names the network.
			Assert.Equal(0, OpenShop(world).childCount);
			Assert.Contains(ServiceLocator.Instance.NativeUI.Alerts, a => a.Contains("Check your network connection."));
		}
	}

	[Fact]
	public void ClosingTheShopInALevelOpensSecondChance()
	{
		using (World world = new World(false).Start())
		{
			world.Click("startButton", 3);
			world.Click("playButton", 2);
			Assert.NotEqual("Map", Application.loadedLevelName);
			// Opening the shop by event shows no second chance; closing it does.
			world.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "CurrencyShopPopup");
			Assert.False(world.Shows("SecondChancePopup(Clone)"));
			world.Click("popup/closeButton");
			Assert.True(world.Shows("SecondChancePopup(Clone)"));
		}
	}
}
