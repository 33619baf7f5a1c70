// J7: after 500 units the rival rides in, taunts in its close-up (no steering meanwhile), then rides beside
// the player and kicks; the Kick button or a pad shoulder knocks it off, completing BIKEKNOCKER; the kick
// tutorial shows once.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class J07Rival
{
	// A returning player who has seen the other tutorials; BIKEKNOCKER is the first objective.
	internal static readonly string[] Saved = { "i\tObjective1\t8", "i\tObjective2\t1", "i\tObjective3\t2", "i\tObjectivesSet\t1",
		"i\tHealthTutorialPref\t1", "i\tStompTutorialPref\t1", "i\tChargeDoneTutorialPref\t1", "i\tShotgunTutorialPref\t1", "i\tShotgunTutorialPrefController\t1" };
	internal const string Tip = "Tap Kick when he is beside you";
	// A road on which the rider, dodging as below, reaches the rival.
	internal const int Seed = 11;

	static string Key(float move)
	{
		return string.Format(CultureInfo.InvariantCulture, "key {0} {1:0.000}", move > 0 ? "RightArrow" : "LeftArrow", Math.Min(Math.Abs(move) / 10, 0.1f));
	}

	// The free lane (clear of what stands just ahead) nearest to `prefer`, not going the way `block` the bike would not go.
	static float Lane(string screen, float prefer, int block)
	{
		float side = Game.Side(screen);
		var ahead = Regex.Matches(Regex.Match(screen, "ahead: (.*)").Groups[1].Value, @"(\w+) (-?[\d.]+)/(-?[\d.]+)").Cast<Match>()
			.Select(m => new { wide = m.Groups[1].Value == "Wreckage" || m.Groups[1].Value == "ZombieArm", at = side + float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), dist = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) })
			.Where(h => h.dist > -1 && h.dist < 12).ToList();
		float best = side, bestGap = -1;
		for (float lane = -4.5f; lane <= 4.5f; lane += 0.5f)
		{
			float gap = ahead.Count == 0 ? 99 : ahead.Min(h => Math.Abs(h.at - lane) - (h.wide ? 3f : 2.3f));
			if (block != 0 && Math.Sign(lane - side) == block) continue;
			if (gap > 0 && bestGap > 0 ? Math.Abs(lane - prefer) < Math.Abs(best - prefer) : gap > bestGap) { best = lane; bestGap = gap; }
		}
		return best;
	}

	// Rides on as a player would until `until` holds, steering to the free lane nearest to `prefer`; returns that screen.
	static string Ride(Game game, Func<string, bool> until, Func<string, float> prefer, int steps)
	{
		string s = game.Run("screen");
		int block = 0;
		for (int i = 0; i < steps && !until(s); i++)
		{
			Assert.Contains("state: InGame", s);
			float side = Game.Side(s), to = Lane(s, prefer(s), block);
			string next = game.Run(Math.Abs(to - side) < 0.3f ? "wait 0.1" : Key(to - side), "screen");
			if (Math.Abs(to - side) >= 0.3f) block = Game.Side(next) == side ? Math.Sign(to - side) : 0;
			s = next;
		}
		Assert.True(until(s), "never got there");
		return s;
	}

	static float Stay(string s) { return Game.Side(s); }

	// Rides until the rival comes (past 500 units) and has taunted: the view on its close-up, no steering
	// meanwhile; then the intro ends and the bike steers again.
	internal static void MeetRival(Game game)
	{
		game.Run("tap Play", "hold SpeedUp");
		string s = Ride(game, x => x.Contains("rival:"), Stay, 600);
		Assert.True(Game.Num(s, @"text Distance: (\d+)") >= 480);
		Assert.Contains("Kick", Game.Tappable(s));
		game.Run("release");

		s = Ride(game, x => x.Contains("view: RivalCam"), Stay, 100);
		float side = Game.Side(s);
		s = game.Run("key LeftArrow 0.1", "key RightArrow 0.2", "screen");
		Assert.Contains("view: RivalCam", s);
		Assert.Equal(side, Game.Side(s));

		s = Ride(game, x => x.Contains("view: ChaseCam"), Stay, 100);
		side = Game.Side(s);
		Assert.True(side != Game.Side(game.Run("key LeftArrow 0.1", "screen")) || side != Game.Side(game.Run("key RightArrow 0.1", "screen")));
	}

	internal static float Rival(string s, string what) { return Game.Num(s, "rival: .*" + what + @" (-?[\d.]+)"); }

	// Rides near the middle, dodging, until the rival is beside (then towards it) and `until` holds.
	internal static string Approach(Game game, Func<string, bool> until)
	{
		return Ride(game, until, x => Math.Abs(Rival(x, "ahead")) < 3 && Math.Abs(Rival(x, "side")) < 4 ? Game.Side(x) + Rival(x, "side") : 0, 300);
	}

	// Kicks, riding back beside the rival after a miss, until it is off the road; counts the kick tutorials seen.
	static string KickOff(Game game, string s, Func<string, string> kick, out int tutorials)
	{
		tutorials = 0;
		for (int i = 0; i < 20 && s.Contains("rival:"); i++)
		{
			if (s.Contains(Tip)) tutorials++;
			s = game.Run(kick(s), "wait 0.2", "screen");
			if (s.Contains("rival:")) s = Approach(game, x => x.Contains(Tip) || !x.Contains("rival:") || Math.Abs(Rival(x, "side")) < 1.5f);
		}
		Assert.DoesNotContain("rival:", s);
		return s;
	}

	[Fact]
	public void RivalComesTauntsAndTheKickButtonKnocksItOff()
	{
		using (Game game = new Game(Seed, Saved))
		{
			MeetRival(game);
			// Beside the rival the kick tutorial shows (once); Kick closes it and kicks until the rival is off.
			int tutorials;
			string s = KickOff(game, Approach(game, x => x.Contains(Tip)), x => "tap Kick", out tutorials);
			Assert.Equal(1, tutorials);

			// BIKEKNOCKER is stamped completed on the pause overlay.
			s = game.Run("key Escape 0.05", "wait 1", "screen");
			Assert.Contains("completed: Kick a rival off his bike", s);
		}
	}

	[Fact]
	public void PadShoulderKnocksTheRivalOffWhileBesideItTheRivalKicks()
	{
		using (Game game = new Game(Seed, Saved))
		{
			game.Run("pad connect");
			MeetRival(game);
			// The rival is on the right: the left shoulder closes the tutorial, and its kick swings right, toward
			// the rival, and knocks it off.
			string s = Approach(game, x => x.Contains(Tip));
			Assert.True(Rival(s, "side") > 0);
			s = game.Run("pad L1 0.05", "wait 0.5", "screen");
			Assert.DoesNotContain(Tip, s);
			Assert.DoesNotContain("rival:", s);

			// Next time, beside the player the rival kicks, pushing the bike away from it; the shoulder on its side
			// knocks it off.
			game.Restart();
			game.Run("pad connect");
			MeetRival(game);
			s = Approach(game, x => Math.Abs(Rival(x, "side")) < 1.5f && Math.Abs(Rival(x, "ahead")) < 1);
			bool right = Rival(s, "side") > 0;
			float side = Game.Side(s);
			for (int i = 0; i < 30 && Math.Abs(Game.Side(s) - side) < 1.5f; i++) s = game.Run("wait 0.1", "screen");
			Assert.Contains("rival:", s);
			Assert.True(right ? Game.Side(s) < side - 1.5f : Game.Side(s) > side + 1.5f);
			KickOff(game, s, x => Rival(x, "side") > 0 ? "pad R1 0.05" : "pad L1 0.05", out _);
		}
	}
}
