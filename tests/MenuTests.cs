/*
 * Integration tests for the menu scene and its popups: player selection, buying, skins, settings
 * toggles, rate-us, leaderboard and saved progress. Each test builds the scene through Play, sends
 * click and open commands, and checks saved PlayerPrefs, UserPrefs fields, sprite names, mute
 * flags and the log text that Play.Do returns. A billing answer counts as paid only after a test
 * sets BillingService.paid, so unless a test sets it, purchases and restores answer not purchased.
 * Several tests end with the LevelComplete helper, which checks that a closed prompt leads to the
 * level-complete state and menu.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu scene and popups, then the rules they rest on.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Command prefixes: sel presses a named PlayerSelection button, and pick chooses a player by
	/// index.
	/// </summary>
	const string sel = "click PlayerSelection onBtnClick ", pick = "click PlayerSelection OnPlayerButtonClick ";

	/// <summary>
	/// Returns −1 for a missing key, so an assert of 0 proves the value was saved and not just left
	/// at its default.
	/// </summary>
	static int Saved (string key) => PlayerPrefs.GetInt (key, -1);

	static string Icon (string name) => Play.Get<Image> (name).sprite.name;

	static GameManager.GameState State => GameManager.Instance.GetCurrentGameState ();

	static void LevelComplete ()
	{
		Assert.Equal (GameManager.GameState.LEVELCOMPLETE, State);
		Assert.NotNull (Play.Find ("LevelComplete(Clone)"));
	}

	[Fact]
	public void Background ()
	{
		Play.Menu ();
		Transform cam = Camera.main.transform, goat = Play.Find ("MenuGoat").transform, walker = Play.Find ("Walker1").transform;
		Vector3 start = cam.position;
		float low = 0f, high = 0f;
		// Samples 40 times at 0.5 s (20 s); low and high start at 0, so the walker must reach at
		// least −0.5 and 0.5 in x, stay within ±4.01, and keep z at 5.
		for (int i = 0; i < 40; i++) {
			Play.Do ("wait 0.5");
			low = Mathf.Min (low, walker.position.x);
			high = Mathf.Max (high, walker.position.x);
			Assert.Equal (5f, walker.position.z, 0.01f);
		}
		Assert.InRange (low, -4.01f, -0.5f);
		Assert.InRange (high, 0.5f, 4.01f);
		Assert.True (Vector3.Distance (start, cam.position) > 5f);
		// The camera moves more than 5 units yet keeps its distance to the goat within 0.5 and
		// faces it with a dot product above 0.99.
		Assert.Equal (Vector3.Distance (start, goat.position), Vector3.Distance (cam.position, goat.position), 0.5f);
		Assert.True (Vector3.Dot (cam.forward, (goat.position - cam.position).normalized) > 0.99f);
	}

	[Fact]
	public void Skins ()
	{
		Play.Menu ();
		Renderer goat = Play.Get<SkinnedMeshRenderer> ("GoatModel");
		// Skin 2 is locked, so choosing it opens the video-ad menu and leaves Goat0 on until the
		// reward arrives a frame later.
		Play.Do ("click SkinMenu Textures 2");
		Assert.NotNull (Play.Find ("textureVideoAdMenu"));
		Assert.Equal ("Goat0", goat.sharedMaterial.name);
		string output = Play.Do ("click SkinMenu VideoAddButton", "wait 0.1");
		Assert.Contains ("Ad: rewarded video", output);
		Assert.Null (Play.Find ("textureVideoAdMenu"));
		Assert.Equal ("Goat2", goat.sharedMaterial.name);
		Assert.Equal ("10100", PlayerPrefs.GetString ("playerTextures"));
		Assert.False (Play.Get<Image> ("VideoAd2").enabled);
		// Skin 3 is locked too; cancelling its ad leaves the last owned choice, Goat0, and index 3
		// locked.
		Play.Do ("click SkinMenu Textures 0", "click SkinMenu Textures 3", "click SkinMenu CancalButton");
		Assert.Equal ("Goat0", goat.sharedMaterial.name);
		Assert.Null (Play.Find ("textureVideoAdMenu"));
		Assert.False (UserPrefs.playerTextures [3]);
	}

	// Free coins, unlock-all answered unpaid, play with a locked player.
	[Fact]
	public void Selection ()
	{
		Play.Menu ();
		// Player 3 is picked and saved as the choice, but it is still locked ("1000"), so Play
		// falls back to player 0 and saves 0.
		string output = Play.Do (pick + "3", sel + "btn_FreeCoins", "wait 0.1", sel + "btn_Restore", "wait 0.1", sel + "btn_UnlockAll", "wait 0.1");
		Assert.Equal (Constants.FREE_COINS, Saved ("totalCoins"));
		Assert.Equal (Constants.FREE_COINS.ToString (), Play.Get<Text> ("totalCoinsText").text);
		Assert.Contains ("Restore: not purchased", output);
		Assert.Contains ("UnlockAll: not purchased", output);
		Assert.Equal ("1000", PlayerPrefs.GetString ("playerUnlockArray"));
		Assert.Equal (0, Saved ("isIgnoreAds"));
		Assert.Equal (3, Saved ("playerID"));
		Play.Do (sel + "btn_Play");
		Assert.Equal (0, UserPrefs.playerID);
		Assert.Equal (0, Saved ("playerID"));
		Assert.NotNull (Play.Find ("LoadingScreen"));
		Assert.Null (Play.Find ("PlayerSelection"));
	}

	// Back goes to the screen the mode came from, after saving.
	[Theory]
	[InlineData (Variables.ModeType.CAREERMODE, "LevelSelection")]
	[InlineData (Variables.ModeType.FREEMODE, "ModeSelection")]
	public void Back (Variables.ModeType mode, string menu)
	{
		Play.Menu ();
		Variables.currentModeType = mode;
		UserPrefs.totalCoins = 7;
		// The 0.6 s wait lets the back transition finish before the target menu is checked.
		Play.Do (sel + "btn_Back", "wait 0.6");
		Assert.NotNull (Play.Find (menu));
		Assert.Null (Play.Find ("PlayerSelection"));
		Assert.Equal (7, Saved ("totalCoins"));
	}

	// Too few coins opens no confirmation; free coins cover the price.
	[Fact]
	public void Buy ()
	{
		Play.Menu ();
		Play.Do (pick + "1", "click PlayerSelection OnBuyButtonClick");
		Assert.Null (Play.Find ("PurchaseConfirmation"));
		Assert.Equal ("500", Play.Get<Text> ("priceText").text);
		// Presses free coins 500 / FREE_COINS times in integer division; the buy must then leave
		// exactly 0 coins.
		for (int i = 0; i < 500 / Constants.FREE_COINS; i++)
			Play.Do (sel + "btn_FreeCoins", "wait 0.1");
		Play.Do ("click PlayerSelection OnBuyButtonClick", "click PurchaseConfirmation onBtnClickYes", "wait 0.1");
		Assert.Null (Play.Find ("PurchaseConfirmation"));
		Assert.Equal (0, Saved ("totalCoins"));
		Assert.Equal ("1100", PlayerPrefs.GetString ("playerUnlockArray"));
		Assert.Equal ("0", Play.Get<Text> ("totalCoinsText").text);
		Assert.NotNull (Play.Find ("upgradePanel"));
		Assert.Null (Play.Find ("buyPanel"));
		Assert.NotNull (Play.Find ("purchaseEffect"));
	}

	[Fact]
	public void Settings ()
	{
		Play.Menu ();
		Play.Do ("open uGUIMenus/LevelSettings", "click SoundToggle BtnOnClick", "click MusicToggle BtnOnClick");
		SoundManager s = SoundManager.Instance;
		Assert.Equal (0, Saved ("isSound"));
		Assert.Equal (0, Saved ("isMusic"));
		Assert.Equal ("sound-off", Icon ("SoundToggle"));
		Assert.Equal ("music-off", Icon ("MusicToggle"));
		// Sound off mutes the sound, vehicle and run sources; music off mutes the music source.
		Assert.True (s.soundSource.mute && s.vehicleSource.mute && s.runSource.mute && s.musicSource.mute);
		Play.Do ("click btn_Cancel BtnOnClick", "wait 0.1");
		Assert.Null (Play.Find ("LevelSettings"));
		Assert.NotNull (Play.Find ("MainMenu(Clone)"));
	}

	// Prompt yes, then 4 stars open the store page.
	[Fact]
	public void RateUs ()
	{
		Play.Menu ();
		Play.Do ("open uGUIMenus/RateUsConfirmation", "click RateUsConfirmation onBtnYes", "click btn_Star4 onStarBtnClick 4");
		Assert.Null (Play.Find ("RateUsConfirmation"));
		// Picking 4 stars lights the first 4 star images; after 1.1 s the store page opens and the
		// prompt closes.
		Assert.Equal (4, Play.Find ("StarsPanel").GetComponentsInChildren<Image> ().Count (i => i.enabled));
		string output = Play.Do ("wait 1.1");
		Assert.Contains ("OpenURL market://details?id=", output);
		Assert.Null (Play.Find ("LevelRateUs"));
		Assert.Equal (1, Saved ("isRatesUS"));
		LevelComplete ();
	}

	// The ads image shows unless ads are off.
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void LoadingScreen (bool adsOff)
	{
		Play.Menu ();
		UserPrefs.isIgnoreAds = adsOff;
		Play.Do (sel + "btn_Play");
		Assert.NotNull (Play.Find ("LoadingScreen"));
		Assert.Equal (1f, Play.Get<Text> ("LoadingText").canvasRenderer.GetAlpha ());
		Assert.Equal (!adsOff, Play.Get<Image> ("AdsImage").enabled);
	}

	[Fact]
	public void Leaderboard ()
	{
		Play.Menu ();
		UserPrefs.totalScore = 1234;
		string output = Play.Do ("click Leaderboard signin", "wait 0.1");
		Assert.IsType<GooglePlayGames.PlayGamesPlatform> (Social.Active);
		// Exactly one score report per sign-in, carrying the current totalScore.
		Assert.Single (output.Split ('\n'), l => l.StartsWith ("PlayGames: score"));
		Assert.Contains ("PlayGames: score 1234 reported", output);
		Assert.Contains ("PlayGames: leaderboard LEADERBOARD_ID_PLACEHOLDER: Player 1234", output);
	}

	// A new run reads the saved file back.
	[Fact]
	public void Progress ()
	{
		Play.Menu ();
		string dir = Application.persistentDataPath;
		UserPrefs.totalScore = 4321;
		UserPrefs.totalCoins = 250;
		UserPrefs.playerID = UserPrefs.currentLevel = 2;
		UserPrefs.KillerModeTime = 45.5f;
		UserPrefs.playerUnlockArray [2] = UserPrefs.playerTextures [3] = true;
		UserPrefs.isRatesUS = UserPrefs.isIgnoreAds = UserPrefs.jumptutorial = true;
		UserPrefs.isMusic = false;
		UserPrefs.Save ();
		// An empty directory must load defaults (score 0); pointing back at the saved directory
		// restores every saved field.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ("goat").FullName;
		UserPrefs.Load ();
		Assert.Equal (0, UserPrefs.totalScore);
		Application.persistentDataPath = dir;
		UserPrefs.Load ();
		Assert.Equal (new[] { 4321, 250, 2, 2 }, new[] { UserPrefs.totalScore, UserPrefs.totalCoins, UserPrefs.playerID, UserPrefs.currentLevel });
		Assert.Equal (45.5f, UserPrefs.KillerModeTime);
		Assert.Equal (new[] { true, false, true, false }, UserPrefs.playerUnlockArray);
		Assert.Equal (new[] { true, false, false, true, false }, UserPrefs.playerTextures);
		// isSound was never changed, so it loads as on; attacktutorial was never set, so it loads
		// as off.
		Assert.True (UserPrefs.isRatesUS && UserPrefs.isIgnoreAds && UserPrefs.jumptutorial && UserPrefs.isSound);
		Assert.False (UserPrefs.isMusic || UserPrefs.attacktutorial);
	}

	[Theory]
	[InlineData ("SoundToggle", "isSound", "sound-on")]
	[InlineData ("MusicToggle", "isMusic", "music-on")]
	public void ToggleBack (string button, string key, string icon)
	{
		Play.Menu ();
		// Two clicks return the toggle to on, saving 1 and the "on" icon.
		Play.Do ("open uGUIMenus/LevelSettings", "wait 0.1", "click " + button + " BtnOnClick", "click " + button + " BtnOnClick");
		SoundManager s = SoundManager.Instance;
		Assert.True (UserPrefs.isSound && UserPrefs.isMusic);
		Assert.Equal (1, Saved (key));
		Assert.Equal (icon, Icon (button));
		Assert.False (s.soundSource.mute || s.runSource.mute || s.musicSource.mute);
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void SyncOnOpen (bool sound, bool music)
	{
		Play.Menu ();
		SoundManager s = SoundManager.Instance;
		UserPrefs.isSound = sound;
		UserPrefs.isMusic = music;
		// Opening settings syncs the icons and mute flags to the prefs as they stand.
		Play.Do ("open uGUIMenus/LevelSettings", "wait 0.1");
		Assert.Equal (sound ? "sound-on" : "sound-off", Icon ("SoundToggle"));
		Assert.Equal (music ? "music-on" : "music-off", Icon ("MusicToggle"));
		Assert.Equal (!sound, s.soundSource.mute);
		Assert.Equal (!sound, s.runSource.mute);
		Assert.Equal (!music, s.musicSource.mute);
	}

	[Theory]
	[InlineData (999, false)]
	[InlineData (1000, true)]
	public void Balance (int coins, bool opens)
	{
		Play.Menu ();
		UserPrefs.totalCoins = coins;
		// Player 2's price lies between 999 and 1000: 999 opens no confirmation, 1000 does, and
		// answering no keeps the coins and the lock.
		Play.Do (pick + "2", "click PlayerSelection OnBuyButtonClick");
		Assert.Equal (opens, Play.Find ("PurchaseConfirmation") != null);
		if (opens)
			Play.Do ("click PurchaseConfirmation onBtnClickNo", "wait 0.1");
		Assert.Null (Play.Find ("PurchaseConfirmation"));
		Assert.Equal (coins, UserPrefs.totalCoins);
		Assert.False (UserPrefs.playerUnlockArray [2]);
	}

	// Level end in a career level: the prompt mutes; no unmutes what is on and goes to level complete.
	[Fact]
	public void PromptNo ()
	{
		Play.Gameplay (Variables.ModeType.CAREERMODE);
		UserPrefs.isMusic = false;
		// The rate prompt mutes all audio; "no" unmutes only what prefs have on, so music stays
		// muted.
		Play.Do ("click Manager LevelComplete");
		SoundManager s = SoundManager.Instance;
		Assert.True (s.soundSource.mute && s.musicSource.mute);
		Play.Do ("click RateUsConfirmation onBtnNo", "wait 0.1");
		Assert.Null (Play.Find ("RateUsConfirmation"));
		Assert.False (s.soundSource.mute);
		Assert.True (s.musicSource.mute);
		Assert.Equal (1, Saved ("isRatesUS"));
		LevelComplete ();
	}

	[Theory]
	[InlineData (2)]
	[InlineData (3)]
	public void Stars (int n)
	{
		Play.Menu ();
		Play.Do ("open uGUIMenus/LevelRateUs", "wait 0.1");
		Image[] stars = Play.Find ("StarsPanel").GetComponentsInChildren<Image> ();
		string output = Play.Do ("click btn_Star" + n + " onStarBtnClick " + n, "wait 1.1");
		// Exactly the first n of the 5 stars are lit; 3 or more stars open the store page.
		Assert.Equal (Enumerable.Range (1, 5).Select (i => i <= n), stars.Select (i => i.enabled));
		Assert.Equal (n >= 3, output.Contains ("OpenURL market://details?id="));
		Assert.Null (Play.Find ("LevelRateUs"));
		Assert.Equal (1, Saved ("isRatesUS"));
		LevelComplete ();
	}

	[Theory]
	[InlineData ("btn_Never", "Never", true)]
	[InlineData ("btn_Later", "Later", false)]
	[InlineData ("btn_Cancel", "Cancel", false)]
	[InlineData ("btn_Review", "Rate", true)]
	public void Close (string button, string ev, bool rated)
	{
		Play.Menu ();
		// Never and Review set isRatesUS, and only Never sets neverRateUs; Later and Cancel leave
		// both unset.
		string output = Play.Do ("open uGUIMenus/LevelRateUs", "wait 0.1", "click " + button + " BtnOnClick", "wait 0.6");
		Assert.Null (Play.Find ("LevelRateUs"));
		Assert.Contains ("Analytics: RateUS:" + ev, output);
		Assert.Equal (ev == "Rate", output.Contains ("OpenURL market://details?id="));
		Assert.Equal (rated, UserPrefs.isRatesUS);
		Assert.Equal (ev == "Never", Variables.neverRateUs);
		LevelComplete ();
	}

	[Fact]
	public void NoAdsPause ()
	{
		Play.Gameplay (Variables.ModeType.FREEMODE);
		UserPrefs.isIgnoreAds = true;
		string output = Play.Do ("wait 1", "click Hud OnPauseClick");
		Assert.Equal (0f, Time.timeScale);
		Assert.DoesNotContain ("Ad:", output);
	}

	[Fact]
	public void RestoreAdsOff ()
	{
		Play.Menu ();
		UserPrefs.isIgnoreAds = true;
		BillingService.paid = true;
		// With ads already off, restore never reaches billing, even though billing would answer
		// paid.
		string output = Play.Do (sel + "btn_Restore", "wait 0.1");
		Assert.DoesNotContain ("Billing", output);
		Assert.False (UserPrefs.playerUnlockArray [1]);
	}

	// A paid answer, to a restore or to unlock-all, unlocks every player and turns ads off.
	[Theory]
	[InlineData ("btn_Restore", "Restore")]
	[InlineData ("btn_UnlockAll", "UnlockAll")]
	public void Paid (string button, string source)
	{
		Play.Menu ();
		BillingService.paid = true;
		// A paid answer to either button turns ads off and saves all four players as unlocked
		// ("1111").
		string output = Play.Do (sel + button, "wait 0.1");
		Assert.Contains ("Analytics: Store:" + source, output);
		Assert.True (UserPrefs.isIgnoreAds);
		Assert.Equal (1, Saved ("isIgnoreAds"));
		Assert.Equal ("1111", PlayerPrefs.GetString ("playerUnlockArray"));
	}
}
