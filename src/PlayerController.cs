using UnityEngine;

/// <summary>
/// The goat: runs with Refrences' joystick, attacks, jumps, rides the jetpack and the missile,
/// smashes props and offers the cars and boosters it comes near.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float x;
	public float y;
	public float speed = 6f;
	public float jumpForce = 5f;
	public bool isControl = true;
	public bool jetPack;
	public bool jetpackOverForSound;
	public bool missile;
	public ParticleSystem DustEfect;
	public float missileFlightTime = 3f;

	private const float jetPackClimbSpeed = 2f;
	private const float missileSpeed = 35f;
	private Animator animator;
	private Rigidbody body;
	private bool running;
	private float missileTimer;

	void Awake ()
	{
		animator = GetComponent<Animator> ();
		body = GetComponent<Rigidbody> ();
	}

	void Update ()
	{
		bool moving = false;
		if (isControl) {
			EasyMobileJoystick joystick = SingletonForScripts<Refrences>.Instance.joystick;
			// A disabled joystick leaves x and y as they are: Refrences zeroes them at level end.
			if (joystick.enabled) {
				x = joystick.axis.x;
				y = joystick.axis.y;
			}
			Vector3 direction = new Vector3 (x, 0f, y);
			moving = direction.sqrMagnitude > 0.0001f;
			if (moving) {
				transform.position += direction * speed * Time.deltaTime;
				transform.rotation = Quaternion.LookRotation (direction);
			}
			if (jetPack) {
				body.velocity = Vector3.up * jetPackClimbSpeed;
			}
		}
		if (moving != running) {
			running = moving;
			if (running) {
				SingeltonBase<SoundManager>.Instance.PlayRunSound ();
			} else {
				SingeltonBase<SoundManager>.Instance.stopRunSound ();
			}
		}
		if (missile) {
			MissileFlight ();
		}
	}

	void MissileFlight ()
	{
		EventHandler handler = SingeltonBase<EventHandler>.Instance;
		body.velocity = handler.Missile.transform.forward * missileSpeed;
		missileTimer += Time.deltaTime;
		if (missileTimer < missileFlightTime)
			return;
		missileTimer = 0f;
		missile = false;
		body.velocity = Vector3.zero;
		Instantiate (SingletonForScripts<Refrences>.Instance.simple_Explosion, transform.position, Quaternion.identity);
		handler.Missile.SetActive (false);
		isControl = true;
		handler.JumpButton.SetActive (true);
		handler.AttackButton.SetActive (true);
		handler.boosterActive = false;
		handler.XpBarReward (Constants.Rewards.missile);
		SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp (Constants.Rewards.missile);
	}

	public void AttackFunction ()
	{
		if (isControl) {
			animator.SetTrigger ("Attack");
		}
	}

	public void JumpFunction ()
	{
		if (isControl) {
			animator.SetTrigger ("Jump");
			body.AddForce (Vector3.up * jumpForce, ForceMode.Impulse);
		}
	}

	/// <summary>
	/// Counts a hit: XP, level points and the destroy text.
	/// </summary>
	public static void CountHit (int reward, string line)
	{
		SingeltonBase<EventHandler>.Instance.XpBarReward (reward);
		SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp (reward);
		SingletonForScripts<Refrences>.Instance.DestroyObjectTextAndAnimation (line);
	}

	public void FuelMachinecollisionEnter (Collider collide, Quaternion rotation, Vector3 position)
	{
		Smash (collide, rotation, position, SingletonForScripts<Refrences>.Instance.FuelMachines, Variables.GameObjectType.FuelMachine, Constants.Rewards.fuelMachine, "Fuel machine blown!");
	}

	public void FireHrdentcollisionEnter (Collider collide, Quaternion rotation, Vector3 position)
	{
		Smash (collide, rotation, position, SingletonForScripts<Refrences>.Instance.FireHydrant, Variables.GameObjectType.FireHydrant, Constants.Rewards.fireHydrant, "Hydrant busted!");
	}

	public void ContainerCollisionEnter (Collider collide, Quaternion rotation, Vector3 position)
	{
		Smash (collide, rotation, position, SingletonForScripts<Refrences>.Instance.Dumpster, Variables.GameObjectType.Container, Constants.Rewards.container, "Dumpster dunked!");
	}

	public void FenceCollisionEnter (Collider collide, Quaternion rotation, Vector3 position)
	{
		Smash (collide, rotation, position, SingletonForScripts<Refrences>.Instance.Fence, Variables.GameObjectType.Fence, Constants.Rewards.fence, "Fence flattened!");
	}

	/// <summary>
	/// Removes the prop, spawns an effect at it, has Refrences bring a fresh one back in its place
	/// later and counts the hit.
	/// </summary>
	void Smash (Collider collide, Quaternion rotation, Vector3 position, GameObject prefab, Variables.GameObjectType type, int reward, string line)
	{
		Refrences refs = SingletonForScripts<Refrences>.Instance;
		Destroy (collide.gameObject);
		Instantiate (type == Variables.GameObjectType.FuelMachine ? refs.simple_Explosion : refs.sparksEffect, position, rotation);
		refs.StartCoroutine (refs.RepositioningOfObjects (position, rotation, prefab, type));
		CountHit (reward, line);
	}

	void OnTriggerEnter (Collider other)
	{
		Near (other, true);
	}

	void OnTriggerExit (Collider other)
	{
		Near (other, false);
	}

	/// <summary>
	/// Offers a car to drive or a booster to pick up while the goat is near it.
	/// </summary>
	void Near (Collider other, bool near)
	{
		EventHandler handler = SingeltonBase<EventHandler>.Instance;
		if (other.CompareTag ("Jeep") || other.CompareTag ("Tractor")) {
			// Control is off from getting in until getting out, so leaving then keeps the car.
			if (near || isControl) {
				handler.carToDrive = near ? other.gameObject : null;
				handler.carDriveButtonAvaliability (near);
			}
		} else if (other.CompareTag ("JetpackBooster")) {
			handler.jetPackPickUpButton.SetActive (near);
		} else if (other.CompareTag ("RocketBooster")) {
			handler.rocketPickupButton.SetActive (near);
		} else if (other.CompareTag ("SucideBooster")) {
			handler.sucidePickupButton.SetActive (near);
		}
	}
}
