// J1: starting the host shows the title menu; Play starts a ride.
using Xunit;

public class J01Start
{
	[Fact]
	public void StartShowsTheTitleMenuAndPlayStartsTheRide()
	{
		using (Game game = new Game())
		{
			string screen = game.Run("screen");
			Assert.Contains("state: Menu", screen);
			// Tappable reads the last "tappable:" line, here that of the only screen taken.
			string[] buttons = Game.Tappable(screen);
			foreach (string b in new[] { "Play", "Upgrade", "Options", "Customize", "Quit", "Feedback", "Twitter", "Coins", "PointDoubler", "FullVersion" })
				Assert.Contains(b, buttons);

			// The wait lets the ride start; Pause showing and Play gone from the tappable line
			// show that the menu gave way to the ride.
			screen = game.Run("tap Play", "wait 3", "screen");
			Assert.Contains("state: InGame", screen);
			Assert.Contains("Pause", Game.Tappable(screen));
			Assert.DoesNotContain("Play", Game.Tappable(screen));
		}
	}
}
