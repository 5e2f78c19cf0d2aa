using UnityEngine;

/// <summary>
/// Base class for shop controls. Every hook is empty by default.
/// </summary>
public class ShopWindowBuyControl : MonoBehaviour
{
    protected ShopWindowTab m_Tab;

    // Use this for initialization
    public virtual void Awake()
    {
	}

    public virtual void Start()
    {
	}

    public void SetTab(ShopWindowTab tab)
    {
        m_Tab = tab;
    }

    public virtual void OnShopShow() // override this when we have non default behaviour
    {
    }

    public virtual void OnShopHide()
    {
    }

    public virtual void OnTabShow() // this is only invoked when the tab that contains this control is shown
    {
    }

    public virtual void OnPurcheaseMade()
    {
    }

    public virtual void InitializeForGPlay(System.Collections.Generic.List<GoogleSkuInfo> products_info)
    {
    }

    public virtual void InitializeForAmazon(System.Collections.Generic.List<AmazonItem> products_info)
    {
    }

    public virtual void InitializeForWT(GameStoreManagerWT_product[] products)
    {
    }

    public virtual void OnOnlinePurcheaseSuccessful(string product_id)
    {
    }
    
    // Should only return true if info was fetched online and is valid. Failure is when timeout expires and we didnt get positive response.
    public virtual bool IsInitialized() // in case of controls that don't require online info, they can just return true
    {
        return true;
    }
}
