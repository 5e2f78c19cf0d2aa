using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. Ints of ESavedIntsTypes belong to the current profile; those of
/// ESavedIntsTypesNoProf and the strings are kept once for all profiles.
/// </summary>
public class GameSaveManager : MonoBehaviour
{
	public enum ESavedIntsTypes
	{
		SomethingFromStorePurcheased,
		AnalyticsSessionNumber,
		CrystalsAmount,
		ManaAmount,
		RoomAnims1,
		RoomAnims2,
	}

	public enum ESavedIntsTypesNoProf
	{
		Bought_Crystals_Num,
		RateMeDisplayed,
	}

	public int m_CurrentProfile = 0;

	private static GameSaveManager m_Singleton = null;

	public static GameSaveManager GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (GameSaveManager)new GameObject("GameSaveManager").AddComponent(typeof(GameSaveManager));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	public int GetIntToSave(ESavedIntsTypes type)
	{
		return GetProfileInt(type.ToString());
	}

	public void SetIntToSave(ESavedIntsTypes type, int val)
	{
		SetProfileInt(type.ToString(), val);
	}

	/// <summary>
	/// Kept now, written to the save with the next call that saves.
	/// </summary>
	public void SetIntToSaveNoResave(ESavedIntsTypes type, int val)
	{
		PlayerPrefs.SetInt(ProfileKey(type.ToString()), val);
	}

	public int GetProfileInt(string key)
	{
		return PlayerPrefs.GetInt(ProfileKey(key));
	}

	public void SetProfileInt(string key, int val)
	{
		PlayerPrefs.SetInt(ProfileKey(key), val);
		PlayerPrefs.Save();
	}

	public int GetIntNoProfToSave(ESavedIntsTypesNoProf type)
	{
		return PlayerPrefs.GetInt(type.ToString());
	}

	public void SetIntNoProfToSave(ESavedIntsTypesNoProf type, int val)
	{
		PlayerPrefs.SetInt(type.ToString(), val);
		PlayerPrefs.Save();
	}

	public string GetStringNoProf(string key, string default_val)
	{
		return PlayerPrefs.GetString(key, default_val);
	}

	public void SetStringNoProf(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
		PlayerPrefs.Save();
	}

	string ProfileKey(string key)
	{
		return "profile" + m_CurrentProfile + "_" + key;
	}
}
