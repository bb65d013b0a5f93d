using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one menu screen at a time and steps between the screens in order.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	// False while gameplay holds the menus (level preview, level complete).
	public static bool Avaliable = true;

	public GameObject[] menus;
	// The screen shown; Start shows this one only.
	public int currentMenu;
	public Image transitionImage;

	void Start()
	{
		ShowMenu(currentMenu);
	}

	public void SwitchNextMenu()
	{
		ShowMenu(currentMenu + 1);
	}

	public void SwitchPreviousMenu()
	{
		SwitchPreviousMenu(1);
	}

	public void SwitchPreviousMenu(int steps)
	{
		ShowMenu(currentMenu - steps);
	}

	void ShowMenu(int index)
	{
		currentMenu = index;
		for (int i = 0; i < menus.Length; i++)
		{
			menus[i].SetActive(i == index);
		}
	}

	/// <summary>
	/// Fades the transition image in, then out again after 0.5 s.
	/// </summary>
	public void ImageTransition()
	{
		transitionImage.CrossFadeAlpha(1f, 0.5f, true);
		Invoke("TransitionFadeOut", 0.5f);
	}

	void TransitionFadeOut()
	{
		transitionImage.CrossFadeAlpha(0f, 0.5f, true);
	}
}
