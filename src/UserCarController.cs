using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// On a drivable car: while enabled it drives the CarController from Refrences' joystick and
/// counts the drive time down; at 0 the goat gets out.
/// </summary>
public class UserCarController : MonoBehaviour
{
	private CarController car;

	void Awake ()
	{
		car = GetComponent<CarController> ();
	}

	void Update ()
	{
		EasyMobileJoystick joystick = SingletonForScripts<Refrences>.Instance.joystick;
		EventHandler handler = SingeltonBase<EventHandler>.Instance;
		// The joystick is off once the level ends, and the clock has run out once the goat left:
		// the car then only rolls to a stop.
		if (!joystick.enabled || handler.timer <= 0f) {
			car.Move (0f, 0f);
			return;
		}
		car.Move (joystick.axis.x, joystick.axis.y);
		handler.timer -= Time.deltaTime;
		handler.timeToCompleteLevelText.text = " " + Mathf.Round (Mathf.Max (handler.timer, 0f));
		if (handler.timer <= 0f) {
			handler.CarDriveExitCarButtonPress ();
		}
	}
}
