// J13: buying upgrades spends saved cash, raises and saves levels, lights bars, greys out maxed rows and stocks charge tanks.
using System.Linq;
using Xunit;

public class J13Upgrades
{
	[Fact]
	public void BuyingSpendsCashRaisesLevelsAndStocksTanks()
	{
		using (Game game = new Game("i\tTotalCash\t5000", "i\tShotgunCocker\t2"))
		{
			// Rows: 1 ChargeVolume $500, 4 ShotgunCocker (level 2 of 3) $4000, 5 ChargeTanks $250.
			string s = game.Run("tap Upgrade", "wait 1", "tap Button#1", "tap Button#5", "tap Button#5", "tap Button#4", "wait 0.1", "screen");
			Assert.Contains("text SavedCash: $0", s);
			Assert.Contains("bar ChargeVolume: 1 of 4 lit", s);
			Assert.Contains("bar ShotgunCocker: 3 of 3 lit", s);
			Assert.Contains("text Stock: 2", s);
			Assert.Equal(4, Game.Tappable(s).Count(n => n.StartsWith("Button")));

			// Without enough cash nothing is bought; all of it is still there after a restart.
			game.Run("tap Button#1");
			game.Restart();
			s = game.Run("tap Upgrade", "wait 1", "screen");
			Assert.Contains("text SavedCash: $0", s);
			Assert.Contains("bar ChargeVolume: 1 of 4 lit", s);
			Assert.Contains("bar ShotgunCocker: 3 of 3 lit", s);
			Assert.Contains("text BoostCount: 2", game.Run("tap Back", "wait 1", "tap Play", "wait 1", "screen"));
		}
	}
}
