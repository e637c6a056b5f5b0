// Stand-in for the Google Play and Amazon in-app billing plug-ins: a store that answers unpaid. Billing support
// and every answer arrive at the end of the next frame, as a store's callbacks do. A purchase fails with an
// error unless a test's own call sets paid; nothing here writes isGameUnlocked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase { }
public class GoogleSkuInfo { }
public class AmazonReceipt { }
public class AmazonItem { }

public static class Store
{
	// Set only by a test's own call: the next purchase succeeds.
	public static bool paid;
	public static List<string> calls = new List<string>();
	internal static void Later(Action a) { Action once = null; once = () => { Engine.frameEnd -= once; a(); }; Engine.frameEnd += once; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	/// <summary>
	/// Inventory always comes back empty here, with no purchases owned and no SKU details, whereas
	/// the real Google billing plug-in reports the account's purchases and the details of the
	/// requested SKUs.
	/// </summary>
	internal static void Inventory() { queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>()); }
	internal static void Purchase(string sku)
	{
		if (Store.paid) purchaseSucceededEvent?.Invoke(new GooglePurchase());
		else purchaseFailedEvent?.Invoke("not paid");
	}
	public static int listeners { get { return billingSupportedEvent?.GetInvocationList().Length ?? 0; } }
}

public static class GoogleIAB
{
	public static void init(string publicKey) { Store.calls.Add("GoogleIAB.init"); Store.Later(GoogleIABManager.BillingSupported); }
	public static void queryInventory(string[] skus) { Store.calls.Add("GoogleIAB.queryInventory " + string.Join(",", skus)); Store.Later(GoogleIABManager.Inventory); }
	public static void purchaseProduct(string sku) { Store.calls.Add("GoogleIAB.purchaseProduct " + sku); Store.Later(() => GoogleIABManager.Purchase(sku)); }
}

public static class AmazonIAPManager
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	internal static void ItemData(string[] skus)
	{
		onSdkAvailableEvent?.Invoke(false);
		itemDataRequestFinishedEvent?.Invoke(new List<string>(), new List<AmazonItem>());
	}
	internal static void Purchase(string sku)
	{
		if (Store.paid) purchaseSuccessfulEvent?.Invoke(new AmazonReceipt());
		else purchaseFailedEvent?.Invoke("not paid");
	}
	public static int listeners { get { return onSdkAvailableEvent?.GetInvocationList().Length ?? 0; } }
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus) { Store.calls.Add("AmazonIAP.initiateItemDataRequest " + string.Join(",", skus)); Store.Later(() => AmazonIAPManager.ItemData(skus)); }
	public static void initiatePurchaseRequest(string sku) { Store.calls.Add("AmazonIAP.initiatePurchaseRequest " + sku); Store.Later(() => AmazonIAPManager.Purchase(sku)); }
}
