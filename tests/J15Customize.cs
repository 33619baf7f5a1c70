// J15: Customize changes the player's bike (looks and type); the choice is saved and kept after a restart.
using Xunit;

public class J15Customize
{
	[Fact]
	public void LooksAndBikeTypeChangeTheBikeAndStaySavedAfterARestart()
	{
		using (Game game = new Game())
		{
			string screen = game.Run("tap Customize", "tap NextBiker", "tap PrevBike", "tap BikeType", "screen");
			Assert.Contains("state: Customize", screen);
			Assert.Contains("bike: cruiser, rider Rider2, motorcycle Cruiser3", screen);
			screen = game.Run("tap Back", "screen");
			Assert.Contains("state: Menu", screen);
			Assert.Contains("bike: cruiser, rider Rider2, motorcycle Cruiser3", screen);

			// Reopening the screen after a restart keeps the saved looks: the next motorcycle wraps to the first.
			game.Restart();
			Assert.Contains("bike: cruiser, rider Rider2, motorcycle Cruiser3", game.Run("screen"));
			screen = game.Run("tap Customize", "tap NextBike", "tap BikeType", "tap Back", "screen");
			Assert.Contains("bike: sport, rider SportRider2, motorcycle SportBike1", screen);
		}
	}
}
