using UnityEngine;

/// <summary>
/// Spins its object while enabled (a knocked-away car until Refrences stops it).
/// </summary>
public class RotateObject : MonoBehaviour
{
	// Degrees per second around each axis.
	public Vector3 rotationSpeed = new Vector3 (0f, 360f, 0f);

	void Update ()
	{
		transform.Rotate (rotationSpeed * Time.deltaTime);
	}
}
