/*
 * Exercises the Facebook features end to end through World. Each test serves canned JSON at server
 * paths, starts the game, clicks named buttons or dispatches FacebookEvent values, then checks the
 * events heard, PlayerPrefs, what was posted back to a path and which objects show. Me and Friends
 * build the server answers. LoggedIn serves Me, starts and clicks Connect, so later steps run as
 * player 1001. LoggedIn, Friends and ToMap are shared with InboxTests, and Serve is called before
 * the Start or click whose fetch should find the data.
 */
using System.Collections.Generic;
using System.Globalization;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// Answer for facebook/me.json: player 1001 named Ada, with a picture, public_profile granted
	/// and EUR as currency. The payments test expects prices in that currency, and InboxTests
	/// addresses its messages to 1001.
	/// </summary>
	public const string Me = "{\"id\":\"1001\",\"first_name\":\"Ada\",\"picture\":{\"data\":{\"url\":\"http://pics/ada.png\"}},"
		+ "\"permissions\":{\"data\":[{\"permission\":\"public_profile\",\"status\":\"granted\"}]},\"currency\":{\"user_currency\":\"EUR\"}}";

	public static string Friends(params string[] names)
	{
		List<string> data = new List<string>();
		foreach (string name in names) data.Add("{\"id\":\"" + name + "\",\"first_name\":\"" + name + "\",\"picture\":{\"data\":{\"url\":\"http://pics/" + name + "\"}}}");
		return "{\"data\":[" + string.Join(",", data) + "]}";
	}

	// Started with a Facebook player on the server and logged in with Connect on Home.
	public static World LoggedIn(World world)
	{
		// Serve comes before Start so the player is there when the game starts; the click then
		// logs in against it.
		world.Serve("facebook/me.json", Me).Start();
		world.Click("facebookPopupButton");
		return world;
	}

	[Fact]
	public void ConnectOnHomeLogsInStoresThePlayerAndHidesTheFacebookButtons()
	{
		using (World world = new World().Serve("facebook/me.json", Me).Start())
		{
			// Listen records the named events into world.Events, which the asserts below read.
			world.Listen(FacebookEvent.LOGGED);
			world.Click("facebookPopupButton");
			Assert.Contains(FacebookEvent.LOGGED, world.Events);
			Assert.Equal("1001", PlayerPrefs.GetString("myFbid"));
			Assert.Equal("Ada", PlayerPrefs.GetString("myName"));
			Assert.Equal("http://pics/ada.png", PlayerPrefs.GetString("myUrlPicture"));
			// Once logged in, neither Home button shows.
			Assert.False(world.Shows("facebookPopupButton") || world.Shows("infoButton"));
		}
	}

	[Fact]
	public void LoginWithoutAPlayerOnTheServerFails()
	{
		// No facebook/me.json is served, so the login finds no player.
		using (World world = new World().Start())
		{
			world.Listen(FacebookEvent.LOGGED);
			world.Click("facebookPopupButton");
			Assert.DoesNotContain(FacebookEvent.LOGGED, world.Events);
			Assert.False(FB.IsLoggedIn);
			Assert.True(world.Shows("facebookPopupButton"));
			// An invite and a share that asked for the failed logins are not sent at a later one.
			world.Dispatch(FacebookEvent.INVITE, new InviteData("Come", "Game", null, new[] { "p2" }));
			world.Dispatch(FacebookEvent.SHARE, new OGData("Level", "Reached", "img", "reach", "level", true));
			world.Serve("facebook/me.json", Me).Serve("facebook/me/permissions.json", "{\"data\":[{\"permission\":\"user_friends\",\"status\":\"granted\"}]}");
			world.Click("facebookPopupButton");
			Assert.Contains(FacebookEvent.LOGGED, world.Events);
			// An empty Served string means nothing was posted to that path.
			Assert.Equal("", world.Served("facebook/requests.json"));
			Assert.Equal("", world.Served("facebook/stories.json"));
		}
	}

	[Fact]
	public void TheStartAfterAFirstLoginGivesThreeExplosiveBalloonsAndOpensWellConnectedOnce()
	{
		// LoggedIn has already started once, so the Start below is the first one after the first
		// login.
		using (World world = LoggedIn(new World()))
		{
			world.Start();
			Assert.True(world.Shows("continuePopupButton"));
			Assert.Equal(3, Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity);
			// A second start shows no Well Connected popup: it opens once.
			world.Start();
			Assert.False(world.Shows("continuePopupButton"));
		}
	}

	[Fact]
	public void FriendsOfEachKindComeBackInTheRequestedCount()
	{
		using (World world = LoggedIn(new World()))
		{
			world.Serve("facebook/me/friends.json", Friends("p1", "p2", "p3")).Serve("facebook/me/invitable_friends.json", Friends("i1", "i2"));
			List<List<Friend>> answers = new List<List<Friend>>();
			// Each SEND_FRIENDS answer carries a List<Friend>, collected to check kinds and
			// counts.
			world.Dispatcher.AddListener(FacebookEvent.SEND_FRIENDS, (IEvent evt) => answers.Add((List<Friend>)evt.data));
			// With 3 players and 2 invitables served, asking for 4 of all kinds gives the 3
			// players first, then 1 invitable to fill the count.
			world.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(4, FriendRequest.ALL));
			Assert.Equal(new[] { Friend.TYPE_PLAYER, Friend.TYPE_PLAYER, Friend.TYPE_PLAYER, Friend.TYPE_INVITABLE }, answers[0].ConvertAll(f => f.type));
			// A kind already fetched is answered from the cache.
			answers.Clear();
			world.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(2, FriendRequest.PLAYERS));
			// NotEmpty then All accepts one or more answers, as long as each has the asked kind
			// and count.
			Assert.NotEmpty(answers);
			Assert.All(answers, list => Assert.Equal(new[] { Friend.TYPE_PLAYER, Friend.TYPE_PLAYER }, list.ConvertAll(f => f.type)));
			answers.Clear();
			world.Dispatch(FacebookEvent.GET_FRIENDS, new FriendRequest(1, FriendRequest.INVITABLE));
			Assert.NotEmpty(answers);
			Assert.All(answers, list => Assert.Equal(new[] { Friend.TYPE_INVITABLE }, list.ConvertAll(f => f.type)));
		}
	}

	[Fact]
	public void AnInviteGoesToTheChosenFriends()
	{
		using (World world = LoggedIn(new World()))
		{
			world.Dispatch(FacebookEvent.INVITE, new InviteData("Come", "Game", null, new[] { "p2", "i1" }));
			// The posted request lists the chosen ids in the given order, followed by the message.
			Assert.Contains("\"to\":[\"p2\",\"i1\"],\"message\":\"Come\"", world.Served("facebook/requests.json"));
			// Without invite data, the invite goes to the friends found on the server.
			world.Serve("facebook/me/friends.json", Friends("p1")).Serve("facebook/me/invitable_friends.json", Friends("i2"));
			// With no data, the recipients come from friends.json and then invitable_friends.json,
			// so p1 comes before i2.
			world.Dispatch(FacebookEvent.INVITE);
			Assert.Contains("\"to\":[\"p1\",\"i2\"]", world.Served("facebook/requests.json"));
		}
	}

	[Fact]
	public void AShareIsDroppedWhenLoggedOutAndPostedWhenLoggedIn()
	{
		using (World world = new World().Serve("facebook/me.json", Me).Start())
		{
			// The grant is served before both shares; the first share still posts nothing because
			// no login has happened yet.
			world.Serve("facebook/me/permissions.json", "{\"data\":[{\"permission\":\"publish_actions\",\"status\":\"granted\"}]}");
			world.Listen(FacebookEvent.SHARED, FacebookEvent.LOGIN);
			world.Dispatch(FacebookEvent.SHARE, new OGData("Level", "Reached", "img", "reach", "level", false));
			Assert.DoesNotContain(FacebookEvent.SHARED, world.Events);
			// The dropped share does not start a login of its own.
			Assert.DoesNotContain(FacebookEvent.LOGIN, world.Events);
			Assert.Equal("", world.Served("facebook/stories.json"));
			world.Click("facebookPopupButton");
			world.Dispatch(FacebookEvent.SHARE, new OGData("Level", "Reached", "img", "reach", "level", false));
			Assert.Contains(FacebookEvent.SHARED, world.Events);
			// The posted story holds the action name and title given in OGData.
			Assert.Contains(":reach\",\"title\":\"Level\"", world.Served("facebook/stories.json"));
		}
	}

	[Fact]
	public void SettingsShowsThePlayerLogsOutAndKeepsTheSoundSwitch()
	{
		using (World world = LoggedIn(new World()))
		{
			// Settings opens from the Map, so the player goes there first.
			ToMap(world);
			world.Click("settingsBtn");
			Assert.Equal("ID: 1001", world.Text("connectTxt"));
			// Sound is switched off before logging out, to check that it outlives both the logout
			// and the restart below.
			world.Click("soundButton");
			world.Click("connectButton");
			Assert.False(FB.IsLoggedIn);
			Assert.False(world.Find("connectButton").GetComponent<OnOffButton>().currentState);
			world.Start();
			// Only sound was switched, so music stays unmuted.
			Assert.True(AudioEngine.Instance.MuteSound);
			Assert.False(AudioEngine.Instance.music.mute);
			ToMap(world);
			world.Click("settingsBtn");
			Assert.False(world.Find("soundButton").GetComponent<OnOffButton>().currentState);
			Assert.True(world.Find("musicButton").GetComponent<OnOffButton>().currentState);
			Assert.False(world.Find("connectButton").GetComponent<OnOffButton>().currentState);
		}
	}

	[Fact]
	public void PaymentsListThePricesInThePlayersCurrencyAndAPurchaseAnswersUnpaid()
	{
		using (World world = LoggedIn(new World()))
		{
			// The pack id coins.pack1 is served under a product path that writes the dot as a
			// dash.
			world.Serve("pack.json", "[{\"productId\":\"coins.pack1\",\"products\":{\"credits\":100}}]");
			world.Serve("OpenGraphs/product/coins-pack1.json", "{\"id\":\"coins.pack1\",\"title\":\"Coins\",\"description\":\"100 coins\","
				+ "\"prices\":[{\"currency\":\"USD\",\"amount\":\"0.99\"},{\"currency\":\"EUR\",\"amount\":\"0.89\"}]}");
			// Read alike on a device whose culture writes decimal commas.
			CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("fr-FR");
			// The test expects the EUR price, the currency in Me, rather than the USD one. Read
			// under fr-FR, 0.89 still becomes 0.89 × 1,000,000 = 890000 micros.
			world.Dispatch(FacebookEvent.REQUEST_PAYMENTS_LIST);
			InAppPurchaseProduct product = world.Get<IInAppProductsModel>().ProductsDict["coins.pack1"];
			Assert.Equal("0.89 EUR", product.Price);
			Assert.Equal(890000L, product.PriceAmountMicros);
			VOUser user = world.User;
			int coins = user.CoinCount;
			world.Listen(InAppPurchaseEvent.PRODUCT_BOUGHT);
			// Nothing marks the purchase paid, so no PRODUCT_BOUGHT arrives and the coin count
			// stays as read before.
			world.Dispatch(FacebookEvent.BUY_PRODUCT, "coins.pack1");
			Assert.DoesNotContain(InAppPurchaseEvent.PRODUCT_BOUGHT, world.Events);
			Assert.Equal(coins, user.CoinCount);
		}
	}

	// From Home to the Map, past the popup of the next level that the Map opens after 2 s.
	public static void ToMap(World world)
	{
		world.Click("startButton", 3);
		world.Click("closeButton");
	}
}
