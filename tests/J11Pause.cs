// J11: Escape or the pause button stops game time and shows the pause overlay; Resume goes on, Quit ends.
using System.Linq;
using Xunit;

public class J11Pause
{
	[Fact]
	public void PauseHoldsTheRideAndShowsTheOverlay()
	{
		using (Game game = new Game())
		{
			string paused = game.Run("tap Play", "wait 2", "key Escape 0.1", "screen");
			Assert.Contains("state: InGame (paused)", paused);
			foreach (string b in new[] { "Resume", "Options", "Quit" }) Assert.Contains(b, Game.Tappable(paused));
			Assert.Equal(3, paused.Split('\n').Count(l => l.StartsWith("text Objective:")));

			// Steering and the speed dial do nothing while paused: the bike and the distance hold.
			string held = game.Run("key LeftArrow 1", "hold SpeedUp", "wait 1", "release", "screen");
			Assert.Equal(Game.Line(paused, "bike:"), Game.Line(held, "bike:"));
			Assert.Equal(Game.Line(paused, "text Distance:"), Game.Line(held, "text Distance:"));

			string resumed = game.Run("tap Resume", "wait 1", "screen");
			Assert.Contains("state: InGame\n", resumed.Replace("\r", ""));
			Assert.NotEqual(Game.Line(paused, "text Distance:"), Game.Line(resumed, "text Distance:"));

			Assert.Contains("state: InGame (paused)", game.Run("tap Pause", "screen"));
			Assert.DoesNotContain("state:", game.Run("tap Quit", "screen"));
		}
	}
}
