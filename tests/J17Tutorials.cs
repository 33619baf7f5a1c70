// J17: the charge tutorial shows on the first charge, pauses the game, closes with Continue and never shows again;
// the stomp tutorial on the first jump and the rival kick tutorial likewise show once.
using System;
using Xunit;

public class J17Tutorials
{
	static string Distance(string screen) { return Game.Line(screen, "text Distance:"); }

	[Fact]
	public void ChargeTutorialShowsOncePausesAndCloses()
	{
		using (Game game = new Game("i\tChargeTanks\t3"))
		{
			string shown = game.Run("tap Play", "wait 1", "tap Boost", "wait 1", "screen");
			Assert.Contains("state: InGame (paused)", shown);
			Assert.Contains("text Tip: Charging", shown);
			string later = game.Run("wait 1", "screen");
			Assert.Equal(Distance(shown), Distance(later));

			string closed = game.Run("tap Continue", "wait 1", "screen");
			Assert.DoesNotContain("Tip:", closed);
			Assert.DoesNotContain("(paused)", closed);
			Assert.NotEqual(Distance(later), Distance(closed));

			// Later charges (each spends a tank), in this run and after a restart, show no tutorial.
			string again = game.Run("wait 2", "tap Boost", "wait 1", "screen");
			Assert.Contains("text BoostCount: 1", again);
			Assert.DoesNotContain("Tip:", again);
			game.Restart();
			again = game.Run("tap Play", "wait 1", "tap Boost", "wait 1", "screen");
			Assert.Contains("text BoostCount: 0", again);
			Assert.DoesNotContain("Tip:", again);
		}
	}

	[Fact]
	public void StompTutorialShowsOnTheFirstJumpOnly()
	{
		using (Game game = new Game("i\tHealthTutorialPref\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			game.Run("tap Play", "wait 1");
			J05Charge.Jump(game);
			string s = game.Run("wait 0.5", "screen");
			Assert.Contains("state: InGame (paused)", s);
			Assert.Contains("text Tip: Land on zombies", s);
			Assert.DoesNotContain("Tip:", game.Run("tap Continue", "wait 2", "screen"));

			J05Charge.Jump(game);
			Assert.DoesNotContain("Tip:", game.Run("wait 0.5", "screen"));
		}
	}

	[Fact]
	public void RivalKickTutorialShowsOnceAcrossARestart()
	{
		using (Game game = new Game(J07Rival.Seed, J07Rival.Saved))
		{
			J07Rival.MeetRival(game);
			J07Rival.Approach(game, x => x.Contains(J07Rival.Tip));
			game.Run("tap Kick");

			game.Restart();
			J07Rival.MeetRival(game);
			// Where the tip came the first time: the rival within 1.5 of the bike.
			J07Rival.Approach(game, x => x.Contains(J07Rival.Tip) || Math.Sqrt(Math.Pow(J07Rival.Rival(x, "side"), 2) + Math.Pow(J07Rival.Rival(x, "ahead"), 2)) < 1.2);
			Assert.DoesNotContain(J07Rival.Tip, game.Run("wait 0.1", "screen"));
		}
	}
}
