/*
 * Shows a panel with the current room's localized name and number, either on start when
 * InformationExchanger requests it or whenever the app resumes from pause.
 */
using UnityEngine;

public class RoomNamePanel : MonoBehaviour
{
    public SpriteText m_RoomNameSprite;
    public SpriteText m_RoomNumberSprite;

	// Use this for initialization
	void Start ()
    {
        if (InformationExchanger.GetPointer().m_ShowRoomNameOnNextOccasion)
        {
            ShowPanel();
        }
	}

    void ShowPanel()
    {
        // Clearing the flag first makes the request one-shot. Example: m_RoomIdx 2 gives keys
        // room_3_name_id and room_3_number_id.
        InformationExchanger.GetPointer().m_ShowRoomNameOnNextOccasion = false;
        UIPanelBase panel = (UIPanelBase)GetComponent(typeof(UIPanelBase));
        panel.BringIn();
        int room_num = RoomManager.m_Singleton.m_RoomIdx + 1;
        string name_id = "room_" + room_num + "_name_id";
        string num_id = "room_" + room_num + "_number_id";
        m_RoomNameSprite.Text = LocalizationSystem.m_Singleton.GetLocalizedString(name_id);
        m_RoomNumberSprite.Text = LocalizationSystem.m_Singleton.GetLocalizedString(num_id);
    }

    public void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            ShowPanel();
        }
    }
}
