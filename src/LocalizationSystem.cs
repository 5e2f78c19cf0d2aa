using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the player's language, from the text asset Texts_ and the language's letters: one
/// text a line, id=text.
/// </summary>
public class LocalizationSystem : MonoBehaviour
{
	public string m_LanguageLetters = "EN";

	private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

	static LocalizationSystem m_RealSingleton = null;
	public static LocalizationSystem m_Singleton
	{
		get
		{
			if (m_RealSingleton == null)
			{
				GameObject new_singleton = (GameObject)Instantiate(Resources.Load("LocalizationSystem"));
				m_RealSingleton = (LocalizationSystem)new_singleton.GetComponent(typeof(LocalizationSystem));
				m_RealSingleton.Initialize();
			}

			return m_RealSingleton;
		}
	}

	public string LanguageLetters
	{
		get { return m_LanguageLetters; }
	}

	void Initialize()
	{
		DontDestroyOnLoad(gameObject);

		TextAsset texts = (TextAsset)Resources.Load("Texts_" + m_LanguageLetters);
		foreach (string line in texts.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				m_Texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
			}
		}
	}

	/// <summary>
	/// An id without a text gives the id itself, so the gap shows on screen.
	/// </summary>
	public string GetLocalizedString(string id)
	{
		string text;
		if (m_Texts.TryGetValue(id, out text))
		{
			return text;
		}
		Debug.LogError("No text for " + id);
		return id;
	}
}
