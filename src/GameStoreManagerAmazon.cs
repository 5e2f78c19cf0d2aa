/*
 * Links the shared store base to the Amazon billing plugin. Start subscribes to the plugin's three
 * static events and asks for item data for m_ProductIds. The answer replaces m_Products and calls
 * OnProductListReceived, which tells the listener. The base checks each purchase index against
 * m_Products.Count before PurchaseFromStore buys by the item's sku.
 */
using System.Collections.Generic;

/// <summary>
/// The Amazon store: asks it for the products at start and buys through its billing plugin.
/// </summary>
public class GameStoreManagerAmazon : GameStoreManager
{
	public string[] m_ProductIds = { "com.qualavo.furries.crystals1" };
	private List<AmazonItem> m_Products = new List<AmazonItem>();

	void Start()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent += OnProductsAnswered;
		AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSucceeded;
		AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
		AmazonIAP.initiateItemDataRequest(m_ProductIds);
	}

	/// <summary>
	/// Unsubscribes from the static events so they no longer call this destroyed manager.
	/// </summary>
	void OnDestroy()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= OnProductsAnswered;
		AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSucceeded;
		AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	public List<AmazonItem> GetProductsList()
	{
		return m_Products;
	}

	protected override int GetNumProducts()
	{
		return m_Products.Count;
	}

	protected override void PurchaseFromStore(int product_idx, int quantity)
	{
		AmazonIAP.initiatePurchaseRequest(m_Products[product_idx].sku);
	}

	void OnProductsAnswered(List<AmazonItem> products)
	{
		m_Products = products;
		OnProductListReceived();
	}

	void OnPurchaseSucceeded(AmazonReceipt receipt)
	{
		if (m_CurrentListner != null)
		{
			m_CurrentListner.PurchaseSuccessful(receipt);
		}
	}
}
