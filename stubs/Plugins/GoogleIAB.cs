// Stand-in for the Google in-app billing plug-in (a billing service). It answers unpaid: a
// purchase fails a second later through consumePurchaseFailedEvent, the failure event its caller
// listens to, and a restore finds nothing owned. Only a test's own call to
// ApproveNextPurchaseForTest lets one purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<GooglePurchase[]> queryInventorySucceededEvent;

	internal static void Answer(string sku, bool paid)
	{
		if (paid) { var e = purchaseSucceededEvent; if (e != null) e(new GooglePurchase { productId = sku }); }
		else { var e = consumePurchaseFailedEvent; if (e != null) e(sku + ": not paid"); }
	}

	internal static void Inventory(GooglePurchase[] owned)
	{
		var e = queryInventorySucceededEvent;
		if (e != null) e(owned);
	}
}

public static class GoogleIAB
{
	static List<string> owned;
	static bool approveNext;

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void ApproveNextPurchaseForTest() { approveNext = true; }

	public static void purchaseProduct(string sku)
	{
		bool paid = approveNext;
		approveNext = false;
		Engine.Out.WriteLine("[billing] purchase " + sku + " pending");
		PluginClock.Later(1f, () =>
		{
			Engine.Out.WriteLine("[billing] purchase " + sku + (paid ? " paid" : " not paid"));
			if (paid) (owned = owned ?? new List<string>()).Add(sku);
			GoogleIABManager.Answer(sku, paid);
		});
	}

	/// <summary>Answers with the products among skus that are owned.</summary>
	public static void queryInventory(string[] skus)
	{
		Engine.Out.WriteLine("[billing] restore asked");
		PluginClock.Later(1f, () =>
		{
			var found = new List<GooglePurchase>();
			foreach (var sku in skus)
				if (owned != null && owned.Contains(sku)) found.Add(new GooglePurchase { productId = sku });
			Engine.Out.WriteLine("[billing] owned: " + found.Count);
			GoogleIABManager.Inventory(found.ToArray());
		});
	}
}
