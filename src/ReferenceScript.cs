using UnityEngine;

/// <summary>
/// Shared menu assets (on the Referrer prefab): the toggle sprites and the purchase effect.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
	public Sprite[] sprites;
	public GameObject purchaseEffect;

	public Sprite GetSprite(string spriteName)
	{
		foreach (Sprite sprite in sprites)
		{
			if (sprite.name == spriteName)
			{
				return sprite;
			}
		}
		return null;
	}

	public void InstantiateEffect()
	{
		Instantiate(purchaseEffect);
	}
}
