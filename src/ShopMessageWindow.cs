/*
 * Brings its panel in with a dot animation and dismisses both; ShopWindow shows it while a store
 * purchase is pending.
 */
using UnityEngine;

public class ShopMessageWindow : MonoBehaviour
{
    public DotAnimator m_DotAnimator;
    public UIPanel m_Panel;
	
	void Start ()
    {
	}

    public void Show()
    {
        m_Panel.BringIn();
        m_DotAnimator.OnShow();
    }

    public void Hide()
    {
        m_Panel.Dismiss();
        m_DotAnimator.OnHide();
    }
	
	void Update ()
    {
	
	}
}
