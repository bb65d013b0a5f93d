/*
 * Runs the in-game HUD and the player's actions for one scene. Awake and Start hide the loading
 * overlay and set buttons and panels for the current game mode, and public methods answer UI
 * presses for attack, jump, pause, driving, boosters, gifts and attaching ragdolls. Update moves
 * the camera for slow motion, runs the free-mode gift countdown and the killer-mode countdown, and
 * shows the car stop popup. Driving, attaching and the three boosters all set boosterActive, and
 * gift presentation and the jetpack and missile presses do nothing while it is true. An XP reward
 * fills a bar, then hands off to UpdateScore, which saves the new total and counts the shown score
 * up to it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Built on SingeltonBase&lt;EventHandler&gt;, so other code reaches it through
/// SingeltonBase&lt;EventHandler&gt;.Instance, as this class itself does in
/// CarDriveExitCarButtonPress and JetPackButtonPress.
/// </summary>
public class EventHandler : SingeltonBase<EventHandler>
{
	////////////////////////////////Private Rferences///////////////////////
	//Default types.
	private bool isXpBarAwarded;
	private bool attachObjectToggle;
	private bool slowMotionCamEffect;
	/// <summary>
	/// Pending XP rolled in XpBarReward and added to the saved total by UpdateScore once the bar
	/// animation ends.
	/// </summary>
	private int xpRewardAmount;
	private bool questPanelMoveIn;
	private bool propertiesPanelMoveIn;
	private Vector2 questPanelTargetValue;
	private Vector2 propertiesPanelTargetValue;
	//Colliders.
	private Collider[] overlapSphereColliders;
	//Game Objects.
	private GameObject player;
	//Animators.
	private Animator playerAnimator;
	//Script References.
	private PlayerController playerController;
	private SmoothFollow smoothFollow;
	//Renderers.
	private SkinnedMeshRenderer playerRenderer;
	//Rigidbodys.
	private Rigidbody playerRigidbody;
	//Timers and Rewards.
	private float GiftTimer;
	/// <summary>
	/// Seconds left in killer mode. Start loads it from UserPrefs.KillerModeTime, and Update keeps
	/// lowering it every frame, even past zero.
	/// </summary>
	private float KillerModeTimer;
	private bool giftPresented;
	private int randomNumber;
	/// <summary>
	/// Set when the killer-mode timer reaches zero, so the zeroed text and the level-complete check
	/// happen only once.
	/// </summary>
	private bool KillerMode;
	//Transforms
	private Transform mainCamera;
	private Transform slowMotionEffectPoint;
	//Text and Image script Refrences
	private Image[] LoadingImages;
	private Text[] LoadingText;
	////////////////////////////Serializable variables///////////////////////////
	public GameObject LoadingImage;
	public GameObject fullBloodScreen;
	public GameObject questCompletedPopup;
	public GameObject xpRewardPrefab;
	//UI buttons, panels and components.
	public GameObject throwButton;
	public GameObject ferrisButton;
	public GameObject carDriveButton;
	public GameObject carExitButton;
	public GameObject AttachHumanButton;
	public GameObject DeattachHumanButton;
	public GameObject jetPackPickUpButton;
	public GameObject rocketPickupButton;
	public GameObject sucidePickupButton;
	public GameObject FadingImage;
	public GameObject timeToCompleteLevelUI;
	public GameObject giftButton;
	public GameObject AttackButton;
	public GameObject JumpButton;
	public GameObject carPopup;
	public GameObject targetCountPrefab;
	public GameObject xpCountPrefab;
	public Image xpForegeound;
	public Text xpText;
	public Text scoreText;
	public Text timeToCompleteLevelText;
	public Text destroyObjectText;
	public Text sucideCountDown;
	public Text TargetsLeftText;
	public GameObject questPanel;
	public GameObject propertiesPanel;
	public GameObject propertiesPanelButton;
	public GameObject questPanelButton;
	//Object vairables.
	public LineRenderer lineRenderer;
	public GameObject alertImagesParent;
	public GameObject jetPackGoat;
	public GameObject Missile;
	public GameObject sucideJacket;
	public SkinnedMeshRenderer GoatRenderer;
	public SkinnedMeshRenderer jetpackGoatRenderer;
	//Gift Vairables
	public GameObject giftMenu;
	public Image ImageForGiftsInGiftMenu;
	public Image[] propertiesPanelGiftImages;
	public Button[] propertiesPanelButtons;
	public Sprite[] giftSprites;
	public Material[] GoatMaterial;
	////////////////////////////Public Refrences///////////////////////////
	[HideInInspector]
	public Image[] Images;
	[HideInInspector]
	public Text[] Text;
	[HideInInspector]
	public GameObject[] alertImages;
	[HideInInspector]
	public GameObject carToDrive;
	[HideInInspector]
	public bool jetPackOver;
	[HideInInspector]
	public bool boosterActive;
	[HideInInspector]
	public GoatFaceTrigger goatFaceTrigger;
	[HideInInspector]
	public bool DrivingJeep;
	[HideInInspector]
	public bool DrivingTractor;
	[HideInInspector]
	public float timer;
	public int targetScore;
	/// <summary>
	/// True while ScoreUpdationCoroutine is counting, so a second UpdateScore call retargets the
	/// running loop instead of starting another one.
	/// </summary>
	private bool isUpdatingScore;
	private float fixTimer = 7f;

	/// <summary>
	/// Runs before Start. It shows the loading overlay and collects its Image and Text children,
	/// which DisableLoadingImage fades one second into Start. It also hides every alert image found
	/// under alertImagesParent.
	/// </summary>
	void Awake()
	{
		xpForegeound.fillAmount = 0;
		LoadingImage.SetActive (true);
		LoadingImages = LoadingImage.GetComponentsInChildren<Image> ();
		LoadingText = LoadingImage.GetComponentsInChildren<Text> ();
		alertImages = SingletonForScripts<Refrences>.Instance.GetPoints (alertImagesParent, alertImages);
		foreach (var alertImage in alertImages) {
			alertImage.SetActive (false);
		}
	}
	// Use this for initialization
	void Start ()
	{
		// Reset here so that XpBarReward ignores the first reward it receives, as explained at its
		// counter check.
		Counter = 0;
		//For Shwoing Gift in fp every 90 sec.(using GiftTimer)
		GiftTimer = 10f;
		//For Applying Killer Mode in Killer Mode (using KillerModeTimer)
		KillerMode = false;
		giftPresented = false;
		isXpBarAwarded = false;
		questPanelMoveIn = false;
		attachObjectToggle = false;
		slowMotionCamEffect = false;
		boosterActive = false;
		//XpBar
		xpText.text = "0";
		destroyObjectText.text = string.Empty;
		sucideCountDown.text = string.Empty;
		KillerModeTimer = UserPrefs.KillerModeTime;
		timeToCompleteLevelText.text = string.Empty + KillerModeTimer;
		scoreText.text = string.Empty + UserPrefs.totalScore;
		// Time scale is reset because pausing and the suicide jacket countdown change it.
		Time.timeScale = 1.0f;
		// timer takes driveTime before the career branch below sets driveTime to 40. CarDrive
		// reads driveTime again when driving starts.
		timer = Constants.driveTime;
		Images = GetComponentsInChildren<Image> ();
		Text = GetComponentsInChildren<Text> ();
		mainCamera = Camera.main.transform;
		player = GameObject.FindWithTag ("Player");
		// Update eases the camera toward this child's position and rotation while
		// slowMotionCamEffect is set.
		slowMotionEffectPoint = player.transform.FindChild ("SlowMotionPoint");
		goatFaceTrigger = player.GetComponentInChildren<GoatFaceTrigger> ();
		playerAnimator = player.GetComponent<Animator> ();
		playerController = player.GetComponent<PlayerController> ();
		playerRenderer = player.GetComponentInChildren<SkinnedMeshRenderer> ();
		smoothFollow = Camera.main.GetComponent<SmoothFollow> ();
		playerRigidbody = player.GetComponent<Rigidbody> ();
		// The overlay fades over 0.5 s after one second, and DisableLoadingImage destroys it 0.6 s
		// later, just after the fade ends.
		Invoke ("DisableLoadingImage", 1f);
		giftButton.SetActive (false);
		giftMenu.SetActive (false);
		questPanel.SetActive (false);
		propertiesPanel.SetActive (false);

		//Im Career Mode
		if (SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.CAREERMODE) {
			Constants.driveTime = 40;
			targetCountPrefab.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (543.1f, 347f);
			xpCountPrefab.SetActive (false);
			timeToCompleteLevelUI.SetActive (false);
			TargetsLeftText.text = string.Empty;
			propertiesPanelButton.SetActive (false);
			questPanelButton.SetActive (false);
		}  
		//In Free Mode
		else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE) {
			timeToCompleteLevelUI.SetActive (false);
			targetCountPrefab.SetActive (false);
			TargetsLeftText.gameObject.SetActive (false);
			// The properties panel is reachable in free mode, so its slots are synced with the
			// unlocked textures at once.
			UpdatePropertiesPanel ();
		} 
		//In Killer Mode
		else {
			timeToCompleteLevelUI.SetActive (true);
			TargetsLeftText.gameObject.SetActive (false);
			propertiesPanelButton.SetActive (false);
			questPanelButton.SetActive (false);
			Debug.Log ("Inside Killer Mode");
		}
	}

	public void OnAttackButtonPress ()
	{
		playerController.AttackFunction ();
	}

	public void OnJumpButtonPress ()
	{
		playerController.JumpFunction ();
	}

	/// <summary>
	/// Scaled time is frozen here, which stops the Update countdowns and every WaitForSeconds
	/// coroutine in this class until timeScale is set back.
	/// </summary>
	public void OnPauseClick ()
	{
		SingletonForScripts<FadeInOut>.Instance.CrossFade (Text, Images, 0f, 0.5f);
		Time.timeScale = 0f;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
		SingeltonBase<AdsManager>.Instance.DisplayAd ();
	}

	void ShowAd ()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();
	}

	void DisableLoadingImage ()
	{		
		SingletonForScripts<FadeInOut>.Instance.CrossFade (LoadingText, LoadingImages, 0f, 0.5f);
		Destroy (LoadingImage, 0.6f);
	}

	void playerDeathEffectEnabled ()
	{
		// The third argument ignores time scale, so the blood screen reaches full opacity over 2
		// real seconds even while time is slowed.
		fullBloodScreen.GetComponent<Image> ().CrossFadeAlpha (1f, 2f, true);
	}

	/// <summary>
	/// Restores time and control after the quest popup and shows a level-end ad. The next ad is
	/// requested 10 s later through InvokeAdRequest.
	/// </summary>
	public void QuestCompletedOK ()
	{
		Time.timeScale = 1f;
		playerController.isControl = true;
		questCompletedPopup.SetActive (false);
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();
		Invoke ("InvokeAdRequest", 10f);
	}

	void InvokeAdRequest ()
	{
		SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
	}
    //For Avalingching, Throw Button for Script SM_Explosives
    public void ThrowButton(bool value)
    {
        throwButton.SetActive(value);
      
    }
	public void FerrisButton(bool value){
		ferrisButton.SetActive(value);
	}
    public void TargetLeftTextVariations()
    {
    }
    void EmptyTargetLeftText()
    {
        TargetsLeftText.text = string.Empty;
    }
	/// <summary>
	/// Counts XpBarReward calls since Start.
	/// </summary>
	int Counter;
	/// <summary>
	/// Awards XP and animates the XP bar.
	/// </summary>
	/// <param name="rewardAmount">Reward amount.</param>
	public void XpBarReward (int rewardAmount)
	{
		Counter++;
		// The first call after Start is skipped, because Counter is only 1 at that point.
		if (Counter >= 2) {
			if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE
			   || !SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.KILLERMODE) {
				if (!isXpBarAwarded) {
					xpRewardPrefab.SetActive (true);
					xpForegeound.fillAmount = 0f;
					isXpBarAwarded = true;
					xpRewardAmount = Random.Range (rewardAmount, rewardAmount * 2);
					xpText.fontSize = 35;
					// Snaps the text back to full alpha, undoing the fade-out the previous
					// animation left on it.
					xpText.CrossFadeAlpha (1f, 0f, true);
					xpText.text = xpRewardAmount + " XP's";
					StartCoroutine (XpBarFilling ());
				} else {
					xpRewardAmount += Random.Range (rewardAmount / 4, rewardAmount / 2);
					xpText.text = xpRewardAmount + " XP's";
				}
			}
		}
	}

	/// <summary>
	/// The fill rises by 0.01 after each 0.01 s scaled wait, which takes about 100 steps and at
	/// least a frame each. The text then fades over 1.5 s while its size grows from 35 to 61. After
	/// one more second the flag clears, the reward panel hides and the score is updated.
	/// </summary>
	IEnumerator XpBarFilling ()
	{
		Debug.Log ("abc");
		while (xpForegeound.fillAmount < 1) {
			yield return new WaitForSeconds (.01f);
			xpForegeound.fillAmount += .01f;
		}
		xpText.CrossFadeAlpha (0f, 1.5f, true);
		while (xpText.fontSize <= 60) {
			yield return new WaitForSeconds (.01f);
			xpText.fontSize++;
		}
		yield return new WaitForSeconds (1f);
		isXpBarAwarded = false;
		xpRewardPrefab.SetActive (false);
        // Runs after isXpBarAwarded is cleared, so xpRewardAmount holds the final sum for this
        // bar.
        UpdateScore();
	}
    /// <summary>
    /// Updates the score.
    /// </summary>
    public void UpdateScore()
    {
        Debug.Log("inside update scure");
        if (!isUpdatingScore)
        {
            isUpdatingScore = true;
            targetScore = UserPrefs.totalScore + xpRewardAmount;
            StartCoroutine(ScoreUpdationCoroutine());
        }
        else
        {
            // While a count-up runs, the saved total already equals the old target. The new target
            // adds this reward on top and is saved at once, and the running loop reads targetScore
            // each pass, so it keeps counting to the new value.
            targetScore = UserPrefs.totalScore + xpRewardAmount;
            UserPrefs.totalScore = targetScore;
            UserPrefs.Save();
        }
    }

    /// <summary>
    /// The target is saved before the animation, so the stored total is right even if the count-up
    /// never finishes. The text climbs by 1 every 0.01 s, so 15 points take at least 0.15 s.
    /// </summary>
    IEnumerator ScoreUpdationCoroutine()
    {
        int shownScore = UserPrefs.totalScore;
        UserPrefs.totalScore = targetScore;
        UserPrefs.Save();
        while (shownScore < targetScore)
        {
            yield return new WaitForSeconds(0.01f);
            shownScore++;
            scoreText.text = string.Empty + shownScore;
        }
        isUpdatingScore = false;
    }

	public void carDriveButtonAvaliability (bool value)
	{
		carDriveButton.SetActive (value);
	}

	/// <summary>
	/// Control is removed and the fade begins at once. CarDrive runs after 1 s, when the fade image
	/// is fully opaque, so the move into the seat is hidden.
	/// </summary>
	public void CarDriveEnterCarButtonPress ()
	{
		player.GetComponent<FS_ShadowSimple> ().enabled = false;
		playerController.isControl = false;
		FadeInOutEffectForFadingImage ();
		Invoke ("CarDrive", 1f);
	}

	/// <summary>
	/// Needs carToDrive to be set. It swaps the follow camera for the vehicle camera aimed at the
	/// car, turns on the car's controls, seats the player, and shows the career drive timer for
	/// drive levels.
	/// </summary>
	void CarDrive ()
	{
		player.GetComponent<FS_ShadowSimple> ().enabled = false;
		boosterActive = true;
		JumpButton.SetActive (false);
		AttackButton.SetActive (false);
		EnableCarControls (true);
		Camera.main.GetComponent<SmoothFollow> ().enabled = false;
		Camera.main.GetComponent<VehicleCameraController> ().enabled = true;
		Camera.main.GetComponent<VehicleCameraController> ().target = carToDrive.transform;

		carDriveButton.SetActive (false);
		carExitButton.SetActive (true);
		// The player becomes kinematic and both lose their colliders before being parented, so
		// physics neither moves it apart from the car nor collides it with the car.
		playerRigidbody.isKinematic = true;
		player.GetComponent<BoxCollider> ().enabled = false;
		carToDrive.GetComponent<BoxCollider> ().enabled = false;
		player.transform.parent = carToDrive.transform;
		// Restarts the drive timer from driveTime, which Start set to 40 in career mode.
		timer = Constants.driveTime;

		if (SingletonForScripts<Refrences>.Instance.CareerMode) {
			if (Variables.currentLevelType.Equals (Variables.LevelType.TractorDrive) ||
			    Variables.currentLevelType.Equals (Variables.LevelType.CarDrive)) {
				timeToCompleteLevelUI.SetActive (true);
			}
		}
		
		// The vehicle type comes only from its name: a name containing "Jeep" means a jeep and
		// every other name means a tractor. Each type gets its own seat offset in the car's local
		// space.
		if (carToDrive.name.Contains ("Jeep")) {
			SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds (GameManager.SoundState.JEEP);
			DrivingJeep = true;
			player.transform.localPosition = new Vector3 (0.09f, 1.249f, -1.4f);
		} else {
			SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds (GameManager.SoundState.TRACTOR);
			DrivingTractor = true;
			player.transform.localPosition = new Vector3 (0f, 1.76f, -0.113f);
		}
		player.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// CarExit runs 0.5 s into the 1 s fade-in, while the screen is mostly dark.
	/// </summary>
	public void CarDriveExitCarButtonPress ()
	{
		DrivingJeep = DrivingTractor = false;
		playerController.isControl = true;
		SingeltonBase<EventHandler>.Instance.FadeInOutEffectForFadingImage ();
		Invoke ("CarExit", 0.5f);
	}

	/// <summary>
	/// Reverses CarDrive. It unparents the player, moves it 5 units along world -Z no matter which
	/// way the car faces, and restores its physics and collider. The car's collider returns 0.2 s
	/// later through EnableCarCollider, which also clears carToDrive.
	/// </summary>
	void CarExit ()
	{
		JumpButton.SetActive (true);
		AttackButton.SetActive (true);
		SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource ();
		EnableCarControls (false);
		Camera.main.GetComponent<VehicleCameraController> ().enabled = false;
		Camera.main.GetComponent<SmoothFollow> ().enabled = true;
		carExitButton.SetActive (false);
		player.transform.parent = null;
		player.transform.position += new Vector3 (0, 0, -5f);
		player.transform.localRotation = Quaternion.identity;
		player.GetComponent<FS_ShadowSimple> ().enabled = true;
		playerRigidbody.isKinematic = false;
		player.GetComponent<BoxCollider> ().enabled = true;
		boosterActive = false;
		Invoke ("EnableCarCollider", 0.2f);
	}

	void EnableCarCollider ()
	{
		carToDrive.GetComponent<BoxCollider> ().enabled = true;
		carToDrive = null;
	}

	/// <summary>
	/// Each component is toggled only if the car has it, so a vehicle missing some of them still
	/// works. carToDrive must not be null.
	/// </summary>
	void EnableCarControls (bool value)
	{
		if (carToDrive.GetComponent<UserCarController> ()) {
			carToDrive.GetComponent<UserCarController> ().enabled = value;
		}
		if (carToDrive.GetComponent<CarController> ()) {
			carToDrive.GetComponent<CarController> ().enabled = value;
		}
		if (carToDrive.GetComponent<CarAudioController> ()) {
			carToDrive.GetComponent<CarAudioController> ().enabled = value;
		}
		if (carToDrive.GetComponentInChildren<CarWaterGroundSwitch> ()) {
			carToDrive.GetComponentInChildren<CarWaterGroundSwitch> ().enabled = value;
		}
	}
	//Start Scene For Car Exit and Start
	public void FadeInOutEffectForFadingImage ()
	{
		FadingImage.SetActive (true);
		FadingImage.GetComponent<Image>().CrossFadeAlpha (0f, 0f, true);
		FadingImage.GetComponent<Image>().CrossFadeAlpha(1f, 1f, true);
		StartCoroutine (FadeOut());
	}

	IEnumerator FadeOut(){
		yield return new WaitForSeconds(1f);
		FadingImage.GetComponent<Image>().CrossFadeAlpha(0f, 1f, true);
		yield return new WaitForSeconds(0.1f);
		FadingImage.SetActive (false);
	}

	/// <summary>
	/// Each press flips the stored flag and shows or hides the panel to match it.
	/// </summary>
	public void QuestPanelTransitionButton ()
	{
		questPanelMoveIn = !questPanelMoveIn;
		questPanel.SetActive (questPanelMoveIn);
	}

	public void PropertiesPanelTransitionButton ()
	{
		propertiesPanelMoveIn = !propertiesPanelMoveIn;
		propertiesPanel.SetActive (propertiesPanelMoveIn);
	}

	void Update ()
	{
		if (slowMotionCamEffect) {
			mainCamera.position = Vector3.Lerp (mainCamera.position, slowMotionEffectPoint.position, Time.deltaTime * 2f);
			mainCamera.rotation = Quaternion.Slerp (mainCamera.rotation, slowMotionEffectPoint.rotation, Time.deltaTime * 2f);
		}
		//In Career Mode
		if (SingletonForScripts<Refrences>.Instance.CareerMode) {
		} else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE) {
			// The gift countdown pauses while a gift is shown. ApplyGift clears giftPresented so
			// the countdown starts again.
			if (!giftPresented) {
				GiftTimer -= Time.deltaTime;
				if (GiftTimer < 0) {
					// The timer is reset before PresentGift, so if a booster blocks the gift, the
					// next try comes 90 s later.
					GiftTimer = 90;
					PresentGift ();
				}
			}
		} else if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.KILLERMODE) {
			KillerModeTimer -= Time.deltaTime;
            if (!KillerMode)
            {
                timeToCompleteLevelText.text = " " + Mathf.Round(KillerModeTimer);
            }
			// From 4 s left onward, AnimationPlayCheck is set again on every frame.
			if (KillerModeTimer <= 4f) {
				SingletonForScripts<Refrences>.Instance.AnimationPlayCheck = true;
			}
			// The KillerMode guard makes the completion check run once, even though the timer
			// keeps falling.
			if (KillerModeTimer <= 0f && !KillerMode) {
				SingletonForScripts<Refrences>.Instance.AnimationPlayCheck = true;
				KillerMode = true;
				timeToCompleteLevelText.text = " " + 0;
				KillerModeChecker ();
			}
		}
		// The popup shows only while driving a jeep or tractor with boosterActive set and the
		// car's CarController speed below 1. In every other case it is hidden, every frame.
		if (carToDrive) {
			if (carToDrive.GetComponent<CarController> ().CurrentSpeed < 1f && boosterActive) {
				if (DrivingJeep || DrivingTractor) {
					carPopup.SetActive (true);
				} else {
					carPopup.SetActive (false);
				}
			} else {
				carPopup.SetActive (false);
			}
		} else {
			carPopup.SetActive (false);
		}
	}
    /// <summary>
    /// Killers the mode checker.
    /// </summary>
	void KillerModeChecker ()
	{
		SingletonForScripts<Refrences>.Instance.LevelCompleteKillerModeCheckUp ();
	}

	/// <summary>
	/// A gift is offered only when no booster is active. Otherwise giftPresented stays false and
	/// the countdown keeps running.
	/// </summary>
	void PresentGift ()
	{
		if (!boosterActive) {
			giftPresented = true;
			giftButton.SetActive (true);
			SelectGift ();
		} else {
			giftPresented = false;
		}
	}

	/// <summary>
	/// Rolls 0 to 6, since the upper bound is exclusive. Rolls 0 to 2 are boosters and are always
	/// offered. Rolls 3 to 6 map to texture slots 1 to 4 through AssignGift, which rolls again if
	/// that slot is already unlocked, so once all four are unlocked the roll can only settle on 0
	/// to 2.
	/// </summary>
	void SelectGift ()
	{
		randomNumber = Random.Range (0, 7);
		switch (randomNumber) {
		case 0:
			Variables.currentGift = 0;
			break;
		case 1:
			Variables.currentGift = 1;
			break;
		case 2:
			Variables.currentGift = 2;
			break;
		case 3:
			Variables.currentGift = 3;
			AssignGift (1);
			break;
		case 4:
			Variables.currentGift = 4;
			AssignGift (2);
			break;
		case 5:
			Variables.currentGift = 5;
			AssignGift (3);
			break;
		case 6:
			Variables.currentGift = 6;
			AssignGift (4);
			break;
		}

	}

	/// <summary>
	/// Recurses until a booster or a locked texture is drawn. Each nested call overwrites
	/// Variables.currentGift with its own roll.
	/// </summary>
	void AssignGift (int index)
	{
		if (IsGiftAlreadyUnlocked (index)) {
			SelectGift ();
		}
	}

	/// <summary>
	/// Uses Variables.currentGift to index giftSprites, which therefore needs at least seven
	/// entries.
	/// </summary>
	public void GiftMenu ()
	{
		giftMenu.SetActive (true);
		ImageForGiftsInGiftMenu.sprite = giftSprites [Variables.currentGift];
	}

	/// <summary>
	/// Called with slots 1 to 4 of UserPrefs.playerTextures.
	/// </summary>
	bool IsGiftAlreadyUnlocked (int index)
	{
		if (UserPrefs.playerTextures [index]) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Hides the menu and sets the video-ad flags, including Variables.isGiftBtnSource, before
	/// showing a rewarded video.
	/// </summary>
	public void WatchGiftAd ()
	{
		giftMenu.SetActive (false);
		MenuManager.Avaliable = true;
		SingeltonBase<GameManager>.Instance.SetVideoAdVariables ();
		Variables.isGiftBtnSource = true;
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Rewarded Ad:Request");
		UnityAdsHelper.ShowAd ("rewardedVideo");
	}

	/// <summary>
	/// Clears giftPresented so Update resumes the countdown. Gifts 0 to 2 trigger boosters, and the
	/// jetpack and missile presses do nothing if a booster is already active. Gifts 3 to 6 apply
	/// texture currentGift minus 2, save that slot as unlocked and refresh the properties panel.
	/// </summary>
	public void ApplyGift ()
	{
		giftButton.SetActive (false);
		giftPresented = false;
		switch (Variables.currentGift) {
		case 0:
			JetPackButtonPress ();
			break;
		case 1:
			MissileButtonPress ();
			break;
		case 2:
			SucideJacketButtonPress ();
			break;
		case 3:
			GoatTextures (1);
			UserPrefs.playerTextures [1] = true;
			UserPrefs.Save ();
			UpdatePropertiesPanel ();
			break;
		case 4:
			GoatTextures (2);
			UserPrefs.playerTextures [2] = true;
			UserPrefs.Save ();
			UpdatePropertiesPanel ();
			break;
		case 5:
			GoatTextures (3);
			UserPrefs.playerTextures [3] = true;
			UserPrefs.Save ();
			UpdatePropertiesPanel ();
			break;
		case 6:
			GoatTextures (4);
			UserPrefs.playerTextures [4] = true;
			UserPrefs.Save ();
			UpdatePropertiesPanel ();
			break;
		}
	}

	public void CloseGiftMenu ()
	{
		giftMenu.SetActive (false);
	}

	/// <summary>
	/// Variables.selectedTextureIndex remembers the choice so JetPackButtonPress can apply it to
	/// the jetpack goat. GoatMaterial must have an entry at this index.
	/// </summary>
	public void GoatTextures (int index)
	{
		Variables.selectedTextureIndex = index;
		playerRenderer.material = GoatMaterial [index];
		jetpackGoatRenderer.material = GoatMaterial [index];
	}

	/// <summary>
	/// propertiesPanelGiftImages and propertiesPanelButtons must be at least as long as
	/// playerTextures. For an unlocked slot the gift image is hidden and the button is usable and
	/// visible, and a locked slot gets the reverse.
	/// </summary>
	void UpdatePropertiesPanel ()
	{
		for (int i = 0; i < UserPrefs.playerTextures.Length; i++) {
			if (UserPrefs.playerTextures [i]) {
				propertiesPanelGiftImages [i].enabled = false;
				propertiesPanelButtons [i].interactable = true;
				propertiesPanelButtons [i].GetComponent<Image> ().enabled = true;
			} else {
				propertiesPanelGiftImages [i].enabled = true;
				propertiesPanelButtons [i].interactable = false;
				propertiesPanelButtons [i].GetComponent<Image> ().enabled = false;
			}
		}
	}
	/// <summary>
	/// Attachs the object.
	/// </summary>
	public void AttachObject ()
	{
		Rigidbody rb = CheckHumanInRange ();
		if (rb) {
			boosterActive = true;
			player.AddComponent<CharacterJoint> ();
			CharacterJointSetup (player.GetComponent<CharacterJoint> ());
			player.GetComponent<CharacterJoint> ().connectedBody = rb;
			AttachHumanButton.SetActive (false);
			DeattachHumanButton.SetActive (true);
		}
	}

	void CharacterJointSetup (CharacterJoint joint)
	{
		// SoftJointLimit is a struct, so each limit is copied, changed and assigned back. Zero
		// limits lock twist and swing, and projection keeps the two bodies together.
		// Set joint limits to zero
		SoftJointLimit temp = joint.lowTwistLimit;
		temp.limit = 0;
		joint.lowTwistLimit = temp;

		temp = joint.highTwistLimit;
		temp.limit = 0;
		joint.highTwistLimit = temp;

		temp = joint.swing1Limit;
		temp.limit = 0;
		joint.swing1Limit = temp;

		temp = joint.swing2Limit;
		temp.limit = 0;
		joint.swing2Limit = temp;

		joint.enableProjection = true;
	}

	/// <summary>
	/// Returns the Rigidbody of the first collider tagged "Ragdoll" within 5 units, in
	/// OverlapSphere's order, or null if none is found. The result is also null if that collider
	/// has no Rigidbody.
	/// </summary>
	Rigidbody CheckHumanInRange ()
	{
		overlapSphereColliders = Physics.OverlapSphere (player.transform.position, 5f);
		foreach (Collider col in overlapSphereColliders) {
			if (col.CompareTag ("Ragdoll")) {
				return col.GetComponent<Rigidbody> ();
			}
		}
		return null;
	}

	/// <summary>
	/// A break force of zero makes the joint break on the next physics step, and a broken joint is
	/// removed.
	/// </summary>
	public void DeattachObjectButtonPress ()
	{
		player.GetComponent<CharacterJoint> ().breakForce = 0f;
		DeattachHumanButton.SetActive (false);
		AttachHumanButton.SetActive (true);
		boosterActive = false;
	}

	/// <summary>
	/// Ignored while another booster is active. It swaps in the jetpack goat with the current
	/// texture, hides one nearby pickup, runs a 20 s on-screen countdown, and calls JetPackReleased
	/// after 20 s of scaled time.
	/// </summary>
	public void JetPackButtonPress ()
	{
		if (boosterActive)
			return;
		playerController.DustEfect.Stop ();
		SingeltonBase<EventHandler>.Instance.GoatRenderer.enabled = false;
		SingeltonBase<EventHandler>.Instance.jetPackGoat.SetActive (true);
		SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds (GameManager.SoundState.JETPACK);
		GoatTextures (Variables.selectedTextureIndex);
		OverLapSphere ("JetpackBooster");
		playerController.jetPack = true;
		playerController.jetpackOverForSound = true;
		boosterActive = true;
		jetPackPickUpButton.SetActive (false);
		//For Playing Jetpack Animations.
		playerAnimator.SetTrigger ("Trampoline_Down");
		StartCoroutine (JetPackCountdown ());
		Invoke ("JetPackReleased", 20f);
	}

	IEnumerator JetPackCountdown ()
	{
		// Shows 20 down to 1, one number per scaled second, then clears the text.
		for (int i = 20; i > 0; i--) {
			sucideCountDown.text = string.Empty + i;
			yield return new WaitForSeconds (1f);
		}
		sucideCountDown.text = string.Empty;
	}

	/// <summary>
	/// Undoes JetPackButtonPress, sets jetPackOver and frees the booster lock.
	/// </summary>
	void JetPackReleased ()
	{
		SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource ();
		playerController.jetPack = false;
		jetPackGoat.SetActive (false);
		GoatRenderer.enabled = true;
		jetPackOver = true;
		boosterActive = false;
		playerAnimator.SetBool ("LoopableRoolup", true);
	}

	/// <summary>
	/// Ignored while another booster is active. It removes control and the jump and attack buttons,
	/// shows the missile, and pushes the player with an impulse of 35 along the missile's forward
	/// direction.
	/// </summary>
	public void MissileButtonPress ()
	{
		if (boosterActive)
			return;
		playerController.DustEfect.Stop ();
		JumpButton.SetActive (false);
		AttackButton.SetActive (false);
		playerController.isControl = false;
		SingeltonBase<SoundManager>.Instance.stopRunSound ();
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.MISSILE);
		OverLapSphere ("RocketBooster");
		Missile.SetActive (true);
		playerRigidbody.AddForce (Missile.transform.forward * 35f, ForceMode.Impulse);
		playerController.missile = true;
		rocketPickupButton.SetActive (false);
		//For Playing rollup Animations.
		playerAnimator.SetTrigger ("Trampoline_Down");
		boosterActive = true;
	}

	/// <summary>
	/// This press does not check boosterActive first, unlike the jetpack and missile presses.
	/// </summary>
	public void SucideJacketButtonPress ()
	{
		SingeltonBase<SoundManager>.Instance.PlayVehicleAndBoosterSounds (GameManager.SoundState.SUCIDEJACKET);
		if (sucideJacket)
			sucideJacket.SetActive (true);
		boosterActive = true;
		OverLapSphere ("SucideBooster");
		sucidePickupButton.SetActive (false);
		StartCoroutine (ExpoldeSucideJacket ());
	}

	/// <summary>
	/// Counts 10 down to 1. After the wait that follows 3, time slows to 0.7, so the remaining
	/// waits last longer in real time. The blast then affects nearby objects, spawns the explosion,
	/// frees the booster lock, runs the level check, and restores normal time 2 scaled seconds
	/// later.
	/// </summary>
	IEnumerator ExpoldeSucideJacket ()
	{
		//for expoding sucide jacket.
		for (int i = 10; i > 0; i--) {
			sucideCountDown.text = i.ToString ();
			yield return new WaitForSeconds (1f);
			if (i == 3) {
				Time.timeScale = 0.7f;
			}                       
		}
		SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource ();
		SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource ();
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.EXPLOSION);
		sucideCountDown.text = string.Empty;
		if (sucideJacket)
			sucideJacket.SetActive (false);
		playerAnimator.SetTrigger ("RollUpHit");
		SucideJacketBlastEffect ();
		Instantiate (SingletonForScripts<Refrences>.Instance.simple_Explosion, player.transform.position, Quaternion.identity);
		boosterActive = false;
		SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp (Constants.Rewards.missile);
		yield return new WaitForSeconds (2f);
		Time.timeScale = 1f;
	}
	/// <summary>
	///Method for oversphear.Based on Tags and disabling the Object.
	/// </summary>
	/// <param name="tag">Tag.</param>
	void OverLapSphere (string tag)
	{
		// Deactivates only the first collider within 10 units that has the given tag. If none has
		// it, nothing changes.
		Collider[] overlapSphereColliders = Physics.OverlapSphere (player.transform.position, 10f);
		foreach (Collider col in overlapSphereColliders) {
			if (col.CompareTag (tag)) {
				col.gameObject.SetActive (false);
				break;
			}
		}
	}

	/// <summary>
	/// Sends each collider within 10 units to the same handler that touching it would call, chosen
	/// by tag. A HumanAI collider must have a HumanToggle on itself or a parent.
	/// </summary>
	void SucideJacketBlastEffect ()
	{
		Collider[] overlapSphereColliders = Physics.OverlapSphere (player.transform.position, 10f);
		foreach (Collider col in overlapSphereColliders) {
			if (col.CompareTag ("MovingCar")) {
				goatFaceTrigger.MovingCarTriggerEnter (col);
			} else if (col.CompareTag ("Car")) {
				goatFaceTrigger.StaticCarTriggerEnter (col);
			} else if (col.CompareTag ("HumanAI")) {
				col.GetComponentInParent<HumanToggle> ().Toggle ();
			} else if (col.CompareTag ("Train")) {
				goatFaceTrigger.TrainTriggerEnter (col);
			} else if (col.CompareTag ("Fuel_Machine")) {
				playerController.FuelMachinecollisionEnter (col, col.transform.rotation, col.transform.position);
			} else if (col.CompareTag ("FireHydrant")) {
				playerController.FireHrdentcollisionEnter (col, col.transform.rotation, col.transform.position);
			} else if (col.CompareTag ("Container")) {
				playerController.ContainerCollisionEnter (col, col.transform.rotation, col.transform.position);
			} else if (col.CompareTag ("Fence")) {
				playerController.FenceCollisionEnter (col, col.transform.rotation, col.transform.position);
			}
		}
	}
}
