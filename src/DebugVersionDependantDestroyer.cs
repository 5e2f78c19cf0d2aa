/*
 * Destroys its whole object on wake unless the chosen debug option is enabled for this game
 * version.
 */
using UnityEngine;

public class DebugVersionDependantDestroyer : MonoBehaviour
{
	public GameVersionManager.EDebugOptions	m_DebugOptionTpe = GameVersionManager.EDebugOptions.FREE_SHOP;


	void Awake ()
	{
		if (!GameVersionManager.GetPointer ().IsDebugOptionEnabled (m_DebugOptionTpe))
		{
			Destroy (this.gameObject);
		}
	}
}
