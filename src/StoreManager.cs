using UnityEngine;

/// <summary>
/// The unlock-all package (no ads, every player): restores it through billing and is the one
/// place that grants it.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
	public void RestoreCompletedTransactions()
	{
		BillingService.Restore(OnBillingAnswer);
	}

	/// <summary>
	/// Billing's answer to a purchase or restore: grants the package only when it is paid.
	/// </summary>
	public void OnBillingAnswer(bool paid)
	{
		string source = Variables.isBtnRestoreSource ? "Restore" : "UnlockAll";
		if (!paid)
		{
			Debug.Log(source + ": not purchased");
			return;
		}
		UserPrefs.isIgnoreAds = true;
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
		{
			UserPrefs.playerUnlockArray[i] = true;
		}
		UserPrefs.Save();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:" + source);
		PlayerBuyController buyController = FindObjectOfType<PlayerBuyController>();
		if (buyController != null)
		{
			buyController.setBuyPanel();
			buyController.setUpgradePanel();
		}
	}
}
