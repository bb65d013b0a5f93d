using UnityEngine;

/// <summary>
/// A traffic car: drives toward each waypoint of path in turn, facing it, and loops.
/// </summary>
public class CarControllerCartoon : MonoBehaviour
{
	public Transform[] path;
	public int pathIndex;
	public int saveStartIndex;
	public bool isDead;
	public float speed = 8f;

	void Start ()
	{
		// Refrences.RepositioningMovingCars puts a knocked car back at this index.
		saveStartIndex = pathIndex;
	}

	void Update ()
	{
		Vector3 target = path [pathIndex].position;
		Vector3 direction = target - transform.position;
		if (direction.sqrMagnitude < 0.01f) {
			pathIndex = (pathIndex + 1) % path.Length;
			return;
		}
		transform.rotation = Quaternion.LookRotation (direction);
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
	}
}
