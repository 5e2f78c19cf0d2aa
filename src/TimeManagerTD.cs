using UnityEngine;

/// <summary>
/// Game time: paused and resumed through Time.timeScale. GetRealTimeDelta gives the last frame's real
/// length, which goes on while the game is paused.
/// </summary>
public class TimeManagerTD : MonoBehaviour
{
	private float m_LastRealTime;
	private float m_RealTimeDelta;

	private static TimeManagerTD m_Singleton = null;

	public static TimeManagerTD GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (TimeManagerTD)new GameObject("TimeManagerTD").AddComponent(typeof(TimeManagerTD));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	void Awake()
	{
		m_LastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		m_RealTimeDelta = Time.realtimeSinceStartup - m_LastRealTime;
		m_LastRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// A level starts with the game running, whatever paused it before.
	/// </summary>
	public void OnLevelStart()
	{
		ResumeGame();
	}

	public void PauseGame()
	{
		Time.timeScale = 0.0f;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1.0f;
	}

	public float GetRealTimeDelta()
	{
		return m_RealTimeDelta;
	}
}
