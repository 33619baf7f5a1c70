// J14: the options change, show, apply and save; restart tutorials shows the tutorials again.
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
}
