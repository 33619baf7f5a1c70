// J9: riding into wreckage crashes the player; the best distance is saved, then the Results screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class J09Crash
{
	[Fact]
	public void WreckageCrashSavesTheBestDistanceThenShowsResults()
	{
		using (Game game = new Game("i\tTotalCash\t500", "f\tLongestDistanceTravelled\t100"))
		{
			game.Run("tap Play", "hold SpeedUp", "wait 14");
			string screen = Rider.Ride(game, "Wreckage", "speed 0.0");
			Assert.Contains("state: InGame", screen);
			Assert.Matches(@"speed 0\.0\nroad: Wreckage side \S+ ahead [0-5]\.", screen);

			screen = game.Run("release", "wait 3.5", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $500", screen);
			Assert.Equal(new[] { "PlayAgain", "Upgrade", "MainMenu" }, Game.Tappable(screen));

			Assert.Contains("state: Menu", game.Run("tap MainMenu", "wait 1", "screen"));

			game.Restart();
			screen = game.Run("tap Play", "wait 1", "screen");
			int best = int.Parse(Regex.Match(screen, @"text Sign: Last Best Run: (\d+)").Groups[1].Value);
			Assert.InRange(best, 200, 300);
		}
	}
}

// Rides on as a player watching the road: steers toward the nearest prop named seek (within 25 ahead), passing
// wreckage on the side of that aim unless wreckage is what it seeks, and closes tutorials; stops once the screen
// shows until (or after the given seconds) and returns that screen.
static class Rider
{
	static float F(Group g) { return float.Parse(g.Value, CultureInfo.InvariantCulture); }

	public static string Ride(Game game, string seek, string until, double seconds = 30)
	{
		string screen = game.Run("screen");
		for (double t = 0; t < seconds && !screen.Contains(until); t += 0.1)
		{
			string step = "wait 0.1";
			Match bike = Regex.Match(screen, @"^bike: .*side (-?[\d.]+)", RegexOptions.Multiline);
			if (Game.Tappable(screen).Contains("Continue")) step = "tap Continue";
			else if (bike.Success)
			{
				float side = F(bike.Groups[1]), aim = side, near = 25;
				MatchCollection props = Regex.Matches(screen, @"(\w+) side (-?[\d.]+) ahead ([\d.]+)");
				foreach (Match m in props)
					if (m.Groups[1].Value == seek && F(m.Groups[3]) < near) { aim = F(m.Groups[2]); near = F(m.Groups[3]); }
				foreach (Match m in props)
					if (seek != "Wreckage" && m.Groups[1].Value == "Wreckage" && F(m.Groups[3]) < near && Math.Abs(aim - F(m.Groups[2])) < 3)
					{
						aim = Math.Clamp(F(m.Groups[2]) + (aim < F(m.Groups[2]) ? -3 : 3), -4.4f, 4.4f);
						break;
					}
				if (Math.Abs(aim - side) > 0.5f) step = "key " + (aim > side ? "RightArrow" : "LeftArrow") + " 0.1";
			}
			screen = game.Run(step, "screen");
		}
		return screen;
	}
}
