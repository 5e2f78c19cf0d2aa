/// <summary>
/// Told by ConfirmationPopUp which button closed it.
/// </summary>
public interface ConfirmationPopUpListner
{
	void OnPopUpFinished(ConfirmationPopUp.EConfirmationPopUpResult result);
}
