// Stand-in for the Android Native plugin: AndroidInAppPurchaseManager (billing answers unpaid), written for this project.
using UnityEngine;

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();

	static bool s_b_paid_for_test;

	/// Answers false (unpaid) unless a test called SetPaidForTest(true).
	public void Purchase(string sku, System.Action<bool> onResult)
	{
		Debug.Log("AndroidInAppPurchaseManager.Purchase " + sku + ": " + (s_b_paid_for_test ? "paid (test)" : "unpaid") + " (stand-in)");
		if (onResult != null)
			onResult(s_b_paid_for_test);
	}

	public void RestorePurchases(System.Action<bool> onResult)
	{
		Debug.Log("AndroidInAppPurchaseManager.RestorePurchases: " + (s_b_paid_for_test ? "restored (test)" : "nothing to restore") + " (stand-in)");
		if (onResult != null)
			onResult(s_b_paid_for_test);
	}
}
