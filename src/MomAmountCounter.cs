using UnityEngine;

/// <summary>
/// A HUD counter that shows a saved amount. A room may move it to one of the positions set in the
/// inspector.
/// </summary>
public class MomAmountCounter : MonoBehaviour
{
	public SpriteText m_AmountText;
	public Transform m_RightAlternativePos;
	public Transform m_RightAlternativePosBottom;
	public Transform m_AlternativePositionLeftTop;
	protected GameSaveManager.ESavedIntsTypes m_Amount;

	void Start()
	{
		OnShopPurcheaseMade();
	}

	public void OnShopPurcheaseMade()
	{
		m_AmountText.Text = GameSaveManager.GetPointer().GetIntToSave(m_Amount).ToString();
	}

	public void SwitchToRightAlternativePos()
	{
		transform.position = m_RightAlternativePos.position;
	}

	public void SwitchToRightAlternativePosBottom()
	{
		transform.position = m_RightAlternativePosBottom.position;
	}

	public void SwitchToAlternativePositionLeftTop()
	{
		transform.position = m_AlternativePositionLeftTop.position;
	}
}
