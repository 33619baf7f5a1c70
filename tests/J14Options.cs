// J14: the options change, show, apply and save; restart tutorials shows the tutorials again.
using System;
using Xunit;

public class J14Options
{
	[Fact]
	public void OptionsChangeShowAndSave()
	{
		using (Game game = new Game("i\tChargeTanks\t1", "i\tChargeDoneTutorialPref\t1"))
		{
			string s = game.Run("tap Options", "wait 1", "screen");
			Assert.Contains("Tilt Sensitivity: 2", s);
			Assert.Contains("Music Volume: 2", s);
			Assert.Contains("Controls: Tilt", s);

			game.Run("tap TiltSensitivity", "tap MusicVolume", "tap Controls");
			game.Restart();
			s = game.Run("tap Options", "wait 1", "screen");
			Assert.Contains("Tilt Sensitivity: 3", s);
			Assert.Contains("Music Volume: 3", s);
			Assert.Contains("Controls: Onscreen Touch", s);

			// Restart tutorials starts a ride in which the charge tutorial, already seen, shows again.
			s = game.Run("tap RestartTutorial", "wait 1", "screen");
			Assert.Contains("MoveLeft", Game.Tappable(s));
			Assert.Contains("Tip: Charging", game.Run("tap Boost", "wait 1", "screen"));
		}
	}

	// How far a short tilt moves the bike sideways after the given taps in Options.
	static float Tilted(params string[] options)
	{
		using (Game game = new Game())
		{
			game.Run("tap Options");
			game.Run(options);
			return Math.Abs(Game.Side(game.Run("tap Back", "tap Play", "wait 1", "tilt 0.3 0 0", "wait 0.1", "tilt 0 0 0", "screen")));
		}
	}

	[Fact]
	public void AHigherTiltSensitivityMovesTheBikeFurtherForTheSameTilt()
	{
		float plain = Tilted(), higher = Tilted("tap TiltSensitivity");
		Assert.True(plain > 0.5f);
		Assert.True(higher > plain + 0.2f);
	}
}
