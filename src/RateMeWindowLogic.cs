using UnityEngine;

/// <summary>
/// The window that asks the player to rate the game. It shows once ever, the first time its room starts
/// with m_LevelToShowAfter won.
/// </summary>
public class RateMeWindowLogic : MonoBehaviour
{
	public static RateMeWindowLogic m_Singleton = null;

	public int m_LevelToShowAfter = 1006;
	private bool m_Started = false;
	private bool m_IsDisplayed = false;

	public bool IsDisplayed
	{
		get { return m_IsDisplayed; }
	}

	void Awake()
	{
		m_Singleton = this;
	}

	/// <summary>
	/// Public, so the room can make sure it ran first. It runs once.
	/// </summary>
	public void Start()
	{
		if (m_Started)
		{
			return;
		}
		m_Started = true;

		if (GameSaveManager.GetPointer().GetIntNoProfToSave(GameSaveManager.ESavedIntsTypesNoProf.RateMeDisplayed) == 0
			&& CampaignManager.GetPointer().GetLevelWithId(m_LevelToShowAfter).IsWon())
		{
			GameSaveManager.GetPointer().SetIntNoProfToSave(GameSaveManager.ESavedIntsTypesNoProf.RateMeDisplayed, 1);
			m_IsDisplayed = true;
			((UIPanelBase)GetComponent(typeof(UIPanelBase))).BringIn();
		}
	}
}
