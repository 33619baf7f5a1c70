// J6: a shotgun crate gives 3 shells; markers show on zombies in range while the gun is loaded; a shot
// spends a shell and kills the marked zombies. The populators lay crates and zombies at random far
// ahead, so the tests lay them on the road with `place` (scene data only).
using Xunit;

public class J06Shotgun
{
	// Half the zombies laid on the road remove themselves at once (Zombie.Start): lay them until a marker shows.
	static string ZombieInSight(Game game, string screen)
	{
		for (int i = 0; i < 12 && !screen.Contains("aim markers:"); i++) screen = game.Run("place Zombie 12", "wait 0.1", "screen");
		Assert.Contains("aim markers:", screen);
		return screen;
	}

	[Fact]
	public void CrateGivesShellsAndAShotKillsTheMarkedZombie()
	{
		using (Game game = new Game())
		{
			string screen = game.Run("tap Play", "wait 1", "place ShotgunCrate 5", "wait 1", "screen");
			Assert.Contains("text ShotgunCount: 3", screen);
			Assert.Contains("text Tip: Shotgun!", screen);
			Assert.Contains("(paused)", screen);
			ZombieInSight(game, screen);

			screen = game.Run("tap Shotgun", "screen");
			Assert.Contains("text ShotgunCount: 2", screen);
			Assert.DoesNotContain("aim markers:", screen);
			Assert.DoesNotContain("Tip: Shotgun!", screen);
			Assert.DoesNotContain("(paused)", screen);

			screen = game.Run("wait 1.5", "key Escape 0.1", "screen");
			Assert.Contains("completed: Kill a zombie", screen);
			Assert.DoesNotContain("text Cash: $0", screen);
		}
	}

	[Fact]
	public void AnEmptyGunNeitherAimsNorFiresAndEachShotWaitsForTheReload()
	{
		using (Game game = new Game("i\tShotgunTutorialPref\t1"))
		{
			string screen = game.Run("tap Play", "wait 1", "place Zombie 17", "place Zombie 18", "place Zombie 19", "place Zombie 20", "place Zombie 21", "wait 0.1",
				"tap Shotgun", "screen");
			Assert.Contains("text ShotgunCount: 0", screen);
			Assert.DoesNotContain("aim markers:", screen);

			screen = game.Run("place ShotgunCrate 3", "wait 0.5", "screen");
			Assert.Contains("text ShotgunCount: 3", screen);
			Assert.Contains("aim markers:", screen);
			screen = game.Run("tap Shotgun", "tap Shotgun", "screen");
			Assert.Contains("text ShotgunCount: 2", screen);
			screen = game.Run("wait 1.2", "tap Shotgun", "screen");
			Assert.Contains("text ShotgunCount: 1", screen);
		}
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(4, true)]
	public void MarkersShowOnlyWithinTheUpgradedRange(int level, bool seenFar)
	{
		using (Game game = new Game("i\tShotgunTutorialPref\t1", "i\tShotgunAimAndRadius\t" + level))
		{
			string screen = game.Run("tap Play", "wait 1", "place ShotgunCrate 5", "wait 1",
				"place Zombie 32", "place Zombie 33", "place Zombie 34", "place Zombie 35", "place Zombie 36", "place Zombie 37", "wait 0.1", "screen");
			Assert.Equal(seenFar, screen.Contains("aim markers:"));
			Assert.Contains("aim markers:", game.Run("wait 1.5", "screen"));
		}
	}
}
