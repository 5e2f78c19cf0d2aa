using UnityEngine;

/// <summary>
/// A hut on the room's map that leads to a level. It is shown once its level is unlocked, and takes
/// clicks through its collider while clickable.
/// </summary>
public class MomHutBase : MonoBehaviour
{
	public int m_LevelId;
	private bool m_Started = false;

	/// <summary>
	/// Public, so the room's animations can make sure it ran first. It runs once.
	/// </summary>
	public void Start()
	{
		if (m_Started)
		{
			return;
		}
		m_Started = true;
		UpdateAvailability();
	}

	public void SetClickable(bool clickable)
	{
		collider.enabled = clickable;
	}

	public void UpdateAvailability()
	{
		HUDButtonsManager.SetRendered(transform, CampaignManager.GetPointer().GetLevelWithId(m_LevelId).IsUnlocked());
	}
}
