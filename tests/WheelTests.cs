using System.IO;
using UnityEngine;
using Xunit;

public class WheelTests
{
	// Opens the Wheel scene, swipes it into a spin, then lets it come to rest with the given piece on top (child 2 is
	// on top at rotation 0, child i after a turn of 72 - 36 i degrees: the test swaps the shuffled pieces' names so that
	// the wanted one is there).
	static void Spin(World world, string piece, int index = 2)
	{
		world.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Wheel");
		Transform wheel = world.Find("wheel").transform;
		for (int i = 0; i < wheel.childCount; i++)
		{
			if (wheel.GetChild(i).name == piece)
			{
				wheel.GetChild(i).name = wheel.GetChild(index).name;
				wheel.GetChild(index).name = piece;
				break;
			}
		}
		Engine.SetMouse(500, 600, true);
		world.Run(0.1f);
		Engine.SetMouse(500, 300, true);
		world.Run(0.1f);
		Engine.SetMouse(500, 300, false);
		Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.magnitude > 1);
		wheel.rotation = Quaternion.Euler(72 - 36 * index, 0, 0);
		wheel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		world.Run(1);
	}

	[Fact]
	public void CoinPiecesGiveTheShownCoinsAndContinueGoesToTheMap()
	{
		using (World world = new World(false).Start())
		{
			world.Listen(UserEvent.USER_UPDATED);
			Spin(world, "wheel_coin");
			Assert.True(world.Shows("gainContent/wheel_coin"));
			Assert.Equal("20 GOLD COINS", world.Text("descriptionText"));
			Assert.Equal(20, world.SavedCoins);
			Assert.Contains(UserEvent.USER_UPDATED, world.Events);
			Spin(world, "wheel_big_coin", 7);
			Assert.Equal(100, world.SavedCoins);
			world.Click("continueButton", 2);
			Assert.Equal("Map", Application.loadedLevelName);
			Assert.True(world.Shows("Map"));
			Assert.False(world.Shows("wheel"));
		}
	}

	[Fact]
	public void LifePieceAddsOneLifeUpToTheMaximum()
	{
		using (World world = new World(false).Start())
		{
			Balloon balloon = Balloon.CurrentBalloon;
			int lives = balloon.Lives;
			Spin(world, "wheel_life");
			Assert.Equal(lives + 1, balloon.Lives);
			Assert.Contains("\"lives\":1", File.ReadAllText(Path.Combine(world.SaveDir, "balloons.json")).Replace(" ", ""));
			balloon.Lives = balloon.MaxLives;
			Balloon.Save();
			string saved = File.ReadAllText(Path.Combine(world.SaveDir, "balloons.json"));
			Spin(world, "wheel_life");
			Assert.Equal(balloon.MaxLives, balloon.Lives);
			Assert.Equal(saved, File.ReadAllText(Path.Combine(world.SaveDir, "balloons.json")));
		}
	}
}
