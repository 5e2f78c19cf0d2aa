/*
 * Sets up a room scene when it loads. It registers itself as the room singleton, tells
 * TimeManagerTD a level has started, and in Start applies per-room HUD changes chosen in the
 * inspector: exit panel, counter positions and library buttons. When campaign and ad conditions
 * all hold, it shows an ad and pauses the game with clicks blocked until the ads system calls
 * OnAdShowEnded. Other scripts read m_RoomIdx through m_Singleton, which is null once the room is
 * destroyed.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour , AdsManagerListner
{
    public UIInteractivePanel m_MapExitPanelToUse;
    public bool m_SwithCrystalAndManaCountersToAltPos;
    public bool m_SwithCrystalAndManaCountersToAltPosBottom;
    public bool m_SwithCrystalAndManaCountersToAltPosTopFlat;
    public UIButton[] m_LibraryButtons;
    public bool m_HideLibraryButtons;
    public bool m_IsLibrary;
    /// <summary>
    /// Zero-based room index. Room 0 also marks levels 900 and 901 won on start, and RoomNamePanel
    /// adds one to it to build its localization keys.
    /// </summary>
    public int m_RoomIdx;

    public static RoomManager m_Singleton = null;

    void Awake()
    {
        m_Singleton = this;

        TimeManagerTD.GetPointer().OnLevelStart();
    }

    void OnDestroy()
    {
        m_Singleton = null;
    }

	// Use this for initialization
	void Start ()
    {
        GameVersionManager.GetPointer();
        if (m_RoomIdx == 0)
        {
            if (!CampaignManager.GetPointer().GetLevelWithId(900).IsWon())
            {
                CampaignManager.GetPointer().SetIsWonForLevel(900, true);
            }
            if (!CampaignManager.GetPointer().GetLevelWithId(901).IsWon())
            {
                CampaignManager.GetPointer().SetIsWonForLevel(901, true);
            }
        }
        // Swaps the HUD's exit panel for this room's own. The current one is dismissed, this one
        // is brought in, and the HUD reference is replaced so later uses reach the room's panel.
        if (m_MapExitPanelToUse != null)
        {
            MomHUDLogic.m_Singleton.m_MapExitPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
            m_MapExitPanelToUse.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
            MomHUDLogic.m_Singleton.m_MapExitPanel = m_MapExitPanelToUse;
        }
        
        // The three counter-position flags are checked independently, so if several are set, each
        // switch runs in turn in this order.
        if (m_SwithCrystalAndManaCountersToAltPos)
        {
            MomCrystalsCounter.m_Singleton.SwitchToRightAlternativePos();
            MomManaCounter.m_Singleton.SwitchToRightAlternativePos();
        }

        if (m_SwithCrystalAndManaCountersToAltPosBottom)
        {
            MomCrystalsCounter.m_Singleton.SwitchToRightAlternativePosBottom();
            MomManaCounter.m_Singleton.SwitchToRightAlternativePosBottom();
        }

        if (m_SwithCrystalAndManaCountersToAltPosTopFlat)
        {
            MomCrystalsCounter.m_Singleton.SwitchToAlternativePositionLeftTop();
            MomManaCounter.m_Singleton.SwitchToAlternativePositionLeftTop();
        }

        if (m_HideLibraryButtons)
        {
            for (int i = 0; i < m_LibraryButtons.Length; ++i)
            {
                HUDButtonsManager.SetRendered(m_LibraryButtons[i].transform, false);
            }
        }
        // A missing rate-me window counts as not displayed, so only a window actually on screen
        // holds back the ad.
        bool rate_me_win_no_displayed = true;
        if (RateMeWindowLogic.m_Singleton != null)
        {
            RateMeWindowLogic.m_Singleton.Start(); // To make sure we really try to display it for first time, since Start isn't garunteed to be called yet
            rate_me_win_no_displayed = !RateMeWindowLogic.m_Singleton.IsDisplayed;
        }
        // The ad needs all four: level 1006 won, no rate-me window on screen, ads supported on
        // this platform, and an ad waiting.
        if (CampaignManager.GetPointer().GetLevelWithId(1006).IsWon()
            && rate_me_win_no_displayed
            && AdsManager.GetPointer().AreAdsAvailableOnThisPlatform() && AdsManager.GetPointer().HasWaitingAd())
        {
            AdsManager.GetPointer().ShowAd(this);
            TimeManagerTD.GetPointer().PauseGame();
            InvisibleClickBlockPanel.m_Singleton.BlockClicks();
        }
	}

    public void OnAdShowEnded()
    {
        TimeManagerTD.GetPointer().ResumeGame();
        InvisibleClickBlockPanel.m_Singleton.UnBlockClicks();
    }
}
