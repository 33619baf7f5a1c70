// The start: plays the engine's part. Usage: Host [prefs-file], commands on standard input, one a line.
using System;

static class Program
{
	static int Main(string[] args)
	{
		Runner r = new Runner(args.Length > 0 ? args[0] : "prefs.txt");
		Console.Write(r.Run());
		string line;
		while (!r.Done && (line = Console.ReadLine()) != null) Console.Write(r.Run(line));
		return 0;
	}
}
