using UnityEngine;
using Xunit;

public class RoomTests : SceneTest
{
	[Fact]
	public void EnteringRoomZeroWinsItsLevelsSwapsTheExitPanelAndMovesTheHud()
	{
		Lay(GameVersionManager.EGameVersions.GOOGLE_PLAY);

		Assert.True(CampaignManager.GetPointer().GetLevelWithId(900).IsWon());
		Assert.True(CampaignManager.GetPointer().GetLevelWithId(901).IsWon());
		Assert.Same(Find<UIInteractivePanel>("RoomExitPanel"), MomHUDLogic.m_Singleton.m_MapExitPanel);
		Assert.True(MomHUDLogic.m_Singleton.m_MapExitPanel.gameObject.activeSelf);
		Assert.False(GameObject.Find("MapExitPanel").activeSelf);
		Assert.Equal(8.0f, MomCrystalsCounter.m_Singleton.transform.position.x);
		Assert.Equal(5.0f, MomManaCounter.m_Singleton.transform.position.z);
		Assert.False(Find<Renderer>("LibraryButton").enabled);
	}
}
