/*
 * Fades the alpha of a packed sprite, a sprite text, or both, in or out over a set time,
 * optionally after a delay and with real time instead of scaled time. The component stays disabled
 * until FadeInAlpha or FadeOutAlpha turns it on; Update then moves the alpha each frame, switches
 * itself off at the end, hides the renderers after a fade-out and tells the listener, passing true
 * for a fade-in.
 */
using UnityEngine;

public class AlphaFadeSprite : MonoBehaviour
{
	public PackedSprite m_Sprite;
	public SpriteText m_SpriteText;
	public float m_FadeInTime = 1.0f;
	public float m_FadeOutTime = 1.0f;
	public float m_MaxAlpha = 1.0f;
	
	private float m_CurrEffectTime;
	private float m_CurrAlpha;
	AlphaFadeSprite_listner m_Listner;
	
	enum EState
	{
		Idle,
		FadeIn,
		FadeOut
	}
	
	/// <summary>
	/// Only FadeIn and FadeOut move the alpha; Idle is never set after start-up.
	/// </summary>
	private EState m_State = EState.Idle;
	
	bool m_Started = false;
	
	float m_EffectDelay = 0.0f;

	public bool m_UseRealTimeDelta = false;
	
	// Use this for initialization
	void Start () 
	{
		// Guards against running twice, since the fade methods call Start directly when used
		// before Unity has.
		if (m_Started)
		{
			return;
		}
		
		m_Started = true;
		
		if (m_Sprite == null)
		{
			m_Sprite = (PackedSprite) GetComponent(typeof(PackedSprite));
		}
		
		// Stays off until a fade begins, so Update does nothing meanwhile.
		enabled = false;
	}
	
	public void FadeInAlpha (bool use_current_alpha)
	{
		FadeInAlpha (use_current_alpha, 0.0f);
	}
	
	public void FadeInAlpha (bool use_current_alpha, float delay)
	{
		if (!m_Started)
		{
			Start ();
		}
		
		m_EffectDelay = delay;

		// Enable for at least some time to be definitely rendered once
		if (m_Sprite != null)
		{
			m_Sprite.renderer.enabled = true;
		}

		// Enable for at least some time to be definitely rendered once
		if (m_SpriteText != null)
		{
			m_SpriteText.renderer.enabled = true;
		}
		
		enabled = true;
		m_State = EState.FadeIn;
		
		if (use_current_alpha)
		{
			if (m_Sprite != null)
			{
				// When both a sprite and a text are set, the text's alpha wins because it is read
				// last.
				m_CurrAlpha = m_Sprite.Color.a;
			}

			if (m_SpriteText != null)
			{
				m_CurrAlpha = m_SpriteText.Color.a;
			}

			// Resumes from the current alpha: with max 1, alpha 0.5 and a 1 s fade-in, timing starts
			// at 0.5 s.
			m_CurrEffectTime = m_CurrAlpha / m_MaxAlpha * m_FadeInTime;
		}
		else
		{
			m_CurrAlpha = 0.0f;
			m_CurrEffectTime = 0.0f;
			ApplyCurrAlpha();
		}
	}
	
	public void FadeOutAlpha (bool use_current_alpha)
	{
		FadeOutAlpha (use_current_alpha, 0.0f);
	}

	
	public void FadeOutAlpha (bool use_current_alpha, float delay)
	{
		if (!m_Started)
		{
			Start ();
		}
		
		m_EffectDelay = delay;

		// Enable for at least some time to be definitely rendered once
		if (m_Sprite != null)
		{
			m_Sprite.renderer.enabled = true;
		}

		// Enable for at least some time to be definitely rendered once
		if (m_SpriteText != null)
		{
			m_SpriteText.renderer.enabled = true;
		}
		
		m_State = EState.FadeOut;
		
		enabled = true;
		
		if (use_current_alpha)
		{
			if (m_Sprite != null)
			{
				m_CurrAlpha = m_Sprite.Color.a;
			}

			if (m_SpriteText != null)
			{
				m_CurrAlpha = m_SpriteText.Color.a;
			}

			// Mirrors the fade-in: with max 1, alpha 0.25 and a 1 s fade-out, timing starts at
			// 0.75 s.
			m_CurrEffectTime = m_FadeOutTime - m_CurrAlpha / m_MaxAlpha * m_FadeOutTime;
		}
		else
		{
			m_CurrAlpha = m_MaxAlpha;
			m_CurrEffectTime = 0.0f;
			ApplyCurrAlpha();
		}
	}
	
	private void ApplyCurrAlpha ()
	{
		if (m_Sprite != null)
		{
			Color new_color = m_Sprite.Color;
			new_color.a = m_CurrAlpha;

			m_Sprite.Color = new_color;
		}

		if (m_SpriteText != null)
		{
			Color new_color = m_SpriteText.Color;
			new_color.a = m_CurrAlpha;

			m_SpriteText.Color = new_color;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		float frame_time = Time.deltaTime;

		if (m_UseRealTimeDelta)
		{
			frame_time = TimeManagerTD.GetPointer().GetRealTimeDelta();
		}

		// The delay only holds the effect back; the time that overshoots it is still added in that
		// same frame.
		if (m_EffectDelay > 0.0f)
		{
						
			m_EffectDelay -= frame_time;
			if (m_EffectDelay > 0.0f)
			{
				return;
			}
		}
		
		m_CurrEffectTime += frame_time;
		if (m_State == EState.FadeIn)
		{
			// Example: max 0.8, fade-in 2 s, 1 s elapsed gives alpha 0.4; the fade ends the first
			// frame the value passes the max.
			m_CurrAlpha = m_CurrEffectTime / m_FadeInTime * m_MaxAlpha;
			if (m_CurrAlpha > m_MaxAlpha)
			{
				m_CurrAlpha = m_MaxAlpha;
				enabled = false;
				
				ApplyCurrAlpha();
				
				if (m_Listner != null)
				{
					m_Listner.OnFadeFinished(true);
				}
				
				return;
			}
		}
		else if (m_State == EState.FadeOut)
		{
			// Example: max 1, fade-out 0.5 s, 0.2 s elapsed gives alpha 0.6; below zero it ends.
			m_CurrAlpha = m_MaxAlpha - m_CurrEffectTime / m_FadeOutTime * m_MaxAlpha;
			if (m_CurrAlpha < 0.0f)
			{
				m_CurrAlpha = 0.0f;
				enabled = false;
				
				if (m_Sprite != null)
				{
					// Renderers are turned off so a fully faded object is not drawn.
					m_Sprite.renderer.enabled = false;
				}

				if (m_SpriteText != null)
				{
					m_SpriteText.renderer.enabled = false;
				}
				
				ApplyCurrAlpha();
				
				if (m_Listner != null)
				{
					m_Listner.OnFadeFinished(false);
				}
				
				return;
			}
		}

		ApplyCurrAlpha();
	}
	
	public void SetListner ( AlphaFadeSprite_listner listner )
	{
		m_Listner = listner;
	}
	
}
