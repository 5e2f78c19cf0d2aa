using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager_event
{
	public  string	event_name  = string.Empty;
	public  string	event_val	= string.Empty;
	
	public AnalyticsManager_event (string name, string val)
	{
		event_name = name;
		event_val = val;
	}
}

public class AnalyticsManager : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////

	public  string m_FlurryIOSApiKey		= "YOUR_FLURRY_IOS_API_KEY";
	public  string m_FlurryAndroidApiKey	= "YOUR_FLURRY_ANDROID_API_KEY";

	int     	m_CurrSessionNumber	= 0;
	
	public	float		m_LastPauseTime	= 0.0f;
	
	string	m_UserID = string.Empty;

	////////////////////////////////////////////////////////////////////////////

	static AnalyticsManager  m_RealSingleton = null;
	public static AnalyticsManager    m_Singleton 
	{
		get 
		{
			if (m_RealSingleton == null)
			{
				GameObject new_singleton = (GameObject)Instantiate(Resources.Load("AnalyticsManager"));
				m_RealSingleton = (AnalyticsManager) new_singleton.GetComponent(typeof(AnalyticsManager));
				m_RealSingleton.Initialize();
			}

			return m_RealSingleton;
		}
	}
	
	// Initialisation.
	void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		
		m_CurrSessionNumber = GameSaveManager.GetPointer().GetIntToSave(GameSaveManager.ESavedIntsTypes.AnalyticsSessionNumber);

		// now, initiate session counting, and flurry
		InitializeFlurry();
		IncrementSessionNumber();
	}

	////////////////////////////////////////////////////////////////////////////
	
	void InitializeFlurry ()
	{
#if UNITY_ANDROID		
		if (GameVersionManager.GetPointer ().GetGameVersion () == GameVersionManager.EGameVersions.WT_ANDROID)
		{
			return;
		}

		if (m_FlurryAndroidApiKey.Equals ("YOUR_FLURRY_ANDROID_API_KEY") )
		{
			InformationExchanger.GetPointer ().Log ("Flurry api key set to temporary - allavio one, please set proper on release");	
		}	
		FlurryAndroid.onStartSession (m_FlurryAndroidApiKey, false, GameVersionManager.GetPointer ().IsDebugOptionEnabled (GameVersionManager.EDebugOptions.FLURRY_LOGS) );
		
		FlurryAndroid.setUserID (GetUserID ());
#endif
	}
	
	public void LogEvent (string event_name)
	{
		LogEvent (event_name, (AnalyticsManager_event[]) null);
	}
	
	public void LogEvent (string event_name, AnalyticsManager_event evnt )
	{
		AnalyticsManager_event [] evnts = new AnalyticsManager_event [1];	
	
		evnts [0] = evnt;
		
		LogEvent (event_name, evnts);
	}
	
	public void LogEvent (string event_name, AnalyticsManager_event evnt1, AnalyticsManager_event evnt2)
	{
		AnalyticsManager_event [] evnts = new AnalyticsManager_event [2];	
		
		evnts [0] = evnt1;
		evnts [1] = evnt2;
				
		LogEvent (event_name, evnts);
	}
	
	public void LogEvent (string event_name, AnalyticsManager_event[] evnts)
	{
		if (GameVersionManager.GetPointer ().GetGameVersion () == GameVersionManager.EGameVersions.WT_ANDROID)
		{
			return;
		}
		
		int count = 0;
		if (evnts != null)
		{
			count = evnts.Length;
		}
		
// always add session
		Dictionary<string, string> parameters = new Dictionary<string, string>(count + 1);	
		parameters.Add ("Session", m_CurrSessionNumber.ToString ());
		
		if (evnts != null)
		{
			for (int i = 0; i < evnts.Length; i++)
			{
				parameters.Add (evnts [i].event_name, evnts [i].event_val);
			}
		}
		
#if UNITY_ANDROID		
		FlurryAndroid.logEvent (event_name, parameters);
#endif
	}
	
	
	string TwoToOne (string val1, string val2)
	{
		return (val1 + "_" + val2);
	}
	
	
	void OnApplicationPause (bool paused)
	{
		if (paused == false)
		{
			InitializeFlurry ();
		    // restored from pause, optionally destroy session if too much time passed
			
			if (Time.realtimeSinceStartup > m_LastPauseTime + 300.0f)
			{
				IncrementSessionNumber ();
			}
		}
		else
		{
			m_LastPauseTime = Time.realtimeSinceStartup;
		}
	}
	
	string GetUserID ()
	{
		// we tried to obtain it before
		if (m_UserID.Length > 0)
		{
			return m_UserID;
		}
		
		// previously saved overrides flurry
		m_UserID = GameSaveManager.GetPointer().GetStringNoProf ("anal_uid", string.Empty);
		
		// not saved in previous session, get current device id and save for the future
		if (m_UserID.Length == 0)
		{
			m_UserID = GameVersionManager.GetPointer ().m_CurrentGameVersion.ToString () + "_" + DateTime.Now.ToShortDateString () + "_" + DateTime.Now.ToLongTimeString () + "_" + LocalizationSystem.m_Singleton.LanguageLetters;
			
			GameSaveManager.GetPointer().SetStringNoProf ("anal_uid", m_UserID);
		}
		
		return m_UserID;
	}
	
	void IncrementSessionNumber ()
	{
		m_CurrSessionNumber++;
		GameSaveManager.GetPointer().SetIntToSave (GameSaveManager.ESavedIntsTypes.AnalyticsSessionNumber, m_CurrSessionNumber);
		
		LogEvent ("New session started", 
				  new AnalyticsManager_event ("time", DateTime.Now.ToString ("G")), 
				  new AnalyticsManager_event ("device", SystemInfo.deviceModel));
	}
}
