// Stand-in for the Google in-app billing plug-in's calls: each is recorded and answered through GoogleIABManager's events in the next frame.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static bool test_paid = false;

	public static void init(string publicKey)
	{
		Engine.Log.Add("IAB init " + publicKey);
		GoogleIABManager.Post(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		Engine.Log.Add("IAB queryInventory " + string.Join(",", skus));
		List<GoogleSkuInfo> list_skus = new List<GoogleSkuInfo>();
		foreach (string str_sku in skus)
			list_skus.Add(new GoogleSkuInfo());
		GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), list_skus));
	}

	public static void purchaseProduct(string sku)
	{
		Engine.Log.Add("Purchase " + sku + (test_paid ? " paid" : " unpaid"));
		// No store is contacted here, and the outcome depends only on test_paid.
		if (test_paid)
			GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku }));
		else
			GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("unpaid: no billing account here", 1));
	}

	public static void consumeProduct(string sku)
	{
		Engine.Log.Add("Consume " + sku);
		GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku }));
	}
}
