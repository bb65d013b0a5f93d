/*
 * The first prompt before rating. Yes replaces this dialog with the LevelRateUs menu loaded from
 * Resources. No restores sound and music per the preferences, records isRatesUS, saves and moves
 * to LEVELCOMPLETE with the completion sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUsConfirmationListener : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
    {
	
	}



    public void onBtnYes()
    {
        Instantiate(Resources.Load("uGUIMenus/LevelRateUs"));
        Destroy (this.gameObject);
    }

    public void onBtnNo()
    {
        if(UserPrefs.isSound)
        {
            SoundManager.Instance.UnMuteSound();
        }
        
        if (UserPrefs.isMusic)
        {
            SoundManager.Instance.UnMuteMusic();
        }
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        // Load level complete
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        Destroy(this.gameObject);
    }
}
