// J12: after a crash the Results screen counts the saved cash up, paying a completed objective once;
// Upgrade opens the upgrades, Play again starts a fresh run.
using Xunit;

public class J12Results
{
	[Fact]
	public void ResultsPayTheObjectiveOnceThenUpgradeAndPlayAgain()
	{
		// The objectives: "Ride 100 meters" (worth 100) and two kill goals.
		string[] prefs = { "i\tObjective1\t4", "i\tObjective2\t1", "i\tObjective3\t2", "i\tObjectivesSet\t1", "i\tTotalCash\t1000" };
		using (Game game = new Game(prefs))
		{
			// A pause after 100 meters shows the objectives; it pays nothing.
			string screen = game.Run("tap Play", "hold SpeedUp", "wait 10", "key Escape 0.1", "screen");
			Assert.Contains("state: InGame (paused)", screen);
			Assert.Contains("text Objective: Ride 100 meters", screen);
			game.Run("key Escape 0.1");

			screen = game.Run("place Wreckage 10", "wait 3.5", "release", "wait 0.3", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text Points: 100", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $1000", screen);
			screen = game.Run("wait 2", "screen");
			Assert.Contains("text Points: 0", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $1100", screen);

			screen = game.Run("tap Upgrade", "wait 1", "screen");
			Assert.Contains("state: Upgrades", screen);
			Assert.Contains("text SavedCash: $1100", screen);
			Assert.Contains("state: Results", game.Run("tap Back", "wait 1", "screen"));

			screen = game.Run("tap PlayAgain", "wait 1", "screen");
			Assert.Contains("state: InGame", screen);
			Assert.Contains("text Cash: $0", screen);
			Assert.Matches(@"text Distance: \d\b", screen);
			game.Run("key Escape 0.1", "key Escape 0.1");

			game.Restart();
			Assert.Contains("text SavedCash: $1100", game.Run("tap Upgrade", "wait 1", "screen"));
		}
	}

	[Fact]
	public void PlayAgainTappedAtOnceStillPaysTheCompletedObjectiveOnce()
	{
		using (Game game = new Game("i\tObjective1\t4", "i\tObjective2\t1", "i\tObjective3\t2", "i\tObjectivesSet\t1"))
		{
			string screen = game.Run("tap Play", "hold SpeedUp", "wait 10", "release", "place Wreckage 10", "wait 3.5", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text Objective: Ride 100 meters\ntext Points: 100", screen);

			// The next run's Results shows the objective paid (0 points left) and the 100 saved, once.
			screen = game.Run("tap PlayAgain", "wait 1", "place Wreckage 10", "wait 5.5", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text Objective: Ride 100 meters\ntext Points: 0", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $100", screen);
		}
	}
}
