/*
 * Keeps the saved keys in static fields. The static constructor runs Load before any field is
 * first read, so each field holds either its stored value or the default given in Load. Callers
 * change the fields directly and then call Save. Save writes every field back under the same key
 * and flushes PlayerPrefs. Calling Load again drops unsaved changes.
 */
using UnityEngine;

/// <summary>
/// Saved settings and progress. They are read from PlayerPrefs when the class is first used and
/// written back by Save().
/// </summary>
public static class UserPrefs
{
	// Build flag, not saved.
	public static readonly bool isAmazonBuild = false;

	public static int totalScore;
	public static int totalCoins;
	public static int playerID;
	public static int currentEpisode;
	public static int currentLevel;
	public static float KillerModeTime;
	public static bool[] playerUnlockArray;
	public static bool[] playerTextures;
	public static bool isSound;
	public static bool isMusic;
	public static bool isRatesUS;
	public static bool isIgnoreAds;
	public static bool cameratutorial1;
	public static bool joysticktutorial;
	public static bool jumptutorial;
	public static bool attacktutorial;

	static UserPrefs()
	{
		Load();
	}

	public static void Load()
	{
		totalScore = PlayerPrefs.GetInt("totalScore", 0);
		totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
		playerID = PlayerPrefs.GetInt("playerID", 0);
		// Episodes count from 1, while levels count from 0, when nothing is stored yet.
		currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
		KillerModeTime = PlayerPrefs.GetFloat("KillerModeTime", 60f);
		// Arrays are kept as one 0/1 character per entry; only player 0 and skin 0 start unlocked.
		playerUnlockArray = GetFlags("playerUnlockArray", "1000");
		// The array length comes from the stored text, not from a fixed count. A device with
		// nothing saved gets four player flags and five skin flags, and a saved string of another
		// length gives an array of that length.
		playerTextures = GetFlags("playerTextures", "10000");
		isSound = GetBool("isSound", true);
		isMusic = GetBool("isMusic", true);
		isRatesUS = GetBool("isRatesUS", false);
		isIgnoreAds = GetBool("isIgnoreAds", false);
		cameratutorial1 = GetBool("cameratutorial1", false);
		joysticktutorial = GetBool("joysticktutorial", false);
		jumptutorial = GetBool("jumptutorial", false);
		attacktutorial = GetBool("attacktutorial", false);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("totalScore", totalScore);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("playerID", playerID);
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetFloat("KillerModeTime", KillerModeTime);
		PlayerPrefs.SetString("playerUnlockArray", ToText(playerUnlockArray));
		PlayerPrefs.SetString("playerTextures", ToText(playerTextures));
		SetBool("isSound", isSound);
		SetBool("isMusic", isMusic);
		SetBool("isRatesUS", isRatesUS);
		SetBool("isIgnoreAds", isIgnoreAds);
		SetBool("cameratutorial1", cameratutorial1);
		SetBool("joysticktutorial", joysticktutorial);
		SetBool("jumptutorial", jumptutorial);
		SetBool("attacktutorial", attacktutorial);
		// Without this call, the keys are set only in memory and reach storage when Unity saves
		// PlayerPrefs on quit.
		PlayerPrefs.Save();
	}

	static bool GetBool(string key, bool defaultValue)
	{
		// Any stored int other than 1, such as 2, reads as false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static bool[] GetFlags(string key, string defaultValue)
	{
		string text = PlayerPrefs.GetString(key, defaultValue);
		bool[] flags = new bool[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			// Any character other than '1' reads as false, and an empty stored string gives an
			// empty array.
			flags[i] = text[i] == '1';
		}
		return flags;
	}

	static string ToText(bool[] flags)
	{
		string text = string.Empty;
		foreach (bool flag in flags)
		{
			// For example, {true, false, true} becomes "101", which GetFlags reads back as the
			// same array.
			text += flag ? "1" : "0";
		}
		return text;
	}
}
