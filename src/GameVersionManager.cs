using UnityEngine;

/// <summary>
/// Which version of the game this build is, and which debug options are on, as set in the inspector.
/// </summary>
public class GameVersionManager : MonoBehaviour
{
	public enum EGameVersions
	{
		GOOGLE_PLAY,
		AMAZON,
		IOS,
		WT_ANDROID,
		WT_PC,
		PREMIUM_ANDROID,
	}

	public enum EDebugOptions
	{
		FREE_SHOP,
		UNLIMITED_ADS,
		FLURRY_LOGS,
		ALLAVIO_IAPS,
	}

	public EGameVersions m_CurrentGameVersion = EGameVersions.GOOGLE_PLAY;
	public EDebugOptions[] m_EnabledDebugOptions = new EDebugOptions[0];

	private static GameVersionManager m_Singleton = null;

	public static GameVersionManager GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (GameVersionManager)new GameObject("GameVersionManager").AddComponent(typeof(GameVersionManager));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	public EGameVersions GetGameVersion()
	{
		return m_CurrentGameVersion;
	}

	public bool IsDebugOptionEnabled(EDebugOptions option)
	{
		return System.Array.IndexOf(m_EnabledDebugOptions, option) >= 0;
	}
}
