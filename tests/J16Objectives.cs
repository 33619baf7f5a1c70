// J16: three objectives are active and shown on pause; a completed one is stamped, and pausing pays nothing.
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
			Assert.Equal(new[] { "Ride 100 meters", "Kill a zombie", "Kill 2 zombies in one run" },
				s.Split('\n').Where(l => l.StartsWith("text Objective: ")).Select(l => l.Substring(16).Trim()));
			Assert.Contains("completed: Ride 100 meters", s);

			// Each pause builds a new panel; none of them pays the completed objective into saved cash.
			game.Run("tap Resume", "wait 1", "key Escape 0.1", "wait 1", "tap Resume", "wait 1");
			game.Restart();
			Assert.Contains("text SavedCash: $0", game.Run("tap Upgrade", "wait 1", "screen"));
		}
	}
}
