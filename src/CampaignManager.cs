using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A level of the campaign. It is unlocked once every level that unlocks it is won.
/// </summary>
public class CampaignManager_level
{
	public int m_Id;
	public int[] m_UnlockedBy;

	public bool IsWon()
	{
		return GameSaveManager.GetPointer().GetProfileInt(CampaignManager.GetWonKey(m_Id)) == 1;
	}

	public bool IsUnlocked()
	{
		for (int i = 0; i < m_UnlockedBy.Length; ++i)
		{
			if (!CampaignManager.GetPointer().GetLevelWithId(m_UnlockedBy[i]).IsWon())
			{
				return false;
			}
		}
		return true;
	}
}

/// <summary>
/// The campaign's levels, as the text asset Campaign lists them: one a line, its id, then the ids of the
/// levels that unlock it. Which levels are won is kept per profile.
/// </summary>
public class CampaignManager : MonoBehaviour
{
	private Dictionary<int, CampaignManager_level> m_Levels = new Dictionary<int, CampaignManager_level>();

	private static CampaignManager m_Singleton = null;

	public static CampaignManager GetPointer()
	{
		if (m_Singleton == null)
		{
			m_Singleton = (CampaignManager)new GameObject("CampaignManager").AddComponent(typeof(CampaignManager));
			DontDestroyOnLoad(m_Singleton.gameObject);
		}
		return m_Singleton;
	}

	void Awake()
	{
		TextAsset levels = (TextAsset)Resources.Load("Campaign");
		foreach (string line in levels.text.Split('\n'))
		{
			string[] ids = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (ids.Length == 0 || ids[0].StartsWith("#"))
			{
				continue;
			}
			CampaignManager_level level = new CampaignManager_level();
			level.m_Id = int.Parse(ids[0]);
			level.m_UnlockedBy = ids.Skip(1).Select(int.Parse).ToArray();
			m_Levels[level.m_Id] = level;
		}
	}

	public static string GetWonKey(int id)
	{
		return "level_" + id + "_won";
	}

	public CampaignManager_level GetLevelWithId(int id)
	{
		return m_Levels[id];
	}

	public void SetIsWonForLevel(int id, bool won)
	{
		GameSaveManager.GetPointer().SetProfileInt(GetWonKey(id), won ? 1 : 0);
	}
}
