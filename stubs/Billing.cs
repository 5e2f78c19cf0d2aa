// Stand-ins for the billing plugins of Google Play (GoogleIAB) and Amazon (AmazonIAP). A product query is
// answered from the store's catalogue (Catalogue.txt, the ids and prices that the store's console holds),
// and a purchase is refused unless a test's own call set Billing.s_PayPurchases. The answers come on the
// next frame, to the plugin's manager object, as UnitySendMessage brings them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Billing
{
	public static bool s_PayPurchases;

	static Billing()
	{
		Host.Resetting += () => s_PayPurchases = false;
	}

	// The catalogue's lines of that store for the asked ids: store, id, price.
	internal static List<string[]> Catalogue(string store, string[] ids)
	{
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Catalogue.txt")).Select(l => l.Split('\t'))
			.Where(c => c[0] == store && ids.Contains(c[1])).ToList();
	}

	internal static void Send(Type manager, string method, string message)
	{
		if (GameObject.Find(manager.Name) == null)
		{
			new GameObject(manager.Name).AddComponent(manager);
		}
		Host.UnitySendMessage(manager.Name, method, message);
	}

	// Paid only when a test asked for it and the store sells the product.
	internal static void Purchase(Type manager, string store, string sku)
	{
		bool paid = s_PayPurchases && Catalogue(store, new[] { sku }).Count > 0;
		Send(manager, paid ? "purchaseSucceeded" : "purchaseFailed", sku);
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIAB
{
	public static void queryInventory(string[] skus)
	{
		Billing.Send(typeof(GoogleIABManager), "productsAnswered", string.Join(",", skus));
	}

	public static void purchaseProduct(string sku)
	{
		Billing.Purchase(typeof(GoogleIABManager), "google", sku);
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	void productsAnswered(string skus)
	{
		queryInventorySucceededEvent?.Invoke(Billing.Catalogue("google", skus.Split(','))
			.Select(c => new GoogleSkuInfo { productId = c[1], price = c[2] }).ToList());
	}

	void purchaseSucceeded(string sku)
	{
		purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	void purchaseFailed(string sku)
	{
		purchaseFailedEvent?.Invoke("The purchase of " + sku + " was not paid");
	}
}

public class AmazonItem
{
	public string sku;
	public string price;
}

public class AmazonReceipt
{
	public string sku;
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		Billing.Send(typeof(AmazonIAPManager), "productsAnswered", string.Join(",", skus));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		Billing.Purchase(typeof(AmazonIAPManager), "amazon", sku);
	}
}

public class AmazonIAPManager : MonoBehaviour
{
	public static event Action<List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;

	void productsAnswered(string skus)
	{
		itemDataRequestFinishedEvent?.Invoke(Billing.Catalogue("amazon", skus.Split(','))
			.Select(c => new AmazonItem { sku = c[1], price = c[2] }).ToList());
	}

	void purchaseSucceeded(string sku)
	{
		purchaseSuccessfulEvent?.Invoke(new AmazonReceipt { sku = sku });
	}

	void purchaseFailed(string sku)
	{
		purchaseFailedEvent?.Invoke("The purchase of " + sku + " was not paid");
	}
}
