/*
 * Plays the room's scripted animation sequences one after another and records which have played in
 * two saved bit masks. RoomsAnimManagerStartCondition decides from campaign progress whether an
 * entry may start. RoomsAnimManager scans its two entry arrays, starts the first eligible unplayed
 * sequence and waits for OnAnimEnded to scan again. Huts under m_HutSetsParents are unclickable
 * while the chain runs. When nothing more can start, the huts are unblocked, changed masks are
 * saved and the finished flag is set.
 */
using UnityEngine;
using System.Collections;

public class RoomsAnimManagerStartCondition : MonoBehaviour
{
    public int[] required_won_levels;
    public int[] required_unlocked_levels;
    /// <summary>
    /// When set, one won level from required_won_levels is enough instead of all of them. With an
    /// empty list this makes the won check fail.
    /// </summary>
    public bool any_level_ok;
    private ASAnimationSequence m_Anim;

    /// <summary>
    /// Overrides every requirement and keeps IsTrue false.
    /// </summary>
    public bool m_AlwaysFalse;

    // Use this for initialization
    void Start()
    {
        // StartAnim and GetSequence rely on m_Anim found here.
        m_Anim = (ASAnimationSequence)GetComponent(typeof(ASAnimationSequence));
        if (m_Anim == null)
        {
            return;
        }
    }

    public bool IsTrue()
    {
        // Requirements combine with AND. Empty requirement lists pass, except the won list under
        // any_level_ok.
        return !m_AlwaysFalse && IsWonFulfilled() && IsUnlockedFulfilled();
    }

    private bool IsWonFulfilled()
    {
        if(any_level_ok)
        {
            for (int i = 0; i < required_won_levels.Length; ++i)
            {
                if (CampaignManager.GetPointer().GetLevelWithId(required_won_levels[i]).IsWon())
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            for (int i = 0; i < required_won_levels.Length; ++i)
            {
                if (!CampaignManager.GetPointer().GetLevelWithId(required_won_levels[i]).IsWon())
                {
                    return false;
                }
            }
            return true;
        }
    }

    private bool IsUnlockedFulfilled()
    {
        for (int i = 0; i < required_unlocked_levels.Length; ++i)
        {
            if (!CampaignManager.GetPointer().GetLevelWithId(required_unlocked_levels[i]).IsUnlocked())
            {
                return false;
            }
        }
        return true;
    }

    public void StartAnim(ASAnimation_listner listner)
    {
        m_Anim.StartAnimations(listner);
    }

    public ASAnimationSequence GetSequence()
    {
        return m_Anim;
    }
}

public class RoomsAnimManager : MonoBehaviour, ASAnimation_listner
{
    /// <summary>
    /// Save slot holding the bit mask for m_AnimsToStart; m_SaveInt2 holds the one for
    /// m_AnimsToStartNext32.
    /// </summary>
    public GameSaveManager.ESavedIntsTypes m_SaveInt = GameSaveManager.ESavedIntsTypes.RoomAnims1;
    public GameSaveManager.ESavedIntsTypes m_SaveInt2;
    /// <summary>
    /// Scan start positions for the two arrays, moved past each started entry so one chain never
    /// revisits earlier entries.
    /// </summary>
    private int m_LastCheckedAnimIdx;
    private int m_LastCheckedAnimIdx2;
    private int m_PlayedSequencesMask;
    private int m_PlayedSequencesMask2;
    /// <summary>
    /// Masks as loaded, compared at the end of the chain so the save slots are written only when
    /// something changed.
    /// </summary>
    private int m_InitialPlayedSequencesMask;
    private int m_InitialPlayedSequencesMask2;
    /// <summary>
    /// Bit i of the first mask tracks entry i here, and bit i of the second mask tracks entry i of
    /// m_AnimsToStartNext32. Each array therefore has 32 bits, and C# uses only the low five bits
    /// of a shift count.
    /// </summary>
    public RoomsAnimManagerStartCondition[] m_AnimsToStart;
    public RoomsAnimManagerStartCondition[] m_AnimsToStartNext32;
    public Transform[] m_HutSetsParents;
    private bool m_AnimsFinished = false;

    private int m_NumAnimsStartedThisVisit = 0;
    public int NumAnimsStartedThisVisit
    {
        get
        {
            return m_NumAnimsStartedThisVisit;
        }
    }

    /// SINGLETON
    public static RoomsAnimManager m_Singleton = null;

    void Awake()
    {
        m_Singleton = this;
    }

    // Use this for initialization
    void Start()
    {
        ReevaluateAnims();
    }

    void OnDestroy()
    {
        m_Singleton = null;
    }

    /// <summary>
    /// Hands screen sleep back to the system setting 20 seconds after the chain ends.
    /// </summary>
    IEnumerator TurnOnSleepInFewSecs()
    {
        yield return new WaitForSeconds(20.0f);
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    public void ReevaluateAnims()
    {
        // Reloading from save drops any marks not yet saved. m_NumAnimsStartedThisVisit is not
        // reset here.
        m_PlayedSequencesMask = GameSaveManager.GetPointer().GetIntToSave(m_SaveInt);
        m_PlayedSequencesMask2 = GameSaveManager.GetPointer().GetIntToSave(m_SaveInt2);
        InformationExchanger.GetPointer().Log("Initial anim mask " + m_PlayedSequencesMask);
        m_InitialPlayedSequencesMask = m_PlayedSequencesMask;
        m_InitialPlayedSequencesMask2 = m_PlayedSequencesMask2;
        m_LastCheckedAnimIdx = 0;
        m_LastCheckedAnimIdx2 = 0;
        BlockLevelForAnim();
        // Enabling the component defers the first scan to the next Update instead of running it
        // inside this call.
        enabled = true; // activate updating    
    }

    void Update()
    {   
        StartNextAnim();
        // Later scans come from OnAnimEnded, which each started sequence calls through
        // ASAnimation_listner.
        enabled = false; // update only once, we'll be waiting for callbacks        
    }

    private void BlockLevelForAnim()
    {
        SetAllHutsEnabled(false);
    }

    private void UnblockLevelForAnim()
    {
        SetAllHutsEnabled(true);
    }

    void StartNextAnim()
    {
        // Scanning resumes after the last started entry, so an always-replayed entry plays once a
        // visit.
        for(int i = m_LastCheckedAnimIdx; i < m_AnimsToStart.Length; ++i)
        {
            if(WasSequencePlayed(i))
            {
                continue;
            }
            // Marking comes before StartAnim, and the return leaves the rest of the scan for
            // OnAnimEnded. The first array is exhausted before the second is scanned.
            if(m_AnimsToStart[i].IsTrue())
			{
                MarkSequenceAsPlayed(i);
                m_LastCheckedAnimIdx = i + 1;
				m_AnimsToStart[i].StartAnim(this);
                ++m_NumAnimsStartedThisVisit;
				return;
			}
		}

        for (int i = m_LastCheckedAnimIdx2; i < m_AnimsToStartNext32.Length; ++i)
        {
            if (WasSequencePlayed2(i))
            {
                continue;
            }
            if (m_AnimsToStartNext32[i].IsTrue())
            {
                MarkSequenceAsPlayed2(i);
                m_LastCheckedAnimIdx2 = i + 1;
                m_AnimsToStartNext32[i].StartAnim(this);
                ++m_NumAnimsStartedThisVisit;
                return;
            }
        }

        // Reached only when neither array has an eligible unplayed entry, including when every
        // entry had already played on arrival.
        UnblockLevelForAnim();

        if (m_InitialPlayedSequencesMask != m_PlayedSequencesMask)
        {
            GameSaveManager.GetPointer().SetIntToSave(m_SaveInt, m_PlayedSequencesMask);
        }
        if (m_InitialPlayedSequencesMask2 != m_PlayedSequencesMask2)
        {
            GameSaveManager.GetPointer().SetIntToSave(m_SaveInt2, m_PlayedSequencesMask2);
        }

        StartCoroutine("TurnOnSleepInFewSecs");

        m_AnimsFinished = true;
    }

    public void OnAnimEnded()
    {
        StartNextAnim();
    }

    public void UpdateAllHutsAvailability() // called by "play next" anim
    {
        for(int i = 0; i < m_HutSetsParents.Length; ++i)
        {
            Component[] hut_comps = m_HutSetsParents[i].GetComponentsInChildren(typeof(MomHutBase));
            for (int j = 0; j < hut_comps.Length; ++j)
            {
                MomHutBase hut = (MomHutBase)hut_comps[j];
                hut.UpdateAvailability();
            }
        }
    }

    void SetAllHutsEnabled(bool enabled)
    {
        for(int i = 0; i < m_HutSetsParents.Length; ++i)
        {
            Component[] hut_comps = m_HutSetsParents[i].GetComponentsInChildren(typeof(MomHutBase));
            for (int j = 0; j < hut_comps.Length; ++j)
            {
                MomHutBase hut = (MomHutBase)hut_comps[j];
                // Start is called directly so each hut is initialized before SetClickable, since
                // Unity does not order Start calls across objects.
                hut.Start(); // explicitly init
                hut.SetClickable(enabled);
            }
        }
    }

    bool WasSequencePlayed(int i)
    {
        // The last entry of the first array counts as unplayed only when the second array is
        // empty. In that case it is also never marked, so it can replay on every visit.
        if(i == m_AnimsToStart.Length - 1 && m_AnimsToStartNext32.Length == 0)
        {
            return false;
        }

        return (((1 << i) & m_PlayedSequencesMask) != 0);      
    }

    /// <summary>
    /// Marks a sequence without playing it. The mark reaches the save slot only when a chain ends
    /// with a changed mask.
    /// </summary>
    public void MarkSequenceAsPlayed(ASAnimationSequence sequence)
    {
        for(int i = 0; i < m_AnimsToStart.Length; ++i)
        {
            if(m_AnimsToStart[i].GetSequence() == sequence)
            {
                MarkSequenceAsPlayed(i);
                return;
            }
        }
        for (int i = 0; i < m_AnimsToStartNext32.Length; ++i)
        {
            if (m_AnimsToStartNext32[i].GetSequence() == sequence)
            {
                MarkSequenceAsPlayed2(i);
                return;
            }
        }
        Debug.LogError("No such sequence found");
    }

    void MarkSequenceAsPlayed(int i)
    {
        if (i == m_AnimsToStart.Length - 1 && m_AnimsToStartNext32.Length == 0)
        {
            return;
        }

        m_PlayedSequencesMask = m_PlayedSequencesMask | (1 << i);        
    }

    bool WasSequencePlayed2(int i)
    {
        // The last entry of the second array is always treated as unplayed and is never marked.
        if (i == m_AnimsToStartNext32.Length - 1)
        {
            return false;
        }

        return (((1 << i) & m_PlayedSequencesMask2) > 0);
    }

    void MarkSequenceAsPlayed2(int i)
    {
        if (i == m_AnimsToStartNext32.Length - 1)
        {
            return;
        }

        m_PlayedSequencesMask2 = m_PlayedSequencesMask2 | (1 << i);
    }

    /// <summary>
    /// Clears a bit in the first mask only and saves at once. For example, i 3 on mask 0b1111
    /// leaves 0b0111.
    /// </summary>
    public void MarkSequenceAsUnplayed(int i)
    {
        m_PlayedSequencesMask = m_PlayedSequencesMask & (~(1 << i));
        GameSaveManager.GetPointer().SetIntToSave(m_SaveInt, m_PlayedSequencesMask); // this one should be synchronized
    }

    public bool AreAnimsFinished() // if anims weren't even played due to all of them already haven been so, it also returns true here
    {
        return m_AnimsFinished;
    }
}
