using System;

/// <summary>
/// The game from a console: builds the scenes, then reads commands, one a line, until "quit", the
/// game quits or the input ends (which quits the app). The progress is kept in player.prefs (or
/// --prefs PATH).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else
			{
				Console.WriteLine("usage: player [--prefs PATH]   then, one a line: " + Runner.Usage);
				return 2;
			}
		}
		Runner runner = new Runner(prefs);
		runner.Echo = true;
		runner.Start();
		string line;
		while (!runner.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line.Trim());
			runner.Do(line);
		}
		// The end of the input closes the app as a person would: the game saves on quitting.
		if (!runner.Quit)
			runner.Do("quit");
		return 0;
	}
}
