/// <summary>
/// Told by AlphaFadeSprite when a fade ends: true after a fade-in, false after a fade-out.
/// </summary>
public interface AlphaFadeSprite_listner
{
	void OnFadeFinished(bool faded_in);
}
