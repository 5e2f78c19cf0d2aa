/// <summary>
/// The HUD counter of the player's mana.
/// </summary>
public class MomManaCounter : MomAmountCounter
{
	public static MomManaCounter m_Singleton = null;

	void Awake()
	{
		m_Singleton = this;
		m_Amount = GameSaveManager.ESavedIntsTypes.ManaAmount;
	}
}
