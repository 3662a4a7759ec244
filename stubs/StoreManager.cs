using UnityEngine;

// Stand-in for the in-app billing SDK: nothing can be paid here, so the store lists no products and every purchase answers unpaid, unless a test has named that item in testPaidPurchaseID.
public static class StoreManager
{
	// for tests only: the purchaseID that answers paid (null: none)
	public static string testPaidPurchaseID;

	public static void Init()
	{
	}

	public static PurchasableItem[] GetAvailableItems()
	{
		return new PurchasableItem[0];
	}

	// true when the purchase was paid
	public static bool Purchase(string purchaseID)
	{
		bool paid = testPaidPurchaseID != null && purchaseID == testPaidPurchaseID;
		Debug.Log("[Store] purchase " + purchaseID + (paid ? ": paid" : ": unpaid"));
		return paid;
	}
}
