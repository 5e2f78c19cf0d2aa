/*
 * Button that opens the shared pop-up in OK-only form with its message id, and ignores the result.
 */
using UnityEngine;

public class ConfirmationPopUpButton : MonoBehaviour, ConfirmationPopUpListner 
{
    public  string   m_MessageId = string.Empty;


    public void OnClick ()
    {
        ConfirmationPopUp.m_Singleton.DisplayOKOnly (m_MessageId, this);
    }
    
    public void OnPopUpFinished (ConfirmationPopUp.EConfirmationPopUpResult result)
    {
    }
}
