using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// Starts the game and reads commands from standard input, one a line, until input ends:
	/// tap NAME, drag FROM TO SECONDS, wait SECONDS, state, list, set OBJECT FIELD VALUE, quit.
	/// Progress is kept in the file given by --prefs (or GAME_PREFS), by default in the user's
	/// local application data.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
			int seed = 1;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--prefs") prefs = args[++i];
				else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			}
			if (string.IsNullOrEmpty(prefs))
				prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "air-combat", "prefs.txt");

			Console.Out.WriteLine("progress kept in " + prefs);
			Session game = Session.Start(prefs, Console.Out, seed);
			string line;
			while (!game.Ended && (line = Console.In.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.Out.WriteLine("> " + line.Trim());
				game.Command(line);
			}
			return 0;
		}
	}
}
