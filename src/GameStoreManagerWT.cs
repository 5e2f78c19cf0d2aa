/*
 * Sells the inspector's m_Products through WTPlugin. Start initializes the plugin with the four
 * inspector strings, makes a WTManager object whose static events bring back each purchase result,
 * and calls OnProductListReceived at once, because the list is local and needs no answer.
 * Purchases go by m_ProductId, and a success reaches the listener through PurchaseSuccessfulWT.
 */
using UnityEngine;

/// <summary>
/// The WildTangent store: its products are the inspector's list. It buys through WTPlugin, whose answer
/// comes to the object named WTManager.
/// </summary>
public class GameStoreManagerWT : GameStoreManager
{
	public string m_PartnerName = "YOUR_WT_PARTNER_NAME";
	public string m_SiteName = "YOUR_WT_SITE_NAME";
	public string m_GameName = "YOUR_WT_GAME_NAME";
	public string m_SignatureKey = "YOUR_WT_SIGNATURE_KEY";
	public GameStoreManagerWT_product[] m_Products =
	{
		new GameStoreManagerWT_product { m_ProductId = "com.qualavo.furries.crystals1", m_PriceString = "$0.99" },
	};

	void Start()
	{
		WTPlugin.init(m_PartnerName, m_SiteName, m_GameName, m_SignatureKey);
		new GameObject("WTManager").AddComponent(typeof(WTManager));
		WTManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		WTManager.purchaseFailedEvent += OnPurchaseFailed;
		OnProductListReceived();
	}

	/// <summary>
	/// Unsubscribes from WTManager's static events so they no longer call this destroyed manager.
	/// </summary>
	void OnDestroy()
	{
		WTManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		WTManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	public GameStoreManagerWT_product[] GetProductsList()
	{
		return m_Products;
	}

	protected override int GetNumProducts()
	{
		return m_Products.Length;
	}

	protected override void PurchaseFromStore(int product_idx, int quantity)
	{
		WTPlugin.startPurchase(m_Products[product_idx].m_ProductId);
	}

	void OnPurchaseSucceeded(string product_id)
	{
		if (m_CurrentListner != null)
		{
			m_CurrentListner.PurchaseSuccessfulWT(product_id);
		}
	}
}
