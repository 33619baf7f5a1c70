// J20: Quit and Escape on the menu end the host; Feedback and Twitter open their links.
using Xunit;

public class J20Quit
{
	[Fact]
	public void QuitAndEscapeEndTheHostAndTheLinksOpen()
	{
		using (Game game = new Game())
		{
			string output = game.Run("tap Feedback", "tap Twitter", "screen");
			Assert.Equal(2, output.Split("OpenURL: https://twitter.com/examplestudio").Length - 1);
			Assert.Contains("state: Menu", output);

			Assert.DoesNotContain("> screen", game.Run("tap Quit", "screen"));
			game.Restart();
			Assert.DoesNotContain("> screen", game.Run("key Escape 0.1", "screen"));
		}
	}
}
