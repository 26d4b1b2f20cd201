// Stand-in for the Google in-app billing plug-in's manager: the nine events, raised in the next frame as the plug-in's messages arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 67

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	/// <summary>
	/// This stub never raises the four failure and verification events, which the plug-in raises on
	/// those outcomes.
	/// </summary>
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private static GoogleIABManager instance = null;
	private static List<Action> list_pending = new List<Action>();

	internal static void Post(Action action)
	{
		if (instance == null)
		{
			GameObject go = new GameObject();
			go.name = "GoogleIABManager";
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleIABManager>();
			list_pending.Clear();
		}
		list_pending.Add(action);
	}

	void Update()
	{
		List<Action> list = new List<Action>(list_pending);
		list_pending.Clear();
		foreach (Action action in list)
			action();
	}

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
	internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	internal static void RaisePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
}
