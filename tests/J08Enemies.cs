// J8: zombie hits cost health (the fifth crashes) unless charging; charged kills count for the kill objectives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

// Rides as a player who watches the road line of the screen: steers onto what it wants, around what crashes and
// around crates (their weapons and tutorials would get in the way).
public static class RoadAhead
{
	static readonly string[] hazards = { "Wreckage", "Ghoul", "Gargoyle", "ZombieArm" };

	// The last screen's props ahead: name, side (right of the bike) and distance ahead.
	public static List<(string name, float side, float ahead)> Things(string screen)
	{
		string line = screen.Split('\n').LastOrDefault(l => l.StartsWith("ahead: ")) ?? "ahead: ";
		return line.Substring(7).Split(", ", StringSplitOptions.RemoveEmptyEntries).Select(t =>
		{
			string[] p = t.Split(' ', '/');
			return (p[0], float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
		}).ToList();
	}

	// The bike's speed in the last screen.
	public static float Speed(string screen)
	{
		string bike = screen.Split('\n').Last(l => l.StartsWith("bike:"));
		return float.Parse(bike.Substring(bike.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
	}

	// One short stretch of riding: steers onto the nearest `target` ahead unless a hazard is close, then rides on.
	public static string Step(Game game, string screen, string target, float seconds = 0.25f)
	{
		var road = Things(screen);
		var near = road.Where(t => t.ahead > 1 && t.ahead < 14);
		var hazard = near.Where(t => (hazards.Contains(t.name) || t.name.EndsWith("Crate")) && Math.Abs(t.side) < 3).OrderBy(t => t.ahead).FirstOrDefault();
		var goal = near.Where(t => t.name == target).OrderBy(t => t.ahead).FirstOrDefault();
		float move = hazard.name != null ? (hazard.side > 0 ? hazard.side - 3.2f : hazard.side + 3.2f) : goal.name != null ? goal.side : 0;
		List<string> lines = new List<string>();
		if (Math.Abs(move) > 0.3f) lines.Add(string.Format(CultureInfo.InvariantCulture, "key {0} {1:0.00}", move > 0 ? "RightArrow" : "LeftArrow", Math.Abs(move) / 10));
		if (Game.Tappable(screen).Contains("Continue")) lines.Add("tap Continue");
		lines.Add("wait " + seconds.ToString(CultureInfo.InvariantCulture));
		lines.Add("screen");
		return game.Run(lines.ToArray());
	}
}

public class J08Enemies
{

	[Fact]
	public void ZombieHitsCostHealthUnlessChargingAndChargedKillsCount()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			// Without a charge each zombie hit slows the bike (the first shows the health tip); four don't crash it.
			string s = game.Run("tap Play", "screen");
			int hits = 0;
			for (int i = 0; i < 400 && hits < 4; i++)
			{
				float speed = RoadAhead.Speed(s);
				s = RoadAhead.Step(game, s, "Zombie");
				if (speed - RoadAhead.Speed(s) > 3 && ++hits == 1) Assert.Contains("A zombie hit costs you health", s);
			}
			Assert.Equal(4, hits);
			Assert.DoesNotContain("crashed", s);

			// Charging, zombies ridden into explode without a hit and count as kills (the kill objective is stamped).
			for (int i = 0; i < 200 && !RoadAhead.Things(s).Any(t => t.name == "Zombie" && t.ahead < 12 && Math.Abs(t.side) < 1); i++)
				s = RoadAhead.Step(game, s, "Zombie");
			s = game.Run("tap Boost", "screen");
			for (int i = 0; i < 40 && s.Contains("wheelie"); i++)
			{
				s = RoadAhead.Step(game, s, "Zombie");
				Assert.DoesNotContain("crashed", s);
			}
			s = game.Run("tap Pause", "screen");
			Assert.Contains("completed: Kill a zombie", s);
			s = game.Run("tap Resume", "wait 1", "screen");

			// The fifth hit crashes the bike.
			for (int i = 0; i < 200 && !s.Contains("crashed"); i++)
			{
				float speed = RoadAhead.Speed(s);
				s = RoadAhead.Step(game, s, "Zombie");
				if (speed - RoadAhead.Speed(s) > 3) hits++;
			}
			Assert.Contains("view: ChaseCam, crashed", s);
			Assert.Equal(5, hits);
		}
	}
}
