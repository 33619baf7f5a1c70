// Drives the game the way a player does: command lines into the host's runner, the screen text back.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	readonly string m_prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly int m_seed;
	Runner m_runner;

	// A fresh start with its own saved progress (none, or the given "type<TAB>key<TAB>value" lines).
	public Game(params string[] savedPrefs) : this(1, savedPrefs) { }

	// The same on the road that random seed draws (the populators lay their props at random).
	public Game(int seed, params string[] savedPrefs)
	{
		m_seed = seed;
		if (savedPrefs.Length > 0) File.WriteAllLines(m_prefs, savedPrefs);
		Restart();
	}

	// Starts the host again on the same saved progress.
	public void Restart() { m_runner = new Runner(m_prefs, m_seed); }

	public string Run(params string[] lines)
	{
		string output = m_runner.Run(lines);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	// The last line of the output that starts so (the last screen's, where screens repeat it).
	public static string Line(string output, string start) { return output.Split('\n').Last(l => l.StartsWith(start)); }

	// The number the pattern's first group finds in the output.
	public static float Num(string output, string pattern)
	{
		return float.Parse(Regex.Match(output, pattern).Groups[1].Value, CultureInfo.InvariantCulture);
	}

	// The first screen in the output: the bike's side (from the road's centre line, right positive).
	public static float Side(string output) { return Num(output, @"bike: .*side (-?[\d.]+)"); }

	// The last screen in the output: the names on its tappable line.
	public static string[] Tappable(string output)
	{
		return Line(output, "tappable:").Substring(10).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
	}

	// The last screen in the output: the bike's speed.
	public static float Speed(string output)
	{
		string bike = Line(output, "bike:");
		return float.Parse(bike.Substring(bike.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
	}

	public void Dispose() { File.Delete(m_prefs); }
}
