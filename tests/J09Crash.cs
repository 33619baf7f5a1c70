// J9: riding into wreckage crashes the player; the run's cash goes into the saved total and the best distance is
// saved, then the Results screen shows.
// The populators lay wreckage at random far ahead, so the test lays it on the road with `place` (scene data only).
using Xunit;

public class J09Crash
{
	[Fact]
	public void WreckageCrashSavesTheBestDistanceThenShowsResults()
	{
		using (Game game = new Game("i\tTotalCash\t500", "f\tLongestDistanceTravelled\t100"))
		{
			game.Run("tap Play", "hold SpeedUp", "wait 14", "place CashWad 8", "wait 1");
			string screen = game.Run("place Wreckage 10", "wait 1", "screen");
			Assert.Contains("state: InGame", screen);
			Assert.Contains("speed 0.0\n", screen);
			Assert.Contains("view: ChaseCam, crashed", screen);
			Assert.Matches(@"ahead: .*Wreckage -?\d+\.\d/[0-5]\.\d\b", screen);

			screen = game.Run("release", "wait 3", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $510", screen);
			Assert.Equal(new[] { "PlayAgain", "Upgrade", "MainMenu" }, Game.Tappable(screen));

			Assert.Contains("state: Menu", game.Run("tap MainMenu", "wait 1", "screen"));
			// The next run marks the new best, and so does the first run after a restart.
			Assert.InRange(Best(game.Run("tap Play", "wait 1", "screen")), 200, 300);

			game.Restart();
			Assert.InRange(Best(game.Run("tap Play", "wait 1", "screen")), 200, 300);
		}
	}

	static float Best(string screen) { return Game.Num(screen, @"text Sign: Last Best Run: (\d+)"); }
}
