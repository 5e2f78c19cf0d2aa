// The engine's part for a run of the game's scripts: it lays out the hub room (room 0) with the objects
// and inspector values that the room's scripts look up, picks the game version from the first argument
// (GOOGLE_PLAY when none), runs five seconds of frames and prints what the game logs.
using System;
using UnityEngine;

public static class HubRoom
{
	/// <summary>
	/// Enum.Parse takes the first argument as the exact, case-sensitive name of an EGameVersions
	/// member, such as AMAZON, and throws on any other text.
	/// </summary>
	public static void Main(string[] args)
	{
		GameVersionManager.EGameVersions version = GameVersionManager.EGameVersions.GOOGLE_PLAY;
		if (args.Length > 0)
		{
			version = Enum.Parse<GameVersionManager.EGameVersions>(args[0]);
		}
		Console.WriteLine("Room 0 starts, version " + version);
		// The map, left for this room, asks for the room's name.
		InformationExchanger.GetPointer().m_ShowRoomNameOnNextOccasion = true;
		Lay(version);
		Host.Run(5.0f);
		// Read after the run, so these lines show what the room's scripts wrote; the names are
		// those given to Make below.
		Console.WriteLine("Room name: " + ((SpriteText)GameObject.Find("RoomName").GetComponent(typeof(SpriteText))).Text);
		Console.WriteLine("Shop price of crystals: " + ((SpriteText)GameObject.Find("CrystalsCost").GetComponent(typeof(SpriteText))).Text);
	}

	public static void Lay(GameVersionManager.EGameVersions version)
	{
		// Set before anything asks GameStoreManager.GetPointer for the store, which picks its
		// class from this version only when it first makes it; with AMAZON it makes
		// GameStoreManagerAmazon.
		GameVersionManager.GetPointer().m_CurrentGameVersion = version;
		Host.LoadScene(() =>
		{
			Camera camera = Make<Camera>("HUDCamera", null);
			camera.transform.position = new Vector3(0, 10, 0);
			// HUDCameraLogic is added after the Camera, and GetHUDCamera later reads the Camera
			// from this same object.
			camera.gameObject.AddComponent<HUDCameraLogic>();

			MomHUDLogic hud = Make<MomHUDLogic>("HUD", null);
			hud.m_MapExitPanel = Make<UIInteractivePanel>("MapExitPanel", hud.transform);
			Counter(Make<MomCrystalsCounter>("CrystalsCounter", hud.transform));
			Counter(Make<MomManaCounter>("ManaCounter", hud.transform));
			// The click block starts with its collider off, so clicks pass until
			// InvisibleClickBlockPanel.BlockClicks turns it on.
			Collider click_block = Make<Collider>("ClickBlockPanel", hud.transform);
			click_block.enabled = false;
			click_block.gameObject.AddComponent<InvisibleClickBlockPanel>();

			RoomManager room = Make<RoomManager>("RoomManager", null);
			room.m_RoomIdx = 0;
			room.m_MapExitPanelToUse = Make<UIInteractivePanel>("RoomExitPanel", hud.transform);
			room.m_MapExitPanelToUse.Dismiss();
			room.m_SwithCrystalAndManaCountersToAltPos = true;
			room.m_LibraryButtons = new[] { Make<UIButton>("LibraryButton", hud.transform) };
			room.m_HideLibraryButtons = true;

			RoomNamePanel name_panel = Make<RoomNamePanel>("RoomNamePanel", hud.transform);
			// Panels laid here are dismissed as soon as they are made, so the room starts with
			// them hidden until a script brings them in.
			name_panel.gameObject.AddComponent<UIPanel>().Dismiss();
			name_panel.m_RoomNameSprite = Make<SpriteText>("RoomName", name_panel.transform);
			name_panel.m_RoomNumberSprite = Make<SpriteText>("RoomNumber", name_panel.transform);

			RoomsAnimManager anims = Make<RoomsAnimManager>("RoomsAnimManager", null);
			anims.m_SaveInt2 = GameSaveManager.ESavedIntsTypes.RoomAnims2;
			// Each start condition needs one won level, 900 or 901, and no unlocked ones; its
			// ASAnimationSequence, at the default m_Length, plays for one second of game time.
			anims.m_AnimsToStart = new[] { Anim("HutUnlockAnim", 900, anims.transform), Anim("RoomWelcomeAnim", 901, anims.transform) };
			anims.m_AnimsToStartNext32 = new RoomsAnimManagerStartCondition[0];
			anims.m_HutSetsParents = new[] { new GameObject("Huts").transform };
			// Levels 1001 and 1002 must be in the Campaign text asset, since MomHutBase.Start
			// looks its level up by dictionary index, which throws for a missing id.
			Hut(1001, anims.m_HutSetsParents[0]);
			Hut(1002, anims.m_HutSetsParents[0]);

			LayShop(hud.transform);

			ConfirmationPopUp popup = Make<ConfirmationPopUp>("ConfirmationPopUp", hud.transform);
			popup.gameObject.AddComponent<UIInteractivePanel>().Dismiss();
			Make<SpriteText>("PopUpText", popup.transform);
			popup.m_CancelButton = Make<UIButton>("CancelButton", popup.transform);
			popup.m_OKButton = Make<UIButton>("OKButton", popup.transform);
			popup.m_OKMiddle = Make<UIButton>("OKMiddleButton", popup.transform);
			popup.m_SoundsOnShow = Make<RandomSoundPlayer>("PopUpSounds", popup.transform);
			// With one clip, Random.Range(0, 1) in RandomSoundPlayer.Enable can only give 0, so
			// this clip is the one played.
			popup.m_SoundsOnShow.m_Sounds = new[] { new AudioClip { name = "PopUpSound" } };
			Make<ConfirmationPopUpButton>("HelpButton", hud.transform).m_MessageId = "room_1_name_id";

			CursorManager cursor = Make<CursorManager>("CursorManager", null);
			cursor.m_NormalCursorSpritePrefab = CursorSprite("NormalCursor");
			cursor.m_ClickedCursorSpritePrefab = CursorSprite("ClickedCursor");

			Make<DemoEndScreenLogic>("DemoEndScreen", hud.transform).gameObject.AddComponent<UIPanel>().Dismiss();
			Make<AlphaFadeSprite>("FadingSprite", hud.transform).gameObject.AddComponent<PackedSprite>();
			Make<Renderer>("Waterfall", null).gameObject.AddComponent<AnimateTiledTexture>();
			Make<DebugVersionDependantDestroyer>("FreeShopLabel", hud.transform);
			Make<ALLAVIOSpriteSizer>("Background", null);
		});
	}

	static void LayShop(Transform hud)
	{
		ShopWindow shop = Make<ShopWindow>("ShopWindow", hud);
		shop.m_Panel = shop.gameObject.AddComponent<UIPanel>();
		shop.m_Panel.Dismiss();
		Make<EZScreenPlacement>("ShopPlacement", shop.transform);
		shop.m_CrystalsAmountText = Make<SpriteText>("ShopCrystals", shop.transform);
		shop.m_ManaAmountText = Make<SpriteText>("ShopMana", shop.transform);
		shop.m_ErrorMessage = Make<SpriteText>("ShopError", shop.transform);
		shop.m_ErrorMessage.Color = Color.red;
		shop.m_ErrorMessage.renderer.enabled = false;
		shop.m_InfoMessage = Make<SpriteText>("ShopInfo", shop.transform);
		shop.m_InfoMessage.renderer.enabled = false;
		shop.m_ErrorMessagePosWithVideoAds = Place("ShopErrorPosWithVideoAds", shop.transform, 0, -4);

		shop.m_MessageWindow = Make<ShopMessageWindow>("ShopMessageWindow", shop.transform);
		shop.m_MessageWindow.m_Panel = shop.m_MessageWindow.gameObject.AddComponent<UIPanel>();
		shop.m_MessageWindow.m_Panel.Dismiss();
		shop.m_MessageWindow.m_DotAnimator = shop.m_MessageWindow.gameObject.AddComponent<DotAnimator>();
		shop.m_MessageWindow.m_DotAnimator.m_Text = Make<SpriteText>("ShopWaitText", shop.m_MessageWindow.transform);
		// Set before the window shows, since DotAnimator.OnShow keeps the text as it is then as
		// its base; after 1.2 s of real time (int)(1.2 / 0.5) % 4 is 2, so it reads Please wait..
		shop.m_MessageWindow.m_DotAnimator.m_Text.Text = "Please wait";

		// Tabs are kept in this order, ManaTab then RubiesTab, so m_Tabs[1] below is the rubies
		// tab that holds the crystals control.
		shop.m_Tabs = new[] { Tab(ShopWindow.ETabs.ManaTab, shop.transform), Tab(ShopWindow.ETabs.RubiesTab, shop.transform) };
		ShopWindowBuyCrystalsControl crystals = Make<ShopWindowBuyCrystalsControl>("BuyCrystals", shop.m_Tabs[1].transform);
		crystals.m_AmountToBuyText = Make<SpriteText>("CrystalsAmount", crystals.transform);
		crystals.m_CostText = Make<SpriteText>("CrystalsCost", crystals.transform);
		crystals.m_Button = Make<UIButton>("CrystalsButton", crystals.transform);
		// The crystals control has two positions, (2, 0, 1) with video ads and (2, 0, 0) without;
		// both markers sit under the shop, not under the control.
		crystals.m_PlaceWithVideoAds = Place("CrystalsPlaceWithVideoAds", shop.transform, 2, 1);
		crystals.m_PlaceWithoutVideoAds = Place("CrystalsPlaceWithoutVideoAds", shop.transform, 2, 0);
	}

	/// <summary>
	/// Returns T on a new object named name under parent; a component the object already has is
	/// returned, not added, so Make&lt;Transform&gt; gives the object's own Transform.
	/// </summary>
	static T Make<T>(string name, Transform parent) where T : Component
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		return made.GetComponent(typeof(T)) as T ?? made.AddComponent<T>();
	}

	/// <summary>
	/// The world position is set after parenting, with y at 0: Place(..., 0, -4) gives (0, 0, -4).
	/// </summary>
	static Transform Place(string name, Transform parent, float x, float z)
	{
		Transform place = Make<Transform>(name, parent);
		place.position = new Vector3(x, 0, z);
		return place;
	}

	static void Counter(MomAmountCounter counter)
	{
		// Marker names are built from the counter's name, so for CrystalsCounter they are
		// CrystalsCounterText, CrystalsCounterRight at (8, 0, 5), CrystalsCounterRightBottom at
		// (8, 0, -5) and CrystalsCounterLeftTop at (-8, 0, 5).
		counter.m_AmountText = Make<SpriteText>(counter.name + "Text", counter.transform);
		counter.m_RightAlternativePos = Place(counter.name + "Right", counter.transform, 8, 5);
		counter.m_RightAlternativePosBottom = Place(counter.name + "RightBottom", counter.transform, 8, -5);
		counter.m_AlternativePositionLeftTop = Place(counter.name + "LeftTop", counter.transform, -8, 5);
	}

	static RoomsAnimManagerStartCondition Anim(string name, int won_level, Transform parent)
	{
		RoomsAnimManagerStartCondition condition = Make<RoomsAnimManagerStartCondition>(name, parent);
		condition.required_won_levels = new[] { won_level };
		condition.required_unlocked_levels = new int[0];
		condition.gameObject.AddComponent<ASAnimationSequence>();
		return condition;
	}

	static void Hut(int level, Transform parent)
	{
		PackedSprite hut = Make<PackedSprite>("Hut" + level, parent);
		hut.gameObject.AddComponent<Collider>();
		hut.gameObject.AddComponent<MomHutBase>().m_LevelId = level;
	}

	static Transform CursorSprite(string name)
	{
		GameObject prefab = (GameObject)Resources.Load("PackedSprite");
		prefab.name = name;
		return prefab.transform;
	}

	static ShopWindowTab Tab(ShopWindow.ETabs type, Transform parent)
	{
		// The tab object is named after its type, ManaTab or RubiesTab, and its panel is dismissed
		// so the tab starts hidden.
		ShopWindowTab tab = Make<ShopWindowTab>(type.ToString(), parent);
		tab.gameObject.AddComponent<UIPanel>().Dismiss();
		tab.m_TabType = type;
		return tab;
	}
}
