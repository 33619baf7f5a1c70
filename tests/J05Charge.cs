// J5: a charge tank starts the wheelie and the charge camera; the ChargeVolume upgrade makes it last; fuel adds a charge;
// a charging bike passes through wreckage; landing from a ramp on zombies crushes them and starts a free charge.
using System;
using System.Globalization;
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

	[Fact]
	public void AChargingBikePassesThroughWreckage()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			string s = game.Run("tap Play", "wait 1", "tap Boost", "place Wreckage 12", "wait 2", "screen");
			Assert.DoesNotContain("crashed", s);
			Assert.DoesNotMatch(@"\bWreckage -?[\d.]+/", s);
		}
	}

	// Lays a road block 20 ahead, steers onto its ramp (which the block's Place sets in a random lane) as it
	// comes near and rides on until the bike leaves the ground: the jump camera; returns that screen.
	internal static string Jump(Game game)
	{
		string s = game.Run("place CarBlockArea 20", "wait 0.8", "screen");
		float ramp = Game.Num(s, @"CarRamp (-?[\d.]+)/");
		s = game.Run(string.Format(CultureInfo.InvariantCulture, "key {0} {1:0.00}", ramp > 0 ? "RightArrow" : "LeftArrow", Math.Abs(ramp) / 10), "screen");
		for (int i = 0; i < 30 && !s.Contains("view: JumpCamera"); i++) s = game.Run("wait 0.1", "screen");
		Assert.Contains("view: JumpCamera", s);
		return s;
	}

	[Fact]
	public void LandingFromARampOnZombiesCrushesThemAndStartsAFreeCharge()
	{
		using (Game game = new Game("i\tHealthTutorialPref\t1", "i\tStompTutorialPref\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			game.Run("tap Play", "wait 1");
			string s = Jump(game);
			Assert.DoesNotContain("wheelie", s);
			// Zombies where the bike comes down (half of those laid remove themselves at once).
			string lane = Game.Side(s).ToString(CultureInfo.InvariantCulture);
			s = game.Run("place Zombie 3 " + lane, "place Zombie 4 " + lane, "place Zombie 5 " + lane, "place Zombie 6 " + lane, "wait 0.6", "screen");
			Assert.Contains("view: ChargeCam, wheelie", s);
			Assert.Contains("text BoostCount: 0", s);
		}
	}
}
