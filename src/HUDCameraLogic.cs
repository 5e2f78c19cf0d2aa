using UnityEngine;

/// <summary>
/// Sits on the camera that draws the HUD.
/// </summary>
public class HUDCameraLogic : MonoBehaviour
{
	private static HUDCameraLogic m_Singleton = null;

	void Awake()
	{
		m_Singleton = this;
	}

	public static Camera GetHUDCamera()
	{
		if (m_Singleton == null)
		{
			return null;
		}
		return (Camera)m_Singleton.GetComponent(typeof(Camera));
	}
}
