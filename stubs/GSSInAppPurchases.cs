// Stand-in for the billing service, which is not rebuilt: every purchase answers unpaid. Only a
// test's own call (answerPaid, seen by the tests alone) makes it answer paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string Id);

	void PurchaseCanceled (string Id);
}

public class GSSInAppPurchases : MonoBehaviour
{
	public class SKU
	{
		public string ID;
	}

	public SKU[] SKUS;
	internal static bool answerPaid;

	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		if (answerPaid)
			listener.PurchaseSuccessful (id);
		else
			listener.PurchaseCanceled (id);
	}
}
