// J10: riding through a cash wad adds its value to the run's cash and its HUD text, doubled with the point doubler owned;
// the run's cash goes into the saved total when the run ends. The test lays the wad and the wreckage on the road
// with `place` (scene data only).
using Xunit;

public class J10Cash
{
	[Fact]
	public void CashWadCountsDoubleWithThePointDoublerAndIsSavedAtTheCrash()
	{
		using (Game game = new Game("i\tPointDoublerPref\t1"))
		{
			string screen = game.Run("tap Play", "wait 1", "place CashWad 8", "wait 1", "screen");
			Assert.Contains("text Cash: $20", screen);
			Assert.Contains("text WadCash: $20", game.Run("wait 1", "screen"));

			screen = game.Run("place Wreckage 8", "wait 4", "screen");
			Assert.Contains("state: Results", screen);
			Assert.Contains("text CashGained: Total Cash Saved: $20", game.Run("wait 0.5", "screen"));
		}
	}

	[Fact]
	public void CashWadPaysItsPlainValueWithoutTheDoubler()
	{
		using (Game game = new Game())
		{
			Assert.Contains("text Cash: $10", game.Run("tap Play", "wait 1", "place CashWad 8", "wait 1", "screen"));
		}
	}
}
