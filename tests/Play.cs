/*
 * Test helpers that reset static game state, build a gameplay or menu scene, then run text
 * commands and capture their console output.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds a scene through the example with fresh saved settings and game state, and runs typed
/// commands, returning what they printed.
/// </summary>
static class Play
{
	static void Fresh ()
	{
		// Each reset points saved data at a new empty temporary directory, so settings loaded next
		// cannot come from an earlier test.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ("goat").FullName;
		UserPrefs.Load ();
		// These statics outlive a single test, which is why the assembly runs tests one at a time.
		Variables.currentGift = Variables.selectedTextureIndex = 0;
		Variables.isGiftBtnSource = Variables.isTextureUnlockBtnSource = Variables.isFreeCoinsBtnSource = false;
		Variables.isBtnRestoreSource = Variables.neverRateUs = false;
		MenuManager.Avaliable = true;
		BillingService.paid = false;
	}

	public static void Gameplay (Variables.ModeType mode, int level = 0, Variables.LevelType type = Variables.LevelType.Humans)
	{
		Fresh ();
		Scenes.BuildGameplay (mode, level, type);
	}

	public static void Menu ()
	{
		Fresh ();
		Scenes.BuildMenu ();
	}

	public static string Do (params string[] lines)
	{
		StringWriter output = new StringWriter ();
		TextWriter console = System.Console.Out;
		// Everything the commands write to the console lands in the returned string.
		System.Console.SetOut (output);
		try {
			foreach (string line in lines)
				Commands.Execute (line);
		} finally {
			// Restored in finally so a throwing command leaves the real console in place.
			System.Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static GameObject Find (string name)
	{
		return Commands.Find (name);
	}

	public static T Get<T> (string name) where T : Component
	{
		return Commands.Find (name).GetComponent<T> ();
	}
}
