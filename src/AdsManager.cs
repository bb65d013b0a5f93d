using UnityEngine;

/// <summary>
/// Interstitial ads through the ads service; none while the player has turned ads off.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
	// Loads the first interstitial at once, so the first pause can show it.
	void Awake()
	{
		RequestForMopubAd();
	}

	public void RequestForMopubAd()
	{
		if (!UserPrefs.isIgnoreAds)
		{
			AdsService.RequestInterstitial();
		}
	}

	public void ShowMopubAdOnLevelEnd()
	{
		if (!UserPrefs.isIgnoreAds)
		{
			AdsService.ShowInterstitial();
		}
	}

	/// <summary>
	/// Shows the loaded interstitial (used by the pause menu).
	/// </summary>
	public void DisplayAd()
	{
		ShowMopubAdOnLevelEnd();
	}
}
