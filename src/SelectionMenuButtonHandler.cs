/*
 * Drives the player selection menu, fading its child texts and images in on Awake and dispatching
 * each button press by the sender's name. Back and Play change menus through MenuManager, and Back
 * waits half a second for a transition before doing so. Restore, free coins and unlock all set a
 * source flag in Variables before handing off to the store, an ad, or the buy popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenuButtonHandler : MonoBehaviour
{
	private Image[] Images;

	private Text[] Text;

	private void Awake()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Start");
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0f, 0f);
		// Snapping to transparent first and then fading to full over 0.5 seconds gives a fade-in
		// even if the menu was visible.
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1f, 0.5f);
	}

	public void onBtnClick(GameObject sender)
	{
		// Buttons are matched by GameObject name, so renaming one in the scene disconnects it.
		if (sender.name.Equals("btn_Back"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			SingeltonBase<MenuManager>.Instance.ImageTransition();
			// The delay lets the image transition play before the menu changes.
			Invoke("ButtonBackInvoke", 0.5f);
		}
		else if (sender.name.Equals("btn_Play"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0f, 0.5f);
			// A locked selected player falls back to player 0 before the game starts.
			if (!UserPrefs.playerUnlockArray[UserPrefs.playerID])
			{
				UserPrefs.playerID = 0;
			}
			if (GameObject.FindGameObjectWithTag("LevelThankyou"))
			{
				Object.Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Play");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			UserPrefs.Save();
		}
		else if (sender.name.Equals("btn_Restore"))
		{
			// Skipped entirely once isIgnoreAds is set.
			if (!UserPrefs.isIgnoreAds)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
				Variables.isBtnRestoreSource = true;
				SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Restore");
			}
		}
		else if (sender.name.Equals("btn_FreeCoins"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Variables.isFreeCoinsBtnSource = true;
			UnityAdsHelper.ShowAd("rewardedVideo");
		}
		else if (sender.name.Equals("btn_UnlockAll"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			// Cleared here and set by Restore, so a shared purchase flow can tell which button
			// started it.
			Variables.isBtnRestoreSource = false;
			GetComponent<BuyPopUpController>().purchasePackage();
		}
	}

	private void SwitchMenu()
	{
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	}

	private void ButtonBackInvoke()
	{
		GameObject buyPopup = GameObject.FindWithTag("BuyPopup");
		if (buyPopup != null)
		{
			Object.Destroy(buyPopup);
		}
		UserPrefs.Save();
		if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
		{
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
		}
		else if (Variables.currentModeType == Variables.ModeType.FREEMODE)
		{
			// Free mode passes 2 to SwitchPreviousMenu, while career mode uses the call with no
			// argument.
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu(2);
		}
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0f, 0.5f);
	}
}
