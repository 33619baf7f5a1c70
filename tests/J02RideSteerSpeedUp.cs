// J2 ride the endless road, J3 steer, J4 speed up: Play, then ride, steer and hold the speed dial.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class J02RideSteerSpeedUp
{
	// The last number shown after the label (e.g. "side", "speed", "Distance:", "bike") in the output.
	static float Last(string output, string label)
	{
		// Matches the label, a space, an optional minus, digits and an optional fraction; the last
		// match wins, so with several screens the latest is read, e.g. "side 1.5" gives 1.5.
		return float.Parse(Regex.Matches(output, Regex.Escape(label) + @" (-?\d+(\.\d+)?)").Last().Groups[1].Value, CultureInfo.InvariantCulture);
	}

	// The road pieces on the last screen, the bike's one in brackets.
	static string[] Road(string output)
	{
		// Takes the latest "road: " text up to the next comma and splits it on spaces: one element
		// per piece, the bracketed one being the bike's.
		return Regex.Matches(output, @"road: ([^,]+),").Last().Groups[1].Value.Split(' ');
	}

	[Fact]
	public void J02TheBikeRidesTheRoadLaidAheadAndPassesAHundredMeters()
	{
		using (Game game = new Game("i\tObjective1\t4", "i\tObjective2\t1", "i\tObjective3\t2", "i\tObjectivesSet\t1"))
		{
			// The screen is taken on the Escape pause overlay, where objectives show; the second
			// Escape resumes the ride.
			string start = game.Run("tap Play", "wait 2", "key Escape 0.1", "screen", "key Escape 0.1");
			Assert.Contains("Objective: Ride 100 meters", start);
			Assert.DoesNotContain("completed: Ride 100 meters", start);
			string[] road = Road(start);
			Assert.Equal(6, road.Length);
			Assert.StartsWith("[", road[0]);

			// 18 seconds later the bracket sits on the second piece and the old first piece is
			// gone from the front two, so pieces are laid ahead and dropped behind.
			string ride = game.Run("wait 18", "screen");
			Assert.InRange(Last(ride, "Distance:"), 180, 200);
			Assert.InRange(Last(ride, "bike") - Last(start, "bike"), 160, 200);
			string[] now = Road(ride);
			Assert.Equal(6, now.Length);
			Assert.StartsWith("[", now[1]);
			Assert.DoesNotContain(road[0].Trim('[', ']'), now.Take(2));

			string paused = game.Run("key Escape 0.1", "screen");
			Assert.Contains("completed: Ride 100 meters", paused);
		}
	}

	[Fact]
	public void J03ArrowsTiltAndPadSteerWithinTheRoad()
	{
		using (Game game = new Game())
		{
			// One second of RightArrow ends exactly at 4.5, the road's edge; 0.3 seconds back then
			// moves it only 2.5 to 3, to between 1.5 and 2.
			Assert.Equal(4.5f, Last(game.Run("tap Play", "wait 1", "key RightArrow 1", "screen"), "side"));
			Assert.InRange(Last(game.Run("key LeftArrow 0.3", "screen"), "side"), 1.5f, 2);
			Assert.Equal(-4.5f, Last(game.Run("key LeftArrow 1.5", "screen"), "side"));
			Assert.InRange(Last(game.Run("tilt 0.5 0 0", "wait 0.2", "tilt 0 0 0", "screen"), "side"), -2, -0.5f);
			Assert.InRange(Last(game.Run("pad connect", "pad axis 1 0 0", "wait 0.5", "pad axis 0 0 0", "screen"), "side"), 3, 4.5f);
		}
	}

	[Fact]
	public void J03WreckageBesideTheBikeHoldsSteeringTowardIt()
	{
		using (Game game = new Game())
		{
			// Wreckage at distance 0, side 2.3 is beside the bike, so the right key leaves side
			// between 0 and 0.3.
			string s = game.Run("tap Play", "wait 1", "place Wreckage 0 2.3", "key RightArrow 0.2", "screen");
			Assert.Matches(@"ahead: .*\bWreckage 2\.\d", s);
			Assert.InRange(Last(s, "side"), 0, 0.3f);
			// Once it is passed, the bike steers that way again.
			Assert.True(Last(game.Run("wait 0.5", "key RightArrow 0.2", "screen"), "side") > 1.5f);
		}
	}

	[Fact]
	public void J03OnScreenButtonsSteerOnceOnInOptions()
	{
		using (Game game = new Game())
		{
			string screen = game.Run("tap Options", "tap Controls", "tap Back", "tap Play", "wait 1", "screen");
			Assert.Contains("MoveRight", Game.Tappable(screen));
			// With MoveRight on screen, a 0.5 second hold moves 3 to 4; the tilt after it leaves
			// side unchanged.
			float side = Last(game.Run("hold MoveRight", "wait 0.5", "release", "wait 0.1", "screen"), "side");
			Assert.InRange(side, 3, 4);
			Assert.Equal(side, Last(game.Run("tilt -0.5 0 0", "wait 0.5", "screen"), "side"));
		}
	}

	[Fact]
	public void J04HoldingTheDialRaisesTheSpeedUntilReleased()
	{
		using (Game game = new Game())
		{
			// Plain speed is 10; 1.5 seconds on SpeedUp reaches 14 to 15, and release brings it
			// back to exactly 10.
			float plain = Last(game.Run("tap Play", "wait 2", "screen"), "speed");
			Assert.Equal(10f, plain);
			Assert.InRange(Last(game.Run("hold SpeedUp", "wait 1.5", "screen"), "speed"), 14, 15);
			Assert.Equal(plain, Last(game.Run("release", "wait 2", "screen"), "speed"));
		}
	}
}
