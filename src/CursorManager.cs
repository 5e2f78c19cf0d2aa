using UnityEngine;
using System.Timers;

public class CursorManager : MonoBehaviour										// Class CursorManager inherits from superclass MonoBehaviour
{
	public static CursorManager m_Singleton = null;

	public Transform 			m_NormalCursorSpritePrefab;							// This is a Prefab for the normal cursor (i.e. an uncliked cursor)
	public Transform 			m_ClickedCursorSpritePrefab;						// This is a Prefab for the clicked cursor (i.e. a clicked cursor)
	
	private Transform 			m_NormalCursorSprite;
	private Transform 			m_ClickedCursorSprite;
	private bool 				m_IsClickedButton;
	private Transform 			m_SpriteToMove;
	
	public Vector2 				m_CursorHotspotTopLeftOffset = Vector2.zero;		// This is a variable (and also a tool) that is used to modify the hotspot of the cursor sprite

	private bool				m_CursorEnabled = true;

	void Start()																	// This function is executed when the game starts
	{
		m_Singleton = this;
		m_NormalCursorSprite = (Transform)Instantiate(m_NormalCursorSpritePrefab);
		m_ClickedCursorSprite = (Transform)Instantiate(m_ClickedCursorSpritePrefab);
		m_SpriteToMove = m_NormalCursorSprite;
		HUDButtonsManager.SetRendered(m_ClickedCursorSprite, false);
		// The custom cursor is the pointer of the PC version only; elsewhere LateUpdate never runs.
		enabled = GameVersionManager.GetPointer().GetGameVersion() == GameVersionManager.EGameVersions.WT_PC;
	}

	void OnDestroy () {
		m_Singleton = null;
	}
	
	/// <summary>
	/// Needs both cursor sprite instances to exist. Showing always resets to the normal sprite,
	/// even in the middle of a click.
	/// </summary>
	public void ToggleCursorVisibility()
	{
		m_CursorEnabled = !m_CursorEnabled;
		
		if (m_CursorEnabled)
		{
			HUDButtonsManager.SetRendered(m_NormalCursorSprite.transform, true);
			HUDButtonsManager.SetRendered(m_ClickedCursorSprite.transform, false);
		}
		else
		{
			HUDButtonsManager.SetRendered(m_NormalCursorSprite.transform, false);
			HUDButtonsManager.SetRendered(m_ClickedCursorSprite.transform, false);
		}
	}

	void LateUpdate()																// This function is executed after everything else is completed (each frame)
	{																				// (Note: "LateUpdate" is only fired if the script is enabled in the inspector)
		if (HUDCameraLogic.GetHUDCamera() == null)
		{
			return;
		}
		
		if (!m_CursorEnabled)
		{
			return;
		}
		
		// Sprites are swapped only when the button is pressed or released, not on every frame.
		if (m_IsClickedButton) 														// If the user clicked a button
		{
            if (!Input.GetMouseButton(0))                                   		// If the action button is no longer pressed
            {
    			m_IsClickedButton = false;											// The user is no longer dragging a button

                m_SpriteToMove = m_NormalCursorSprite;
                HUDButtonsManager.SetRendered(m_NormalCursorSprite.transform, true);
                HUDButtonsManager.SetRendered(m_ClickedCursorSprite.transform, false);

            }
        }
        else																		// Otherwise
        {
    		if (Input.GetMouseButton(0)) 											// If the action button is pressed
            {
    			m_IsClickedButton = true;											// The user is currently dragging a button

                m_SpriteToMove = m_ClickedCursorSprite;
                HUDButtonsManager.SetRendered(m_NormalCursorSprite.transform, false);
                HUDButtonsManager.SetRendered(m_ClickedCursorSprite.transform, true);
            }
        }
		
		// Set on every frame the custom cursor is drawn, not just once.
		Screen.showCursor = false; 													// Hide the system default cursor

		// The following lines set the correct movement for the two types of cursor sprites:						
		
		Vector3 cursorPos = HUDCameraLogic.GetHUDCamera().ScreenToWorldPoint (Input.mousePosition);	// Get the relevant position on the screen for the cursor sprite
		Vector3 cameraPos = HUDCameraLogic.GetHUDCamera().transform.position;
		float cameraNearClipPlane = HUDCameraLogic.GetHUDCamera().nearClipPlane;
		// World y is used as the HUD camera's depth axis. The sprite sits 0.1 beyond the near clip
		// plane so it is not clipped.
		cursorPos.y = cameraPos.y - cameraNearClipPlane - 0.1f;						// Set the y value of the cursor (derived from the clip plane)

		m_SpriteToMove.transform.position = cursorPos;								// Move -or set- the cursor sprite to the correct location
	}
}
