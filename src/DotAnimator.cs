using UnityEngine;

/// <summary>
/// Dots that run after a text while it is shown, in real time, so they go on while the game is paused.
/// </summary>
public class DotAnimator : MonoBehaviour
{
	public SpriteText m_Text;
	public float m_DotTime = 0.5f;
	public int m_MaxDots = 3;
	private string m_BaseText;
	private float m_ShownTime;
	private bool m_Shown = false;

	public void OnShow()
	{
		if (!m_Shown)
		{
			m_BaseText = m_Text.Text;
		}
		m_Shown = true;
		m_ShownTime = 0.0f;
	}

	public void OnHide()
	{
		if (m_Shown)
		{
			m_Text.Text = m_BaseText;
		}
		m_Shown = false;
	}

	void Update()
	{
		if (!m_Shown)
		{
			return;
		}
		m_ShownTime += TimeManagerTD.GetPointer().GetRealTimeDelta();
		int dots = (int)(m_ShownTime / m_DotTime) % (m_MaxDots + 1);
		m_Text.Text = m_BaseText + new string('.', dots);
	}
}
