/*
 * Yes/No handlers for a purchase dialog. Yes spends coins on the player at UserPrefs.playerID,
 * unlocks that player and saves, then has the PlayerBuyController refresh its panels before the
 * dialog destroys itself. No plays the click and closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class PurchaseConfirmationListener : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}

    public void onBtnClickYes()
    {
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
		GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>().InstantiateEffect();
        // playerID indexes both PLAYER_PRICES and playerUnlockArray, so it must be in range for
        // each.
        UserPrefs.totalCoins -= Constants.PLAYER_PRICES[UserPrefs.playerID];
        UserPrefs.playerUnlockArray[UserPrefs.playerID]=true;
		UserPrefs.Save();
        // The event id is 1-based: playerID 2 logs PlayerSelection:Unlock3.
        GAManager.Instance.LogDesignEvent("PlayerSelection:Unlock"+(UserPrefs.playerID+1));
        PlayerBuyController buycontroller=GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
        buycontroller.setBuyPanel();
        buycontroller.setTotalCoins();
        buycontroller.setUpgradePanel();
        
            Destroy(gameObject);
    }
    public void onBtnClickNo()
    {
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
        Destroy(gameObject);
    }
}
