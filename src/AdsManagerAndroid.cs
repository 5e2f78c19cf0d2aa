/*
 * Android and Amazon ad manager built on the Chartboost Android plugin. Initialize logs any
 * credential still equal to its default constant, picks the Amazon pair for the Amazon version,
 * subscribes to the plugin's events, starts the SDK and caches one interstitial. Showing goes
 * through the base charge logic first. A new interstitial is cached after each one finishes, on
 * resume when none is cached, and forty seconds after a failed load.
 */
using UnityEngine;
using System.Collections;

public class AdsManagerAndroid : AdsManager
{
	/// <summary>
	/// The inspector fields start with these same values; Initialize compares against them only to
	/// log.
	/// </summary>
	const string m_TestAppIdAndroid = "YOUR_CHARTBOOST_ANDROID_APP_ID";
	const string m_TestAppSignatureAndroid = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
	
	const string m_TestAppIdAmazon = "YOUR_CHARTBOOST_AMAZON_APP_ID";
	const string m_TestAppSignatureAmazon = "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE";

	
	public string m_AndroidAppID = "YOUR_CHARTBOOST_ANDROID_APP_ID";
	public string m_AndroidAppSignature = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
	public string m_AmazonAppID = "YOUR_CHARTBOOST_AMAZON_APP_ID";
	public string m_AmazonAppSignature = "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE";


	protected override void Initialize()
	{
		// The base call must come first: it creates the charge timer that HasWaitingAd and ShowAd
		// rely on.
		base.Initialize();

		if (m_AndroidAppID.Equals (m_TestAppIdAndroid))
		{
			InformationExchanger.GetPointer ().Log ("Chartboost android app id set to ALLAVIO, remember to set the final one");
		}

		if (m_AndroidAppSignature.Equals (m_TestAppSignatureAndroid))
		{
			InformationExchanger.GetPointer ().Log ("Chartboost android app signature set to ALLAVIO, remember to set the final one");
		}
		
		if (m_AmazonAppID.Equals (m_TestAppIdAmazon))
		{
			InformationExchanger.GetPointer ().Log ("Chartboost amazon app id set to ALLAVIO, remember to set the final one");
		}

		if (m_AmazonAppSignature.Equals (m_TestAppSignatureAmazon))
		{
			InformationExchanger.GetPointer ().Log ("Chartboost amazon app signature set to ALLAVIO, remember to set the final one");
		}

		// Android credentials by default; the Amazon version replaces both id and signature.
		string app_id = m_AndroidAppID;
		string sig = m_AndroidAppSignature;
		
		if (GameVersionManager.GetPointer().m_CurrentGameVersion == GameVersionManager.EGameVersions.AMAZON)
		{
			app_id = m_AmazonAppID;
			sig = m_AmazonAppSignature;
		}

		// These handlers log, report a finished ad to the listener and schedule recaching.
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent += didFailToLoadMoreAppsEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
		ChartboostAndroidManager.didCloseMoreAppsEvent += didCloseMoreAppsEvent;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didShowInterstitialEvent += didShowInterstitialEvent;
		ChartboostAndroidManager.didShowMoreAppsEvent += didShowMoreAppsEvent;
		ChartboostAndroidManager.didFailToLoadUrlEvent += didFailToLoadUrlEvent;

		ChartboostAndroid.init (app_id, sig, true);

		// Caching right after init lets HasWaitingAd find an ad ready for the first request.
		ChartboostAndroid.cacheInterstitial (CBLocation.Default);
	}
	
	public override void ShowAd(AdsManagerListner listner)
	{
		// The base call stores the listener that didFinishInterstitialEvent notifies and spends a
		// charge.
		base.ShowAd(listner);
		
		InformationExchanger.GetPointer ().Log ("Show ad");

		ChartboostAndroid.setImpressionsUseActivities (false);

		ChartboostAndroid.showInterstitial (CBLocation.Default);
	}
	
	public override bool HasWaitingAd()
	{
		// Checked before the SDK, so a purchase or an empty timer hides a cached ad.
		if (!IsProperTimeToShowAd())
		{
			return false;
		}
		

		return ChartboostAndroid.hasCachedInterstitial (CBLocation.Default);
	}
	
	public override bool AreAdsAvailableOnThisPlatform()
	{
		return true;
	}
	
	public void OnApplicationPause (bool pause) 
	{
		if (pause)
		{
		}
		else
		{
			// Resuming refills the cache only when it is empty.
			if (!ChartboostAndroid.hasCachedInterstitial (CBLocation.Default))
			{
				ChartboostAndroid.cacheInterstitial (CBLocation.Default);
			}
		}
	}

	private IEnumerator CacheInterstitialInTime ()
	{
		yield return new WaitForSeconds (40.0f);
		
		ChartboostAndroid.cacheInterstitial (CBLocation.Default);
	}

	void didFailToLoadMoreAppsEvent () {
		InformationExchanger.GetPointer ().Log ("didFailToLoadMoreAppsEvent");
	}

	void didCacheInterstitialEvent (CBLocation location) 
	{
		InformationExchanger.GetPointer ().Log ("didCacheInterstitialEvent: " + location);
	}
	
	void didCacheMoreAppsEvent () 
	{
		InformationExchanger.GetPointer ().Log ("didCacheMoreAppsEvent");
	}
	
	/// <summary>
	/// The listener hears of the end before the next ad is requested.
	/// </summary>
	void didFinishInterstitialEvent (string param) 
	{
		InformationExchanger.GetPointer ().Log ("didFinishInterstitialEvent: " + param);
		
		if (m_CurrentListner != null)
		{
			m_CurrentListner.OnAdShowEnded();
		}

		ChartboostAndroid.cacheInterstitial (CBLocation.Default);

	}
	
	void didFinishMoreAppsEvent (string param) 
	{
		InformationExchanger.GetPointer ().Log ("didFinishMoreAppsEvent: " + param);
	}
	
	void didCloseMoreAppsEvent () 
	{
		InformationExchanger.GetPointer ().Log ("didCloseMoreAppsEvent");
	}
	
	void didFailToLoadInterstitialEvent (CBLocation location) 
	{
		InformationExchanger.GetPointer ().Log ("didFailToLoadInterstitialEvent: " + location);
		// The coroutine is started by name, so it must match the method name exactly.
		StartCoroutine ("CacheInterstitialInTime");
	}
	
	void didShowInterstitialEvent (string location) 
	{
		InformationExchanger.GetPointer ().Log ("didShowInterstitialEvent: " + location);
	}
	
	void didShowMoreAppsEvent () 
	{
		InformationExchanger.GetPointer ().Log ("didShowMoreAppsEvent");
	}
	
	void didFailToLoadUrlEvent (string url) 
	{
		InformationExchanger.GetPointer ().Log ("didFailToLoadUrlEvent: " + url);
	}
}
