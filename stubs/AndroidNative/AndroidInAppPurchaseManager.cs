// Stand-in for the Android Native plugin: AndroidInAppPurchaseManager (billing answers unpaid), written for this project.
using UnityEngine;

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();

	/// Always answers false (unpaid).
	public void Purchase(string sku, System.Action<bool> onResult)
	{
		Debug.Log("AndroidInAppPurchaseManager.Purchase " + sku + ": unpaid (stand-in)");
		if (onResult != null)
			onResult(false);
	}

	public void RestorePurchases(System.Action<bool> onResult)
	{
		Debug.Log("AndroidInAppPurchaseManager.RestorePurchases: nothing to restore (stand-in)");
		if (onResult != null)
			onResult(false);
	}
}
