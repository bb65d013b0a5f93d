/*
 * Prepares a run from the command line: an optional save folder from GOAT_SAVE_DIR, then one of
 * the two scenes, then one command per line of standard input until it ends.
 */
using System;
using System.Globalization;
using UnityEngine;

// Builds the scene the arguments name, then runs each line of standard input as a command.
public static class Program
{
	public static int Main (string[] args)
	{
		string dir = Environment.GetEnvironmentVariable ("GOAT_SAVE_DIR");
		if (!string.IsNullOrEmpty (dir)) {
			Application.persistentDataPath = dir;
			UserPrefs.Load ();
		}
		bool menu = args.Length == 1 && args [0] == "menu", career = args.Length == 4;
		Variables.ModeType mode = 0;
		Variables.LevelType type = 0;
		int level = 0;
		try {
			// With play, CAREERMODE must appear exactly when there are four words. So play
			// CAREERMODE alone fails, and so does play FREEMODE 3 Humans.
			if (!menu && (args [0] != "play" || (args [1] == "CAREERMODE") != career))
				throw new ArgumentException ();
			if (!menu)
				mode = Enum.Parse<Variables.ModeType> (args [1]);
			if (career) {
				level = int.Parse (args [2], CultureInfo.InvariantCulture);
				type = Enum.Parse<Variables.LevelType> (args [3]);
			}
		} catch (Exception) {
			Console.Error.WriteLine ("usage: play FREEMODE | play KILLERMODE | play CAREERMODE <level> <LevelType> | menu");
			// Any bad argument, including no argument at all, ends here with exit code 1.
			return 1;
		}
		if (menu)
			Scenes.BuildMenu ();
		else
			Scenes.BuildGameplay (mode, level, type);
		string line;
		while ((line = Console.ReadLine ()) != null)
			Commands.Execute (line);
		return 0;
	}
}
