/*
 * Shows the demo-end panel once when a flag in InformationExchanger asks for it and lets a click
 * dismiss it.
 */
using UnityEngine;

public class DemoEndScreenLogic : MonoBehaviour
{
	UIPanel m_Panel;

	// Use this for initialization
	void Start ()
	{
		m_Panel = (UIPanel) GetComponent (typeof(UIPanel));
		
		if (m_Panel == null)
		{
			Debug.LogError ("Something missing");
			return;
		}
		
		if (InformationExchanger.GetPointer ().m_ShowDemoEndScreen)
		{
			m_Panel.BringIn ();
			// Clearing the flag keeps the panel from coming back on the next load.
			InformationExchanger.GetPointer ().m_ShowDemoEndScreen = false;
		}
	}
	
	public void OnHideClick ()
	{
		m_Panel.Dismiss ();
	}
}
