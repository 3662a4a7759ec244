// The host standing in for the Unity editor/player's scenes: the build's levels 0, 6 and 7 and the prefabs, wired as the inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public const int Panels = 14;	// layer "panels"
	const float MenuY = -3000;	// the scene's own menu sits below the code-built one, out of the screen (both are on the panels layer)

	/// <summary>
	/// Scene roots that have been built but are still asleep. Build wakes them and then empties the
	/// list, and Prefab takes its objects out of it.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Templates made once by Install and handed to components when levels 0, 6 and 7 are built.
	/// </summary>
	static GameObject popupBase, popupInfo, popupRating, inHouse1, inHouse2, shopItem, freeTapjoy, freeAdColony, ballIcon, shadow;
	static Transform[] playerModels;

	/// <summary>
	/// Install has to run before any level is built. Level0 reads playerModels and shadow, and
	/// Level6 and Level7 hand out the popup, shop and icon templates. Each template is created,
	/// then put to sleep and registered by Prefab.
	/// </summary>
	public static void Install()
	{
		EngineHost.BuildLevel = Build;
		Prefab("prefabs/loaderCamera", Cam("loaderCamera", null, 0, 0, 0, 1).gameObject);
		Camera panels = Cam("panelsCamera", null, 0, 0, 0, 640);
		panels.nearClipPlane = -500;	// sees the panels in front of and behind it, as the game's own list cameras do
		Prefab("prefabs/panelsCamera", panels.gameObject);
		Prefab("prefabs/basePlane", PivotQuad("basePlane"));
		Prefab("prefabs/basePlane3", PivotQuad("basePlane3"));
		Prefab("prefabs/Other/FingerTrail", With<FingerTrail>(Obj("FingerTrail", null)).gameObject);
		// One model per name, and profile.playerPrefabs keeps this order.
		playerModels = new[] { "PlayerMale", "PlayerModel1", "PlayerFemale" }.Select(n => Prefab("prefabs/players/" + n, PlayerModel(n)).transform).ToArray();
		shadow = Prefab("prefabs/players/PlayerShadow", Quad("PlayerShadow", null, 0, 0, 1, 1, false));
		popupBase = Prefab("prefabs/popups/popupBase", Popup("popupBase", 2, false));
		popupInfo = Prefab("prefabs/popups/popupInfo", Popup("popupInfo", 1, false));
		popupRating = Prefab("prefabs/popups/popupRating", Popup("popupRating", 3, false));
		inHouse1 = Prefab("prefabs/popups/inHouse1", Popup("inHouse1", 1, true));
		inHouse2 = Prefab("prefabs/popups/inHouse2", Popup("inHouse2", 2, true));
		// The three shop templates differ only in which buy-button component sits on their "buy"
		// quad.
		shopItem = Prefab("prefabs/shop/shopItem", ShopItemPrefab<ShopBuyButton>("shopItem"));
		freeTapjoy = Prefab("prefabs/shop/freeItemTapjoy", ShopItemPrefab<tapJoyButton>("freeItemTapjoy"));
		freeAdColony = Prefab("prefabs/shop/freeItemAdColony", ShopItemPrefab<AdColonyButton>("freeItemAdColony"));
		GameObject icon = Quad("ballIcon", null, 0, 0, 100, 100);
		icon.AddComponent<BallIconHelper>();
		Text("count", icon, 0, -0.5f);
		ballIcon = Prefab("prefabs/ballIcon", icon);
	}

	static void Build(int level)
	{
		// Levels other than 0, 6 and 7 lay out nothing, so they wake no objects.
		roots.Clear();
		if (level == 0) Level0();
		else if (level == 6) Level6();
		else if (level == 7) Level7();
		// the inspector's values are in: now the scene wakes up, in the order it was laid out
		foreach (GameObject go in roots.ToArray()) go.SetActive(true);
		// Emptying the list means a later Install or Build never wakes these roots a second time.
		roots.Clear();
	}

	// Level 0: the loader.
	static void Level0()
	{
		// The background has no collider, so taps pass through it.
		GameObject background = Quad("loaderBackground", null, 0, 0, 2, 2, false);
		background.tag = "loaderBackground";
		Text("loadingText", background, -0.4f, -0.3f, "Loading");

		GameObject go = Obj("MainLoader", null);
		go.AddComponent<MainLoader>();
		// Makes one Nationality for each enum value, in enum order, every one with blank textures.
		go.AddComponent<Nationalities>().nationalities = ((ENationalityType[])Enum.GetValues(typeof(ENationalityType))).Select(Nation).ToArray();
		// All four pages sit on the same object, each with its own IDM and with createPanel set.
		Page<MainMenuUI>(go, 0);
		Page<ShopListUI>(go, 50000);
		PlayerProfileUI profile = Page<PlayerProfileUI>(go, 700);
		profile.playerPrefabs = playerModels;
		profile.playerShadow = shadow.transform;
		Page<ChallengeListUI>(go, 3000);
	}

	/// <summary>
	/// Adds a page of type T, sets its IDM and marks it to create its panel.
	/// </summary>
	static T Page<T>(GameObject go, int idm) where T : UIControl
	{
		T page = go.AddComponent<T>();
		page.IDM = idm;
		page.createPanel = true;
		return page;
	}

	/// <summary>
	/// The enum value's name serves as both the object name and the nationality name.
	/// </summary>
	static Nationality Nation(ENationalityType type)
	{
		var n = new Nationality { name = type.ToString() };
		n.SetNationalityType(type);
		n.SetNationalityName(type.ToString());
		n.SetFlag(Blank());
		n.SetSuitForMale(Blank());
		n.SetSuitForFemale(Blank());
		return n;
	}

	// Level 6: the menu, loaded beside level 0.
	static void Level6()
	{
		Camera uiCamera = Cam("UICamera", null, 0, 0, -10, 640);	// its rays reach the panels within 10 (swipes) and 50 (taps) units
		uiCamera.tag = "UICamera";
		// MainMenuController gets the camera that sees the menu panels.
		With<MainMenuController>(Obj("MainMenuController", null)).UICamera = uiCamera;

		GameObject popups = Obj("PopupHelper", null);
		// UICamera() falls back to this camera when no object is tagged UICamera.
		Cam("PopupCamera", popups, 0, 0, -40, 640).tag = "PopupCamera";
		PopupHelper ph = popups.AddComponent<PopupHelper>();
		ph.popupBase = popupBase;
		ph.popupInfo = popupInfo;
		ph.popupRating = popupRating;
		ph.inHouse1 = inHouse1;
		ph.inHouse2 = inHouse2;
		ph.waterImage = Blank();
		ph.vipImage = Blank();
		ph.waterVipImage = Blank();

		TextureHelper th = With<TextureHelper>(Obj("TextureHelper", null));
		// Eight blank textures in each array, one per index.
		th.ballTextures = Enumerable.Range(0, 8).Select(i => (Texture)Blank()).ToArray();
		th.ballIcons = Enumerable.Range(0, 8).Select(i => (Texture)Blank()).ToArray();

		// The menu is a root, so it sleeps until Build wakes it. Its layer is set before any child
		// is made so that the children inherit it.
		GameObject menu = Obj("Menu", null, 0, MenuY, 0);
		menu.layer = Panels;

		// pages of group 0 (the tab bar's) and the shop's pages (group 1)
		GameObject home = MenuPage("HomeImage", menu), play = MenuPage("PlayMenu", menu), levels = MenuPage("LevelsMenu", menu),
			shop = MenuPage("ShopMain", menu), profile = MenuPage("ProfileMenu", menu), achievements = MenuPage("AchievementsMenu", menu);
		// MenuPage leaves every page inactive; only the play page is shown once the menu wakes.
		play.SetActive(true);
		// This is the page the levels page goes back to.
		levels.GetComponent<PageController>().prevPage = play;
		shop.AddComponent<ShopEnableDisable>();
		string[] shopNames = { "ShopFree", "ShopVip", "ShopWater", "ShopBalls" };
		// The order here matters. Index 1 (VIP) and index 2 (water) are the header's shortcut
		// targets, and index 2 is also the tab marked first.
		GameObject[] shopPages = shopNames.Select(n => Obj(n, shop)).ToArray();
		// Each shop page can be swiped and has a page controller. Unlike MenuPage, these pages
		// stay active and do not set useDontSendFlag.
		foreach (GameObject p in shopPages)
		{
			Pager(p);
			p.AddComponent<PageController>();
			p.AddComponent<AnalyticsOnEnable>()._screen = p.name;
		}

		// the header: counters, shop shortcuts, back
		GameObject header = Obj("Header", menu, 0, 560);
		PlayerInfoController info = header.AddComponent<PlayerInfoController>();
		// Counters sit 100 units apart, starting at x 60.
		info.vipCountText = Text("VipCount", header, 60, 0);
		info.waterCountText = Text("WaterCount", header, 160, 0);
		info.cupCountText = Text("CupCount", header, 260, 0);
		ToShopButton toVip = ToShop("VipPlus", header, 110, shop, shopPages[1]);
		ToShop("WaterPlus", header, 210, shop, shopPages[2]);
		GameObject back = Quad("Back", header, -300, 0, 80, 80);
		back.AddComponent<BackButton>();
		// Keeps the 80-wide back button 10 units from the left edge of the screen.
		SnapToEdge snap = back.AddComponent<SnapToEdge>();
		snap.edge = SnapEdge.Left;
		snap.margin = 10;
		snap.totalWidth = 80;

		// home
		Button<BasicButton>("HomePlay", home, 0, 200, play, 0);
		Button<BasicButton>("HomeShop", home, 0, 50, shop, 0);
		Button<BasicButton>("HomeProfile", home, 0, -100, profile, 0);
		Button<BasicButton>("HomeAchievements", home, 0, -250, achievements, 0);

		// play: the level groups, then the level cards
		CountrySelectionController countries = play.AddComponent<CountrySelectionController>();
		countries.toLevelsPage = Button<BasicButton>("ToLevels", play, 0, -400, levels, 0);
		// The level data must already exist when level 6 is built. Group buttons are stacked 150
		// apart from y 300, so group 2 is at 0.
		for (int i = 0; i < GameDataHolder.instance.levelGroups.Count; i++)
			With<LevelGroupButton>(Quad("LevelGroup" + i, play, 0, 300 - 150 * i, 400, 120)).id = i;
		GameObject pager = Obj("LevelPager", levels);
		PaneSwipeNew levelPager = Pager(pager);
		countries.levels = levelPager;
		With<ChallengeModeButton>(Quad("ChallengeMode", pager, 0, 380, 400, 80));
		// Adds one card per challenge level, in order.
		for (int i = 0; i < GameDataHolder.instance.challengeLevels.Count; i++)
			LevelCard(pager, levelPager, i);
		// shop
		ShopUIController sc = With<ShopUIController>(Obj("ShopUIController", menu));
		sc.shopItemPrefab = shopItem;
		sc.freeItemTapjoyPrefab = freeTapjoy;
		sc.freeItemAdColonyPrefab = freeAdColony;
		sc.shopPages = shopPages;
		sc.shopMainPage = shop;
		sc.toVipPage = toVip;
		// Tabs at x -225 + 150 i give -225, -75, 75 and 225, all in group 1.
		for (int i = 0; i < shopPages.Length; i++)
			Button<BasicButton>(shopNames[i] + "Tab", shop, -225 + 150 * i, 450, shopPages[i], 1, i == 2);	// the page ShopUIController.Init opens

		// profile
		CharCameraController preview = profile.AddComponent<CharCameraController>();
		// The two previews share one spot and have no collider. CharCameraController shows only
		// one of them.
		preview.male = Quad("PreviewMale", profile, 0, 100, 200, 400, false);
		preview.female = Quad("PreviewFemale", profile, 0, 100, 200, 400, false);
		With<ChangePlayerName>(Quad("ChangePlayerName", profile, 0, 350, 400, 80));
		// Both gender buttons share these two materials.
		Material active = new Material(Shader.Find("Unlit/Texture")) { name = "active", mainTexture = Blank() };
		Material inactive = new Material(Shader.Find("Unlit/Texture")) { name = "inactive", mainTexture = Blank() };
		foreach (Gender g in new[] { Gender.Male, Gender.Female })
		{
			// The male button is placed at -150 and the female at 150.
			GenderButton gb = With<GenderButton>(Quad("Gender" + g, profile, g == Gender.Male ? -150 : 150, -250, 200, 80));
			gb.gender = g;
			gb.textBackground = gb.renderer;
			gb.activeMat = active;
			gb.inactiveMat = inactive;
		}

		// achievements: a row for each of the game's
		int row = 0;
		foreach (int id in GameDataHolder.instance.achievementInfoDict.Keys)
		{
			GameObject line = Obj("Achievement" + id, achievements, 0, 300 - 150 * row++);
			AchievementHelper ah = line.AddComponent<AchievementHelper>();
			With<ClaimAchievRewardButton>(Quad("ClaimAchievement" + id, line, 250, 0, 150, 80)).thisAchievement = ah;
		}

		// the tab bar, spread over the screen's width
		GameObject bar = Obj("TabBar", menu, 0, -580);
		PositionEvenly even = bar.AddComponent<PositionEvenly>();
		GameObject[] tabTargets = { home, play, shop, profile };
		// The tabs are Home, Play, Shop and Profile, with Play first. Their x is left at 0 because
		// PositionEvenly spreads them across the bar.
		even.buttons = tabTargets.Select(t => Button<ListButton>("Tab" + t.name, bar, 0, 0, t, 0, t == play).transform).ToArray();
		even.marginLeft = even.marginRight = 20;
	}

	// One card of the level list: its pane i shows level i.
	static void LevelCard(GameObject pager, PaneSwipeNew levelPager, int i)
	{
		// Card i sits at x 600 i, so card 3 is at 1800. Panes are added in order, which makes
		// IndexOf(card) equal i, and LevelHelper.Start relies on that.
		GameObject card = Obj("LevelCard" + i, pager, 600 * i, 0);
		levelPager.panes.Add(card.transform);
		LevelHelper lh = card.AddComponent<LevelHelper>();
		lh.swipeScript = levelPager;
		// The details and info text fill the same spot; only the details start out hidden.
		GameObject details = Quad("LevelDetails" + i, card, 0, 100, 400, 150, false), infoText = Quad("LevelInfo" + i, card, 0, 100, 400, 150, false);
		details.SetActive(false);
		LevelButton[] buttons = {
			With<PlayButton>(Quad("PlayButton" + i, card, 0, -100, 300, 100)),
			With<VipUnlockButton>(Quad("VipUnlockButton" + i, card, -160, -250, 150, 100)),
			With<WaterUnlockButton>(Quad("WaterUnlockButton" + i, card, 160, -250, 150, 100)),
			With<LevelDetailsButton>(Quad("LevelDetailsButton" + i, card, 200, 200, 80, 80)) };
		// All four buttons share the card's helper. The details button controls the first three.
		foreach (LevelButton b in buttons) b.thisLevelHelper = lh;
		lh.playButton = buttons[0].gameObject; lh.vipButton = buttons[1].gameObject; lh.waterButton = buttons[2].gameObject;
		LevelDetailsButton db = (LevelDetailsButton)buttons[3];
		db.details = details;
		db.levelInfoText = infoText;
		db.buttons = buttons.Take(3).Select(b => b.gameObject).ToArray();
	}

	/// <summary>
	/// The page is a child, so deactivating it keeps it asleep even when its root wakes.
	/// </summary>
	static GameObject MenuPage(string name, GameObject parent)
	{
		GameObject page = Obj(name, parent);
		page.AddComponent<PageController>();
		AnalyticsOnEnable a = page.AddComponent<AnalyticsOnEnable>();
		a._screen = name;
		a.useDontSendFlag = true;
		page.SetActive(false);
		return page;
	}

	/// <summary>
	/// Adds a swipeable pager with a 720 by 1000 thin swipe area and next/previous arrows placed at
	/// ±300, -420.
	/// </summary>
	static PaneSwipeNew Pager(GameObject page)
	{
		PaneSwipeNew pager = page.AddComponent<PaneSwipeNew>();
		page.AddComponent<BoxCollider>().size = new Vector3(720, 1000, 0.01f);	// where a swipe moves it
		PaneNext next = With<PaneNext>(Quad("PaneNext", page, 300, -420, 80, 80));
		PanePrev prev = With<PanePrev>(Quad("PanePrev", page, -300, -420, 80, 80));
		next.controlledScript = prev.controlledScript = pager;
		next.activeTex = prev.activeTex = new Texture2D(4, 4) { name = "arrowActive" };	// lit when there is more that way
		next.inactiveTex = prev.inactiveTex = new Texture2D(4, 4) { name = "arrowInactive" };
		return pager;
	}

	/// <summary>
	/// Makes a 150 by 100 button that opens target within page group. A ListButton also gets a
	/// blank icon.
	/// </summary>
	static T Button<T>(string name, GameObject parent, float x, float y, GameObject target, int group, bool first = false) where T : BasicButton
	{
		T b = With<T>(Quad(name, parent, x, y, 150, 100));
		b.targetPage = target;
		b.pageGroupID = group;
		b.firstPage = first;
		ListButton lb = b as ListButton;
		if (lb != null) lb.icon = Blank();
		return b;
	}

	/// <summary>
	/// The button opens the shop page in group 0, and shopPage records which shop page to show
	/// there.
	/// </summary>
	static ToShopButton ToShop(string name, GameObject parent, float x, GameObject shop, GameObject page)
	{
		ToShopButton b = Button<ToShopButton>(name, parent, x, 0, shop, 0);
		b.shopPage = page;
		return b;
	}

	// Level 7: a challenge level. The pitch in metres: the ball on the spot at the origin, the goal line at z = 11.5.
	static void Level7()
	{
		// The camera is 1 m up and 10 m behind the ball.
		GameObject cam = Obj("Main Camera", null, 0, 1, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<MainCameraControl>();

		GameObject shooter = Obj("Shooter", null, 0, 0, -1);
		// A 0.22 cube centred at 0.11, so it rests on the ground.
		GameObject ball = Box("Ball", null, 0, 0.11f, 0, 0.22f, 0.22f, 0.22f);
		ball.AddComponent<Rigidbody>();
		// The keeper is a child of the holder on the goal line. LevelControllerChallenge restores
		// the positions of both after each shot.
		GameObject keeperHolder = Obj("KeeperHolder", null, 0, 0, 11.5f);
		GameObject keeper = Obj("Keeper", keeperHolder);
		keeper.AddComponent<Animator>();
		KeeperControl2 kc = keeper.AddComponent<KeeperControl2>();
		kc.rightHand = Obj("RightHand", keeper, 0.5f, 1.5f, 0).transform;
		kc.leftHand = Obj("LeftHand", keeper, -0.5f, 1.5f, 0).transform;

		GameObject goal = Obj("Goal", null, 0, 0, 12);
		// Positions are relative to the goal at z 12. The 7.32 by 2.44 net centred at y 1.22 has
		// its bottom at ground level.
		GameObject net = Target("GoalNet", goal, Type.GateBack, 5, 0, 1.22f, 0.6f, 7.32f, 2.44f, 0.1f);
		Target("BoxSmall", goal, Type.BoxSmall, 10, -2.5f, 0.25f, -0.2f, 0.5f, 0.5f, 0.5f).AddComponent<Rigidbody>();
		// Kinematic, so the shield keeps its place when hit.
		Target("Shield", goal, Type.ShieldSmall, 15, 2.5f, 1.6f, -0.2f, 0.8f, 0.8f, 0.05f).AddComponent<Rigidbody>().isKinematic = true;
		Target("Balloon", goal, Type.Baloon, 10, 0, 2, -0.2f, 0.5f, 0.5f, 0.5f).AddComponent<Rigidbody>();
		Target("BoxTNT", goal, Type.BoxTNTSmall, 20, -2.5f, 1.6f, -0.2f, 0.5f, 0.5f, 0.5f).AddComponent<Rigidbody>();
		// The bin reaches y 0.4 + 0.4 = 0.8. The lid is centred at 0.82 with half-thickness 0.02,
		// so it sits on the bin from 0.80 to 0.84.
		GameObject bin = Target("TrashBin", goal, Type.Trash, 25, 1, 0.4f, -0.3f, 0.6f, 0.8f, 0.6f);
		GameObject lid = Box("TrashLid", goal, 1, 0.82f, -0.3f, 0.6f, 0.04f, 0.6f);
		lid.AddComponent<Rigidbody>().isKinematic = true;
		lid.AddComponent<HingeJoint>();
		bin.GetComponent<GameTrigger>().lid = lid.transform;
		// A trigger volume inside the bin, which shares the bin's lid.
		GameObject inside = Obj("TrashInside", goal, 1, 0.6f, -0.3f);
		inside.AddComponent<BoxCollider>().isTrigger = true;
		inside.AddComponent<TrashLidCloser>().lid = lid.transform;

		SwipeCatcher swipe = With<SwipeCatcher>(Obj("SwipeCatcher", null));
		// The level controller gets references to every object it moves or resets.
		LevelControllerChallenge lc = With<LevelControllerChallenge>(Obj("LevelController", null));
		lc.shooter = shooter.transform;
		lc.keeper = keeper.transform;
		lc.ball = ball.transform;
		lc.gateTrigger = net.transform;
		lc.swipeCatcher = swipe;
		lc.challengeUI = With<ChallengeUI>(Obj("ChallengeUI", null));

		GameObject tribune = Obj("Tribune", null, 0, 4, 30);
		tribuneFlashControl flash = tribune.AddComponent<tribuneFlashControl>();
		flash.isActive = true;
		flash.nrOfFlashes = 10;
		// Equal minimum and maximum values fix the flash spread at 15 by 3.
		flash.flashMinX = flash.flashMaxX = 15;
		flash.flashMinY = flash.flashMaxY = 3;
		flash.tribuneSlope = 20;
		flash.flashPlane = Quad("Flash", tribune, 0, 0, 0.5f, 0.5f, false).transform;

		// on the panels layer, through the UI camera
		GameObject hud = Obj("HUD", null);
		hud.layer = Panels;
		// The pause button sits in front of the HUD at z -5.
		With<PauseButton>(Quad("PauseButton", hud, 300, 580, 80, 80, true, -5));
		With<ShotsHelper>(hud).numText = Text("ShotsText", hud, 0, 560, "", -5);

		// the ball choice, far up in front of the camera
		GameObject ballMenu = Obj("BallMenu", null, -150, 300, 1000);
		BallMenu bm = ballMenu.AddComponent<BallMenu>();
		bm.ballSelection = Obj("BallSelection", ballMenu);
		bm.ballMenuIcon = Quad("BallMenuIcon", ballMenu, 0, 0, 100, 100);
		bm.ballIconPrefab = ballIcon;
		lc.ballMenuIcon = bm.ballMenuIcon;

		// the results, in front of the camera, shown when the level ends
		GameObject results = Obj("Results", null, 0, 1, -8);
		// Taken out of roots so that Build leaves it asleep. LevelControllerChallenge.EndLevel is
		// what activates it.
		roots.Remove(results);
		WinLooseInfo wl = results.AddComponent<WinLooseInfo>();
		wl.cupGold = Blank();
		wl.cupGray = Blank();
		wl.winlooseText = Text("WinLoose", results, 0, 0.8f);
		wl.aimsText = Text("Aims", results, -0.3f, 0.6f);
		wl.inShotsText = Text("InShots", results, 0.3f, 0.6f);
		// Cups are placed at x -0.4, 0 and 0.4.
		wl.cups = Enumerable.Range(0, 3).Select(i => Quad("Cup" + i, results, -0.4f + 0.4f * i, 0.35f, 0.3f, 0.3f, false).renderer).ToArray();
		GameObject rewards = wl.rewards = Obj("Rewards", results, 0, 0.05f);
		Renderer[] icons = new Renderer[3];
		TextMesh[] nums = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			// Rewards are numbered 1 to 3 in their names and 0 to 2 in the arrays.
			GameObject r = Obj("Reward" + (i + 1), rewards, -0.4f + 0.4f * i, 0);
			icons[i] = Quad("RewardIcon" + (i + 1), r, 0, 0, 0.2f, 0.2f, false).renderer;
			nums[i] = Text("RewardNum" + (i + 1), r, 0.15f, 0);
		}
		wl.reward1 = icons[0]; wl.reward2 = icons[1]; wl.reward3 = icons[2];
		wl.reward1num = nums[0]; wl.reward2num = nums[1]; wl.reward3num = nums[2];
		wl.gained = Text("Gained", results, 0, -0.15f, "Already gained").gameObject;
		GameObject claim = Quad("ClaimContinue", results, 0, -0.4f, 0.8f, 0.25f);
		claim.AddComponent<ClaimContinueButton>();
		// The text is 0.01 in front of the claim quad so that it draws over it.
		wl.claimContinueText = Text("ClaimText", results, 0, -0.4f, "", -0.01f);
		results.SetActive(false);
		lc.results = results;
	}

	/// <summary>
	/// Makes a solid box that scores points when hit. Its Blocker carries the object's instance ID,
	/// its type and its points.
	/// </summary>
	static GameObject Target(string name, GameObject goal, Type type, int points, float x, float y, float z, float w, float h, float d)
	{
		GameObject go = Box(name, goal, x, y, z, w, h, d);
		GameTrigger t = go.AddComponent<GameTrigger>();
		t.type = type;
		t.blocker = new Blocker { ID = go.GetInstanceID(), blockerType = type, points = points };
		return go;
	}

	// A solid w x h x d box with a blank texture.
	static GameObject Box(string name, GameObject parent, float x, float y, float z, float w, float h, float d)
	{
		// The box is built from a quad without a collider, then given depth and a box collider of
		// its own.
		GameObject go = Quad(name, parent, x, y, w, h, false, z);
		go.transform.localScale = new Vector3(w, h, d);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// ---- prefabs

	static GameObject PivotQuad(string name)
	{
		GameObject go = Quad(name, null, 0, 0, 1, 1);
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.center = new Vector3(0.5f, -0.5f, 0);
		box.size = new Vector3(1, 1, 0.01f);
		box.enabled = false;
		return go;
	}

	static GameObject PlayerModel(string name)
	{
		GameObject go = Obj(name, null);
		GameObject body = Obj("Body", go);
		body.AddComponent<MeshFilter>();
		// The body mesh gets two blank materials.
		body.AddComponent<MeshRenderer>().materials = new[] { Mat(), Mat() };
		return go;
	}

	static GameObject Popup(string name, int buttons, bool toShop)
	{
		GameObject go = Obj(name, null, 0, 0, -30);
		go.layer = Panels;
		Quad("PopupBack", go, 0, 0, 640, 400, false);
		PopupController pc = go.AddComponent<PopupController>();
		pc.image = Quad("PopupImage", go, 0, 110, 120, 120, false).renderer;
		pc.popupText = Text("PopupText", go, 0, 20);
		pc.replacementShader = Shader.Find("Unlit/Texture");
		TextMesh[] texts = new TextMesh[3];
		for (int i = 0; i < buttons; i++)
		{
			// Buttons are 200 apart and centred. With three, (i - 1) × 200 gives -200, 0 and 200;
			// with two, the buttons sit at -100 and 100. Slots beyond buttons stay null.
			TextMesh t = texts[i] = Text("popupBtn" + (i + 1), go, (i - (buttons - 1) / 2f) * 200, -120, "", -1);
			// Each button's text is tagged popupBtn1, popupBtn2 or popupBtn3, by position.
			t.tag = "popupBtn" + (i + 1);
			t.gameObject.AddComponent<BoxCollider>().size = new Vector3(180, 80, 1);
		}
		pc.button1text = texts[0];
		pc.button2text = texts[1];
		pc.button3text = texts[2];
		// Only the inHouse popups get a ToShop child.
		if (toShop) Obj("ToShop", go).AddComponent<ToShopButton>();
		return go;
	}

	static GameObject ShopItemPrefab<T>(string name) where T : ShopBuyButton
	{
		GameObject go = Obj(name, null);
		go.layer = Panels;
		go.AddComponent<ShopItemUI>();
		Text("name", go, 0, 250);
		Text("description", go, 0, 180);
		Text("price", go, 0, -150);
		Quad("icon", go, 0, 50, 200, 200, false);
		With<T>(Quad("buy", go, 0, -250, 250, 100));
		return go;
	}

	/// <summary>
	/// The template leaves roots so Build never wakes it, sleeps, and is registered under path.
	/// </summary>
	static GameObject Prefab(string path, GameObject go)
	{
		roots.Remove(go);
		go.SetActive(false);
		EngineHost.RegisterPrefab(path, go);
		return go;
	}

	// ---- building blocks

	// A new object; one without a parent is a scene root, kept asleep until the level is laid out.
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		else
		{
			go.transform.parent = parent.transform;
			// A child takes its parent's layer when it is made, which is why parents get their
			// layer before children are added.
			go.layer = parent.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T With<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	// A flat w x h box centred on its position, with a blank texture.
	static GameObject Quad(string name, GameObject parent, float x, float y, float w, float h, bool collider = true, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// Scale carries the size, so the mesh and collider stay unit-sized in local space.
		go.transform.localScale = new Vector3(w, h, 1);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().material = Mat();
		// A unit collider, scaled by w and h, matches the quad exactly. It is 0.01 thick.
		if (collider) go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.01f);
		return go;
	}

	/// <summary>
	/// z defaults to -0.1, which puts the text just in front of its parent.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "", float z = -0.1f)
	{
		TextMesh t = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		t.renderer.material = Mat();	// the font's
		t.text = text;
		t.anchor = TextAnchor.MiddleCenter;
		return t;
	}

	static Camera Cam(string name, GameObject parent, float x, float y, float z, float size)
	{
		Camera c = Obj(name, parent, x, y, z).AddComponent<Camera>();
		// orthographicSize is half the height of the view in world units.
		c.orthographic = true;
		c.orthographicSize = size;
		return c;
	}

	static Material Mat() { return new Material(Shader.Find("Unlit/Texture")) { mainTexture = Blank() }; }

	static Texture2D Blank() { return new Texture2D(4, 4); }

	/// <summary>
	/// Tries the UICamera tag, then PopupCamera, then Camera.main. Game.ScreenPoint uses this for
	/// objects on the panels layer.
	/// </summary>
	public static Camera UICamera()
	{
		GameObject go = GameObject.FindWithTag("UICamera") ?? GameObject.FindWithTag("PopupCamera");
		return go != null ? go.GetComponent<Camera>() : Camera.main;
	}
}
