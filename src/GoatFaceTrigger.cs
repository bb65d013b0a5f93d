using UnityEngine;

/// <summary>
/// Trigger on the goat's head: what it touches is knocked away or smashed, by tag.
/// </summary>
public class GoatFaceTrigger : MonoBehaviour
{
	// Push per unit of mass, applied for the 0.3 s before Refrences cancels it.
	private const float pushForce = 40f;
	private PlayerController playerController;

	void Awake ()
	{
		playerController = GetComponentInParent<PlayerController> ();
	}

	void OnTriggerEnter (Collider collide)
	{
		if (collide.CompareTag ("MovingCar")) {
			MovingCarTriggerEnter (collide);
		} else if (collide.CompareTag ("Car")) {
			StaticCarTriggerEnter (collide);
		} else if (collide.CompareTag ("HumanAI")) {
			collide.GetComponent<HumanAI> ().ToggleRagdoll ();
		} else if (collide.CompareTag ("Train")) {
			TrainTriggerEnter (collide);
		} else if (collide.CompareTag ("Fuel_Machine")) {
			playerController.FuelMachinecollisionEnter (collide, collide.transform.rotation, collide.transform.position);
		} else if (collide.CompareTag ("FireHydrant")) {
			playerController.FireHrdentcollisionEnter (collide, collide.transform.rotation, collide.transform.position);
		} else if (collide.CompareTag ("Container")) {
			playerController.ContainerCollisionEnter (collide, collide.transform.rotation, collide.transform.position);
		} else if (collide.CompareTag ("Fence")) {
			playerController.FenceCollisionEnter (collide, collide.transform.rotation, collide.transform.position);
		}
	}

	public void MovingCarTriggerEnter (Collider collide)
	{
		CarControllerCartoon car = collide.GetComponent<CarControllerCartoon> ();
		car.enabled = false;
		car.isDead = true;
		KnockAway (collide, "DeadCar");
		// Refrences puts the car back on its path 60 s later.
		Refrences refs = SingletonForScripts<Refrences>.Instance;
		refs.StartCoroutine (refs.RepositioningMovingCars (collide));
		PlayerController.CountHit (Constants.Rewards.movingCar, "Road rage!");
	}

	public void StaticCarTriggerEnter (Collider collide)
	{
		KnockAway (collide, "DeadCar");
		Explode (collide);
		PlayerController.CountHit (Constants.Rewards.staticCar, "Car wrecked!");
	}

	public void TrainTriggerEnter (Collider collide)
	{
		KnockAway (collide, "DeadTrain");
		Explode (collide);
		PlayerController.CountHit (Constants.Rewards.train, "Train wrecked!");
	}

	/// <summary>
	/// Retags the hit object so it is not hit twice, darkens it, pushes it away from the goat and
	/// spins it until Refrences.CancalConstantForce stops both.
	/// </summary>
	void KnockAway (Collider collide, string deadTag)
	{
		collide.tag = deadTag;
		collide.GetComponent<MeshRenderer> ().material.color = Color.gray;
		Vector3 away = collide.transform.position - transform.position;
		away.y = 0f;
		collide.GetComponent<ConstantForce> ().force = (away.normalized + Vector3.up * 0.5f) * pushForce * collide.GetComponent<Rigidbody> ().mass;
		collide.GetComponent<RotateObject> ().enabled = true;
		Refrences refs = SingletonForScripts<Refrences>.Instance;
		refs.StartCoroutine (refs.CancalConstantForce (collide));
	}

	void Explode (Collider collide)
	{
		Instantiate (SingletonForScripts<Refrences>.Instance.simple_Explosion, collide.transform.position, Quaternion.identity);
	}
}
