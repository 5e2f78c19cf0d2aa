/// <summary>
/// The HUD counter of the player's crystals.
/// </summary>
public class MomCrystalsCounter : MomAmountCounter
{
	public static MomCrystalsCounter m_Singleton = null;

	void Awake()
	{
		m_Singleton = this;
		m_Amount = GameSaveManager.ESavedIntsTypes.CrystalsAmount;
	}
}
