// Plain stand-ins for asset-store plugins the game uses: the vehicle camera, the blob shadow and the
// on-screen joystick; not their code.
using UnityEngine;

/// <summary>Follows the driven car from behind and above.</summary>
public class VehicleCameraController : MonoBehaviour
{
	public Transform target;
	public float distance = 8f;
	public float height = 3f;

	void LateUpdate ()
	{
		if (!target)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target);
	}
}

/// <summary>Blob shadow under a character; the game only switches it on and off.</summary>
public class FS_ShadowSimple : MonoBehaviour
{
}

/// <summary>The on-screen joystick: two axes in -1..1 that the host (a touch, or a typed command) sets.</summary>
public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 axis;
}
