using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player selection menu: the coin balance, the buy panel for a locked player and the upgrade
/// panel for an unlocked one.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	public Text totalCoinsText;
	public GameObject buyPanel;
	public Text priceText;
	public GameObject upgradePanel;

	void Start()
	{
		setTotalCoins();
		setBuyPanel();
		setUpgradePanel();
	}

	public void setTotalCoins()
	{
		totalCoinsText.text = string.Empty + UserPrefs.totalCoins;
	}

	public void setBuyPanel()
	{
		buyPanel.SetActive(!UserPrefs.playerUnlockArray[UserPrefs.playerID]);
		priceText.text = string.Empty + Constants.PLAYER_PRICES[UserPrefs.playerID];
	}

	public void setUpgradePanel()
	{
		upgradePanel.SetActive(UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}

	public void OnPlayerButtonClick(int index)
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		UserPrefs.playerID = index;
		setBuyPanel();
		setUpgradePanel();
	}

	/// <summary>
	/// Opens the purchase confirmation only when the coins cover the price, as that dialog spends
	/// them without checking.
	/// </summary>
	public void OnBuyButtonClick()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES[UserPrefs.playerID])
		{
			Instantiate(Resources.Load("uGUIMenus/PurchaseConfirmation"));
		}
	}
}
