/*
 * Handles the rate-us popup's buttons; one script serves several buttons and branches on the
 * GameObject's name. A button click restores sound and music per the saved preferences, logs an
 * analytics event, removes the RateUs-tagged popup and moves the game to LEVELCOMPLETE unless it
 * is already there. Star buttons light the star images, then either open the store after a delay
 * for three or more stars, or close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRateUsListener : MonoBehaviour {

    GameObject starsPanel;

    void Start()
    {
        starsPanel = GameObject.FindWithTag("StarsPanel");
        // Only the Never button's instance enables the menu background, so this happens once per
        // popup.
        if (gameObject.name.Equals("btn_Never"))
        {
            SubMenuManager.Instance.EnableBackground();
        }
    }

    public void BtnOnClick()
    {
		if(UserPrefs.isSound)
		{
        	SoundManager.Instance.UnMuteSound(); 
		}
		if(UserPrefs.isMusic)
		{
        	SoundManager.Instance.UnMuteMusic(); 
		}
		if(name.Equals("btn_Never"))
        {
            GAManager.Instance.LogDesignEvent("RateUS:Never");
            Destroy(GameObject.FindWithTag("RateUs"));
            Variables.neverRateUs = true;
            UserPrefs.isRatesUS = true;
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
        }
        else if(name.Equals("btn_Later"))
        {
            GAManager.Instance.LogDesignEvent("RateUS:Later");
            Destroy(GameObject.FindWithTag("RateUs"));
			// The state check stops a second transition from firing when the game is already in
			// LEVELCOMPLETE.
			if(GameManager.Instance.GetCurrentGameState()!=GameManager.GameState.LEVELCOMPLETE)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
			}
        }
        else if (name.Equals("btn_Cancel"))
        {
            GAManager.Instance.LogDesignEvent("RateUS:Cancel");
            Destroy(GameObject.FindWithTag("RateUs"));
			if(GameManager.Instance.GetCurrentGameState()!=GameManager.GameState.LEVELCOMPLETE)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
			}
        }
        else if (name.Equals("btn_Review"))
        {
            // Added Delay
            Invoke("RateUs", 0.5f);
            // Invoke calls RateUs by its string name after 0.5 s. Renaming RateUs breaks this
            // without a compile error, and destroying this object first cancels the call.
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();
			if(GameManager.Instance.GetCurrentGameState()!=GameManager.GameState.LEVELCOMPLETE)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
			}
        }
    }

    public void onStarBtnClick(int numberOfStar)
    {
        // Lights stars 1 to numberOfStar: a value of 4 enables every Image under the children
        // Image1 to Image4, and 0 lights none.
        for (int i = 1; i <= numberOfStar; i++)
        {
            string str = "Image" + i.ToString();
            // FindChild looks for a direct child of starsPanel with this name; starsPanel comes
            // from the StarsPanel tag in Start.
            Image[] imgRef= starsPanel.transform.FindChild(str).gameObject.GetComponentsInChildren<Image>();
            for (int j = 0; j < imgRef.Length; j++)
            {
                imgRef[j].enabled = true;
            }
        }
        // Three or more stars open the store after 1 s through RateUs, which also removes the
        // popup; fewer stars close it at once.
        if (numberOfStar >= 3)
        {
            Invoke("RateUs", 1f);
        }
        else
        {
            Destroy(GameObject.FindWithTag("RateUs"));
        }
		if(GameManager.Instance.GetCurrentGameState()!=GameManager.GameState.LEVELCOMPLETE)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
		}
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
    }

    void RateUs()
    {
        GAManager.Instance.LogDesignEvent("RateUS:Rate");
        // A build flag chooses between two store links.
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.brilaro.angry.bull");
        }
        else
        {
            Application.OpenURL("market://details?id=com.brilaro.angry.bull");
        }


        UserPrefs.isRatesUS = true;
        Destroy(GameObject.FindWithTag("RateUs"));
    }
    /// <summary>
    /// Opens the second store link every time, without logging or marking the rating.
    /// </summary>
    void sendRateUsCall()

    {
        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.brilaro.angry.bull");

    }
}
