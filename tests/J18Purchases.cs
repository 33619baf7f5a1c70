// J18: the store stand-in answers unpaid, so the coin packs, the point doubler and the full version grant
// nothing; set paid by the test, a coin pack adds its cash and the doubler doubles a cash wad pickup.
using Xunit;

public class J18Purchases
{
	const string Doubler = PurchasePointDoubler.CoinDoublerPurchaseName;
	static readonly string Cash1 = Doubler.Replace("doublecash", "purchasecash1"), Cash4 = Doubler.Replace("doublecash", "purchasecash4");

	[Fact]
	public void UnpaidStoreGrantsNothingAndTheGameGoesOn()
	{
		using (Game game = new Game())
		{
			string screen = game.Run("tap Coins", "screen");
			foreach (string b in new[] { "Coins5000", "Coins30000", "Coins300000", "Coins1000000", "Back" })
				Assert.Contains(b, Game.Tappable(screen));

			string output = game.Run("tap Coins1000000", "tap Back", "tap PointDoubler", "tap FullVersion", "wait 0.5", "screen");
			Assert.Contains("purchase of " + Cash4 + " failed", output);
			Assert.Contains("purchase of " + Doubler + " failed", output);
			Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
			Assert.Contains("state: Menu", output);
			Assert.Contains("PointDoubler", Game.Tappable(output));
			Assert.Contains("FullVersion", Game.Tappable(output));
			Assert.Contains("text SavedCash: $0", game.Run("tap Upgrade", "wait 1", "screen"));

			screen = game.Run("tap Back", "wait 1", "tap Play", "wait 3", "screen");
			Assert.Contains("state: InGame", screen);
			Assert.Contains("text Cash: $0", screen);
		}
	}

	[Fact]
	public void PaidStoreAddsCoinPackCashAndTheDoublerDoublesPickups()
	{
		try
		{
			using (Game game = new Game())
			{
				Store.Paid = new[] { Cash1 };
				game.Run("tap Coins", "tap Coins5000", "tap Back");
				Assert.Contains("text SavedCash: $5000", game.Run("tap Upgrade", "wait 1", "screen"));

				Store.Paid = new[] { Doubler };
				string screen = game.Run("tap Back", "wait 1", "tap PointDoubler", "wait 0.1", "screen");
				Assert.DoesNotContain("PointDoubler", Game.Tappable(screen));
				Assert.DoesNotContain("FullVersion", Game.Tappable(screen));

				// Saved: after a restart on an unpaid store the doubler is still owned; a cash wad worth 10 counts 20.
				Store.Paid = new string[0];
				game.Restart();
				Assert.DoesNotContain("PointDoubler", Game.Tappable(game.Run("screen")));
				screen = game.Run("tap Play", "wait 1", "place CashWad 8", "wait 2", "screen");
				Assert.Contains("text Cash: $20", screen);
			}
		}
		finally { Store.Paid = new string[0]; }
	}
}
