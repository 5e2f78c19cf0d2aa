using UnityEngine;

/// <summary>
/// Video ads, offered on the versions that carry ads.
/// </summary>
public class VideoAdsManager : MonoBehaviour
{
	private static VideoAdsManager m_Singleton = null;

	public static VideoAdsManager GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (VideoAdsManager)new GameObject("VideoAdsManager").AddComponent(typeof(VideoAdsManager));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	public bool AreAdsAvailableOnThisPlatform()
	{
		GameVersionManager.EGameVersions version = GameVersionManager.GetPointer().GetGameVersion();
		return version == GameVersionManager.EGameVersions.GOOGLE_PLAY || version == GameVersionManager.EGameVersions.AMAZON;
	}
}
