/*
 * Integration tests that build the gameplay scene through Play and drive it with scripted
 * commands: joystick axes, timed waits and clicks on named UI handlers. Each test then checks
 * scene objects, Animator flags, sound clips, PlayerPrefs or the log text that Play.Do returns.
 * The helper properties and routes at the top are shared by several tests, and some later asserts
 * rely on earlier steps having moved the goat to a spot. Times in the commands are in seconds, and
 * many asserts bracket an event between two waits, such as absent at 9.9 s and present at 10.1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;
using Mode = Variables.ModeType;
using Level = Variables.LevelType;

/// <summary>
/// The gameplay scene, then the rules it rests on: the level target and
/// points bar, the gift selection and the tutorial chain.
/// </summary>
public class GameplayTests
{
	/// <summary>
	/// Fetched again on every use, so a test that rebuilds the scene gets the new Hud rather than a
	/// stale one.
	/// </summary>
	static EventHandler Hud => Play.Get<EventHandler> ("Hud");

	static SoundManager Sound => SingeltonBase<SoundManager>.Instance;

	/// <summary>
	/// Returns the text of the named UI Text component; scores and counters are compared as
	/// strings, such as "10/25".
	/// </summary>
	static string Text (string name) => Play.Get<Text> (name).text;

	/// <summary>
	/// Holds the stick for the given time and then centres it, so the goat stops where the walk
	/// ended; for example, Walk("1 0", "1.4") sends "joystick 1 0", "wait 1.4", "joystick 0 0".
	/// </summary>
	static string Walk (string axes, string seconds) => Play.Do ("joystick " + axes, "wait " + seconds, "joystick 0 0");

	// A career level, its preview skipped and play on.
	static void Career (int level, Level type)
	{
		Play.Gameplay (Mode.CAREERMODE, level, type);
		// The waits bracket the preview: 1.5 s lets the skip button appear, and 1.1 s lets the
		// skip finish before the test steers.
		Play.Do ("wait 1.5", "click PreviewCanvas SkipButton", "wait 1.1");
	}

	// Up to z = 30 along x = 0, then along z = 30 to +x until the walker there is knocked down.
	static void HitPedestrian (string up)
	{
		// The time given in up sets how far the goat goes along z before it turns toward +x.
		Play.Do ("joystick 0 1", "wait " + up, "joystick 1 0");
		// Polls in 0.1 s steps for at most 40 steps (4 s) and stops early once the walker object
		// is gone.
		for (int i = 0; i < 40 && Play.Find ("MaleSimple") != null; i++)
			Play.Do ("wait 0.1");
		Play.Do ("joystick 0 0", "wait 0.1");
	}

	/// <summary>
	/// Each mode's row names the objects that must exist and those that must not; the names are
	/// split on single spaces, so each list holds space-separated object names.
	/// </summary>
	[Theory]
	[InlineData (Mode.FREEMODE, "propertiesPanelButton questPanelButton xpCountPrefab", "timeToCompleteLevelUI targetCountPrefab TargetsLeftText pointsBarPrefab PreviewCanvas")]
	[InlineData (Mode.KILLERMODE, "timeToCompleteLevelUI xpCountPrefab", "propertiesPanelButton questPanelButton TargetsLeftText pointsBarPrefab PreviewCanvas")]
	[InlineData (Mode.CAREERMODE, "targetCountPrefab pointsBarPrefab PreviewCanvas", "timeToCompleteLevelUI xpCountPrefab propertiesPanelButton questPanelButton")]
	public void SceneStart (Mode mode, string shown, string hidden)
	{
		Play.Gameplay (mode);
		foreach (string n in shown.Split (' '))
			Assert.NotNull (Play.Find (n));
		foreach (string n in hidden.Split (' '))
			Assert.Null (Play.Find (n));
		// The cull distances are asserted per layer index, as the scene start sets them.
		Assert.Equal (140f, Camera.main.layerCullDistances [8]);
		Assert.Equal (40f, Camera.main.layerCullDistances [13]);
		// The loading image fades out: its alpha is 0 at 1.2 s, and by 1.7 s the object is gone.
		Play.Do ("wait 1.2");
		Assert.Equal (0f, Play.Get<Image> ("LoadingImage").canvasRenderer.GetAlpha ());
		Play.Do ("wait 0.5");
		Assert.Null (Play.Find ("LoadingImage"));
	}

	[Fact]
	public void AttackAndJump ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Play.Do ("click Hud OnAttackButtonPress", "click Hud OnJumpButtonPress", "wait 0.1");
		Animator a = Play.Get<Animator> ("Goat");
		Assert.True (a.GetBool ("Attack"));
		Assert.True (a.GetBool ("Jump"));
		Assert.True (Play.Find ("Goat").transform.position.y > 0.2f);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void Pause (bool adsOff)
	{
		// The ads flag is set after the scene is built and before the pause, so the pause reads
		// the value from this row.
		Play.Gameplay (Mode.FREEMODE);
		UserPrefs.isIgnoreAds = adsOff;
		string log = Play.Do ("wait 1", "click Hud OnPauseClick", "wait 1");
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (0f, Play.Get<Text> ("scoreText").canvasRenderer.GetAlpha ());
		Assert.Equal (GameManager.GameState.PAUSEMENU, SingeltonBase<GameManager>.Instance.GetCurrentGameState ());
		Assert.NotNull (Play.Find ("PauseMenu"));
		Assert.Equal ("BUTTONCLICKSOUND", Sound.soundSource.lastOneShot.name);
		// The interstitial line appears in the log only when ads are on.
		Assert.Equal (!adsOff, log.Contains ("Ad: interstitial shown"));
	}

	[Theory]
	[InlineData (Mode.FREEMODE)]
	[InlineData (Mode.KILLERMODE)]
	public void XpAndScore (Mode mode)
	{
		Play.Gameplay (mode);
		// Two rewards of 10 are given back to back, and the xp text read right after them must
		// fall between 10 and 19.
		Play.Do ("click Hud XpBarReward 10", "click Hud XpBarReward 10");
		Assert.NotNull (Play.Find ("xpRewardPrefab"));
		int xp = int.Parse (Text ("xpText").Split (' ') [0]);
		Assert.InRange (xp, 10, 19);
		Play.Do ("wait 1");
		// After 1 s the bar is partly filled; after 6 s the reward popup is gone and the score
		// text, the saved totalScore and the xp all agree.
		Assert.InRange (Hud.xpForegeound.fillAmount, 0.3f, 0.7f);
		Play.Do ("wait 5");
		Assert.Null (Play.Find ("xpRewardPrefab"));
		Assert.Equal (xp.ToString (), Text ("scoreText"));
		Assert.Equal (xp, PlayerPrefs.GetInt ("totalScore"));
	}

	[Fact]
	public void XpRewardDuringCountUp ()
	{
		// The second reward's bar ends while the first reward still counts up.
		Play.Gameplay (Mode.FREEMODE);
		// Rewards of 200 and 200, then one of 10 after 4 s, with 14 s for all counting to end; the
		// shown score must still equal the saved totalScore.
		Play.Do ("click Hud XpBarReward 200", "click Hud XpBarReward 200", "wait 4", "click Hud XpBarReward 10", "wait 14");
		Assert.Equal (Text ("scoreText"), PlayerPrefs.GetInt ("totalScore").ToString ());
	}

	[Fact]
	public void DriveCar ()
	{
		Play.Gameplay (Mode.FREEMODE);
		// Walks right for 1.4 s, which puts the goat within reach of the jeep so the drive button
		// appears.
		Walk ("1 0", "1.4");
		Assert.NotNull (Play.Find ("carDriveButton"));
		Play.Do ("click Hud CarDriveEnterCarButtonPress", "wait 1.1");
		Transform goat = Play.Find ("Goat").transform, jeep = Play.Find ("Jeep").transform;
		Camera cam = Camera.main;
		Assert.Same (jeep, goat.parent);
		// Vector3 == compares within a small tolerance, so the seat offset must match these three
		// values almost exactly.
		Assert.True (goat.localPosition == new Vector3 (0.09f, 1.249f, -1.4f));
		Assert.True (jeep.GetComponent<UserCarController> ().enabled);
		Assert.Same (jeep, cam.GetComponent<VehicleCameraController> ().target);
		Assert.False (cam.GetComponent<SmoothFollow> ().enabled);
		Assert.Equal ("JEEP", Sound.vehicleSource.clip.name);
		Assert.Null (Play.Find ("JumpButton"));
		Assert.NotNull (Play.Find ("carExitButton"));
		Assert.NotNull (Play.Find ("carPopup"));
		Play.Do ("joystick 0 1", "wait 0.3");
		Assert.Null (Play.Find ("carPopup"));
		// The remaining drive time must fall between driveTime − 1 and driveTime − 0.2 at this
		// point.
		Assert.InRange (Hud.timer, Constants.driveTime - 1f, Constants.driveTime - 0.2f);
		Play.Do ("joystick 0 0", "wait 0.1", "click Hud CarDriveExitCarButtonPress", "wait 1");
		Assert.Null (goat.parent);
		// On exit the goat is placed 6.4 units behind the jeep in z, compared to one decimal
		// place.
		Assert.Equal (jeep.position.z - 6.4f, goat.position.z, 1);
		Assert.True (jeep.position.z > 3f);
		Assert.True (goat.GetComponent<BoxCollider> ().enabled);
		Assert.True (cam.GetComponent<SmoothFollow> ().enabled);
		Assert.False (jeep.GetComponent<UserCarController> ().enabled);
		Assert.NotNull (Play.Find ("JumpButton"));
		Assert.Null (Hud.carToDrive);
	}

	[Fact]
	public void DriveAgainAfterTimer ()
	{
		// The timer puts the goat out with the stick held; still in reach, it gets back in.
		Play.Gameplay (Mode.FREEMODE);
		Walk ("-1 0", "1.4");
		// A career level before sets a longer drive time for later drives.
		Play.Do ("click Hud CarDriveEnterCarButtonPress", "joystick 0 1", "wait " + (Constants.driveTime + 2), "joystick 0 0", "wait 0.5");
		Assert.NotNull (Play.Find ("carDriveButton"));
		Play.Do ("click Hud CarDriveEnterCarButtonPress", "wait 1.2");
		Assert.Same (Play.Find ("Tractor").transform, Play.Find ("Goat").transform.parent);
	}

	[Fact]
	public void FreeModeGift ()
	{
		Play.Gameplay (Mode.FREEMODE);
		// The gift button must appear between 9.9 s and 10.1 s after the scene starts.
		Play.Do ("wait 9.9");
		Assert.Null (Play.Find ("giftButton"));
		Play.Do ("wait 0.2");
		Assert.NotNull (Play.Find ("giftButton"));
		// Gift 4 maps to skin index 2 (gift − 2), so the saved textures become "10100" and
		// GoatMaterial[2] is applied.
		Variables.currentGift = 4;
		Play.Do ("click Hud GiftMenu");
		EventHandler e = Hud;
		Assert.Same (e.giftSprites [4], e.ImageForGiftsInGiftMenu.sprite);
		string log = Play.Do ("click Hud WatchGiftAd", "wait 0.1");
		Assert.Contains ("Analytics: Rewarded Ad:Completed", log);
		Assert.Null (Play.Find ("giftMenu"));
		Assert.Null (Play.Find ("giftButton"));
		Assert.Equal ("10100", PlayerPrefs.GetString ("playerTextures"));
		Assert.Same (e.GoatMaterial [2], e.GoatRenderer.sharedMaterial);
		Assert.True (e.propertiesPanelButtons [2].interactable);
		Assert.False (e.propertiesPanelGiftImages [2].enabled);
		// After a claim, the button stays away for 89.5 s and is back 1 s later.
		Play.Do ("wait 89.5");
		Assert.Null (Play.Find ("giftButton"));
		Play.Do ("wait 1");
		Assert.NotNull (Play.Find ("giftButton"));
	}

	[Fact]
	public void Jetpack ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Walk ("0.5 1", "3.4");
		Assert.NotNull (Play.Find ("jetPackPickUpButton"));
		// Skin 2 is chosen first, so the jetpack model must take the same material.
		Play.Do ("click Hud GoatTextures 2", "click Hud JetPackButtonPress", "wait 1.1");
		Assert.Same (Hud.GoatMaterial [2], Hud.jetpackGoatRenderer.sharedMaterial);
		Assert.Null (Play.Find ("JetpackBooster"));
		Assert.NotNull (Play.Find ("JetpackGoat"));
		// The countdown text reads "19" 1.1 s after pickup; after 19 s more, the jetpack is gone
		// and the text is empty.
		Assert.Equal ("19", Text ("sucideCountDown"));
		Assert.Equal ("JETPACK", Sound.vehicleSource.clip.name);
		Assert.True (Play.Find ("Goat").transform.position.y > 1f);
		Play.Do ("wait 19");
		Assert.Null (Play.Find ("JetpackGoat"));
		Assert.True (Hud.GoatRenderer.enabled);
		Assert.False (Sound.vehicleSource.isPlaying);
		Assert.Equal ("", Text ("sucideCountDown"));
	}

	[Fact]
	public void Missile ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Walk ("-0.5 1", "3.4");
		Assert.NotNull (Play.Find ("rocketPickupButton"));
		Transform goat = Play.Find ("Goat").transform;
		Vector3 start = goat.position;
		Play.Do ("click Hud MissileButtonPress", "wait 1");
		Assert.Null (Play.Find ("RocketBooster"));
		Assert.NotNull (Play.Find ("Missile"));
		Assert.Null (Play.Find ("JumpButton"));
		Assert.Equal ("MISSILE", Sound.soundSource.lastOneShot.name);
		Play.Do ("wait 2.2");
		Assert.Null (Play.Find ("Missile"));
		Assert.NotNull (Play.Find ("simple_Explosion"));
		Assert.NotNull (Play.Find ("JumpButton"));
		Assert.True (goat.GetComponent<PlayerController> ().isControl);
		// Within 3.2 s of launch the goat must end more than 90 units from where it started.
		Assert.True (Vector3.Distance (start, goat.position) > 90f);
	}

	[Fact]
	public void ExplosiveVest ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Walk ("0.5 -1", "3.4");
		Assert.NotNull (Play.Find ("sucidePickupButton"));
		Play.Do ("click Hud SucideJacketButtonPress");
		// The vest countdown shows "10" right after pickup; 6 s after the walk, time runs at 0.7
		// (slow motion), and 2.7 s later the blast has gone off.
		Assert.Equal ("10", Text ("sucideCountDown"));
		Assert.NotNull (Play.Find ("SucideJacket"));
		Walk ("-1 -0.33", "2.5");
		Play.Do ("wait 6");
		Assert.Equal (0.7f, Time.timeScale);
		Play.Do ("wait 2.7");
		Assert.Null (Play.Find ("SucideJacket"));
		Assert.NotNull (Play.Find ("simple_Explosion"));
		// The blast retags the car and the train as dead ones; the fence keeps its tag.
		Assert.Equal ("DeadCar", Play.Find ("Car").tag);
		Assert.Equal ("DeadTrain", Play.Find ("Train").tag);
		Assert.Equal ("Fence", Play.Find ("Fence").tag);
		// Entering the locomotion state clears the blast's hit trigger.
		Animator a = Play.Get<Animator> ("Goat");
		Assert.True (a.GetBool ("RollUpHit"));
		Play.Do ("wait 1.5");
		Assert.False (a.GetBool ("RollUpHit"));
		Play.Do ("wait 1.5");
		// Normal time (1) returns within 3 s after the blast.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void AttachRagdoll ()
	{
		Play.Gameplay (Mode.FREEMODE);
		// Nobody within reach: nothing changes.
		Play.Do ("click Hud AttachObject");
		Assert.Null (Play.Find ("Goat").GetComponent<CharacterJoint> ());
		Assert.False (Hud.boosterActive);
		// The walker must be knocked down first, which leaves a ragdoll to attach.
		HitPedestrian ("5");
		Walk ("1 0", "0.5");
		Play.Do ("wait 2", "click Hud AttachObject");
		Assert.Null (Play.Find ("AttachHumanButton"));
		Assert.NotNull (Play.Find ("DeattachHumanButton"));
		Transform goat = Play.Find ("Goat").transform, rag = Play.Find ("Ragdoll").transform;
		Vector3 offset = rag.position - goat.position;
		Walk ("0 -1", "1");
		Play.Do ("wait 0.1");
		// While attached, the ragdoll keeps its offset from the goat within 0.05 units after the
		// goat moves.
		Assert.True (Vector3.Distance (offset, rag.position - goat.position) < 0.05f);
		Play.Do ("click Hud DeattachObjectButtonPress", "wait 0.1");
		Assert.Null (Play.Find ("DeattachHumanButton"));
		Assert.NotNull (Play.Find ("AttachHumanButton"));
		Assert.Null (goat.GetComponent<CharacterJoint> ());
		Vector3 left = rag.position;
		Walk ("0 -1", "1");
		// Once detached, the ragdoll stays within 0.1 units of where it was left while the goat
		// walks away.
		Assert.True (Vector3.Distance (left, rag.position) < 0.1f);
		Walk ("0 1", "1");
		Play.Do ("click Hud AttachObject");
		Assert.NotNull (Play.Find ("DeattachHumanButton"));
	}

	[Fact]
	public void Panels ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Play.Do ("click Hud QuestPanelTransitionButton", "click Hud PropertiesPanelTransitionButton");
		Assert.NotNull (Play.Find ("questPanel"));
		Assert.NotNull (Play.Find ("propertiesPanel"));
		// A second click on each transition button closes its panel; texture 3 is applied to both
		// goat renderers.
		Play.Do ("click Hud QuestPanelTransitionButton", "click Hud PropertiesPanelTransitionButton", "click Hud GoatTextures 3");
		Assert.Null (Play.Find ("questPanel"));
		Assert.Null (Play.Find ("propertiesPanel"));
		EventHandler e = Hud;
		Assert.Same (e.GoatMaterial [3], e.GoatRenderer.sharedMaterial);
		Assert.Same (e.GoatMaterial [3], e.jetpackGoatRenderer.sharedMaterial);
		// The quest-completed popup open, as a finished quest leaves it.
		e.questCompletedPopup.SetActive (true);
		// Time is stopped here to match the popup's state, and OK must restore 1.
		Time.timeScale = 0f;
		Assert.Contains ("Ad: interstitial shown", Play.Do ("click Hud QuestCompletedOK"));
		Assert.Null (Play.Find ("questCompletedPopup"));
		Assert.Equal (1f, Time.timeScale);
		// The next interstitial loads 10 s after the one shown: it is absent at 9.9 s and present
		// at 10.1 s.
		Assert.DoesNotContain ("Ad: interstitial loaded", Play.Do ("wait 9.9"));
		Assert.Contains ("Ad: interstitial loaded", Play.Do ("wait 0.2"));
	}

	[Fact]
	public void KillerCountdown ()
	{
		Play.Gameplay (Mode.KILLERMODE);
		Play.Do ("wait 10.1");
		// The remaining time has a leading space; 10.1 s in it reads " 50", and 50 s later it
		// reads " 0" and the level is complete.
		Assert.Equal (" 50", Text ("timeToCompleteLevelText"));
		Assert.False (Variables.isLevelComplete);
		Play.Do ("wait 50");
		Assert.Equal (" 0", Text ("timeToCompleteLevelText"));
		Assert.True (Variables.isLevelComplete);
		Play.Do ("wait 6.5");
		// The end menu comes 6.5 s after completion and turns the joystick off.
		Assert.False (Hud.GetComponent<Refrences> ().joystick.enabled);
		Assert.NotNull (Play.Find ("RateUsConfirmation"));
	}

	[Theory]
	[InlineData (false, "RateUsConfirmation")]
	[InlineData (true, "LevelComplete")]
	public void CareerLevel (bool rated, string menu)
	{
		// Level index 2 is zero-based: the scene shows "Level3", analytics logs "LevelStart3", and
		// the description is LEVEL_DESCRIPTION[2].
		Play.Gameplay (Mode.CAREERMODE, 2, Level.TrainWreck);
		UserPrefs.isRatesUS = rated;
		Refrences r = Hud.GetComponent<Refrences> ();
		Assert.NotNull (Play.Find ("Level3"));
		Play.Do ("wait 1.1");
		Assert.Same (Play.Find ("Train").transform, SingeltonBase<LevelsPreview>.Instance.previewTarget);
		// The preview camera sits 50 units back from the train, with the joystick off until skip.
		Assert.True (Camera.main.transform.position == new Vector3 (0f, 5f, -50f));
		Assert.False (r.joystick.enabled);
		Play.Do ("wait 1.5");
		Assert.Equal (Constants.LEVEL_DESCRIPTION [2], Text ("descriptiontext"));
		Assert.Contains ("Analytics: GamePlay:LevelStart3", Play.Do ("click PreviewCanvas SkipButton", "wait 1.1"));
		Assert.Null (Play.Find ("PreviewCanvas"));
		Assert.True (r.joystick.enabled);
		Walk ("0 -1", "4.8");
		// Walking back for 4.8 s hits the train, which alone fills the 20-point target.
		Assert.Equal ("20/20", Text ("targetCountText"));
		Assert.True (Variables.isLevelComplete);
		Assert.Null (Play.Find (menu));
		Play.Do ("wait 6.5");
		Assert.NotNull (Play.Find (menu));
		// The end menu depends on isRatesUS: the rate prompt if false, level complete if true; by
		// then the follow camera has turned more than 150 degrees.
		Assert.True (Camera.main.GetComponent<SmoothFollow> ().RotationY > 150f);
		Assert.True (r.pointsBarForeground.fillAmount > 0.99f);
	}

	[Fact]
	public void PreviewWithoutTarget ()
	{
		// PropsDestruction looks for no preview target: the camera stays with the goat.
		Play.Gameplay (Mode.CAREERMODE, 7, Level.PropsDestruction);
		Refrences r = Hud.GetComponent<Refrences> ();
		Assert.DoesNotContain ("Exception", Play.Do ("wait 1.5"));
		Assert.False (r.joystick.enabled);
		// With no preview target, the camera stays at the goat's follow spot, 10 units back
		// instead of 50.
		Assert.True (Camera.main.transform.position == new Vector3 (0f, 5f, -10f));
		Play.Do ("click PreviewCanvas SkipButton", "wait 1.1");
		Assert.True (r.joystick.enabled);
	}

	/// <summary>
	/// Each row is a route of ';'-separated commands to one target, the points text after the hit,
	/// the effect left behind (null for none), and whether the target is back after 61 s.
	/// </summary>
	[Theory]
	[InlineData ("joystick 1 1;wait 1.6;joystick -1 -1;wait 1", "Fuel_Machine", "10/25", "simple_Explosion", true)]
	[InlineData ("joystick 1 -1;wait 1.6;joystick -1 1;wait 1", "FireHydrant", "5/25", "sparksEffect", true)]
	[InlineData ("joystick -1 1;wait 1.6;joystick 1 -1;wait 1", "Container", "5/25", "sparksEffect", true)]
	[InlineData ("joystick -1 -1;wait 1.6;joystick 1 1;wait 1", "Fence", "5/25", "sparksEffect", true)]
	[InlineData ("joystick -0.5 -1;wait 3.3", "Car", "10/25", "simple_Explosion", false)]
	[InlineData ("joystick 0 -1;wait 4.8", "Train", "25/25", "simple_Explosion", false)]
	[InlineData ("joystick 0 1;wait 5.83;joystick 1 0;wait 4.83;joystick 0 0;wait 5;joystick -1 0;wait 1", "MovingCar", "15/25", null, true)]
	public void Hit (string route, string tag, string points, string effect, bool respawns)
	{
		Career (7, Level.PropsDestruction);
		Play.Do (route.Split (';'));
		Play.Do ("joystick 0 0");
		Assert.Equal (points, Text ("targetCountText"));
		Assert.Null (GameObject.FindWithTag (tag));
		if (effect != null)
			Assert.NotNull (Play.Find (effect));
		Play.Do ("wait 61");
		Assert.Equal (respawns, GameObject.FindWithTag (tag) != null);
	}

	[Fact]
	public void HitXpAndText ()
	{
		Play.Gameplay (Mode.FREEMODE);
		Walk ("1 1", "1.6");
		Assert.Null (Play.Find ("xpRewardPrefab"));
		Walk ("0 -1", "3.4");
		Assert.Null (Play.Find ("FireHydrant"));
		// The hydrant gives 5 to 9 xp, and either its message or one of the three alert images
		// shows.
		Assert.Matches ("^[5-9] XP's$", Text ("xpText"));
		Assert.True (Text ("destroyObjectText") == "Hydrant busted!"
			|| (Play.Find ("alertImage0") ?? Play.Find ("alertImage1") ?? Play.Find ("alertImage2")) != null);
	}

	[Fact]
	public void Pedestrians ()
	{
		Play.Gameplay (Mode.FREEMODE);
		NavMeshAgent agent = Play.Get<NavMeshAgent> ("MaleSimple");
		Play.Do ("wait 1");
		// Walking pedestrians move at speed 1 toward z = 30, with x being one of 8, 12 or 16.
		Assert.Equal (1f, agent.speed);
		Assert.Equal (30f, agent.destination.z);
		Assert.Contains (agent.destination.x, new[] { 8f, 12f, 16f });
		Walk ("0.444 1", "4.5");
		// Close to the goat the walker speeds up to 5; once the goat moves away, it drops back to
		// 1 and Run is false.
		Assert.Equal (5f, agent.speed);
		Walk ("0 -1", "2");
		Assert.Equal (1f, agent.speed);
		Assert.False (Play.Get<Animator> ("MaleSimple").GetBool ("Run"));
		Walk ("-1 0", "2");
		HitPedestrian ("2.5");
		Assert.Null (Play.Find ("MaleSimple"));
		Assert.Equal ("MANHITSOUND", Sound.soundSource.lastOneShot.name);
		Rigidbody rag = Play.Get<Rigidbody> ("Ragdoll");
		Assert.False (rag.isKinematic);
		Assert.Null (rag.transform.parent);
		// The knocked-down walker becomes a free ragdoll thrown toward +x at more than 3 units/s.
		Assert.True (rag.velocity.x > 3f);
	}

	[Fact]
	public void LevelTarget ()
	{
		Career (7, Level.PropsDestruction);
		Image bar = Hud.GetComponent<Refrences> ().pointsBarForeground;
		Walk ("1 1", "1.6");
		Assert.Equal ("10/25", Text ("targetCountText"));
		Play.Do ("wait 3");
		// The bar eases to points/target: 10/25 = 0.4 after 3 s, and 15/25 = 0.6 after 5 s.
		Assert.InRange (bar.fillAmount, 0.39f, 0.41f);
		Walk ("0 -1", "3.4");
		Assert.Equal ("15/25", Text ("targetCountText"));
		Play.Do ("wait 5");
		Assert.InRange (bar.fillAmount, 0.59f, 0.61f);
		Assert.False (Variables.isLevelComplete);
		Walk ("-1 -0.47", "3.3");
		Assert.Equal ("25/25", Text ("targetCountText"));
		Assert.True (Variables.isLevelComplete);
	}

	[Fact]
	public void LevelEndsOnce ()
	{
		// The vest's blast reaches the target, then the vest's own points land after it.
		Career (0, Level.Humans);
		Walk ("0.5 -1", "3.33");
		Play.Do ("click Hud SucideJacketButtonPress");
		Walk ("-1 0", "1.67");
		Play.Do ("wait 20");
		// The level may end only once: a single rate prompt must exist even though two point
		// sources cross the target.
		Assert.Single (Object.FindObjectsOfType<RateUsConfirmationListener> ());
	}

	[Theory]
	[InlineData ("11111")]
	[InlineData ("10110")]
	public void GiftChoice (string skins)
	{
		// Fifteen fresh scenes, each checking the gift picked after the 10.1 s wait.
		for (int i = 0; i < 15; i++) {
			Play.Gameplay (Mode.FREEMODE);
			for (int s = 0; s < 5; s++)
				UserPrefs.playerTextures [s] = skins [s] == '1';
			Play.Do ("wait 10.1");
			int g = Variables.currentGift;
			// A gift of 3 or more is skin g − 2, so it must be a locked one. With "10110", gift 4
			// would be skin 2, which is owned, so it is ruled out; with "11111", only gifts below
			// 3 pass.
			Assert.True (g < 3 || skins [g - 2] == '0', "gift " + g);
		}
	}

	[Fact]
	public void TutorialChain ()
	{
		Career (0, Level.Humans);
		Assert.NotNull (Play.Find ("JoytickTutorial"));
		Assert.Null (Play.Find ("Attack"));
		Play.Do ("click Hud JoytickTutorialCallDisable");
		Assert.Null (Play.Find ("JoytickTutorial"));
		Assert.Equal (1, PlayerPrefs.GetInt ("joysticktutorial"));
		// Tutorials chain in order: joystick, then attack 0.9 s later, then jump, each saved as 1
		// when dismissed.
		Play.Do ("wait 0.9");
		Assert.NotNull (Play.Find ("Attack"));
		Assert.Null (Play.Find ("Jump"));
		Play.Do ("click Hud AttackTutorialCallDisable", "wait 0.7");
		Assert.Null (Play.Find ("Attack"));
		Assert.Equal (1, PlayerPrefs.GetInt ("attacktutorial"));
		Assert.NotNull (Play.Find ("Jump"));
		Play.Do ("click Hud JumpTutorialCallDisable");
		Assert.Null (Play.Find ("Jump"));
		Assert.Equal (1, PlayerPrefs.GetInt ("jumptutorial"));
		// The next run, with what was saved.
		UserPrefs.Load ();
		// The scene is built straight from the loaded prefs, so the saved flags must keep all
		// three tutorials hidden.
		Scenes.BuildGameplay (Mode.CAREERMODE, 0, Level.Humans);
		Play.Do ("wait 1.5", "click PreviewCanvas SkipButton", "wait 3");
		Assert.Null (Play.Find ("JoytickTutorial"));
		Assert.Null (Play.Find ("Attack"));
		Assert.Null (Play.Find ("Jump"));
	}

	[Fact]
	public void CameraTutorial ()
	{
		Career (1, Level.CarDrive);
		Assert.NotNull (Play.Find ("Cameratutorial"));
		Assert.Null (Play.Find ("JoytickTutorial"));
	}
}
