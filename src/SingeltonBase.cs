using UnityEngine;

/// <summary>
/// Gives T one scene-wide Instance: the cached one while it lives, else the scene's own, else a
/// new one on its own GameObject, so managers need no placement. A destroyed cache (after a scene
/// reset) is looked up again.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
