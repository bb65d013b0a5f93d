// Plain stand-in for the standard-assets scripts the game uses (camera follow and car controller);
// not their code: small working replacements written from the game's calls.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>Keeps its camera behind and above the target, turned by RotationY, looking at it.</summary>
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10f;
		public float height = 5f;
		public float RotationY;

		void LateUpdate ()
		{
			if (!target)
				return;
			Quaternion turn = Quaternion.Euler (0f, target.eulerAngles.y + RotationY, 0f);
			transform.position = target.position - turn * Vector3.forward * distance + Vector3.up * height;
			transform.LookAt (target);
		}
	}
}

namespace UnityStandardAssets.Vehicles.Car
{
	/// <summary>Drives its Rigidbody: steering turns the car, acceleration sets its speed along forward.</summary>
	public class CarController : MonoBehaviour
	{
		public float MaxSpeed = 20f;
		public float turnRate = 60f;

		public float CurrentSpeed {
			get { Rigidbody body = GetComponent<Rigidbody> (); return body ? body.velocity.magnitude : 0f; }
		}

		public void Move (float steering, float accel)
		{
			transform.Rotate (0f, steering * turnRate * Time.deltaTime, 0f);
			Rigidbody body = GetComponent<Rigidbody> ();
			body.velocity = transform.forward * (accel * MaxSpeed) + Vector3.up * body.velocity.y;
		}
	}

	/// <summary>Engine sound of a car; the game only switches it on and off.</summary>
	public class CarAudioController : MonoBehaviour
	{
	}

	/// <summary>Ground/water surface switch of a car; the game only switches it on and off.</summary>
	public class CarWaterGroundSwitch : MonoBehaviour
	{
	}
}
