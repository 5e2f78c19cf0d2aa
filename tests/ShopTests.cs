/*
 * Tests the shop window and the purchase path for each store version. A click on the crystals
 * control goes to the version's store stub, which answers on the next frame; the result updates
 * the crystals save, the counters and the shop message text. Billing.s_PayPurchases decides
 * whether a stub pays, and the product list arrives only after the first frames of Lay.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using V = GameVersionManager.EGameVersions;

public class ShopTests : SceneTest, ShopWindow_listner
{
	/// <summary>
	/// True only if the close callback came while time was still paused, so it shows the callback
	/// fires before time restarts.
	/// </summary>
	bool m_Closed;

	public void OnShopWindowClosed()
	{
		m_Closed = Time.timeScale == 0.0f;
	}

	static ShopWindowBuyCrystalsControl Control
	{
		get { return Find<ShopWindowBuyCrystalsControl>("BuyCrystals"); }
	}

	static string Text(string name)
	{
		return Find<SpriteText>(name).Text;
	}

	// Clicks the crystals control with the store answering on the next frame.
	static void Buy()
	{
		ShopWindow.m_Singleton.ShowWindowWithTab(ShopWindow.ETabs.RubiesTab, null);
		Control.OnClicked();
		Host.Frame(0.05f);
	}

	[Fact]
	public void OpeningChangingAndClosingTheShop()
	{
		// Save values set before Lay are the ones the shop shows, and opening the shop pauses time
		// and logs the tab to Flurry.
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.CrystalsAmount, 250);
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.ManaAmount, 40);
		Lay(V.GOOGLE_PLAY);

		ShopWindow.m_Singleton.ShowWindowWithTab(ShopWindow.ETabs.RubiesTab, this);
		Assert.Equal(new[] { "250", "40" }, new[] { Text("ShopCrystals"), Text("ShopMana") });
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(GameObject.Find("ShopWindow").activeSelf && GameObject.Find("RubiesTab").activeSelf);
		Assert.False(GameObject.Find("ManaTab").activeSelf);
		Assert.Equal("RubiesTab", FlurryAndroid.s_Events.Last(e => e.Key == "Shop window displayed").Value["Tab"]);

		ShopWindow.m_Singleton.ChangeTab(ShopWindow.ETabs.ManaTab);
		Assert.True(GameObject.Find("ManaTab").activeSelf);
		Assert.False(GameObject.Find("RubiesTab").activeSelf);

		ShopWindow.m_Singleton.Hide();
		Assert.True(m_Closed);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(GameObject.Find("ShopWindow").activeSelf);
	}

	[Theory]
	[InlineData(V.GOOGLE_PLAY)]
	[InlineData(V.AMAZON)]
	[InlineData(V.WT_ANDROID)]
	public void EachStoresPriceReachesTheCrystalsControl(V version)
	{
		Lay(version);

		// Each store's price reaches the control during the frames Lay runs.
		Assert.Equal("$0.99", Text("CrystalsCost"));
		Assert.True(Control.IsInitialized());
	}

	[Fact]
	public void AShopOpenedAfterTheProductListArrivedStillGetsIt()
	{
		// The store is made and given 0.2 s before the room exists, so the list arrives before the
		// shop is laid and must still reach it.
		GameVersionManager.GetPointer().m_CurrentGameVersion = V.AMAZON;
		GameStoreManager.GetPointer();
		Host.Run(0.2f);
		Lay(V.AMAZON);

		Assert.Equal("$0.99", Text("CrystalsCost"));
	}

	[Theory]
	[InlineData(V.GOOGLE_PLAY)]
	[InlineData(V.AMAZON)]
	[InlineData(V.WT_ANDROID)]
	public void APaidPurchaseCreditsCrystalsAndShowsSuccess(V version)
	{
		// 250 saved plus the 100 bought gives 350. The message window is up until the next frame
		// brings the store's answer.
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.CrystalsAmount, 250);
		Lay(version);
		Billing.s_PayPurchases = true;

		ShopWindow.m_Singleton.ShowWindowWithTab(ShopWindow.ETabs.RubiesTab, null);
		Control.OnClicked();
		Assert.True(GameObject.Find("ShopMessageWindow").activeSelf);
		Host.Frame(0.05f);

		Assert.Equal(350, Saved(GameSaveManager.ESavedIntsTypes.CrystalsAmount));
		Assert.Equal(1, Saved(GameSaveManager.ESavedIntsTypes.SomethingFromStorePurcheased));
		Assert.Equal(100, GameSaveManager.GetPointer().GetIntNoProfToSave(GameSaveManager.ESavedIntsTypesNoProf.Bought_Crystals_Num));
		Assert.Equal(new[] { "350", "350" }, new[] { Text("ShopCrystals"), Text("CrystalsCounterText") });
		Assert.Equal("Purchase successful!", Text("ShopError"));
		Assert.True(Find<Renderer>("ShopError").enabled);
		Assert.False(GameObject.Find("ShopMessageWindow").activeSelf);
	}

	[Theory]
	[InlineData(V.GOOGLE_PLAY, "The purchase was aborted.")]
	[InlineData(V.AMAZON, "The purchase was aborted.")]
	[InlineData(V.WT_ANDROID, "Error")]
	public void AnUnpaidPurchaseShowsTheErrorAndCreditsNothing(V version, string error)
	{
		// The paying flag is left unset, so each store refuses. The WildTangent stub's refusal
		// text is "Error".
		Lay(version);

		Buy();

		Assert.Equal(error, Text("ShopError"));
		Assert.Equal(Color.red, Find<SpriteText>("ShopError").Color);
		Assert.Equal(0, Saved(GameSaveManager.ESavedIntsTypes.CrystalsAmount));
		Assert.False(GameObject.Find("ShopMessageWindow").activeSelf);
	}

	[Fact]
	public void AClickBeforeTheProductListArrivedFailsThroughTheListener()
	{
		// HubRoom.Lay with one frame is shorter than Lay's 0.15 s run, so the product list is not
		// there yet and the click fails at once, with no frame.
		HubRoom.Lay(V.GOOGLE_PLAY);
		Host.Frame(0.05f);
		Billing.s_PayPurchases = true;

		ShopWindow.m_Singleton.ShowWindowWithTab(ShopWindow.ETabs.RubiesTab, null);
		Control.OnClicked();

		Assert.Equal("The purchase was aborted.", Text("ShopError"));
		Assert.False(GameObject.Find("ShopMessageWindow").activeSelf);
	}

	[Fact]
	public void FreeShopCreditsWithoutTheStore()
	{
		// FREE_SHOP credits 100 crystals with the paying flag unset.
		GameVersionManager.GetPointer().m_EnabledDebugOptions = new[] { GameVersionManager.EDebugOptions.FREE_SHOP };
		Lay(V.GOOGLE_PLAY);

		Buy();

		Assert.Equal(100, Saved(GameSaveManager.ESavedIntsTypes.CrystalsAmount));
		Assert.False(GameObject.Find("ShopMessageWindow").activeSelf);
	}

	[Fact]
	public void ASuccessForAnotherProductCreditsNothing()
	{
		Lay(V.WT_ANDROID);

		// A success for any id other than the crystals product leaves the save unchanged.
		ShopWindow.m_Singleton.PurchaseSuccessfulWT("com.other.product");

		Assert.Equal(0, Saved(GameSaveManager.ESavedIntsTypes.CrystalsAmount));
	}

	[Theory]
	[InlineData(V.PREMIUM_ANDROID)]
	[InlineData(V.WT_PC)]
	public void TheCrystalsControlIsHiddenOnVersionsWithoutAStore(V version)
	{
		Lay(version);

		ShopWindow.m_Singleton.ShowWindowWithTab(ShopWindow.ETabs.RubiesTab, null);

		// Versions without a store hide the control's button, yet the control still counts as
		// initialized.
		Assert.False(Find<Renderer>("CrystalsButton").enabled);
		Assert.True(Control.IsInitialized());
	}

	[Theory]
	[InlineData(V.GOOGLE_PLAY, typeof(GameStoreManagerGPlay))]
	[InlineData(V.AMAZON, typeof(GameStoreManagerAmazon))]
	[InlineData(V.WT_ANDROID, typeof(GameStoreManagerWT))]
	[InlineData(V.IOS, typeof(GameStoreManager))]
	public void EachVersionMakesItsStore(V version, System.Type store)
	{
		// The version picks the store subclass on first GetPointer. IOS gets the base type.
		GameVersionManager.GetPointer().m_CurrentGameVersion = version;

		Assert.IsType(store, GameStoreManager.GetPointer());
	}

	[Fact]
	public void WildTangentsAnswerComesBackThroughWTManager()
	{
		Lay(V.WT_ANDROID);
		string bought = null;
		WTManager.purchaseSucceededEvent += item => bought = item;
		Billing.s_PayPurchases = true;

		// The answer arrives only on the next frame, through WTManager's success event, carrying
		// the product id.
		WTPlugin.startPurchase("com.qualavo.furries.crystals1");
		Assert.Null(bought);
		Host.Frame(0.05f);

		Assert.Equal("com.qualavo.furries.crystals1", bought);
	}
}
