/*
 * Runs the in-level flow for the driving scene: it picks career or free mode in Awake, looks up
 * the camera follower and player in Start, and in career mode tracks hit points against the
 * level's target. LevelCompleteCheckUp (or the killer-mode variant, which skips the target test)
 * starts a timed chain: LevelCompleted, then LevelCompleteScenrio a second later, then
 * LevelCompleteMenu four seconds after that, while Update spins the camera. It also holds scene
 * prefab references and coroutines that other scripts start to restore knocked objects and cars
 * after a delay, and it drives the occasional destruction caption or alert image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Refrences : SingletonForScripts<Refrences>
{
	private UnityStandardAssets.Utility.SmoothFollow smoothFollow;

	private int randomNumber;

	/// <summary>
	/// Target fill for the points bar; Update eases the visible bar toward it rather than jumping.
	/// </summary>
	private float PointsBarFillAmountvalue;

	private int targetCount;

	private float timer;

	public bool LevelCompleteCheck;

	public bool AnimationPlayCheck;

	public int counter;

	public EasyMobileJoystick joystick;

	public GUITexture[] JoystickTextures;

	public GameObject bloodEffect;

	public CanvasGroup HudCanvas;

	public Text targetCountText;

	public Image PlayerBlood;

	public GameObject Dumpster;

	public GameObject SimplePole;

	public GameObject TrafficPole;

	public GameObject Bench;

	public GameObject[] Cars;

	public GameObject WaterTanker;

	public GameObject VLC;

	public GameObject FireHydrant;

	public GameObject Trashcan;

	public GameObject BrilaroBoard;

	public GameObject FuelMachines;

	public GameObject Fence;

	public GameObject FootballPole;

	public GameObject BasketballPole;

	public GameObject RotatingSwing;

	public GameObject KidsSwing;

	public GameObject sparksEffect;

	public GameObject simple_Explosion;

	public GameObject pointsBarPrefab;

	public Image pointsBarForeground;

	[HideInInspector]
	public GameObject Player;

	[HideInInspector]
	public PlayerController playerBody;

	[HideInInspector]
	public bool LevelComplete;

	[HideInInspector]
	public bool CareerMode;

	private void Awake()
	{
		// If the mode is neither career nor free, CareerMode keeps its default of false and no
		// event is logged.
		if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE))
		{
			CareerMode = true;
		}
		else if (Variables.currentModeType.Equals(Variables.ModeType.FREEMODE))
		{
			CareerMode = false;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:FreeMode");
		}
	}

	private void Start()
	{
		counter = 0;
		AnimationPlayCheck = false;
		LevelCompleteCheck = false;
		smoothFollow = GameObject.FindWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.SmoothFollow>();
		Player = GameObject.FindWithTag("Player");
		playerBody = Player.GetComponent<PlayerController>();
		if (CareerMode)
		{
			// Episode is used one-based (minus one) while level indexes the table as stored.
			targetCount = Constants.targetsPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
			pointsBarPrefab.SetActive(true);
			pointsBarForeground.fillAmount = 0f;
			ShowTargetsCount();
		}
		else
		{
			pointsBarPrefab.SetActive(false);
		}
	}

	private void Update()
	{
		if (CareerMode)
		{
			// Each frame closes deltaTime*2 of the remaining gap, about 3% at 60 fps, so the bar
			// slides toward the target.
			pointsBarForeground.fillAmount = Mathf.Lerp(pointsBarForeground.fillAmount, PointsBarFillAmountvalue, Time.deltaTime * 2f);
		}
		if (LevelCompleteCheck)
		{
			// While the end-of-level shot runs, the camera orbits the player at 50 degrees per
			// second.
			smoothFollow.RotationY += Time.deltaTime * 50f;
		}
	}

	public void ShowHudAndControls(bool value, float alpha)
	{
		SingletonForScripts<FadeInOut>.Instance.CrossFade(SingeltonBase<EventHandler>.Instance.Text, SingeltonBase<EventHandler>.Instance.Images, alpha, 1f);
		EnableJoystick(value);
	}

	private void EnableJoystick(bool value)
	{
		foreach (GUITexture joystickTexture in JoystickTextures)
		{
			joystickTexture.enabled = value;
		}
		joystick.enabled = value;
	}

	/// <summary>
	/// The passed array is replaced by a new one sized to the child count, so callers must use the
	/// return value; a parent with no children yields an empty array.
	/// </summary>
	public Transform[] GetPoints(Transform Parent, Transform[] childs)
	{
		childs = new Transform[Parent.childCount];
		for (int i = 0; i < Parent.childCount; i++)
		{
			childs[i] = Parent.GetChild(i);
		}
		return childs;
	}

	public GameObject[] GetPoints(GameObject Parent, GameObject[] childs)
	{
		childs = new GameObject[Parent.transform.childCount];
		for (int i = 0; i < Parent.transform.childCount; i++)
		{
			childs[i] = Parent.transform.GetChild(i).gameObject;
		}
		return childs;
	}

	/// <summary>
	/// Only the last assignment is seen, so the label ends directly on the final step; for 260
	/// coins and a step of 50 that is description plus 250.
	/// </summary>
	public void CalculatingValuesReward(Text textLabel, int targetCoins, float time, int targetDivisorMultipler, string description)
	{
		for (int i = 0; i <= targetCoins / targetDivisorMultipler; i++)
		{
			textLabel.text = description + i * targetDivisorMultipler;
		}
	}

	/// <summary>
	/// Counts the label up one step per wait: for 250 coins and a step of 50 it shows 0, 50, ...,
	/// 250 over six waits of the given time.
	/// </summary>
	public IEnumerator CalculatingValues(Text textLabel, int targetCoins, float time, int targetDivisorMultipler, string description)
	{
		int i = 0;
		while (i <= targetCoins / targetDivisorMultipler)
		{
			yield return new WaitForSeconds(time);
			textLabel.text = description + i * targetDivisorMultipler;
			i++;
		}
	}

	public void ShowTargetsCount()
	{
		targetCountText.text = Variables.currentMissionCount + "/" + targetCount;
		// The float cast keeps this from being integer division: 3 of 5 gives 0.6 rather than 0.
		PointsBarFillAmountvalue = (float)Variables.currentMissionCount / targetCount;
		// Past the target, for example 7 of 5, the text is clamped to "5/5" while the fill value
		// stays at 1.4.
		if (Variables.currentMissionCount > targetCount)
		{
			targetCountText.text = targetCount + "/" + targetCount;
		}
	}

	public void LevelCompleteCheckUp(int hitPoints)
	{
		if (CareerMode)
		{
			Variables.currentMissionCount += hitPoints;
			ShowTargetsCount();
			// The level ends once: points that land after it are counted but end nothing.
			if (Variables.currentMissionCount >= targetCount && !Variables.isLevelComplete)
			{
				AnimationPlayCheck = true;
				if (SingeltonBase<EventHandler>.Instance.carToDrive)
				{
					// High drag brings the driven car to a stop for the ending.
					SingeltonBase<EventHandler>.Instance.carToDrive.GetComponent<Rigidbody>().drag = 100f;
				}
				SingeltonBase<EventHandler>.Instance.carExitButton.SetActive(false);
				// Zeroing the player's x and y values cuts any input still held when the level
				// ends.
				playerBody.x = 0f;
				playerBody.y = 0f;
				StartCoroutine(LevelCompleted());
				SingeltonBase<EventHandler>.Instance.carToDrive = null;
				SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();
			}
		}
	}

	/// <summary>
	/// Runs the same shutdown as LevelCompleteCheckUp, with no career check and no target test, so
	/// the caller decides when the level is over.
	/// </summary>
	public void LevelCompleteKillerModeCheckUp()
	{
		ShowTargetsCount();
		if (SingeltonBase<EventHandler>.Instance.carToDrive)
		{
			SingeltonBase<EventHandler>.Instance.carToDrive.GetComponent<Rigidbody>().drag = 100f;
		}
		SingeltonBase<EventHandler>.Instance.carExitButton.SetActive(false);
		playerBody.x = 0f;
		playerBody.y = 0f;
		StartCoroutine(LevelCompleted());
		SingeltonBase<EventHandler>.Instance.carToDrive = null;
		SingeltonBase<SoundManager>.Instance.StopPlayingVehicleSource();
	}

	private IEnumerator LevelCompleted()
	{
		SingeltonBase<SoundManager>.Instance.stopRunSound();
		Variables.isLevelComplete = true;
		MenuManager.Avaliable = false;
		yield return new WaitForSeconds(1f);
		LevelComplete = true;
		SingeltonBase<SoundManager>.Instance.stopRunSound();
		Variables.isLevelComplete = true;
		MenuManager.Avaliable = false;
		ShowHudAndControls(false, 0f);
		// Invoke calls by method name, so renaming LevelCompleteScenrio or LevelCompleteMenu
		// silently breaks this chain.
		Invoke("LevelCompleteScenrio", 1f);
	}

	private void LevelCompleteScenrio()
	{
		LevelCompleteCheck = true;
		smoothFollow.distance = 10f;
		// The camera orbits for four seconds before the menu appears.
		Invoke("LevelCompleteMenu", 4f);
	}

	private void LevelCompleteMenu()
	{
		smoothFollow.enabled = false;
		LevelCompleteCheck = false;
		// Needs an object tagged "Manager" carrying GameOverManager in the scene.
		GameObject.FindWithTag("Manager").GetComponent<GameOverManager>().LevelComplete();
	}

	public IEnumerator RepositioningOfObjects(Vector3 position, Quaternion rotation, GameObject objectToInstantiate, Variables.GameObjectType type)
	{
		// After 61 seconds a fresh copy is placed at the saved pose; the object passed in is only
		// used as the template.
		yield return new WaitForSeconds(61f);
		Instantiate(objectToInstantiate, position, rotation);
	}

	public void DestroyObjectTextAndAnimation(string line)
	{
		counter++;
		// The first call only counts, so feedback starts from the second destruction onward.
		if (counter >= 2)
		{
			// Range with ints excludes the maximum, giving 0 to 3: one chance in four for the
			// caption and three in four for an alert image.
			randomNumber = Random.Range(0, 4);
			if (Variables.effectAnimationCompleted)
			{
				if (randomNumber == 0)
				{
					Debug.Log(line);
					SingeltonBase<EventHandler>.Instance.destroyObjectText.text = line;
					SingeltonBase<EventHandler>.Instance.destroyObjectText.GetComponent<Animator>().SetTrigger("PlayAnim");
					Invoke("emptyDestroyObjectText", 2.5f);
				}
				else
				{
					// Only the image branch clears this flag; disableAlertImage sets it back.
					Variables.effectAnimationCompleted = false;
					// The random value is reused here as the index of the alert image to show.
					randomNumber = Random.Range(0, SingeltonBase<EventHandler>.Instance.alertImages.Length);
					SingeltonBase<EventHandler>.Instance.alertImages[randomNumber].SetActive(true);
					SingeltonBase<EventHandler>.Instance.alertImagesParent.GetComponent<Animator>().SetTrigger("Explode");
					StartCoroutine(disableAlertImage(randomNumber));
				}
			}
		}
	}

	private IEnumerator disableAlertImage(int index)
	{
		yield return new WaitForSeconds(0.917f);
		SingeltonBase<EventHandler>.Instance.alertImages[index].SetActive(false);
		Variables.effectAnimationCompleted = true;
	}

	private void emptyDestroyObjectText()
	{
		SingeltonBase<EventHandler>.Instance.destroyObjectText.text = string.Empty;
	}

	public IEnumerator CancalConstantForce(Collision collide)
	{
		// The force is cleared after 0.3 seconds and the spin stops 0.5 seconds later, 0.8 seconds
		// after the hit; the object needs both ConstantForce and RotateObject components.
		yield return new WaitForSeconds(0.3f);
		collide.gameObject.GetComponent<ConstantForce>().force = Vector3.zero;
		yield return new WaitForSeconds(0.5f);
		collide.gameObject.GetComponent<RotateObject>().enabled = false;
	}

	/// <summary>
	/// Same as the Collision overload, for callers that only have a trigger Collider.
	/// </summary>
	public IEnumerator CancalConstantForce(Collider collide)
	{
		yield return new WaitForSeconds(0.3f);
		collide.gameObject.GetComponent<ConstantForce>().force = Vector3.zero;
		yield return new WaitForSeconds(0.5f);
		collide.gameObject.GetComponent<RotateObject>().enabled = false;
	}

	public IEnumerator RepositioningMovingCars(Collision collide)
	{
		// A minute later the hit car is reset: tag, white colour, upright rotation and its saved
		// start point on the path, then its controller is enabled again.
		yield return new WaitForSeconds(60f);
		collide.gameObject.tag = "MovingCar";
		collide.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
		collide.transform.rotation = Quaternion.identity;
		CarControllerCartoon car = collide.gameObject.GetComponent<CarControllerCartoon>();
		car.pathIndex = car.saveStartIndex;
		car.transform.position = car.path[car.pathIndex].position;
		car.enabled = true;
	}

	public IEnumerator RepositioningMovingCars(Collider collide)
	{
		yield return new WaitForSeconds(60f);
		collide.gameObject.tag = "MovingCar";
		collide.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
		collide.transform.rotation = Quaternion.identity;
		CarControllerCartoon car = collide.gameObject.GetComponent<CarControllerCartoon>();
		car.pathIndex = car.saveStartIndex;
		car.transform.position = car.path[car.pathIndex].position;
		car.enabled = true;
		// This overload also clears isDead, which the Collision overload leaves as it is.
		car.isDead = false;
	}
}
