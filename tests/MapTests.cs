/*
 * Tests the Map scene and its balloon garage. Spots collects the level spots sorted by level id.
 * Map starts with World(false), the form the start-up tests use for a start without the server,
 * then sets coins and owned balloons and closes the Level popup. Tests click spots or garage
 * buttons and check texts, coins, balloon quantities, and what a restart keeps through saved data.
 */
using System.Collections.Generic;
using System.Linq;
using Branono;
using Branono.Services;
using UnityEngine;
using Xunit;

public class MapTests
{
	static List<MapLevelScript> Spots()
	{
		// Objects without a MapLevelScript give null and are dropped; sorting by Level.Id puts
		// spot i at index i for ids 0 to 5.
		return Engine.Objects.Select(go => go.GetComponent<MapLevelScript>()).Where(s => s != null).OrderBy(s => s.Level.Id).ToList();
	}

	// Starts, gives the player coins, goes to the Map and closes the Level popup that opens by itself on a first start.
	static World Map(int coins, params BalloonType[] owned)
	{
		World world = new World(false).Start();
		world.User.CoinCount = coins;
		// Each listed type gets a quantity of 1 before the Map is shown.
		foreach (BalloonType type in owned) Balloon.Balloons[type].Quantity = 1;
		world.Click("startButton", 3);
		// Fails early if the Map did not open the first level's popup.
		Assert.Equal("LEVEL 1", world.Text("titleText"));
		world.Click("closeButton");
		return world;
	}

	[Fact]
	public void MapShowsASpotPerLevelPopsTheNextAndASpotOpensTheLevelPopup()
	{
		using (World world = new World(false).Start())
		{
			// Level 001 gets a score and a time, which are saved and reloaded by the restart.
			Level.Levels["001"].Score = 90000;
			Level.Levels["001"].Time = 21;
			Level.Save();
			world.Start();
			world.Click("startButton", 3);
			List<MapLevelScript> spots = Spots();
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, spots.Select(s => s.Level.Id));
			// Spot 0 shows its spot button, spot 1 the player and spot 2 the bucket; only the
			// player button has a position tween.
			Assert.True(spots[0].spotButton.activeSelf && spots[1].playerButton.activeSelf && spots[2].bucketButton.activeSelf);
			Assert.NotNull(spots[1].playerButton.GetComponent<TweenPosition>());
			Assert.Null(spots[0].spotButton.GetComponent<TweenScale>());
			Assert.False(world.Shows("LevelPopup(Clone)"));
			// Coins show as five digits padded with zeros.
			Assert.Equal("00000", world.Text("topHud/currencyCount"));

			// The third spot opens no popup, while the won first one opens with its saved score
			// and a 21 s best time shown as 00:21.
			UICamera.Notify(spots[2].gameObject, "OnClick", null);
			world.Run(1);
			Assert.False(world.Shows("LevelPopup(Clone)"));
			UICamera.Notify(spots[0].gameObject, "OnClick", null);
			world.Run(1);
			Assert.Equal("LEVEL 1", world.Text("titleText"));
			Assert.Equal("90000", world.Text("scoreText"));
			Assert.Equal("Best Time 00:21", world.Text("timeText"));
			Assert.Equal("images/balloon-basic-garage", world.Find("balloonSprite").GetComponent<UISprite>().spriteName);
			Assert.True(world.Shows("playButton"));
			Assert.False(world.Shows("buyButton"));
		}
	}

	[Fact]
	public void BuyingTakesThePriceAndOwnsTheBalloonOrAsksForTheShop()
	{
		using (World world = Map(250))
		{
			world.Click("balloonsBtn");
			world.Click("previousBalloonButton");
			// One step back shows Ghost at 200 coins.
			Assert.Equal("Ghost Balloon", world.Text("title"));
			Assert.Equal("200", world.Text("purchaseButton/price"));
			world.Click("purchaseButton");
			// 250 − 200 leaves 50, shown as 00050.
			Assert.Equal(50, world.User.CoinCount);
			Assert.Equal("00050", world.Text("topHud/currencyCount"));
			Assert.True(world.Shows("validationButton"));
			world.Click("previousBalloonButton");
			world.Click("previousBalloonButton");
			Assert.Equal("Electro Balloon", world.Text("title"));
			// With 50 coins left, Electro opens the currency shop and is not bought.
			world.Click("purchaseButton");
			Assert.True(world.Shows("CurrencyShopPopup(Clone)"));
			Assert.Equal(0, Balloon.Balloons[BalloonType.ELECTRO].Quantity);
			// After the restart, the Ghost quantity and the 50 coins are still there, so the
			// purchase was saved.
			world.Start();
			Assert.Equal(1, Balloon.Balloons[BalloonType.GHOST].Quantity);
			Assert.Equal(50, world.User.CoinCount);
		}
	}

	[Fact]
	public void SkippingTheRefillOfTheShownBalloonPaysItsPriceAndRevivesIt()
	{
		using (World world = Map(25, BalloonType.GHOST))
		{
			// The death time is set 600 s back, so the balloon awaits its refill and shows the
			// time text and pass button.
			Balloon.Balloons[BalloonType.GHOST].DeathTime = (int)DateUtils.TimeStamp() - 600;
			world.Click("balloonsBtn");
			world.Click("previousBalloonButton");
			Assert.Equal("20", world.Text("passButton/price"));
			Assert.True(world.Shows("timeText"));
			// Paying the pass price of 20 from 25 coins leaves 5 and clears the death time.
			world.Click("passButton");
			Assert.Equal(0, Balloon.Balloons[BalloonType.GHOST].DeathTime);
			Assert.Equal(5, world.User.CoinCount);
			Assert.True(world.Shows("validationButton"));
		}
	}

	[Fact]
	public void GarageBrowsesTheFourTypesAndKeepsTheEquippedOneAfterARestart()
	{
		using (World world = Map(0, BalloonType.GHOST))
		{
			// Saving first puts the owned Ghost into the stored state that the restart reads back.
			Balloon.Save();
			world.Click("balloonsBtn");
			Assert.Equal("EQUIPPED", world.Text("validationText"));
			List<string> titles = new List<string>();
			// Four clicks of next walk the four types and end on Basic. The ask button shows on
			// Explosive, and validationButton is clicked on Ghost.
			for (int i = 0; i < 4; i++)
			{
				world.Click("nextBalloonButton");
				titles.Add(world.Text("title"));
				if (i == 1) Assert.True(world.Shows("askButton"));
				if (i == 2) world.Click("validationButton");
			}
			Assert.Equal(new[] { "Electro Balloon", "Explosive Balloon", "Ghost Balloon", "Basic Balloon" }, titles);
			// Basic shows EQUIP, and after the restart Ghost is still the current balloon.
			Assert.Equal("EQUIP", world.Text("validationText"));
			world.Start();
			Assert.Equal(BalloonType.GHOST, Balloon.CurrentBalloon.type);
		}
	}

	[Fact]
	public void LevelsFollowTheServedListAndScoresFollowTheTime()
	{
		using (World world = StartUpTests.Served(new World()).Start())
		{
			// Levels follow the served order field, 1 to 3, not file order, and the entry with no
			// level name still appears as 003.
			Assert.Equal(new[] { "001", "002", "003" }, Level.Levels.Keys);
			Assert.Equal(30, Level.Levels["002"].TimeToComplete);
			foreach (Level level in Level.Levels.Values) level.Score = 1000;
			// With every level scored, the next level is the last one, 003.
			Assert.Equal("003", Level.getNextLevel().SceneName);
			// Pins two points of the time-to-score curve: 10.4 s gives 95340 and 300 s gives 1000.
			Assert.Equal(95340, ScoreUtils.GetScoreFromTime(10.4f));
			Assert.Equal(1000, ScoreUtils.GetScoreFromTime(300));
		}
	}
}
