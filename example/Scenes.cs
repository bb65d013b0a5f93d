/*
 * Assembles the menu or gameplay scene from plain GameObjects carrying the game's components,
 * tagged and placed so the scripts find one another. Begin resets PlayerLoop and registers the
 * resource prefabs, a build method makes and wires the objects, and End hands them to PlayerLoop.
 * At records each placed object by name in placed, which the gameplay build reads back to find a
 * level's preview point.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

// Builds the two scenes from the game's classes, with blank placeholders for the art.
public static class Scenes
{
	/// <summary>
	/// Parenting resets the local position, so a child starts on its parent's origin until At or a
	/// local offset moves it.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, string tag = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.SetParent (parent);
			g.transform.localPosition = Vector3.zero;
		}
		if (tag != null)
			g.tag = tag;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (GameObject g) where T : Component => g.AddComponent<T> ();

	/// <summary>
	/// Maps a name to the transform of an object placed with At. A later object with the same name,
	/// such as the Point0 that every Path makes, replaces the earlier entry.
	/// </summary>
	static readonly Dictionary<string, Transform> placed = new Dictionary<string, Transform> ();

	/// <summary>
	/// Sets the world position on the ground plane (y 0), so a child placed here ignores where its
	/// parent stands.
	/// </summary>
	static GameObject At (GameObject g, float x, float z)
	{
		g.transform.position = new Vector3 (x, 0f, z);
		placed [g.name] = g.transform;
		return g;
	}

	static Image UiImage (string name, Transform parent) => Add<Image> (Make (name, parent));

	static Text UiText (string name, Transform parent) => Add<Text> (Make (name, parent));

	static GameObject Btn (string name, Transform parent) => UiImage (name, parent).gameObject;

	/// <summary>
	/// Calls make once per index from 0 to n-1, so Many(3, ...) gives alertImage0 to alertImage2.
	/// </summary>
	static T[] Many<T> (int n, System.Func<int, T> make)
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++)
			a [i] = make (i);
		return a;
	}

	static void Sphere (GameObject g, float radius)
	{
		SphereCollider s = Add<SphereCollider> (g);
		s.isTrigger = true;
		s.radius = radius;
	}

	// A waypoint parent with 3 points 4 apart along x.
	static Transform Path (string name, float x, float z)
	{
		Transform path = Make (name).transform;
		for (int i = 0; i < 3; i++)
			At (Make ("Point" + i, path), x + 4f * i - 4f, z);
		return path;
	}

	// A template: a tagged one carries a BoxCollider.
	static GameObject Prefab (string name, string tag = null)
	{
		GameObject g = Make (name, null, tag);
		if (tag != null)
			Add<BoxCollider> (g);
		return PlayerLoop.Prefab (g);
	}

	// One child per name, set into the field of that name: a Text, an Image, or an object with an Image.
	static void Wire (Component c, Transform parent, bool active, string names)
	{
		// Each name must be a public field of c's type, or f is null and SetValue throws. Later
		// calls parent children on objects an earlier call stored, so call order matters.
		foreach (string n in names.Split (' ')) {
			FieldInfo f = c.GetType ().GetField (n);
			GameObject g = Make (n, parent, null, active);
			// The object cast lets the conditional mix Text, Image and GameObject results, since
			// C# needs one branch type to convert to the other.
			f.SetValue (c, f.FieldType == typeof(Text) ? Add<Text> (g) : f.FieldType == typeof(Image) ? (object)Add<Image> (g) : Add<Image> (g).gameObject);
		}
	}

	static BoxCollider Box (GameObject g, bool trigger, bool body = false)
	{
		// With body set, the Rigidbody is added before the collider.
		if (body)
			Add<Rigidbody> (g);
		BoxCollider b = Add<BoxCollider> (g);
		b.isTrigger = trigger;
		return b;
	}

	static void Begin (int level)
	{
		// Runs before any object is made; gameplay passes 2 and the menu 1.
		PlayerLoop.Reset ();
		Application.loadedLevel = level;
		Variables.effectAnimationCompleted = true;
		RegisterResources ();
	}

	static void End ()
	{
		// Runs once every object of the scene exists, then steps one frame.
		PlayerLoop.Load ();
		PlayerLoop.Step (PlayerLoop.FrameStep);
	}

	// Prefabs the scripts load from Resources, shared by both scenes.
	static void RegisterResources ()
	{
		// These are the names the scripts load. GameManager.ChangeState loads the three uGUIMenus
		// screens, GameOverManager loads RateUsConfirmation and PlayerBuyController loads
		// PurchaseConfirmation. Any of them opens with a command such as open
		// uGUIMenus/LevelSettings.
		Resources.Register ("Referrer", Referrer ());
		foreach (string m in "MainMenu PauseMenu LevelComplete".Split (' '))
			Resources.Register ("uGUIMenus/" + m, Make (m));
		Resources.Register ("uGUIMenus/RateUsConfirmation", Add<RateUsConfirmationListener> (Make ("RateUsConfirmation")).gameObject);
		Resources.Register ("uGUIMenus/PurchaseConfirmation", Add<PurchaseConfirmationListener> (Make ("PurchaseConfirmation")).gameObject);
		GameObject rate = Make ("LevelRateUs", null, "RateUs");
		Transform stars = Make ("StarsPanel", rate.transform, "StarsPanel").transform;
		for (int i = 1; i <= 5; i++)
			UiImage ("Image" + i, stars).enabled = false;
		foreach (string b in "btn_Never btn_Later btn_Cancel btn_Review btn_Star1 btn_Star2 btn_Star3 btn_Star4 btn_Star5".Split (' '))
			Add<LevelRateUsListener> (Btn (b, rate.transform));
		Resources.Register ("uGUIMenus/LevelRateUs", rate);
		GameObject settings = Make ("LevelSettings", null, "LevelSettings");
		string[] toggles = "SoundToggle btnSound MusicToggle btnMusic btn_Cancel Untagged".Split (' ');
		// toggles holds name and tag pairs, so SoundToggle is tagged btnSound, MusicToggle
		// btnMusic and btn_Cancel Untagged.
		for (int i = 0; i < 6; i += 2)
			Add<LevelSettingsListener> (Btn (toggles [i], settings.transform)).tag = toggles [i + 1];
		Resources.Register ("uGUIMenus/LevelSettings", settings);
		// Every SoundState name, plus RUN and MUSIC, gets a clip under Sounds/, for example
		// Sounds/JEEP.
		foreach (string s in new List<string> (System.Enum.GetNames (typeof(GameManager.SoundState))) { "RUN", "MUSIC" })
			Resources.Register ("Sounds/" + s, AudioClip.Create (s));
	}

	static GameObject Referrer ()
	{
		ReferenceScript r = Add<ReferenceScript> (Make ("Referrer", null, "Referrer"));
		// The sprites are in the order sound on, sound off, music on, music off. BuildMenu also
		// calls this method to put a Referrer into the menu scene.
		r.sprites = new[] { Sprite.Create ("sound-on"), Sprite.Create ("sound-off"), Sprite.Create ("music-on"), Sprite.Create ("music-off") };
		r.purchaseEffect = Prefab ("purchaseEffect");
		return r.gameObject;
	}

	static GameObject Cam (float y, float z)
	{
		// Camera.main finds a camera by the MainCamera tag, and Commands.Show prints its position.
		GameObject cam = Make ("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3 (0f, y, z);
		Add<Camera> (cam);
		return cam;
	}

	static void SubMenu ()
	{
		SubMenuManager s = Add<SubMenuManager> (Make ("SubMenuManager"));
		s.background = Make ("background", s.transform, null, false);
	}

	public static void BuildGameplay (Variables.ModeType mode, int level, Variables.LevelType type)
	{
		// The level number is stored only for career mode; other modes keep UserPrefs.currentLevel
		// as loaded.
		Begin (2);
		Variables.currentModeType = mode;
		Variables.currentLevelType = type;
		Variables.currentMissionCount = 0;
		Variables.isLevelComplete = false;
		UserPrefs.currentEpisode = 1;
		if (mode == Variables.ModeType.CAREERMODE)
			UserPrefs.currentLevel = level;

		// The goat at the origin, with its boosters and renderers in the HUD's fields.
		GameObject goat = Make ("Goat", null, "Player"), hud = Make ("Hud", null, "Hud");
		Transform gt = goat.transform, h = hud.transform;
		EventHandler e = Add<EventHandler> (hud);
		Refrences r = Add<Refrences> (hud);
		TutorialManager tm = Add<TutorialManager> (hud);
		PlayerController pc = Add<PlayerController> (goat);
		Add<Animator> (goat).AddBehaviour ("Locomotion", new Locomotion ());
		Box (goat, false, true);
		Add<FS_ShadowSimple> (goat);
		e.GoatRenderer = Add<SkinnedMeshRenderer> (Make ("GoatModel", gt));
		GameObject face = Make ("GoatFace", gt);
		face.transform.localPosition = new Vector3 (0f, 0.5f, 1f);
		Sphere (face, 1f);
		// GoatFaceTrigger finds pc with GetComponentInParent, which works because the face is a
		// child of the goat.
		Add<GoatFaceTrigger> (face);
		Make ("SlowMotionPoint", gt).transform.localPosition = new Vector3 (0f, 3f, -6f);
		e.jetpackGoatRenderer = Add<SkinnedMeshRenderer> (e.jetPackGoat = Make ("JetpackGoat", gt, null, false));
		e.Missile = Make ("Missile", gt, null, false);
		e.sucideJacket = Make ("SucideJacket", gt, null, false);
		pc.DustEfect = Add<ParticleSystem> (Make ("DustEffect", gt));

		// Camera following the goat.
		GameObject cam = Cam (5f, -10f);
		// The camera starts at (0, 5, -10), behind and above the goat at the origin.
		Add<SmoothFollow> (cam).target = gt;
		Add<VehicleCameraController> (cam).enabled = false;
		Add<OcclusionController> (cam);

		// HUD: EventHandler, Refrences and TutorialManager with their fields.
		r.HudCanvas = Add<CanvasGroup> (hud);
		Wire (e, h, false, "carDriveButton carExitButton DeattachHumanButton jetPackPickUpButton rocketPickupButton sucidePickupButton giftButton "
			+ "throwButton ferrisButton FadingImage carPopup xpRewardPrefab questCompletedPopup");
		// These fields start active, and the lines below parent children into LoadingImage,
		// timeToCompleteLevelUI, giftMenu, targetCountPrefab and propertiesPanel, so this call
		// must come first.
		Wire (e, h, true, "LoadingImage xpForegeound xpText scoreText timeToCompleteLevelUI destroyObjectText sucideCountDown TargetsLeftText "
			+ "AttachHumanButton AttackButton JumpButton questPanelButton propertiesPanelButton fullBloodScreen targetCountPrefab xpCountPrefab "
			+ "questPanel propertiesPanel giftMenu alertImagesParent");
		UiText ("LoadingText", e.LoadingImage.transform);
		Wire (e, e.timeToCompleteLevelUI.transform, true, "timeToCompleteLevelText");
		Wire (e, e.giftMenu.transform, true, "ImageForGiftsInGiftMenu");
		Wire (r, e.targetCountPrefab.transform, true, "targetCountText");
		// pointsBarPrefab must be wired before pointsBarForeground is made inside it.
		Wire (r, h, true, "pointsBarPrefab PlayerBlood");
		Wire (r, r.pointsBarPrefab.transform, true, "pointsBarForeground");
		Wire (tm, h, false, "JoytickTutorial Jump Attack Cameratutorial");
		Add<Animator> (e.destroyObjectText.gameObject);
		Add<Animator> (e.alertImagesParent);
		Add<RectTransform> (e.targetCountPrefab);
		Many (3, i => UiImage ("alertImage" + i, e.alertImagesParent.transform));
		Transform pp = e.propertiesPanel.transform;
		e.propertiesPanelGiftImages = Many (5, i => UiImage ("GiftImage" + i, pp));
		e.propertiesPanelButtons = Many (5, i => Add<Button> (Btn ("SkinButton" + i, pp)));
		e.GoatMaterial = Many (5, i => new Material ("Goat" + i));
		e.giftSprites = Many (7, i => Sprite.Create ("gift" + i));
		e.lineRenderer = Add<LineRenderer> (Make ("lineRenderer", h));
		// Both goat renderers start with the first of the five materials.
		e.GoatRenderer.material = e.jetpackGoatRenderer.material = e.GoatMaterial [0];
		GameObject joy = Make ("Joystick", h);
		// The joystick command drives this stick through Refrences.
		r.joystick = Add<EasyMobileJoystick> (joy);
		r.JoystickTextures = new[] { Add<GUITexture> (joy), Add<GUITexture> (joy) };
		string[] templates = { "Dumpster", "Container", "FireHydrant", "FireHydrant", "FuelMachines", "Fuel_Machine", "Fence", "Fence",
			"bloodEffect", null, "sparksEffect", null, "simple_Explosion", null };
		// templates holds field and tag pairs, each stored in the Refrences field of that name.
		// Dumpster becomes a Container-tagged template with a BoxCollider, while the three effects
		// get no tag and so no collider.
		for (int i = 0; i < templates.Length; i += 2)
			typeof(Refrences).GetField (templates [i]).SetValue (r, Prefab (templates [i], templates [i + 1]));

		// Props, cars and pickups in rows either side of the clear z axis, 10 apart.
		string[] props = "FuelMachine Fuel_Machine FireHydrant FireHydrant Container Container Fence Fence".Split (' ');
		// i below 4 picks x 10 and i divisible by 4 picks z 10. So FuelMachine (tag Fuel_Machine)
		// lands at (10, 10), FireHydrant at (10, -10), Container at (-10, 10) and Fence at (-10,
		// -10), with the tags GoatFaceTrigger checks.
		for (int i = 0; i < 8; i += 2)
			Box (At (Make (props [i], null, props [i + 1]), i < 4 ? 10f : -10f, i % 4 == 0 ? 10f : -10f), false);
		foreach (string p in "JetpackBooster RocketBooster SucideBooster".Split (' '))
			Box (At (Make (p, null, p), p [0] == 'R' ? -10f : 10f, p [0] == 'S' ? -20f : 20f), true);
		Drivable ("Jeep", 10f);
		Drivable ("Tractor", -10f);
		Transform carPath = Make ("CarPath").transform;
		CarControllerCartoon moving = Add<CarControllerCartoon> (Wreck ("MovingCar", 30f, 30f));
		// The waypoints trace a 10-unit square: (30, 30), (40, 30), (40, 40), (30, 40). The car
		// starts on the first, so CarControllerCartoon moves on to the second at once.
		moving.path = Many (4, i => At (Make ("Waypoint" + i, carPath), i == 1 || i == 2 ? 40f : 30f, i < 2 ? 30f : 40f).transform);
		Wreck ("Car", -10f, -20f);
		Wreck ("Train", 0f, -30f);
		Pedestrian ("Pedestrian1", "MaleSimple", 12f);
		Pedestrian ("Pedestrian2", "FemaleSimple", -12f);

		// Manager: game over, level data with its preview point, level preview.
		GameObject man = Make ("Manager", null, "Manager");
		Add<GameOverManager> (man);
		LevelsDevelopment ld = Add<LevelsDevelopment> (man);
		LevelsPreview lp = Add<LevelsPreview> (man);
		lp.previewCanvas = Make ("PreviewCanvas");
		Add<PreviewCanvas> (lp.previewCanvas).descriptiontext = UiText ("descriptiontext", lp.previewCanvas.transform);
		Btn ("btn_Skip", lp.previewCanvas.transform);
		string[] targets = ("Humans MaleSimple CarDrive Jeep GasStation FuelMachine Jetpack JetpackBooster Rocket RocketBooster SucideJacket SucideBooster "
			+ "MovingCarDestroy MovingCar StaticCarDestroy Car TractorDrive Tractor TrainWreck Train").Split (' ');
		// point stays at the origin unless the level type is listed. Each even entry is a
		// LevelType name and the next entry the object it previews; for example, Jetpack previews
		// JetpackBooster at (10, 0, 20).
		Vector3 point = Vector3.zero;
		for (int i = 0; i < targets.Length; i += 2)
			if (targets [i] == type.ToString ())
				point = placed [targets [i + 1]].position;
		// Makes fifteen levels, matching the entries in Constants.targetsPerLevel and
		// LEVEL_DESCRIPTION, all sharing one preview point.
		ld.allLevelsData = Many (15, i => {
			GameObject data = Make ("Level" + (i + 1));
			Add<LevelsDataListener> (data);
			Make ("PreviewPoint", data.transform).transform.position = point;
			return PlayerLoop.Prefab (data);
		});
		ld.freeModeData = Prefab ("FreeModeData");
		ld.levelsModeData = Prefab ("LevelsModeData");
		SubMenu ();
		End ();
	}

	static void Drivable (string name, float x)
	{
		GameObject g = At (Make (name, null, name), x, 0f);
		Box (g, true, true).size = new Vector3 (4f, 2f, 4f);
		Add<UserCarController> (g).enabled = false;
		Add<CarController> (g).enabled = false;
		Add<CarAudioController> (g).enabled = false;
		Add<CarWaterGroundSwitch> (Make ("WaterGroundSwitch", g.transform)).enabled = false;
	}

	static GameObject Wreck (string name, float x, float z)
	{
		GameObject g = At (Make (name, null, name), x, z);
		// GoatFaceTrigger.KnockAway reads this renderer, body, ConstantForce and RotateObject to
		// grey, push and spin a hit. The tag equals the name, so MovingCar, Car and Train match
		// its checks.
		Add<MeshRenderer> (g).material = new Material (name);
		Box (g, false, true);
		Add<ConstantForce> (g);
		Add<RotateObject> (g).enabled = false;
		return g;
	}

	static void Pedestrian (string name, string human, float x)
	{
		GameObject p = Make (name);
		// The human walks x-4 to x+4 at z 30 (8 to 16 for Pedestrian1), and GoatFaceTrigger checks
		// its HumanAI tag.
		GameObject g = At (Make (human, p.transform, "HumanAI"), x, 30f);
		Add<NavMeshAgent> (g);
		Add<Animator> (g);
		Box (g, false, true);
		HumanAI ai = Add<HumanAI> (g);
		ai.pathParent = Path (name + "Path", x, 30f);
		ai.currentAnimation = HumanAI.HumanAIAnimationType.Walk;
		GameObject eye = Make ("Eye", g.transform);
		Sphere (eye, 5f);
		Add<HumanEye> (eye);
		// The ragdoll starts inactive at the same spot with a kinematic body; HumanToggle on the
		// shared parent swaps the two once.
		GameObject rag = At (Make ("Ragdoll", p.transform, "Ragdoll", false), x, 30f);
		Rigidbody body = Add<Rigidbody> (rag);
		body.isKinematic = true;
		Box (rag, false);
		Add<HumanRagdoll> (rag).root = body;
		HumanToggle t = Add<HumanToggle> (p);
		t.human = g;
		t.ragdoll = rag;
	}

	public static void BuildMenu ()
	{
		Begin (1);
		Cam (2f, -6f);
		Referrer ();

		// Menu screens: PlayerSelection (index 3) is shown first.
		MenuManager mm = Add<MenuManager> (Make ("MenuManager"));
		Wire (mm, mm.transform, true, "transitionImage");
		GameObject sel = Make ("PlayerSelection", null, "PlayerSelectionMenu");
		GameObject load = Make ("LoadingScreen", null, null, false);
		mm.menus = new[] { Make ("MainMenu"), Make ("ModeSelection"), Make ("LevelSelection"), sel, load };
		// Index 3 is sel, so MenuManager.Start shows only that screen, and SwitchNextMenu from
		// there shows LoadingScreen.
		mm.currentMenu = 3;
		Add<SelectionMenuButtonHandler> (sel);
		Add<BuyPopUpController> (sel);
		PlayerBuyController buy = Add<PlayerBuyController> (sel);
		Wire (buy, sel.transform, true, "totalCoinsText buyPanel upgradePanel");
		// priceText can only be made after buyPanel exists; PlayerBuyController.Start fills these
		// from UserPrefs.
		Wire (buy, buy.buyPanel.transform, true, "priceText");
		foreach (string b in "btn_Back btn_Play btn_Restore btn_FreeCoins btn_UnlockAll".Split (' '))
			Btn (b, sel.transform);
		Add<Image> (load);
		Wire (Add<Loading> (load), load.transform, true, "AdsImage");
		UiText ("LoadingText", load.transform);

		// The menu goat and its skins.
		GameObject goat = Make ("MenuGoat", null, "MenuPlayers");
		Add<SkinnedMeshRenderer> (Make ("GoatModel", goat.transform));
		GameObject skins = Make ("SkinMenu");
		PlayerChoiceHandler pch = Add<PlayerChoiceHandler> (skins);
		pch.textureButtons = Many (5, i => Add<Button> (Btn ("Skin" + i, skins.transform)));
		// Each VideoAd image sits inside the skin button with the same index.
		pch.videoAdImages = Many (5, i => UiImage ("VideoAd" + i, pch.textureButtons [i].transform));
		pch.allMaterials = Many (5, i => new Material ("Goat" + i));
		Wire (pch, skins.transform, false, "textureVideoAdMenu");

		// Background walkers, leaderboard, popup background.
		for (int w = 1; w <= 2; w++) {
			// Walker 1 stands at z 5 and walker 2 at z 8, each on its own path from x -4 to 4.
			GameObject g = At (Make ("Walker" + w), 0f, 3f * w + 2f);
			Add<NavMeshAgent> (g);
			Add<Animator> (g);
			MenuHumanAI ai = Add<MenuHumanAI> (g);
			ai.pathParent = Path ("WalkerPath" + w, 0f, 3f * w + 2f);
			ai.currentAnimation = MenuHumanAI.HumanAIAnimationType.Walk;
		}
		Add<Config> (Make ("Leaderboard"));
		SubMenu ();
		End ();
	}
}
