// J16: three objectives are active and shown on pause; a completed one is stamped, and pausing pays nothing;
// once all three are paid at Results, new goals follow.
using System.Linq;
using Xunit;

public class J16Objectives
{
	[Fact]
	public void PausingShowsTheObjectivesAndPaysNothing()
	{
		using (Game game = new Game("i\tObjectivesSet\t1", "i\tObjective1\t4", "i\tObjective2\t0", "i\tObjective3\t1"))
		{
			string s = game.Run("tap Play", "hold SpeedUp", "wait 8", "release", "key Escape 0.1", "wait 1", "screen");
			Assert.Equal(new[] { "Ride 100 meters", "Kill a zombie", "Kill 2 zombies in one run" }, Objectives(s));
			Assert.Contains("completed: Ride 100 meters", s);

			// Each pause builds a new panel; none of them pays the completed objective into saved cash.
			game.Run("tap Resume", "wait 1", "key Escape 0.1", "wait 1", "tap Resume", "wait 1");
			game.Restart();
			Assert.Contains("text SavedCash: $0", game.Run("tap Upgrade", "wait 1", "screen"));
		}
	}

	[Fact]
	public void OnceAllThreeArePaidNewGoalsFollow()
	{
		string[] old = { "Ride 100 meters", "Kill a zombie", "Kill 2 zombies in one run" };
		using (Game game = new Game("i\tObjectivesSet\t1", "i\tObjective1\t4", "i\tObjective2\t0", "i\tObjective3\t1", "i\tSINGLEZOMBIEKILL\t1", "i\tDOUBLEZOMBIEKILL\t1"))
		{
			string s = game.Run("tap Play", "hold SpeedUp", "wait 10", "release", "place Wreckage 10", "wait 3.5", "screen");
			Assert.Equal(old, Objectives(s));
			s = game.Run("wait 5", "screen");
			Assert.Contains("text CashGained: Total Cash Saved: $350", s);
			// The paid rows fade out as three new goals come in.
			Assert.Equal(3, Objectives(s).Except(old).Count());
		}
	}

	static string[] Objectives(string s)
	{
		return s.Split('\n').Where(l => l.StartsWith("text Objective: ")).Select(l => l.Substring(16).Trim()).ToArray();
	}
}
