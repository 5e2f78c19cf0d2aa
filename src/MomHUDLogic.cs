using UnityEngine;

/// <summary>
/// The HUD of the rooms. It holds the exit panel to the map that is on screen now.
/// </summary>
public class MomHUDLogic : MonoBehaviour
{
	public static MomHUDLogic m_Singleton = null;

	public UIInteractivePanel m_MapExitPanel;

	void Awake()
	{
		m_Singleton = this;
	}
}
