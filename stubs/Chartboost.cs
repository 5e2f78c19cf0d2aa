// Stand-in for the Chartboost ads plugin on Android. Caching makes an interstitial available at once
// (unless a test's call made caching fail); showing it fires the show event, and the finish event comes
// on a later frame, when the player has closed the ad.
using System;
using UnityEngine;

public class CBLocation
{
	public static readonly CBLocation Default = new CBLocation("Default");
	readonly string m_Name;

	CBLocation(string name)
	{
		m_Name = name;
	}

	public override string ToString()
	{
		return m_Name;
	}
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost started for app " + appId);
		if (GameObject.Find("ChartboostAndroidManager") == null)
		{
			new GameObject("ChartboostAndroidManager").AddComponent(typeof(ChartboostAndroidManager));
		}
	}

	public static void cacheInterstitial(CBLocation location)
	{
		ChartboostAndroidManager.Cache(location);
	}

	public static bool hasCachedInterstitial(CBLocation location)
	{
		return ChartboostAndroidManager.s_Cached;
	}

	public static void showInterstitial(CBLocation location)
	{
		ChartboostAndroidManager.Show(location);
	}

	public static void setImpressionsUseActivities(bool useActivities)
	{
	}
}

public class ChartboostAndroidManager : MonoBehaviour
{
	public static event Action didFailToCacheMoreAppsEvent;
	public static event Action<CBLocation> didCacheInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action<string> didFinishMoreAppsEvent;
	public static event Action didCloseMoreAppsEvent;
	public static event Action<CBLocation> didFailToCacheInterstitialEvent;
	public static event Action<string> didShowInterstitialEvent;
	public static event Action didShowMoreAppsEvent;
	public static event Action<string> didFailToLoadUrlEvent;

	internal static bool s_Cached;

	// Set only by a test's own call: caching fails while it is on.
	public static bool s_FailCaching;

	static ChartboostAndroidManager()
	{
		Host.Resetting += () =>
		{
			s_Cached = s_FailCaching = false;
			didCacheInterstitialEvent = didFailToCacheInterstitialEvent = null;
			didFinishInterstitialEvent = didShowInterstitialEvent = null;
		};
	}

	internal static void Cache(CBLocation location)
	{
		s_Cached = !s_FailCaching;
		(s_Cached ? didCacheInterstitialEvent : didFailToCacheInterstitialEvent)?.Invoke(location);
	}

	internal static void Show(CBLocation location)
	{
		if (!s_Cached)
		{
			return;
		}
		s_Cached = false;
		didShowInterstitialEvent?.Invoke(location.ToString());
		Host.UnitySendMessage("ChartboostAndroidManager", "didFinishInterstitial", location.ToString());
	}

	void didFinishInterstitial(string location)
	{
		didFinishInterstitialEvent?.Invoke(location);
	}
}
