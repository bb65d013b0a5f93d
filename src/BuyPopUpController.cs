using UnityEngine;

/// <summary>
/// Buys the unlock-all package (on the player selection menu); StoreManager grants it.
/// </summary>
public class BuyPopUpController : MonoBehaviour
{
	private const string unlockAllProductId = "unlock_all";

	public void purchasePackage()
	{
		BillingService.Purchase(unlockAllProductId, SingeltonBase<StoreManager>.Instance.OnBillingAnswer);
	}
}
