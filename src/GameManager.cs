using UnityEngine;

/// <summary>
/// Plays the game's sounds and switches between the game states, each with its menu.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum SoundState { NONE, BUTTONCLICKSOUND, LEVELCOMPLETIONSOUND, WOMANHITSOUND, MANHITSOUND, MISSILE, EXPLOSION, JETPACK, SUCIDEJACKET, JEEP, TRACTOR }

	public enum GameState { MAINMENU, PAUSEMENU, LEVELCOMPLETE }

	// Menu prefabs under Resources/uGUIMenus, in GameState order.
	private static readonly string[] menuNames = { "MainMenu", "PauseMenu", "LevelComplete" };

	private GameState currentGameState;
	private GameObject currentMenu;

	public void ChangeState(SoundState sound)
	{
		if (sound != SoundState.NONE)
		{
			SingeltonBase<SoundManager>.Instance.PlaySound(sound);
		}
	}

	/// <summary>
	/// Plays the sound, makes state current and swaps the previous state's menu for its menu.
	/// </summary>
	public void ChangeState(SoundState sound, GameState state)
	{
		ChangeState(sound);
		currentGameState = state;
		if (currentMenu != null)
		{
			Destroy(currentMenu);
		}
		Object menu = Resources.Load("uGUIMenus/" + menuNames[(int)state]);
		if (menu != null)
		{
			currentMenu = Instantiate(menu) as GameObject;
		}
	}

	public GameState GetCurrentGameState()
	{
		return currentGameState;
	}

	/// <summary>
	/// Clears the reward sources before a rewarded video, so only the caller's own flag stands.
	/// </summary>
	public void SetVideoAdVariables()
	{
		Variables.isGiftBtnSource = false;
		Variables.isTextureUnlockBtnSource = false;
		Variables.isFreeCoinsBtnSource = false;
	}
}
