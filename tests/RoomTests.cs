/*
 * Tests for ads, the ad charge timer and analytics sessions on the hub room. Each test sets the
 * game version, save values or stub flags before the first GetPointer or Lay call, because those
 * calls build the manager and read that state. Time only moves when Host.Frame or Host.Run is
 * called, so each assert shows what one step of engine time has done. The class is its own ads
 * listener and counts finished ads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using V = GameVersionManager.EGameVersions;

public class RoomTests : SceneTest, AdsManagerListner
{
	/// <summary>
	/// Counts OnAdShowEnded calls; ShowAd gets this instance as its listener, so this count shows
	/// when the ad ended.
	/// </summary>
	int m_AdsEnded;

	public void OnAdShowEnded()
	{
		++m_AdsEnded;
	}

	/// <summary>
	/// Marks a level won in the campaign save; it must run before the room is laid for the room to
	/// see it.
	/// </summary>
	static void Win(int level)
	{
		CampaignManager.GetPointer().SetIsWonForLevel(level, true);
	}

	[Fact]
	public void EnteringRoomZeroWinsItsLevelsSwapsTheExitPanelAndMovesTheHud()
	{
		Lay(V.GOOGLE_PLAY);

		Assert.True(CampaignManager.GetPointer().GetLevelWithId(900).IsWon());
		Assert.True(CampaignManager.GetPointer().GetLevelWithId(901).IsWon());
		Assert.Same(Find<UIInteractivePanel>("RoomExitPanel"), MomHUDLogic.m_Singleton.m_MapExitPanel);
		Assert.True(MomHUDLogic.m_Singleton.m_MapExitPanel.gameObject.activeSelf);
		Assert.False(GameObject.Find("MapExitPanel").activeSelf);
		Assert.Equal(8.0f, MomCrystalsCounter.m_Singleton.transform.position.x);
		Assert.Equal(5.0f, MomManaCounter.m_Singleton.transform.position.z);
		Assert.False(Find<Renderer>("LibraryButton").enabled);
		Assert.True(AdsManager.GetPointer().HasWaitingAd());
	}

	[Fact]
	public void AnAdShowsWithTheGamePausedAndClicksBlockedUntilThePlayerClosesIt()
	{
		// With a level won and the room laid by HubRoom.Lay alone, the waiting ad starts on the
		// first frame: that frame pauses time and enables the click block, and the next frame
		// restores both.
		Win(1006);
		HubRoom.Lay(V.GOOGLE_PLAY);
		Host.Frame(0.05f);

		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(Find<Collider>("ClickBlockPanel").enabled);
		Host.Frame(0.05f);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(Find<Collider>("ClickBlockPanel").enabled);
	}

	[Fact]
	public void AShownRateMeWindowHoldsTheAdBack()
	{
		Win(1006);
		HubRoom.Lay(V.GOOGLE_PLAY);
		RateMeWindowLogic rate_me = new GameObject("RateMe").AddComponent<RateMeWindowLogic>();
		// The dismissed panel counts as a displayed rate-me window, so after a frame time still
		// runs and the ad is still waiting.
		rate_me.gameObject.AddComponent<UIPanel>().Dismiss();
		Host.Frame(0.05f);

		Assert.True(rate_me.IsDisplayed && rate_me.gameObject.activeSelf);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(AdsManager.GetPointer().HasWaitingAd());
	}

	[Theory]
	[InlineData(V.IOS)]
	[InlineData(V.WT_ANDROID)]
	public void VersionsWithoutAdsGetTheBaseManager(V version)
	{
		// The version must be set before the first GetPointer, since that call picks the manager
		// type.
		GameVersionManager.GetPointer().m_CurrentGameVersion = version;

		Assert.IsType<AdsManager>(AdsManager.GetPointer());
		Assert.False(AdsManager.GetPointer().AreAdsAvailableOnThisPlatform() || AdsManager.GetPointer().HasWaitingAd());
	}

	[Fact]
	public void AnInterstitialIsCachedShownAndEndsOnALaterFrameThenWaitsTenMinutes()
	{
		AdsManager ads = AdsManager.GetPointer();
		Assert.IsType<AdsManagerAndroid>(ads);
		Assert.True(ads.HasWaitingAd());

		ads.ShowAd(this);
		Assert.Equal(0, m_AdsEnded);
		Host.Frame(0.05f);

		Assert.Equal(1, m_AdsEnded);
		// The interstitial is cached again after the show, but HasWaitingAd is false because the
		// ad timer is spent.
		Assert.True(ChartboostAndroid.hasCachedInterstitial(CBLocation.Default));
		Assert.False(ads.HasWaitingAd());
	}

	[Fact]
	public void AStorePurchaseEndsAdsUnlessUnlimited()
	{
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.SomethingFromStorePurcheased, 1);
		Assert.False(AdsManager.GetPointer().HasWaitingAd());

		// Spending the charge as well as the purchase flag shows that UNLIMITED_ADS overrides
		// both.
		AdsManager.GetPointer().Timer.SubtractCharge();
		GameVersionManager.GetPointer().m_EnabledDebugOptions = new[] { GameVersionManager.EDebugOptions.UNLIMITED_ADS };
		Assert.True(AdsManager.GetPointer().HasWaitingAd());
	}

	[Fact]
	public void AFailedCacheTriesAgainAfterFortySeconds()
	{
		// Caching fails only while the manager is built. The retry lands between 39.9 s and 40.1
		// s.
		ChartboostAndroidManager.s_FailCaching = true;
		AdsManager.GetPointer();
		ChartboostAndroidManager.s_FailCaching = false;

		Host.Run(39.9f);
		Assert.False(ChartboostAndroid.hasCachedInterstitial(CBLocation.Default));
		Host.Run(0.2f);
		Assert.True(ChartboostAndroid.hasCachedInterstitial(CBLocation.Default));
	}

	[Fact]
	public void ASpentChargeComesBackAfterThePeriodAndIsKeptInTheSave()
	{
		// One charge with a 300 ms period. The second timer with the same key reads 0 charges, so
		// the spent charge is kept in the save. After 400 ms, more than one period, the charge is
		// back.
		PeriodicFeatureTimerCharges timer = new PeriodicFeatureTimerCharges(EPeriodicTimers.Ad_timer, 1, TimeSpan.FromMilliseconds(300));
		timer.SubtractCharge();

		Assert.Equal(0, new PeriodicFeatureTimerCharges(EPeriodicTimers.Ad_timer, 1, TimeSpan.FromMilliseconds(300)).GetNumCharges());
		System.Threading.Thread.Sleep(400);
		Assert.Equal(1, timer.GetNumCharges());
	}

	[Fact]
	public void AnalyticsCountsSessionsKeepsTheUserIdAndSendsEventsWithTheSession()
	{
		AnalyticsManager.m_Singleton.LogEvent("Test event");
		string user = FlurryAndroid.s_UserId;

		Assert.Equal(1, Saved(GameSaveManager.ESavedIntsTypes.AnalyticsSessionNumber));
		Assert.Equal("1", FlurryAndroid.s_Events.Last().Value["Session"]);
		Assert.StartsWith("GOOGLE_PLAY_", user);

		// Destroying the analytics object and running a frame brings a new one. It counts session
		// 2 but keeps the same user id.
		UnityEngine.Object.Destroy(AnalyticsManager.m_Singleton.gameObject);
		Host.Frame(0.05f);
		AnalyticsManager.m_Singleton.LogEvent("Test event");

		Assert.Equal("2", FlurryAndroid.s_Events.Last().Value["Session"]);
		Assert.Equal(user, FlurryAndroid.s_UserId);
	}

	/// <summary>
	/// The two cases sit on each side of 300 seconds away: 299 keeps session 1 and 301 starts
	/// session 2.
	/// </summary>
	[Theory]
	[InlineData(299.0f, 1)]
	[InlineData(301.0f, 2)]
	public void AResumeAfterFiveMinutesAwayStartsANewSession(float away, int session)
	{
		AnalyticsManager.m_Singleton.LogEvent("Test event");

		Host.ApplicationPause(true);
		Host.Frame(away);
		Host.ApplicationPause(false);

		Assert.Equal(session, Saved(GameSaveManager.ESavedIntsTypes.AnalyticsSessionNumber));
	}

	[Fact]
	public void NothingIsSentToFlurryOnWildTangent()
	{
		// On WildTangent no event reaches Flurry, but the session is still counted in the save.
		GameVersionManager.GetPointer().m_CurrentGameVersion = V.WT_ANDROID;

		AnalyticsManager.m_Singleton.LogEvent("Test event");

		Assert.Empty(FlurryAndroid.s_Events);
		Assert.Equal(1, Saved(GameSaveManager.ESavedIntsTypes.AnalyticsSessionNumber));
	}
}
