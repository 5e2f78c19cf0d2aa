using UnityEngine;

/// <summary>
/// An invisible panel over the screen: while its collider is on, it takes every click.
/// </summary>
public class InvisibleClickBlockPanel : MonoBehaviour
{
	public static InvisibleClickBlockPanel m_Singleton = null;

	void Awake()
	{
		m_Singleton = this;
	}

	public void BlockClicks()
	{
		collider.enabled = true;
	}

	public void UnBlockClicks()
	{
		collider.enabled = false;
	}
}
