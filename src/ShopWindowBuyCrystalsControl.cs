/*
 * A shop button that buys a fixed amount of crystals through the platform store. Awake picks the
 * item ids. InitializeForGPlay, InitializeForAmazon or InitializeForWT find that id in the store's
 * product list to get its price and list index, and OnClicked buys by that index through
 * ShopWindow. When ShopWindow reports a successful purchase, the control credits crystals only if
 * the product id matches its own, then asks ShopWindow to refresh every display.
 */
using UnityEngine;

public class ShopWindowBuyCrystalsControl : ShopWindowBuyControl
{
    public SpriteText m_AmountToBuyText;
    public SpriteText m_CostText;
    public UIButton m_Button;
    public int m_AmountToBuy = 100;
    /// <summary>
    /// Set only when a store product list contained this control's id. IsInitialized returns it on
    /// versions that need the store.
    /// </summary>
    private bool m_InitializedFromInternet = false;
    private string m_iOSItemID = "com.qualavo.furries.crystals1";
    private string m_GPlayItemID = "com.qualavo.furries.crystals1";
    private string m_AmazonItemID = "com.qualavo.furries.crystals1";
    private string m_WTAndroidItemID = "com.qualavo.furries.crystals1";
    private string m_WTPCItemID = "com.qualavo.furries.crystals1";
    public string m_iOSItemID_ALLAVIO = "com.qualavo.furries.crystals1";
    public string m_GPlayItemID_ALLAVIO = "com.qualavo.furries.crystals1";
    public string m_AmazonItemID_ALLAVIO = "com.qualavo.furries.crystals1";
    public string m_WTAndroidItemID_ALLAVIO = "com.qualavo.furries.crystals1";
    public string m_WTPCItemID_ALLAVIO = "com.qualavo.furries.crystals1";
    public string m_iOSItemID_Final = "com.qualavo.furries.crystals1";
    public string m_GPlayItemID_Final = "com.qualavo.furries.crystals1";
    public string m_AmazonItemID_Final = "com.qualavo.furries.crystals1";
    public string m_WTAndroidItemID_Final = "com.qualavo.furries.crystals1";
    public string m_WTPCItemID_Final = "com.qualavo.furries.crystals1";
    /// <summary>
    /// Index of the matched product in the store's list, the value PurcheaseProduct expects. It
    /// stays -1 until a list matches.
    /// </summary>
    private int m_ProductIdx = -1;
    public int m_Divider1;
    public int m_Divider2;
    public string m_RecommentedPriceTier = string.Empty;
    public Transform m_PlaceWithVideoAds;
    public Transform m_PlaceWithoutVideoAds;
    /// <summary>
    /// Guards Start, which OnTabShow and IsInitialized also call, so setup runs once whichever
    /// comes first.
    /// </summary>
    bool m_Started = false;

    public override void Awake()
    {
        // A debug option switches every platform's item id between the ALLAVIO set and the Final
        // set. This runs in Awake, before any product list is matched.
        if(GameVersionManager.GetPointer().IsDebugOptionEnabled(GameVersionManager.EDebugOptions.ALLAVIO_IAPS))
        {
            m_iOSItemID = m_iOSItemID_ALLAVIO;
            m_GPlayItemID = m_GPlayItemID_ALLAVIO;
            m_AmazonItemID = m_AmazonItemID_ALLAVIO;
            m_WTAndroidItemID = m_WTAndroidItemID_ALLAVIO;
            m_WTPCItemID = m_WTPCItemID_ALLAVIO;
        }
        else
        {
            m_iOSItemID = m_iOSItemID_Final;
            m_GPlayItemID = m_GPlayItemID_Final;
            m_AmazonItemID = m_AmazonItemID_Final;
            m_WTAndroidItemID = m_WTAndroidItemID_Final;
            m_WTPCItemID = m_WTPCItemID_Final;
        }
    }

    public override void Start()
    {
        if (m_Started)
        {
            return;
        }
        m_Started = true;

        base.Start();
        m_AmountToBuyText.Text = m_AmountToBuy.ToString();

        if(VideoAdsManager.GetPointer().AreAdsAvailableOnThisPlatform())
        {
            transform.position = m_PlaceWithVideoAds.transform.position;
        }
        else
        {
            transform.position = m_PlaceWithoutVideoAds.transform.position;
        }

		// On PREMIUM_ANDROID and WT_PC the control is not rendered.
		if (GameVersionManager.GetPointer().GetGameVersion() == GameVersionManager.EGameVersions.PREMIUM_ANDROID || 
			GameVersionManager.GetPointer().GetGameVersion() == GameVersionManager.EGameVersions.WT_PC)
		{
			HUDButtonsManager.SetRendered(transform, false);
		}
    }

    public override void OnTabShow()
    {
        if(!m_Started)
        {
            Start();
        }
    }

    public override void OnPurcheaseMade()
    {
    }

    public override void InitializeForGPlay(System.Collections.Generic.List<GoogleSkuInfo> products_info)
    {
        // Only the first product with a matching id is used. No match leaves the price text, index
        // and initialized flag untouched.
        for (int i = 0; i < products_info.Count; ++i)
        {
            if (products_info[i].productId.Equals(m_GPlayItemID))
            {
                m_InitializedFromInternet = true;
                m_CostText.Text = products_info[i].price;
                m_ProductIdx = i;
                break;
            }
        }
    }

    public override void InitializeForAmazon(System.Collections.Generic.List<AmazonItem> products_info)
    {
        for (int i = 0; i < products_info.Count; ++i)
        {
            if (products_info[i].sku.Equals(m_AmazonItemID))
            {
                m_InitializedFromInternet = true;
                m_CostText.Text = products_info[i].price;
                m_ProductIdx = i;
                break;
            }
        }
    }

    public override void InitializeForWT(GameStoreManagerWT_product[] products_info)
    {
        for (int i = 0; i < products_info.Length; ++i)
        {
            // The WT list is matched against the WT Android id.
            if (products_info[i].m_ProductId.Equals(m_WTAndroidItemID))
            {
                m_InitializedFromInternet = true;
                m_CostText.Text = products_info[i].m_PriceString;
                m_ProductIdx = i;
                break;
            }
        }
    }

    public override bool IsInitialized()
    {
        if (!m_Started)
        {
            Start();
        }
        // FREE_SHOP, PREMIUM_ANDROID and WT_PC report ready without any store data.
        if(GameVersionManager.GetPointer().IsDebugOptionEnabled(GameVersionManager.EDebugOptions.FREE_SHOP))
        {
            return true;
        }
        if(GameVersionManager.GetPointer().GetGameVersion() == GameVersionManager.EGameVersions.PREMIUM_ANDROID)
        {
            return true;
        }
		if (GameVersionManager.GetPointer().GetGameVersion() == GameVersionManager.EGameVersions.WT_PC)
		{
			return true;
		}
        return m_InitializedFromInternet;
    }
    
    public void OnClicked()
    {
        // With FREE_SHOP the crystals are credited at once and the store is never contacted.
        if (GameVersionManager.GetPointer().IsDebugOptionEnabled(GameVersionManager.EDebugOptions.FREE_SHOP))
        {
            OnShopPurcheaseSuccessful();
            return;
        }

        ShopWindow.m_Singleton.PurcheaseProduct(m_ProductIdx);
    }

    public override void OnOnlinePurcheaseSuccessful(string product_id)
    {
        // Several controls may receive the same id. Comparing it with this version's id means only
        // the bought control credits crystals.
        if(GetProductIdForCurrGameVersion().Equals(product_id))
        {
            OnShopPurcheaseSuccessful();
        }
    }

    void OnShopPurcheaseSuccessful()
    {
        // Example: 250 crystals saved and m_AmountToBuy 100 give 350. The crystals are written
        // with the NoResave setter, and the purchase flag right after with SetIntToSave.
        int crystals_num = GameSaveManager.GetPointer().GetIntToSave(GameSaveManager.ESavedIntsTypes.CrystalsAmount);
        crystals_num += m_AmountToBuy;
        GameSaveManager.GetPointer().SetIntToSaveNoResave(GameSaveManager.ESavedIntsTypes.CrystalsAmount, crystals_num);
        GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.SomethingFromStorePurcheased, 1);

        // ANALYTICS
        int num_crystals_bought = GameSaveManager.GetPointer().GetIntNoProfToSave(GameSaveManager.ESavedIntsTypesNoProf.Bought_Crystals_Num);
        // The bought-crystals total is kept in a non-profile int, so it grows apart from the
        // profile's crystal count.
        num_crystals_bought += m_AmountToBuy;
        GameSaveManager.GetPointer().SetIntNoProfToSave(GameSaveManager.ESavedIntsTypesNoProf.Bought_Crystals_Num, num_crystals_bought);

        // ShopWindow refreshes the tabs, totals and HUD counters only after both profile writes.
        ShopWindow.m_Singleton.OnPurcheaseMade();
        AnalyticsManager.m_Singleton.LogEvent("Rubies bought",
            new AnalyticsManager_event("Bought amount", m_AmountToBuy.ToString()));
    }

    private string GetProductIdForCurrGameVersion()
    {
        if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.GOOGLE_PLAY)
        {
            return m_GPlayItemID;
        }
        else if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.AMAZON)
        {
            return m_AmazonItemID;
        }
        else if(GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.IOS)
        {
            return m_iOSItemID;
        }
        else if(GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.WT_ANDROID)
        {
            return m_WTAndroidItemID;
        }
        else if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.WT_PC)
        {
            return m_WTPCItemID;
        }
        // An unrecognized version logs an error and falls back to the iOS id.
        Debug.LogError("Unknown game version");
        return m_iOSItemID;
    }
}
