/*
 * Links the shared store base to the Google Play billing plugin. Start subscribes to the plugin's
 * three static events and queries the inventory for m_ProductIds. The answer replaces m_Products
 * and calls OnProductListReceived, which tells the listener. The base checks each purchase index
 * against m_Products.Count before PurchaseFromStore buys by the item's productId.
 */
using System.Collections.Generic;

/// <summary>
/// The Google Play store: asks it for the products at start and buys through its billing plugin.
/// </summary>
public class GameStoreManagerGPlay : GameStoreManager
{
	public string[] m_ProductIds = { "com.qualavo.furries.crystals1" };
	private List<GoogleSkuInfo> m_Products = new List<GoogleSkuInfo>();

	void Start()
	{
		GoogleIABManager.queryInventorySucceededEvent += OnProductsAnswered;
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
		GoogleIAB.queryInventory(m_ProductIds);
	}

	/// <summary>
	/// Unsubscribes from the static events so they no longer call this destroyed manager.
	/// </summary>
	void OnDestroy()
	{
		GoogleIABManager.queryInventorySucceededEvent -= OnProductsAnswered;
		GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	public List<GoogleSkuInfo> GetProductsList()
	{
		return m_Products;
	}

	protected override int GetNumProducts()
	{
		return m_Products.Count;
	}

	protected override void PurchaseFromStore(int product_idx, int quantity)
	{
		GoogleIAB.purchaseProduct(m_Products[product_idx].productId);
	}

	void OnProductsAnswered(List<GoogleSkuInfo> products)
	{
		m_Products = products;
		OnProductListReceived();
	}

	void OnPurchaseSucceeded(GooglePurchase purchase)
	{
		if (m_CurrentListner != null)
		{
			m_CurrentListner.PurchaseSuccessful(purchase);
		}
	}
}
