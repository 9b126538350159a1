/*
 * Tests start-up with and without the server. Served serves the pub, level, maniabilitie and
 * balloon configs, and MapTests reuses it. The tests check STARTUP_FINISH, the Play button, files
 * in SaveDir, config values and scheduled notifications.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Branono;
using Xunit;

public class StartUpTests
{
	public static World Served(World world)
	{
		// level.json lists levels out of order, with empty times and an entry without a level
		// name; they are saved as 001|0, 002|30 and 003|0.
		return world
			.Serve("pub.json", "[{\"name\":\"startBannerANlevel\",\"value\":\"2\"},{\"name\":\"maxPubRewardPerDay\",\"value\":\"7\"}]")
			.Serve("level.json", "[{\"order\":\"2\",\"level\":\"002\",\"time\":\"30\"},{\"order\":\"1\",\"level\":\"001\",\"time\":\"\"},{\"order\":\"3\",\"time\":\"\"}]")
			.Serve("maniabilitie.json", "[{\"level\":\"1\",\"value\":\"0.5\"}]")
			.Serve("balloon.json", "[{\"balloon\":\"SHIELD\",\"powerduration\":\"4\",\"startmaniability\":\"2\",\"startlive\":\"4\","
				+ "\"startpower\":\"2\",\"maxmaniability\":\"5\",\"maxlive\":\"6\",\"maxpower\":\"5\",\"refilltime\":\"600\",\"refillprice\":\"20\",\"price\":\"0\"}]");
	}

	[Fact]
	public void StartWithServerSavesTheServedDataAndShowsPlay()
	{
		World served = Served(new World());
		// A device whose culture writes decimal commas reads the server's dot decimals.
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("fr-FR");
		using (World world = served.Start())
		{
			Assert.Contains(ApplicationEvent.STARTUP_FINISH, world.Events);
			Assert.True(world.Shows("startButton"));
			string levels = File.ReadAllText(Path.Combine(world.SaveDir, "appcenter-level.json"));
			Assert.Contains("\"001|0\",\"002|30\",\"003|0\"", levels.Replace(" ", ""));
			Assert.True(File.Exists(Path.Combine(world.SaveDir, "appcenter-balloon.json")));
			// maniabilitie.json's level 1 value of 0.5 lands at index 1, read correctly despite
			// fr-FR.
			Assert.Equal(0.5f, BalloonConfig.Instance.maniabilities[1]);
			Assert.Equal(2, Pub.Instance.startBannerANlevel);
			Assert.Equal(7, Pub.Instance.maxPubRewardPerDay);
			var scheduled = ServiceLocator.Instance.Notification.Scheduled.Values;
			// Start schedules four regular notifications and one badge-only one, all in the
			// future.
			Assert.Equal(4, scheduled.Count(n => !n.BadgeOnly));
			Assert.Single(scheduled, n => n.BadgeOnly);
			Assert.All(scheduled, n => Assert.True(n.Timestamp > DateUtils.TimeStamp()));
		}
	}

	[Fact]
	public void StartWithoutServerUsesTheBundledConfigsAndShowsPlay()
	{
		using (World world = new World(false).Start())
		{
			Assert.Contains(ApplicationEvent.STARTUP_FINISH, world.Events);
			Assert.True(world.Shows("startButton"));
			// Without the server no level list is saved, and the bundled config gives 0.9 at index
			// 2.
			Assert.False(File.Exists(Path.Combine(world.SaveDir, "appcenter-level.json")));
			Assert.Equal("001", Level.getNextLevel().SceneName);
			Assert.Equal(0.9f, BalloonConfig.Instance.maniabilities[2]);
		}
	}

	[Fact]
	public void AStartWithoutServerKeepsTheSavedData()
	{
		using (World world = Served(new World()).Start())
		{
			string[] files = Directory.GetFiles(world.SaveDir);
			// Snapshot of every saved file's content before the second start.
			string[] saved = files.Select(File.ReadAllText).ToArray();
			// Clearing GAME_SERVER_DIR is what this test relies on to restart without the server,
			// and Events is cleared so that STARTUP_FINISH comes from that restart.
			Environment.SetEnvironmentVariable("GAME_SERVER_DIR", null);
			world.Events.Clear();
			world.Start();
			Assert.Contains(ApplicationEvent.STARTUP_FINISH, world.Events);
			Assert.True(world.Shows("startButton"));
			// The start without the server leaves each file unchanged and keeps the served value
			// 0.5.
			Assert.Equal(saved, files.Select(File.ReadAllText).ToArray());
			Assert.Equal(0.5f, BalloonConfig.Instance.maniabilities[1]);
		}
	}
}
