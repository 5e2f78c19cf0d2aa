/*
 * Modal message box with OK and Cancel, or a single centred OK, filled with localized text and
 * reporting the chosen result to a listener. The instance is reachable through a static field.
 */
using UnityEngine;
 
public class ConfirmationPopUp : MonoBehaviour 
{
    public enum EConfirmationPopUpResult
    {
		OK,
		Cancel
    }
    
    UIInteractivePanel  m_Panel;
    SpriteText          m_TextSprite;
    ConfirmationPopUpListner m_CurrentListner;
    
    public UIButton     m_CancelButton;
    public UIButton     m_OKButton;
    public UIButton     m_OKMiddle;

    public RandomSoundPlayer m_SoundsOnShow;

	public static ConfirmationPopUp m_Singleton = null;

	void Awake ()
	{
		// The last instance to wake becomes the singleton. OnDestroy clears the static only if it
		// still holds this instance.
		m_Singleton = this;
	}
	
	void OnDestroy ()
	{
		if (m_Singleton == this)
		{
			m_Singleton = null;
		}
	}

    void Start () 
    {
        // Panel and text are found once here, so Display used before Start would meet null fields.
        m_Panel = (UIInteractivePanel) GetComponent (typeof (UIInteractivePanel));
        m_TextSprite = (SpriteText) GetComponentInChildren (typeof (SpriteText));
        
        if (m_Panel == null || m_TextSprite == null)
        {
            Debug.LogError ("something missing");
        }
    }

	/// <summary>
	/// Two-button form; also starts the show sounds, which either click stops again.
	/// </summary>
	public void Display (string text_id, ConfirmationPopUpListner listner)
	{
	    string text = LocalizationSystem.m_Singleton.GetLocalizedString (text_id);
		m_TextSprite.Text = text;
        m_CurrentListner = listner;
		m_Panel.Reveal ();
		
        SetButtonState (m_CancelButton, true);
        SetButtonState (m_OKButton, true);
        SetButtonState (m_OKMiddle, false);

        if (m_SoundsOnShow != null)
        {
            m_SoundsOnShow.Enable ();
        }
    }
    
	/// <summary>
	/// Single-button form; it does not start the show sounds.
	/// </summary>
	public void DisplayOKOnly (string text_id, ConfirmationPopUpListner listner)
	{
	    string text = LocalizationSystem.m_Singleton.GetLocalizedString (text_id);
		m_TextSprite.Text = text;
        m_CurrentListner = listner;
		m_Panel.Reveal ();
        SetButtonState (m_CancelButton, false);
        SetButtonState (m_OKButton, false);
        SetButtonState (m_OKMiddle, true);
    }
    
	/// <summary>
	/// The panel is hidden before the listener runs; the listener is kept, so it is not cleared
	/// between uses.
	/// </summary>
	public void OnOkClicked ()
	{
		m_Panel.Hide ();
		
		if (m_CurrentListner != null)
		{
		    m_CurrentListner.OnPopUpFinished (EConfirmationPopUpResult.OK);
		}

        if (m_SoundsOnShow != null)
        {
            m_SoundsOnShow.Disable ();
        }
    }
    
	public void OnCancelClicked ()
	{
		m_Panel.Hide();

		if (m_CurrentListner != null)
		{
		    m_CurrentListner.OnPopUpFinished (EConfirmationPopUpResult.Cancel);
		}

        if (m_SoundsOnShow != null)
        {
            m_SoundsOnShow.Disable ();
        }
    }
    
    /// <summary>
    /// Null buttons are skipped, so a form may omit one.
    /// </summary>
    void SetButtonState (UIButton button, bool enabled)
    {
        if (button == null)
        {
            return;
        }
        
        // Drawing, input and collider are switched together so a hidden button cannot be clicked.
        button.renderer.enabled = enabled;
        button.controlIsEnabled = enabled;
        button.collider.enabled = enabled;
    }
}
