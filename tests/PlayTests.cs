/*
 * Tests a level in play. Start writes the save files an earlier start would have left, so level
 * 002 is playable with a chosen countdown, and Play opens its popup and presses play. Tests drive
 * input with Tap or Engine.SetMouse, contacts with Engine.Contact and time with Run or
 * Engine.Frame. They then check the HUD, the camera, lives, the refill notification and saved
 * scores. Balloon and Level state are set through static members before or during play.
 */
using System.IO;
using Branono;
using UnityEngine;
using Xunit;

public class PlayTests
{
	// A game whose earlier start saved the levels "001" (won) and "002" (with that countdown), started on Home.
	static World Start(int time = 30)
	{
		World world = new World(false);
		// Each level is saved as name|countdown seconds; a countdown of 0 hides the timer, as the
		// pause test shows with Start(0).
		File.WriteAllText(Path.Combine(world.SaveDir, "appcenter-level.json"), "{\"levels\":[\"001|0\",\"002|" + time + "\"]}");
		// Level 001 is saved as won, with score 1000 and time 200.
		File.WriteAllText(Path.Combine(world.SaveDir, "levels.json"), "{\"001\":{\"score\":1000,\"time\":200}}");
		return world.Start();
	}

	// Plays level "002" from its Level popup.
	static void Play(World world)
	{
		world.OpenLevel(Level.Levels["002"]);
		world.Click("playButton", 2);
	}

	static BalloonScript Spawned(World world)
	{
		// The balloon's sprite object is named ballon, and its BalloonScript sits on it or on a
		// parent.
		return world.Find("ballon").GetComponentInParent<BalloonScript>();
	}

	static void Tap()
	{
		// A press and a release, each held for one 0.05 s frame; two Taps in a row make the double
		// tap.
		Engine.SetMouse(100, 100, true);
		Engine.Frame(0.05f);
		Engine.SetMouse(100, 100, false);
		Engine.Frame(0.05f);
	}

	[Fact]
	public void PlaySpawnsTheBalloonShowsLivesPowerTimeAndADoubleTapUsesPower()
	{
		using (World world = Start())
		{
			Play(world);
			Assert.Equal("BalloonShield", Spawned(world).name);
			Assert.Equal("3", world.Text("livesCount"));
			Assert.Equal("1", world.Text("powerCount"));
			// A 30 s countdown already shows 00:29 once play has begun.
			Assert.Equal("00:29", world.Text("UITime"));
			Tap();
			Tap();
			world.Run(1);
			// The double tap spends the single power charge and activates PowerScript.
			Assert.Equal("0", world.Text("powerCount"));
			Assert.True(Spawned(world).GetComponent<PowerScript>().isActive());
		}
	}

	[Fact]
	public void TheCameraKeepsTheBalloonAtItsAnchorsSideOfTheView()
	{
		using (World world = Start())
		{
			Play(world);
			CameraScript camera = world.Find("Main Camera").GetComponent<CameraScript>();
			// The dead zone spans 1 below and above the anchor; the view is 5 high on each side of the camera.
			var anchors = new[] {
				(CameraScript.CameraAnchorPointType.RIGHT, 19f), (CameraScript.CameraAnchorPointType.BOTTOM_RIGHT, 24f),
				(CameraScript.CameraAnchorPointType.BOTTOM, 24f), (CameraScript.CameraAnchorPointType.LEFT, 19f),
				(CameraScript.CameraAnchorPointType.TOP_LEFT, 14f) };
			// Starting from 0, the camera rises until y 20 meets the top of the dead zone. RIGHT
			// and LEFT anchor at the centre: 20 − 1 = 19. BOTTOM anchors at the lower edge: 20 + 5
			// − 1 = 24. TOP_LEFT anchors at the upper edge: 20 − 5 − 1 = 14.
			foreach (var (anchor, y) in anchors)
			{
				camera.anchorPoint = anchor;
				camera.transform.position = Vector3.zero;
				camera.followObject.transform.position = new Vector3(0, 20, 0);
				// One short frame lets the camera follow.
				Engine.Frame(0.001f);
				Assert.InRange(camera.transform.position.y, y - 0.1f, y + 0.1f);
			}
		}
	}

	[Fact]
	public void APressDuringTheTutorialEndsItAndTheStickIsCentredWhereThePlayerPresses()
	{
		using (World world = Start())
		{
			world.OpenLevel(Level.Levels["001"]);
			world.Click("playButton", 6);
			Assert.True(FtuView.ftuRunning);
			// SetMouse holds the press through the run below, which ends the tutorial.
			Engine.SetMouse(800, 600, true);
			world.Run(0.2f);
			Assert.False(FtuView.ftuRunning);
			// 800 of 1024 and 600 of 768 pixels, in a view 2 * 5 * 4 / 3 wide and 10 high centred on the camera.
			Vector3 stick = world.Find("joystick(Clone)").transform.position;
			Assert.InRange(stick.x, 3.74f, 3.76f);
			Assert.InRange(stick.y, 2.81f, 2.82f);
		}
	}

	[Fact]
	public void PauseThenRestartReloadsTheLevelAndPauseThenQuitGoesToTheMap()
	{
		using (World world = Start(0))
		{
			Play(world);
			// A saved countdown of 0 hides the timer.
			Assert.False(world.Shows("timerSprite"));
			BalloonScript first = Spawned(world);
			world.Click("PauseButton");
			Assert.Equal(0, Time.timeScale);
			world.Click("RestartButton", 2);
			// Restart destroys the old balloon, which then compares equal to null in Unity, spawns
			// a new one and sets timeScale back to 1.
			Assert.True(first == null);
			Assert.Equal("BalloonShield", Spawned(world).name);
			Assert.Equal(1, Time.timeScale);
			world.Click("PauseButton");
			world.Click("QuitButton", 2);
			Assert.Equal("Map", Application.loadedLevelName);
			// Quit loads the Map, where the in-level pause button is gone.
			Assert.False(world.Shows("PauseButton"));
		}
	}

	[Fact]
	public void TheCountdownRunningOutBurstsTheBalloonAndGameOverLeadsToTheMap()
	{
		using (World world = Start())
		{
			Play(world);
			// 31 s runs past the 30 s countdown.
			world.Run(31);
			Assert.Equal("balloons_exploded", world.Find("ballon").GetComponent<DBSprite>().animationName);
			Assert.Equal("Game Over", world.Text("title"));
			world.Click("closeButton", 2);
			Assert.Equal("Map", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ABurstWithLivesLeftSpendsOneAndGoesBackToTheLastStar()
	{
		using (World world = Start())
		{
			Play(world);
			// Touching the star records it as the return point before the burst.
			Engine.Contact(world.Find("ballon"), world.Find("star"));
			Spawned(world).Explode();
			world.Run(2);
			// The burst costs one of three lives and puts the balloon back within 0.5 of the star.
			Assert.Equal("2", world.Text("livesCount"));
			Assert.True((world.Find("star").transform.position - world.Find("ballon").transform.position).magnitude < 0.5f);
		}
	}

	[Fact]
	public void ABurstOnTheLastLifeDeflatesTheBalloonAndThePatchRevivesItForFortyCoins()
	{
		using (World world = Start())
		{
			Balloon.CurrentBalloon.Lives = 1;
			Play(world);
			Spawned(world).Explode();
			world.Run(2);
			Balloon shield = Balloon.CurrentBalloon;
			// On the last life, the burst sets DeathTime and schedules a refill notification under
			// BALLONS plus the balloon id.
			Assert.True(shield.DeathTime > 0);
			var refill = ServiceLocator.Instance.Notification.Scheduled[NotificationConsts.BALLONS + shield.Id];
			// The notification is due refillTime seconds after DeathTime, allowing one second of
			// difference: −1 to 0.
			Assert.InRange(refill.Timestamp - shield.DeathTime - BalloonConfig.Instance.refillTime[BalloonType.SHIELD], -1, 0);
			Assert.True(world.Shows("SecondChancePopup(Clone)"));
			// Without coins, the patch opens the currency shop. GAME_OVER brings second chance
			// back, and with 45 coins the patch pays 40 and leaves 5.
			world.Click("validationButton", 2);
			Assert.True(world.Shows("CurrencyShopPopup(Clone)"));
			world.Dispatch(GameEvent.GAME_OVER);
			world.User.CoinCount = 45;
			world.Click("validationButton", 3);
			Assert.Equal(0, shield.DeathTime);
			// Revival clears the death time and cancels the refill notification.
			Assert.False(ServiceLocator.Instance.Notification.Scheduled.ContainsKey(NotificationConsts.BALLONS + shield.Id));
			Assert.Equal(5, world.User.CoinCount);
			Assert.False(world.Shows("SecondChancePopup(Clone)"));
		}
	}

	[Fact]
	public void AnExplosiveBalloonIsUsedUpInsteadOfDeflated()
	{
		using (World world = Start())
		{
			Balloon explosive = Balloon.Balloons[BalloonType.EXPLOSIVE];
			// Two are owned, so one remains after the burst.
			explosive.Quantity = 2;
			Balloon.SetCurrentType(BalloonType.EXPLOSIVE);
			Play(world);
			Spawned(world).Explode();
			world.Run(2);
			Assert.Equal(1, explosive.Quantity);
			// An explosive balloon is used up rather than deflated: no death time and no refill
			// notification, though second chance still opens.
			Assert.Equal(0, explosive.DeathTime);
			Assert.False(ServiceLocator.Instance.Notification.Scheduled.ContainsKey(NotificationConsts.BALLONS + explosive.Id));
			Assert.True(world.Shows("SecondChancePopup(Clone)"));
		}
	}

	[Fact]
	public void AWinSavesTheBestScoreAndTimeAndShowsThemThenContinueReachesTheWheel()
	{
		using (World world = Start(70))
		{
			Play(world);
			world.Run(63);
			// After 63 s of a 70 s countdown, the gag touching Gary wins the level.
			Engine.Contact(world.Find("gag"), world.Find("Gary"));
			world.Run(10);
			// The HUD stops with 6 s left, the spent time reads 01:05, and the score 69765 is
			// written to levels.json.
			Assert.Equal("00:06", world.Text("UITime"));
			Assert.Equal("01:05", world.Text("timeSpentText"));
			Assert.Equal("69765", world.Text("scoreText"));
			Assert.Contains("\"002\":{\"score\":69765", File.ReadAllText(Path.Combine(world.SaveDir, "levels.json")));
			// Two more wins with played times of 10 and 100 s leave the best: 10 s scores 95340,
			// and the 100 s win does not replace it.
			MoveScript.playedTime = 10;
			world.Dispatch(GameEvent.GAME_WIN);
			MoveScript.playedTime = 100;
			world.Dispatch(GameEvent.GAME_WIN);
			Assert.Equal(95340, Level.Levels["002"].Score);
			Assert.Equal(10, Level.Levels["002"].Time);
			world.Click("continueButton", 2);
			Assert.Equal("Wheel", Application.loadedLevelName);
		}
	}
}
