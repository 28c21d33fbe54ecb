// Stand-in for Prime31's Google in-app billing plug-in (outside code, absent here). Billing always answers
// "unpaid": a purchase fails and raises purchaseFailedEvent. Only a test may let the next purchase succeed,
// by setting GoogleIAB.TestOnlyNextPurchaseSucceeds.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Test-only switch: the next purchaseProduct call succeeds (and the switch turns itself off).
	public static bool TestOnlyNextPurchaseSucceeds;
	static readonly HashSet<string> s_Owned = new HashSet<string>();

	public static void purchaseProduct(string sku)
	{
		if (TestOnlyNextPurchaseSucceeds)
		{
			TestOnlyNextPurchaseSucceeds = false;
			s_Owned.Add(sku);
			GoogleIABManager.purchaseSucceeded(sku);
		}
		else
			GoogleIABManager.purchaseFailed("Billing unavailable: " + sku + " was not paid for");
	}

	public static void consumeProduct(string sku)
	{
		if (s_Owned.Remove(sku))
			GoogleIABManager.consumeSucceeded(sku);
		else
			GoogleIABManager.consumeFailed(sku + " is not owned");
	}
}

public static class GoogleIABManager
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void purchaseSucceeded(string sku) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku); }
	internal static void purchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void consumeSucceeded(string sku) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(sku); }
	internal static void consumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

// Logs the billing events while it is enabled.
public class GoogleIABEventListener : MonoBehaviour
{
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += consumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += consumeFailed;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= consumeFailed;
	}

	void purchaseSucceeded(string sku) { Debug.Log("purchaseSucceededEvent: " + sku); }
	void purchaseFailed(string error) { Debug.Log("purchaseFailedEvent: " + error); }
	void consumeSucceeded(string sku) { Debug.Log("consumePurchaseSucceededEvent: " + sku); }
	void consumeFailed(string error) { Debug.Log("consumePurchaseFailedEvent: " + error); }
}
