using UnityEngine;

/// <summary>
/// The in-app store of the game version. GetPointer makes the manager of the version's store; a version
/// without a store gets this base class, which has no products, so every purchase fails.
/// </summary>
public class GameStoreManager : MonoBehaviour
{
	protected GameStoreListner m_CurrentListner;
	private bool m_ProductListAvailable = false;

	private static GameStoreManager m_Singleton = null;

	public static GameStoreManager GetPointer()
	{
		if (m_Singleton == null)
		{
			System.Type store = typeof(GameStoreManager);
			GameVersionManager.EGameVersions version = GameVersionManager.GetPointer().GetGameVersion();
			if (version == GameVersionManager.EGameVersions.GOOGLE_PLAY)
			{
				store = typeof(GameStoreManagerGPlay);
			}
			else if (version == GameVersionManager.EGameVersions.AMAZON)
			{
				store = typeof(GameStoreManagerAmazon);
			}
			else if (version == GameVersionManager.EGameVersions.WT_ANDROID)
			{
				store = typeof(GameStoreManagerWT);
			}
			m_Singleton = (GameStoreManager)new GameObject("GameStoreManager").AddComponent(store);
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	/// <summary>
	/// A listener set after the product list arrived is told of it at once.
	/// </summary>
	public void SetCurrentListner(GameStoreListner listner)
	{
		m_CurrentListner = listner;
		if (m_CurrentListner != null && m_ProductListAvailable)
		{
			m_CurrentListner.OnProductListAvailable();
		}
	}

	/// <summary>
	/// product_idx is a position in the store's product list.
	/// </summary>
	public void PurchaseProduct(int product_idx, int quantity)
	{
		if (product_idx < 0 || product_idx >= GetNumProducts())
		{
			OnPurchaseFailed("No product at index " + product_idx);
			return;
		}
		PurchaseFromStore(product_idx, quantity);
	}

	protected virtual int GetNumProducts()
	{
		return 0;
	}

	/// <summary>
	/// Called only with an index in the product list; the base class has none.
	/// </summary>
	protected virtual void PurchaseFromStore(int product_idx, int quantity)
	{
	}

	protected void OnProductListReceived()
	{
		m_ProductListAvailable = true;
		SetCurrentListner(m_CurrentListner);
	}

	protected void OnPurchaseFailed(string error)
	{
		if (m_CurrentListner != null)
		{
			m_CurrentListner.PurchaseOrRestoreFailed(error);
		}
	}
}
