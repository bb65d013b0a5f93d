using UnityEngine;

/// <summary>
/// Owns the dim background shown behind popups.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	public GameObject background;

	public void EnableBackground()
	{
		background.SetActive(true);
	}
}
