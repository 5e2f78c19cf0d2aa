/*
 * Tests the hub room's scene scripts: the room name panel, unlock animations and their saved mask,
 * animation start conditions, the confirmation pop-up, the custom cursor, sprite fades, the tiled
 * texture, the demo end screen and debug-option objects. Each test lays the room for one version,
 * then drives it with frames, mouse state or direct calls and reads renderers, colliders and save
 * values. The class is the pop-up and fade listener and appends each callback to one string, so
 * one assert checks both which calls came and their order.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using V = GameVersionManager.EGameVersions;

public class SceneScriptTests : SceneTest, ConfirmationPopUpListner, AlphaFadeSprite_listner
{
	/// <summary>
	/// A pop-up result appends its enum name and a fade appends its bool as text, for example
	/// "OKCancel" or "TrueFalse".
	/// </summary>
	string m_Told = string.Empty;

	public void OnPopUpFinished(ConfirmationPopUp.EConfirmationPopUpResult result)
	{
		m_Told += result;
	}

	public void OnFadeFinished(bool faded_in)
	{
		m_Told += faded_in;
	}

	/// <summary>
	/// Visible means the named object's renderer is enabled.
	/// </summary>
	static bool Shown(string name)
	{
		return Find<Renderer>(name).enabled;
	}

	[Fact]
	public void TheRoomNameShowsWhenFlaggedAndOnEveryResume()
	{
		// The flag is read and cleared when the room is laid. After a reset without it the panel
		// stays hidden until a pause and resume.
		InformationExchanger.GetPointer().m_ShowRoomNameOnNextOccasion = true;
		Lay(V.GOOGLE_PLAY);

		Assert.True(GameObject.Find("RoomNamePanel").activeSelf);
		Assert.Equal("The Hub", Find<SpriteText>("RoomName").Text);
		Assert.Equal("Room 1", Find<SpriteText>("RoomNumber").Text);
		Assert.False(InformationExchanger.GetPointer().m_ShowRoomNameOnNextOccasion);

		Host.Reset();
		Lay(V.GOOGLE_PLAY);
		Assert.False(GameObject.Find("RoomNamePanel").activeSelf);
		Host.ApplicationPause(true);
		Host.ApplicationPause(false);
		Assert.True(GameObject.Find("RoomNamePanel").activeSelf);
	}

	[Fact]
	public void UnlockAnimationsPlayInTurnWithTheHutsBlockedAndAreKeptInTheMask()
	{
		Lay(V.GOOGLE_PLAY);

		// Right after Lay one animation has started and the hut's collider is off. A second
		// animation starts within the next second.
		Assert.Equal(1, RoomsAnimManager.m_Singleton.NumAnimsStartedThisVisit);
		Assert.False(Find<Collider>("Hut1001").enabled);
		Host.Run(1.0f);
		Assert.Equal(2, RoomsAnimManager.m_Singleton.NumAnimsStartedThisVisit);
		// The mask is still 0 while the animations run. It becomes 1 only when they are finished.
		Assert.Equal(0, Saved(GameSaveManager.ESavedIntsTypes.RoomAnims1));
		Host.Run(1.0f);

		Assert.True(RoomsAnimManager.m_Singleton.AreAnimsFinished());
		Assert.True(Find<Collider>("Hut1001").enabled);
		Assert.True(Shown("Hut1001"));
		Assert.False(Shown("Hut1002"));
		Assert.Equal(1, Saved(GameSaveManager.ESavedIntsTypes.RoomAnims1));
	}

	[Fact]
	public void OnALaterVisitOnlyTheLastAnimationReplaysAndOnlyOnce()
	{
		// With bit 0 already in the first mask, a 5-second run starts just one animation on this
		// visit.
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.RoomAnims1, 1);
		Lay(V.GOOGLE_PLAY);

		Host.Run(5.0f);

		Assert.Equal(1, RoomsAnimManager.m_Singleton.NumAnimsStartedThisVisit);
		Assert.True(RoomsAnimManager.m_Singleton.AreAnimsFinished());

		// A full first list: its entry 31, played before, does not replay.
		RoomsAnimManager anims = RoomsAnimManager.m_Singleton;
		anims.m_AnimsToStart = Enumerable.Repeat(Find<RoomsAnimManagerStartCondition>("HutUnlockAnim"), 32).ToArray();
		anims.m_AnimsToStartNext32 = new[] { Find<RoomsAnimManagerStartCondition>("RoomWelcomeAnim") };
		// -1 sets all 32 bits, so every entry of the first list counts as played and only the one
		// entry of the second list starts, taking the count from 1 to 2.
		GameSaveManager.GetPointer().SetIntToSave(GameSaveManager.ESavedIntsTypes.RoomAnims1, -1);
		anims.ReevaluateAnims();
		Host.Run(5.0f);
		Assert.Equal(2, anims.NumAnimsStartedThisVisit);
	}

	[Fact]
	public void AnyLevelOkNeedsOneWonLevelSoAnEmptyListNeverHolds()
	{
		Lay(V.GOOGLE_PLAY);
		RoomsAnimManagerStartCondition condition = Find<RoomsAnimManagerStartCondition>("HutUnlockAnim");

		// Level 900 is won by laying the room. With any_level_ok a non-empty list holds, an empty
		// list fails, and without it an empty list holds.
		condition.any_level_ok = true;
		condition.required_won_levels = new[] { 1001, 900 };
		Assert.True(condition.IsTrue());
		condition.required_won_levels = new int[0];
		Assert.False(condition.IsTrue());
		condition.any_level_ok = false;
		Assert.True(condition.IsTrue());
	}

	[Fact]
	public void TheConfirmationPopUpShowsItsButtonsAndTellsTheListener()
	{
		Lay(V.GOOGLE_PLAY);
		ConfirmationPopUp popup = ConfirmationPopUp.m_Singleton;

		// Display shows OK and Cancel and plays the show sound. OK hides the pop-up and stops the
		// sound.
		popup.Display("room_1_name_id", this);
		Assert.True(popup.gameObject.activeSelf && Shown("CancelButton") && Shown("OKButton") && !Shown("OKMiddleButton"));
		Assert.Equal("The Hub", Find<SpriteText>("PopUpText").Text);
		Assert.True(popup.m_SoundsOnShow.audio.isPlaying);
		popup.OnOkClicked();
		Assert.False(popup.gameObject.activeSelf || popup.m_SoundsOnShow.audio.isPlaying);

		// OK-only mode shows only the middle button and disables the side OK button's control and
		// collider. Both clicks reach the listener, giving "OKCancel".
		popup.DisplayOKOnly("room_1_number_id", this);
		Assert.True(!Shown("CancelButton") && !Shown("OKButton") && Shown("OKMiddleButton"));
		Assert.False(Find<UIButton>("OKButton").controlIsEnabled || Find<Collider>("OKButton").enabled);
		popup.OnCancelClicked();
		Assert.Equal("OKCancel", m_Told);

		// The help button opens the pop-up in its OK-only form.
		Find<ConfirmationPopUpButton>("HelpButton").OnClick();
		Assert.True(popup.gameObject.activeSelf && Shown("OKMiddleButton") && !Shown("OKButton"));
	}

	[Fact]
	public void TheCustomCursorFollowsTheMouseOnThePCVersion()
	{
		// The cursor clones exist only on the PC version. Mouse x and y become the world x and z
		// of the cursor.
		Lay(V.WT_PC);
		Transform normal = Find<Transform>("NormalCursor(Clone)");
		Transform clicked = Find<Transform>("ClickedCursor(Clone)");

		Host.Mouse(new Vector3(3, 4, 0), false);
		Host.Frame(0.05f);
		Assert.Equal(9.6, normal.position.y, 3);
		Assert.Equal(new[] { 3.0f, 4.0f }, new[] { normal.position.x, normal.position.z });
		Assert.True(normal.renderer.enabled && !clicked.renderer.enabled && !Screen.showCursor);

		// With the button down the clicked cursor shows instead of the normal one. Toggling
		// visibility hides both, and toggling again shows the normal one.
		Host.Mouse(new Vector3(5, 6, 0), true);
		Host.Frame(0.05f);
		Assert.True(clicked.renderer.enabled && !normal.renderer.enabled);
		Assert.Equal(5.0f, clicked.position.x);

		CursorManager.m_Singleton.ToggleCursorVisibility();
		Assert.False(normal.renderer.enabled || clicked.renderer.enabled);
		CursorManager.m_Singleton.ToggleCursorVisibility();
		Assert.True(normal.renderer.enabled);
	}

	[Fact]
	public void TheCustomCursorStaysOffOnOtherVersions()
	{
		Lay(V.GOOGLE_PLAY);

		// On other versions the cursor manager is disabled and the system cursor stays on.
		Assert.False(CursorManager.m_Singleton.enabled);
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void ASpriteFadesInAfterItsDelayThenOutAndTheListenerIsTold()
	{
		Lay(V.GOOGLE_PLAY);
		AlphaFadeSprite fade = Find<AlphaFadeSprite>("FadingSprite");
		PackedSprite sprite = Find<PackedSprite>("FadingSprite");
		fade.SetListner(this);

		// The 0.4 s delay keeps alpha at 0 after 0.35 s. About 1.2 s more reaches full alpha and
		// tells the listener true. A fade-out then ends at 0 and disables both the renderer and
		// the fade.
		fade.FadeInAlpha(false, 0.4f);
		Host.Run(0.35f);
		Assert.Equal(0.0f, sprite.Color.a);
		Host.Run(1.2f);
		Assert.Equal(1.0f, sprite.Color.a);
		Assert.Equal("True", m_Told);

		fade.FadeOutAlpha(false);
		Host.Run(1.1f);
		Assert.Equal(0.0f, sprite.Color.a);
		Assert.False(sprite.renderer.enabled || fade.enabled);
		Assert.Equal("TrueFalse", m_Told);
	}

	[Fact]
	public void FadesFromTheCurrentAlphaGoOnFromThereUnderTheMaxAlpha()
	{
		Lay(V.GOOGLE_PLAY);
		AlphaFadeSprite fade = Find<AlphaFadeSprite>("FadingSprite");
		PackedSprite sprite = Find<PackedSprite>("FadingSprite");
		fade.m_MaxAlpha = 0.5f;
		sprite.Color = new Color(1, 1, 1, 0.25f);

		// Alpha starts at 0.25 here, not 0. It rises 0.025 in a 0.05 s frame, which is 0.5 per
		// second, and the fade-out goes back down at the same step.
		fade.FadeInAlpha(true);
		Host.Frame(0.05f);
		Assert.Equal(0.275, sprite.Color.a, 3);

		fade.FadeOutAlpha(true);
		Host.Frame(0.05f);
		Assert.Equal(0.25, sprite.Color.a, 3);
	}

	[Fact]
	public void ARealTimeFadeGoesOnWhileTheGameIsPaused()
	{
		Lay(V.GOOGLE_PLAY);
		AlphaFadeSprite fade = Find<AlphaFadeSprite>("FadingSprite");
		// The game is paused before the fade starts, yet the fade reaches full alpha because it
		// uses real-time deltas.
		fade.m_UseRealTimeDelta = true;
		TimeManagerTD.GetPointer().PauseGame();

		fade.FadeInAlpha(false);
		Host.Run(1.2f);

		Assert.Equal(1.0f, Find<PackedSprite>("FadingSprite").Color.a);
	}

	[Fact]
	public void TheTiledTextureStepsThroughItsTiles()
	{
		HubRoom.Lay(V.GOOGLE_PLAY);
		Host.Frame(0.05f);
		Material material = Find<Renderer>("Waterfall").sharedMaterial;
		System.Collections.Generic.List<Vector2> tiles = new System.Collections.Generic.List<Vector2> { material.GetTextureOffset("_MainTex") };

		// Only changed offsets are added, so the list holds each tile step once, in order. A scale
		// of 0.5 on both axes gives a 2 by 2 grid, cycled as the four asserted offsets.
		for (int frame = 0; frame < 8; ++frame)
		{
			Host.Frame(0.05f);
			if (!material.GetTextureOffset("_MainTex").Equals(tiles[tiles.Count - 1]))
			{
				tiles.Add(material.GetTextureOffset("_MainTex"));
			}
		}

		Assert.Equal(new[] { new Vector2(0.5f, 0), new Vector2(0, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0, 0) }, tiles.GetRange(0, 4));
		Assert.Equal(new Vector2(0.5f, 0.5f), material.GetTextureScale("_MainTex"));
	}

	[Fact]
	public void TheDemoEndScreenShowsOnceWhenFlaggedAndHidesOnClick()
	{
		// The flag shows the demo end screen once and is cleared. The hide click deactivates the
		// screen.
		InformationExchanger.GetPointer().m_ShowDemoEndScreen = true;
		Lay(V.GOOGLE_PLAY);

		Assert.True(GameObject.Find("DemoEndScreen").activeSelf);
		Assert.False(InformationExchanger.GetPointer().m_ShowDemoEndScreen);
		Find<DemoEndScreenLogic>("DemoEndScreen").OnHideClick();
		Assert.False(GameObject.Find("DemoEndScreen").activeSelf);
	}

	[Fact]
	public void DebugOptionObjectsGoUnlessTheirOptionIsOnAndTheSizerLeavesItsObject()
	{
		Lay(V.GOOGLE_PLAY);
		// Without FREE_SHOP the label object is gone. The sizer removes only its component, while
		// Background stays.
		Assert.Null(GameObject.Find("FreeShopLabel"));
		Assert.Null(GameObject.Find("Background").GetComponent(typeof(ALLAVIOSpriteSizer)));

		Host.Reset();
		GameVersionManager.GetPointer().m_EnabledDebugOptions = new[] { GameVersionManager.EDebugOptions.FREE_SHOP };
		Lay(V.GOOGLE_PLAY);
		Assert.NotNull(GameObject.Find("FreeShopLabel"));
	}
}
