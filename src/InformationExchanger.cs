using UnityEngine;

/// <summary>
/// What one scene leaves for the next, and the game's log.
/// </summary>
public class InformationExchanger : MonoBehaviour
{
	public bool m_ShowDemoEndScreen = false;
	public bool m_ShowRoomNameOnNextOccasion = false;

	private static InformationExchanger m_Singleton = null;

	public static InformationExchanger GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (InformationExchanger)new GameObject("InformationExchanger").AddComponent(typeof(InformationExchanger));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	public void Log(string text)
	{
		Debug.Log(text);
	}
}
