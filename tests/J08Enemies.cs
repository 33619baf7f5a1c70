// J8: zombie hits cost health (the fifth crashes) unless charging; charged kills count for the kill objectives;
// a gargoyle crashes a plain bike.
// The populators lay zombies at random far ahead, so the test lays them on the road with `place` (scene data only).
using System.Text.RegularExpressions;
using Xunit;

public class J08Enemies
{
	// Rides on to full speed, lays zombies 6 ahead of the bike until one stands (half of those laid remove themselves
	// at once) and rides into it: a hit slows the bike by more than 3. The first hit pauses the game with the health
	// tip (closed with Continue); later ones don't.
	static string ZombieAhead(Game game, bool first = false)
	{
		string s = game.Run("wait 1.3", "screen");
		float speed = Game.Speed(s);
		for (int i = 0; i < 12 && !Regex.IsMatch(s, @"ahead: .*\bZombie -?0\.\d/5\.\d"); i++) s = game.Run("place Zombie 6", "wait 0.05", "screen");
		s = game.Run("wait 0.4", "screen");
		bool tip = s.Contains("text Tip: A zombie hit costs you health");
		if (tip)
		{
			Assert.Contains("state: InGame (paused)", s);
			s = game.Run("tap Continue", "wait 0.3", "screen");
		}
		Assert.Equal(first, tip);
		Assert.True(speed - Game.Speed(s) > 3);
		return s;
	}

	[Fact]
	public void ZombieHitsCostHealthUnlessChargingAndChargedKillsCount()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			// Without a charge each zombie hit slows the bike (the first shows the health tip); four don't crash it.
			string s = game.Run("tap Play");
			for (int i = 0; i < 4; i++) s = ZombieAhead(game, i == 0);
			Assert.DoesNotContain("crashed", s);

			// Charging, zombies ridden into explode without a hit and count as kills (the kill objective is stamped).
			s = game.Run("tap Boost", "screen");
			Assert.Contains("view: ChargeCam, wheelie", s);
			for (int i = 0; i < 20 && s.Contains("wheelie"); i++)
			{
				s = game.Run("place Zombie 8", "wait 0.3", "screen");
				Assert.DoesNotContain("crashed", s);
			}
			s = game.Run("tap Pause", "screen");
			Assert.Contains("completed: Kill a zombie", s);
			game.Run("tap Resume");

			// The fifth hit crashes the bike.
			Assert.Contains("view: ChaseCam, crashed", ZombieAhead(game));
		}
	}

	[Fact]
	public void AGargoyleCrashesAPlainBike()
	{
		using (Game game = new Game())
		{
			string s = game.Run("tap Play", "wait 1", "place Gargoyle 30", "wait 0.5", "screen");
			Assert.Matches(@"ahead: .*Gargoyle -?[\d.]+/", s);
			Assert.Contains("view: ChaseCam, crashed", game.Run("wait 2.5", "screen"));
		}
	}
}
