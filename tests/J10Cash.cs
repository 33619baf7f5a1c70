// J10: riding through a cash wad adds to the run's cash and its HUD text, doubled with the point doubler owned;
// the run's cash goes into the saved total when the run ends.
using Xunit;

public class J10Cash
{
	[Fact]
	public void CashWadCountsDoubleWithThePointDoublerAndIsSavedAtTheCrash()
	{
		using (Game game = new Game("i\tPointDoublerPref\t1"))
		{
			game.Run("tap Play", "hold SpeedUp", "wait 14");
			string screen = Rider.Ride(game, "CashWad", "text Cash: $2");
			Assert.Contains("text Cash: $20", screen);
			Assert.Contains("text WadCash: $20", game.Run("wait 1", "screen"));

			screen = Rider.Ride(game, "Wreckage", "state: Results", 40);
			Assert.Contains("text CashGained: Total Cash Saved: $20", game.Run("wait 0.5", "screen"));
		}
	}
}
