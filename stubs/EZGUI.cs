// Stand-in for the EZGUI controls that the game's scripts use. A panel shows and hides its object: what
// stands under a hidden panel is not drawn, while each renderer keeps its own switch. Buttons, texts and
// sprites keep their state and draw nothing.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public void BringIn()
	{
		gameObject.SetActive(true);
	}

	public void Dismiss()
	{
		gameObject.SetActive(false);
	}
}

public class UIPanel : UIPanelBase
{
}

public class UIInteractivePanel : UIPanelBase
{
	public void Reveal()
	{
		BringIn();
	}

	public void Hide()
	{
		Dismiss();
	}

	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		gameObject.SetActive(mode == UIPanelManager.SHOW_MODE.BringInForward || mode == UIPanelManager.SHOW_MODE.BringInBack);
	}
}

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE
	{
		BringInForward,
		BringInBack,
		DismissForward,
		DismissBack,
	}
}

[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(Collider))]
public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
}

[RequireComponent(typeof(Renderer))]
public class SpriteText : MonoBehaviour
{
	public string Text { get; set; } = string.Empty;
	public Color Color { get; set; } = Color.white;
}

[RequireComponent(typeof(Renderer))]
public class PackedSprite : MonoBehaviour
{
	public Color Color { get; set; } = Color.white;
}

public class EZScreenPlacement : MonoBehaviour
{
	public Camera m_RenderCamera;

	public void SetCamera(Camera camera)
	{
		m_RenderCamera = camera;
	}
}
