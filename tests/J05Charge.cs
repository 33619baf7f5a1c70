// J5: a charge tank starts the wheelie and the charge camera; the ChargeVolume upgrade makes it last; fuel adds a charge.
using Xunit;

public class J05Charge
{
	static int Tanks(string screen)
	{
		return int.Parse(Game.Line(screen, "text BoostCount: ").Substring(17));
	}

	[Fact]
	public void BoostStartsAWheelieThatTheChargeVolumeUpgradeStretches()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeVolume\t4", "i\tChargeDoneTutorialPref\t1"))
		{
			string s = game.Run("tap Play", "wait 1", "screen");
			Assert.Contains("text BoostCount: 1", s);
			Assert.Contains("view: ChaseCam", s);

			s = game.Run("tap Boost", "wait 0.5", "screen");
			Assert.Contains("view: ChargeCam, wheelie", s);
			Assert.Contains("text BoostCount: 0", s);
			Assert.True(Game.Speed(s) > 20);

			// At full ChargeVolume a tank lasts about 3.3 seconds (1 without the upgrade).
			s = game.Run("wait 2", "screen");
			Assert.Contains("view: ChargeCam, wheelie", s);
			s = game.Run("wait 1.5", "screen");
			Assert.Contains("view: ChaseCam", s);
			Assert.DoesNotContain("wheelie", s);

			// No tank left: the button does nothing.
			s = game.Run("tap Boost", "wait 0.5", "screen");
			Assert.DoesNotContain("wheelie", s);
		}
	}

	[Fact]
	public void FuelPickedUpWhileChargingIsKeptAndTheSavedTanksNeverGoBelowZero()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeVolume\t4", "i\tChargeDoneTutorialPref\t1"))
		{
			string s = game.Run("tap Play", "wait 1", "tap Boost", "screen");
			Assert.Equal(0, Tanks(s));
			s = game.Run("place Fuel 12", "wait 1", "screen");
			Assert.Contains("view: ChargeCam, wheelie", s);
			int picked = Tanks(s);
			Assert.True(picked > 0);

			// The picked-up charges are there to use once the tank's charge is over.
			for (int i = 0; i < 40 && s.Contains("wheelie"); i++)
				s = game.Run("wait 0.25", "screen");
			picked = Tanks(s);
			s = game.Run("tap Boost", "screen");
			Assert.Contains("wheelie", s);
			Assert.Equal(picked - 1, Tanks(s));

			game.Restart();
			Assert.Contains("text BoostCount: 0", game.Run("tap Play", "wait 0.5", "screen"));
		}
	}
}
