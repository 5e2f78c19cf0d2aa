/*
 * Lazily creates a single ads object from a Resources prefab chosen by game version: the Android
 * prefab for the Google Play and Amazon versions, the base prefab otherwise or when that prefab
 * lacks the component. Awake destroys any copy not made by GetPointer. A charge timer and a
 * store-purchase check decide whether an ad may be shown, and ShowAd uses up one charge.
 * Subclasses override Initialize, ShowAd, HasWaitingAd and AreAdsAvailableOnThisPlatform to add
 * the platform ad calls.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	// Singleton related
	private static  AdsManager    m_Singleton = null;
	/// <summary>
	/// True only while GetPointer instantiates, so Awake, which runs inside Instantiate, can keep
	/// that copy and destroy any placed in a scene.
	/// </summary>
	private static  bool		  s_CreatingInstance;
	
	protected AdsManagerListner m_CurrentListner;
	
	protected PeriodicFeatureTimerCharges m_Timer;
	public PeriodicFeatureTimerCharges  Timer
	{ get { return m_Timer; } }
	

	// Singleton related
 	public static AdsManager GetPointer()
	{
		if (m_Singleton == null)
		{
			s_CreatingInstance = true;
			
			if (GameVersionManager.GetPointer ().m_CurrentGameVersion == GameVersionManager.EGameVersions.GOOGLE_PLAY ||
				GameVersionManager.GetPointer ().m_CurrentGameVersion == GameVersionManager.EGameVersions.AMAZON) 
			{
				GameObject new_singleton = (GameObject)Instantiate(Resources.Load("AdsManagerAndroid"));
				m_Singleton = (AdsManagerAndroid) new_singleton.GetComponent(typeof(AdsManagerAndroid));
			}
			
			// Also reached when the Android prefab has no AdsManagerAndroid component, since
			// GetComponent then yields null.
			if (m_Singleton == null)
			{
				GameObject new_singleton = (GameObject)Instantiate(Resources.Load("AdsManager"));
				m_Singleton = (AdsManager) new_singleton.GetComponent(typeof(AdsManager));
			}
			
			s_CreatingInstance = false;

			// Called after the flag is cleared; being virtual, a subclass's own setup runs here
			// too.
			m_Singleton.Initialize();
		}

		return m_Singleton;
	}
	
	// Singleton related
	void Awake ()
	{
		if (!s_CreatingInstance) 
		{
			Destroy(this.gameObject);
		}
	}
	
	protected virtual void Initialize()
	{
		m_Timer = new PeriodicFeatureTimerCharges(EPeriodicTimers.Ad_timer, 1, new System.TimeSpan(0, 10, 0));
		DontDestroyOnLoad(this);
	}
	
	public virtual bool AreAdsAvailableOnThisPlatform()
	{
		return false;
	}
	
	public bool IsProperTimeToShowAd()
	{
		// With the unlimited-ads debug option both checks are skipped and the answer is always
		// true.
		if (!GameVersionManager.GetPointer().IsDebugOptionEnabled(GameVersionManager.EDebugOptions.UNLIMITED_ADS))
		{
			// Any store purchase turns ads off for good, whatever the timer holds.
			if (GameSaveManager.GetPointer().GetIntToSave(GameSaveManager.ESavedIntsTypes.SomethingFromStorePurcheased) > 0)
			{
				return false;
			}
			
			if (m_Timer.GetNumCharges() == 0)
			{
				return false;
			}
		}
		
		return true;
	}
	
	public virtual bool HasWaitingAd()
	{
		return false;
	}
	
	public virtual void ShowAd(AdsManagerListner listner)
	{
		m_CurrentListner = listner;
		// Using up a charge makes IsProperTimeToShowAd return false once none are left, until the
		// timer supplies another.
		m_Timer.SubtractCharge();
	}
	
	/// <summary>
	/// Non-iPhone strings count as new enough; otherwise up to three numbers are read and compared
	/// with 5.1.1. Example: "iPhone OS 5.1" leaves " 5.1", giving 5, 1 and -1, so the last check
	/// fails and the result is false; "iPhone OS 6.0" returns true on the first number.
	/// </summary>
	static bool IsIphoneOSNewEnough ()
	{
		string os = SystemInfo.operatingSystem;
		InformationExchanger.GetPointer ().Log ("Operating system " + os);
		
		if (os.IndexOf ("iPhone OS") < 0)
		{
			return true;
		}
		
		os = os.Replace ("iPhone OS", string.Empty);
		int os_0 = GetNextNumberAndTruncate (ref os);
		int os_1 = GetNextNumberAndTruncate (ref os);
		int os_2 = GetNextNumberAndTruncate (ref os);
		
		InformationExchanger.GetPointer ().Log ("Op ver recognized " + os_0.ToString () + "." + os_1.ToString () + "." + os_2.ToString ());
		
		if (os_0 > 5)
		{
			return true;
		}
		
		if (os_0 < 5)
		{
			return false;
		}
		
		if (os_1 > 1)
		{
			return true;
		}
		
		if (os_1 < 1)
		{
			return false;
		}
		
		if (os_2 >= 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Reads the number before the first dot and keeps only the text after it. Returns -1 when the
	/// string is empty or the piece will not parse, and a failed parse empties the string so every
	/// later call also returns -1.
	/// </summary>
	static int GetNextNumberAndTruncate (ref string str)
	{
		if (str.Length == 0)
		{
			return -1;
		}
		
		int dot = str.IndexOf ('.');
		int result = -1;
		if (dot < 0)
		{
			if (!int.TryParse (str, out result))
			{
				str = string.Empty;
				
				return -1;
			}
			
			str = string.Empty;
			
			return result;
		}
		
		string result_str = str.Substring (0, dot);
		if (!int.TryParse (result_str, out result))
		{
			str = string.Empty;
			
			return -1;
		}
		
		str = str.Substring (dot + 1);
		
		return result;
	}
}
