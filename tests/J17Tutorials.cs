// J17: the charge tutorial shows on the first charge, pauses the game, closes with Continue and never shows again.
using Xunit;

public class J17Tutorials
{
	static string Distance(string screen) { return Game.Line(screen, "text Distance:"); }

	[Fact]
	public void ChargeTutorialShowsOncePausesAndCloses()
	{
		using (Game game = new Game("i\tChargeTanks\t3"))
		{
			string shown = game.Run("tap Play", "wait 1", "tap Boost", "wait 1", "screen");
			Assert.Contains("state: InGame (paused)", shown);
			Assert.Contains("text Tip: Charging", shown);
			string later = game.Run("wait 1", "screen");
			Assert.Equal(Distance(shown), Distance(later));

			string closed = game.Run("tap Continue", "wait 1", "screen");
			Assert.DoesNotContain("Tip:", closed);
			Assert.DoesNotContain("(paused)", closed);
			Assert.NotEqual(Distance(later), Distance(closed));

			// Later charges (each spends a tank), in this run and after a restart, show no tutorial.
			string again = game.Run("wait 2", "tap Boost", "wait 1", "screen");
			Assert.Contains("text BoostCount: 1", again);
			Assert.DoesNotContain("Tip:", again);
			game.Restart();
			again = game.Run("tap Play", "wait 1", "tap Boost", "wait 1", "screen");
			Assert.Contains("text BoostCount: 0", again);
			Assert.DoesNotContain("Tip:", again);
		}
	}
}
