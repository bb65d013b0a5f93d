using UnityEngine;

/// <summary>
/// Ends a level (on the object tagged Manager): asks for a rating first while the player has not
/// rated, else opens the level-complete menu.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public void LevelComplete()
	{
		if (!UserPrefs.isRatesUS)
		{
			// The prompt's buttons unmute again and go on to the level-complete menu.
			SingeltonBase<SoundManager>.Instance.MuteSound();
			SingeltonBase<SoundManager>.Instance.MuteMusic();
			Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
		}
	}
}
