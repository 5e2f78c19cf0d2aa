/*
 * Runs the in-game shop window and is the store listener while it exists. ShowWindowWithTab pauses
 * the game and shows one tab, and Hide resumes the game and notifies the caller's
 * ShopWindow_listner. A purchase goes from a tab control to PurcheaseProduct, which shows the
 * waiting window and asks GameStoreManager to buy. The store then calls a PurchaseSuccessful
 * overload or PurchaseOrRestoreFailed, and a success is passed to every tab by product id. When
 * the product list arrives, OnProductListAvailable gives it to the tabs for the running store
 * version.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopWindow : MonoBehaviour , GameStoreListner
{
    public enum ETabs
    {
        ManaTab = 0,
        RubiesTab,
    }

    public static ShopWindow m_Singleton = null;
    public ShopWindowTab[] m_Tabs;
    private ShopWindowTab m_CurrentTab;
    public UIPanelBase m_Panel;

    public SpriteText m_CrystalsAmountText;
    public SpriteText m_ManaAmountText;
    public SpriteText m_ErrorMessage;
    public SpriteText m_InfoMessage;
    /// <summary>
    /// Overwritten in Start with the error text's own colour, so error messages can return to it
    /// after a success message turned the text green.
    /// </summary>
    private Color m_OrgErrorColor = Color.red;
    public Color m_SuccessPurcheaseColor = Color.green;

    private ShopWindow_listner m_Listner;

    public ShopMessageWindow m_MessageWindow;
    public Transform m_ErrorMessagePosWithVideoAds;
    /// <summary>
    /// Guards Start, which ShowWindowWithTab may call before Unity does, so setup runs once.
    /// </summary>
    private bool m_Started = false;

    void Awake()
    {
        m_Singleton = this;
    }

	// Use this for initialization
	void Start ()
    {
        if (m_Started)
        {
            return;
        }
        m_Started = true;

        EZScreenPlacement placement = (EZScreenPlacement)GetComponentInChildren(typeof(EZScreenPlacement));
        placement.SetCamera(HUDCameraLogic.GetHUDCamera());
        m_OrgErrorColor = m_ErrorMessage.Color;

        if(VideoAdsManager.GetPointer().AreAdsAvailableOnThisPlatform())
        {
            // With video ads available the error text moves to a separate anchor.
            m_ErrorMessage.transform.position = m_ErrorMessagePosWithVideoAds.position;
        }
        
        GameStoreManager.GetPointer().SetCurrentListner(this);
	}

    void OnDestroy()
    {
        GameStoreManager.GetPointer().SetCurrentListner(null);
        m_Singleton = null;
    }

    public void ShowWindowWithTab(ETabs tab, ShopWindow_listner listner)
    {
        if (!m_Started)
        {
            Start();
        }
        // The listener is replaced on each show and called from Hide. It may be null.
        m_Listner = listner;
        UpdateCrystalsAndManaAmountTexts();
        for (int i = 0; i < m_Tabs.Length; ++i)
        {
            m_Tabs[i].OnShopShow();
        }
        // Every tab gets OnShopShow before the chosen tab is shown.
        ChangeTab(tab);
        m_Panel.BringIn();
        TimeManagerTD.GetPointer().PauseGame();
    }

    public void ChangeTab(ETabs tab)
    {
        for (int i = 0; i < m_Tabs.Length; ++i)
        {
            // A tab whose type matches is shown and becomes current. If none matches, all are
            // hidden and m_CurrentTab keeps its previous value.
            if (m_Tabs[i].m_TabType == tab)
            {
                m_Tabs[i].ShowInstant();
                m_CurrentTab = m_Tabs[i];
            }
            else
            {
                m_Tabs[i].HideInstant();
            }
        }

        // The analytics event is logged on every tab change, including the first one from
        // ShowWindowWithTab.
        AnalyticsManager.m_Singleton.LogEvent(
            "Shop window displayed", new AnalyticsManager_event("Tab", tab.ToString()));
    }

    void UpdateCrystalsAndManaAmountTexts()
    {
        m_CrystalsAmountText.Text = GameSaveManager.GetPointer().GetIntToSave(GameSaveManager.ESavedIntsTypes.CrystalsAmount).ToString();
        m_ManaAmountText.Text = GameSaveManager.GetPointer().GetIntToSave(GameSaveManager.ESavedIntsTypes.ManaAmount).ToString();
    }

    public void Hide()
    {
        m_Panel.Dismiss();

        if (m_Listner != null)
        {
            m_Listner.OnShopWindowClosed();
        }

        TimeManagerTD.GetPointer().ResumeGame();

        for (int i = 0; i < m_Tabs.Length; ++i)
        {
            m_Tabs[i].OnShopHide();
        }
    }

    /// <summary>
    /// Called by a buy control after it credits an item. It refreshes the tabs, this window's
    /// totals and whichever HUD counters exist in the scene.
    /// </summary>
    public void OnPurcheaseMade()
    {
        for (int i = 0; i < m_Tabs.Length; ++i)
        {
            m_Tabs[i].OnPurcheaseMade();
        }
        UpdateCrystalsAndManaAmountTexts();

        if (MomManaCounter.m_Singleton != null)
        {
            MomManaCounter.m_Singleton.OnShopPurcheaseMade();
        }
        if (MomCrystalsCounter.m_Singleton != null)
        {
            MomCrystalsCounter.m_Singleton.OnShopPurcheaseMade();
        }
    }

    public void ShowErrorMessage(string text, bool is_error)
    {
        // Both texts are hidden first so only one message shows. An error also resets the colour a
        // success message may have changed.
        HideErrorMessage();
        if(is_error)
        {
            m_ErrorMessage.renderer.enabled = true;
            m_ErrorMessage.Text = text;
            m_ErrorMessage.Color = m_OrgErrorColor;
        }
        else
        {
            m_InfoMessage.renderer.enabled = true;
            m_InfoMessage.Text = text;
        }
    }

    void ShowPurcheseSuccessMessage()
    {
        string success_string = LocalizationSystem.m_Singleton.GetLocalizedString("purchease_successful_id");

        m_ErrorMessage.renderer.enabled = true;
        m_ErrorMessage.Text = success_string;
        m_ErrorMessage.Color = m_SuccessPurcheaseColor;
    }

    public void HideErrorMessage()
    {
        m_ErrorMessage.renderer.enabled = false;
        m_InfoMessage.renderer.enabled = false;
    }

    public void PurchaseOrRestoreFailed(string error) // implementation of GameStoreListner
    {
        Debug.LogError("Purchease failed: " + error);
        string error_msg = error;
        // On Google Play and Amazon the raw store error is replaced with a localized aborted text;
        // other versions show the raw string.
        if(GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.GOOGLE_PLAY)
        {
            error_msg = LocalizationSystem.m_Singleton.GetLocalizedString("purchease_aborted_id");
        }
        else if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.AMAZON)
        {
            error_msg = LocalizationSystem.m_Singleton.GetLocalizedString("purchease_aborted_id");
        }
        ShowErrorMessage(error_msg, true);
        // Hiding the waiting window ends the pending-purchase display on failure as on success.
        m_MessageWindow.Hide();
    }

    void OnPurcheaseSuccessfulInternal(string product_id)
    {
        // Every tab gets the product id. Each control compares it with its own id and credits only
        // on a match.
        for (int i = 0; i < m_Tabs.Length; ++i)
        {
            m_Tabs[i].OnOnlinePurcheaseSuccessful(product_id);

        }
        ShowPurcheseSuccessMessage();
        m_MessageWindow.Hide();
    }

    public void PurchaseSuccessful(GooglePurchase purchase) // implementation of GameStoreListner
    {
        OnPurcheaseSuccessfulInternal(purchase.productId);
    }

    public void PurchaseSuccessfulWT(string product_id)
    {
        OnPurcheaseSuccessfulInternal(product_id);
    }

    public void OnAutomaticRestoreSuccessful(List<GooglePurchase> purchases) // implementation of GameStoreListner
    {
    }

    public void PurchaseSuccessful(AmazonReceipt purchase)
    {
        OnPurcheaseSuccessfulInternal(purchase.sku);
    }

    public void OnProductListAvailable() // implementation of GameStoreListner
    {
        // Each branch casts the store manager to the subclass for the running version, so
        // GetPointer must return that subclass. Other versions pass no list to the tabs.
        if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.GOOGLE_PLAY)
        {
            GameStoreManagerGPlay gplay_manager = (GameStoreManagerGPlay)GameStoreManager.GetPointer();
            List<GoogleSkuInfo> products_list = gplay_manager.GetProductsList();

            InformationExchanger.GetPointer().Log("Products list recieved, num products " + products_list.Count);

            for (int i = 0; i < m_Tabs.Length; ++i)
            {
                m_Tabs[i].InitializeForGPlay(products_list);
            }
        }
        else if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.AMAZON)
        {
            GameStoreManagerAmazon amazon_manager = (GameStoreManagerAmazon)GameStoreManager.GetPointer();
            List<AmazonItem> amazon_products_list = amazon_manager.GetProductsList();
            InformationExchanger.GetPointer().Log("Products list recieved, num products " + amazon_products_list.Count);

            for (int i = 0; i < amazon_products_list.Count; ++i) // DEBUG
            {
                InformationExchanger.GetPointer().Log("Product " + amazon_products_list[i].sku);
            }

            for (int i = 0; i < m_Tabs.Length; ++i)
            {
                m_Tabs[i].InitializeForAmazon(amazon_products_list);
            }
        }
        else if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.WT_ANDROID)
        {
            GameStoreManagerWT wt_manager = (GameStoreManagerWT)GameStoreManager.GetPointer();
            GameStoreManagerWT_product[] wt_products_list = wt_manager.GetProductsList();
            InformationExchanger.GetPointer().Log("Products list recieved, num products " + wt_products_list.Length);

            for (int i = 0; i < wt_products_list.Length; ++i) // DEBUG
            {
                InformationExchanger.GetPointer().Log("Product " + wt_products_list[i].m_ProductId);
            }

            for (int i = 0; i < m_Tabs.Length; ++i)
            {
                m_Tabs[i].InitializeForWT(wt_products_list);
            }
        }
        // Re-showing the current tab refreshes it with the prices the controls just received.
        if(m_CurrentTab != null)
        {
            m_CurrentTab.ShowInstant();
        }
    }

    /// <summary>
    /// product_idx is a position in the store's product list, not a store SKU.
    /// </summary>
    public void PurcheaseProduct(int product_idx)
    {
        Debug.Log("Purchease product");
        HideErrorMessage();
        m_MessageWindow.Show();
        // product_idx is the index a control recorded when it matched its id in the product list.
        GameStoreManager.GetPointer().PurchaseProduct(product_idx, 1);
    }
}
