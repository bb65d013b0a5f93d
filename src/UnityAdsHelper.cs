using UnityEngine;

/// <summary>
/// Rewarded videos: once one is watched to the end, grants what the set source flag asks for.
/// </summary>
public static class UnityAdsHelper
{
	public static void ShowAd(string zone)
	{
		AdsService.ShowRewardedVideo(zone, (bool watchedToEnd) =>
		{
			if (watchedToEnd)
			{
				GrantReward();
			}
			SingeltonBase<GameManager>.Instance.SetVideoAdVariables();
		});
	}

	static void GrantReward()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Completed");
		if (Variables.isGiftBtnSource)
		{
			SingeltonBase<EventHandler>.Instance.ApplyGift();
		}
		if (Variables.isTextureUnlockBtnSource)
		{
			// The skin tapped last on the menu is unlocked, selected and shown.
			PlayerChoiceHandler handler = Object.FindObjectOfType<PlayerChoiceHandler>();
			UserPrefs.playerTextures[handler.tempIndex] = true;
			Variables.selectedTextureIndex = handler.tempIndex;
			UserPrefs.Save();
			handler.AssignTextureAfterRewardedAd();
			handler.UpdateTextureButtons();
		}
		if (Variables.isFreeCoinsBtnSource)
		{
			UserPrefs.totalCoins += Constants.FREE_COINS;
			UserPrefs.Save();
			PlayerBuyController buyController = Object.FindObjectOfType<PlayerBuyController>();
			if (buyController != null)
			{
				buyController.setTotalCoins();
			}
		}
	}
}
