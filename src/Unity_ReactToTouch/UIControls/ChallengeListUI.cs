/*
 * Builds a two-level challenge menu through UIItemsController: a scrolling list of category
 * panels, and for each category a separate container that lists its level panels. CreateUI runs
 * the steps in a fixed order. GetInfo groups the challenge levels into UIInfoCategory and
 * UIInfoLevel records. Next come the main container and its back button. CreateLevelPanels builds
 * every level panel and stores each category's container ID, and CreateCategoriesPanels then
 * builds the category panels whose play buttons open those containers. The records keep references
 * to the created UIItems, so CheckAllPanels and the Lock and Update methods can later switch
 * buttons, shaders, textures and texts without rebuilding. Those methods take a flat level index,
 * meaning the position in challengeLevels.Values, and turn it into a category and a slot through
 * two index arrays that are filled while building.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All panels are created once by CreateUI; the public update methods only change visibility,
/// shaders, textures and texts on items that already exist, so they need CreateUI to have completed
/// first.
/// </summary>
public class ChallengeListUI : UIControl
{
    /// <summary>
    /// Maps a flat level index (order of challengeLevels.Values) to its category index. GetInfo
    /// allocates it, but it is only filled in CreateLevelPanels, so every lookup through it depends
    /// on the level panels having been built. With level groups 0,0,1 it ends up as {0,0,1}.
    /// </summary>
    public int[] listofLevelsCategories;
    /// <summary>
    /// Maps a flat level index to the level's slot inside its category, filled by GetInfo. With
    /// level groups 0,0,1,1,1 it holds {0,1,0,1,2}, so the fourth level is slot 1 of category 1.
    /// </summary>
    public int[] levelPositionInCategory;
    /// <summary>
    /// ID that UIItemsController returned for the main container; the back button and the category
    /// list are parented to it, and CreateLevelPanels looks it up to place the per-category
    /// containers.
    /// </summary>
    private int mainContainer = 0;

    /// <summary>
    /// One entry per category in creation order; index in this list is the category index stored in
    /// listofLevelsCategories. Each entry holds its level records plus, through GetThisUIItem, the
    /// items of the category panel itself.
    /// </summary>
    public List<UIInfoCategory> categoryItems = new List<UIInfoCategory>();

    /// <summary>
    /// The starting value is overwritten with 4% of screen height in both CreateLevelPanels and
    /// CreateCategoriesPanels before any panel uses it as a horizontal inset.
    /// </summary>
    private float margin = 20f;

    /// <summary>
    /// When createPanel is false nothing is built and only a warning is logged; the index arrays
    /// then stay unassigned and categoryItems stays empty, so calls to CheckAllPanels or the Lock
    /// and Update methods have nothing to index.
    /// </summary>
    public override void Init(MainLoader m)
    {
        // The base call runs first because the build steps read loader, screenSize and IDM, none
        // of which this class assigns before this point.
        base.Init(m);
        if (createPanel)
        {
            CreateUI();
        }
        else Debug.LogWarning("[UI Controll] derived class " + gameObject.name + " not set to run, but was called. Did you forgot to set it to true? (expect errors)");
    }


    /// <summary>
    /// The order of calls is required. GetInfo must fill categoryItems before any loop over
    /// categories. CreateLevelPanels must run before CreateCategoriesPanels, because it stores each
    /// category's container ID through SetButtonTargetID and the category play buttons read that
    /// ID. It also fills listofLevelsCategories, which CheckAllPanels depends on.
    /// </summary>
    public void CreateUI()
    {
        
        GetInfo();
        
        
        CreateMainContainer();
        CreateCategoryBackButton();
        CreateLevelPanels();
        CreateCategoriesPanels();
        
        // Applies the current locks, category progress and trophy counts to the new panels, which
        // are created with placeholder texts, the default background shader and black cups.
        CheckAllPanels();
    }

    /// <summary>
    /// Walks the levels once in challengeLevels.Values order, with j as the flat index. It creates
    /// a UIInfoCategory whenever a new group starts and appends an empty UIInfoLevel to the current
    /// category. Example with groups 0,0,1: level 0 opens category 0 at slot 0, level 1 goes to
    /// slot 1, and level 2 opens category 1 at slot 0.
    /// </summary>
    private void GetInfo()
    {
        int j = 0;
        // Starts at -1 so that the first level with a group of 0 or more opens category 0.
        int categoryNumber = -1;
        int levelNumberInCategory=0;

        // Both arrays are sized to the level count, so every flat index produced by a walk over
        // Values fits them.
        levelPositionInCategory = new int[loader.gameDataHolder.challengeLevels.Count];
        listofLevelsCategories = new int[loader.gameDataHolder.challengeLevels.Count];
        foreach (var item in loader.gameDataHolder.challengeLevels.Values)
        {
            // The counter only moves up by one per new category, and a level whose group is equal
            // to or below the counter joins the latest category. The grouping therefore relies on
            // Values delivering levels ordered by group.
            if (item.group > categoryNumber)
            {

                // The slot counter restarts at 0 for each new category, which gives the slot
                // numbering stored in levelPositionInCategory.
                levelNumberInCategory = 0;
                categoryNumber++;
            
                UIInfoCategory tempC = new UIInfoCategory(categoryNumber, true);
                categoryItems.Add(tempC);
            }

            // The level record starts empty; CreateLevelPanels attaches its background, cups,
            // buttons and info items later.
            UIInfoLevel tempL = new UIInfoLevel();
            categoryItems[categoryNumber].GetSubItems().Add(tempL);
            // Only the slot is known at this point. The category index for position j is written
            // later, in CreateLevelPanels, where progresID follows the same order.
            levelPositionInCategory[j] = levelNumberInCategory;
            j++;
            levelNumberInCategory++;
        }
    }

	/// <summary>
	/// Creates the root container under the current IDM, at full width and 76% height, placed
	/// against the "mainMenuBelka" item. The same 76% figure is reused for each category's level
	/// container and in the panel height math.
	/// </summary>
	private void CreateMainContainer()
	{
		// "mainMenuBelka" has to be registered in UIItemsController before this runs, because the
		// container is positioned against its ID.
		int belkaID = UIItemsController.Instance.GetUIItem("mainMenuBelka").GetID();
		UIItem uiItem = new UIItem(IDM, "mainChallengeListContainer", 0, false, IDM, 
								   EsnapType.lowerLeft, EsnapType.upperLeft, new Vector3(0f, 0f, 1f), belkaID, 
								   default(Vector2), "100%,76%", 0, false, null, null, ETextureStyle.none, 
								   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false);
		
		// The returned ID is kept in mainContainer, and IDM then moves on so that the next item
		// gets a fresh ID.
		mainContainer = UIItemsController.Instance.CreateUIItem(uiItem);
		IDM++;
	}

	/// <summary>
	/// Adds a square back icon to the main container, anchored at its upper left. Its action is
	/// OpenPlay with the value 500.
	/// </summary>
	public void CreateCategoryBackButton()
	{
		// Square side is 10% of screen height; on a 1080×1920 screen that gives 192×192.
		Vector2 size = screenSize;
        size.y *= 0.1f;
        size.x = size.y;		

		UIItem uiItem = new UIItem(IDM, string.Empty, mainContainer, true, -1, 
								   EsnapType.upperLeft, EsnapType.lowerLeft, 
                                   new Vector3(0f, 0f, 1f), 0, size, 
                                   string.Empty, 0, false, "UISystem/icons/icon_back", null, 
                                   ETextureStyle.none, ELayuotChildren.none, null, null, 
                                   new UIAction(EMainActionType.OpenPlay, 500), null, false, ElistType.vertical, false);
		
		UIItemsController.Instance.CreateUIItem(uiItem);
		IDM++;
	}

    /// <summary>
    /// Builds one container per category, each holding a vertical layout of level panels between
    /// spacer strips. It also wires every created item into the level records and fills
    /// listofLevelsCategories. IDs come from a fixed range starting at 3500 rather than from IDM.
    /// </summary>
    void CreateLevelPanels()
    {
        // Each category uses 4 IDs (container, back button, layout, top spacer), then 22 per
        // level, then 2 for the closing spacer. Example: a first category with three levels takes
        // 3500–3503, level blocks at 3504, 3526 and 3548, the closing spacer at 3571, and the next
        // category starts at 3572.
        int currentUIID = 3500;
        // Running flat level index across all categories. Because GetInfo appended levels to
        // categories in Values order, iterating categories and then their levels reproduces that
        // same order, so progresID equals GetInfo's j for each level.
        int progresID = 0;

        // Square size for the per-category back button, 10% of screen height on each side.
        Vector2 size = screenSize;
        size.y *= 0.1f;
        size.x = size.y;

        // Spacer strip size: full screen width and 4% of screen height (0.1 × 0.4). On a 1920-high
        // screen that is 1080×76.8.
        Vector2 size1 = size;
        size1.x = screenSize.x;
        size1.y *= 0.4f;

        // The horizontal inset of each panel equals the spacer height, 76.8 in the example above.
        margin = size1.y;
        // Panel size is a third of the 76% container height, and full width minus the inset on
        // both sides. For 1080×1920 that is (1080 − 153.6) × 486.4 = 926.4 × 486.4, so three
        // panels fill one screen of the list.
        Vector2 size2 = screenSize;
        size2.y *= 0.76f;
        size2.y /= 3;
        size2.x -= (2 * margin);

        int container = UIItemsController.Instance.GetUIItem(mainContainer).GetID();
        // Cup icons are square at a quarter of the panel height (0.75 ÷ 3), so 486.4 gives
        // 121.6×121.6.
        Vector2 trophyIconSize = size2;
        trophyIconSize = size2;
        trophyIconSize.y *= 0.75f;
        trophyIconSize.y /= 3f;
        trophyIconSize.x = trophyIconSize.y;
       // Centre-to-centre step between the three stacked cups is 1.1 × the icon height. With 121.6
       // that is 133.76, which leaves a gap of about 12.16 between cups.
       float distanceBetweenThrophy = trophyIconSize.y*1.1f;
        for (int ii = 0; ii < categoryItems.Count; ii++)
        {
            // Per-category container at the current ID, 100% width by 76% height, positioned
            // against the main container. It is the target that the category's play button opens.
            int categoryContainerID = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID, string.Empty, 0, false,
                                                                                         -1, EsnapType.upperLeft, EsnapType.upperLeft,
                                                                                         new Vector3(0, 0, 1), container, default(Vector2),
                                                                                         "100%,76%", 0, false, null, null, ETextureStyle.none,
                                                                                         ELayuotChildren.none, null, null,
                                                                                         null, null, false, ElistType.vertical, false));
            // Stored on the category record so that CreateCategoriesPanels can put this ID into
            // the category play button's openID action.
            categoryItems[ii].SetButtonTargetID(categoryContainerID);

            // Back icon inside this category's container. Its openID action carries 3000 and this
            // container's ID, the same two IDs the category play button uses but in reverse order.
            UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 1, "caLevelsBackButton", currentUIID, true, -1,
                                                               EsnapType.upperLeft, EsnapType.lowerLeft,
                                                               new Vector3(0f, 0f, 1f), 0, size,
                                                               string.Empty, 0, false, "UISystem/icons/icon_back", null,
                                                               ETextureStyle.none, ELayuotChildren.none, null, null,
                                                               new UIAction(EMainActionType.openID, 3000, currentUIID, "challengeLevel", 0, transform), null, false, ElistType.vertical, false));

            // Layout child at offset +2 that fills the category container with an upVertical
            // layout; every level panel and spacer below is parented to it, so they stack top to
            // bottom in creation order.
            int levelsContainerLayoutCointainerID = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 2, string.Empty,
                                                                                                       currentUIID, false, currentUIID, EsnapType.upperLeft, EsnapType.upperLeft,
                                                                                                       new Vector3(0, 0, 1), 0, default(Vector2),
                                                                                                       "100%,100%", 0, false, null, null, ETextureStyle.none,
                                                                                                       ELayuotChildren.upVertical, null, null, null, null, true, ElistType.vertical, false));

            // Top spacer at +3, so the first level panel starts one strip below the top edge.
            UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 3, string.Empty, levelsContainerLayoutCointainerID, false, -1,
                                                               EsnapType.upperLeft, EsnapType.upperLeft, default(Vector3), 0, size1, string.Empty, 0,
                                                               false, null, null, ETextureStyle.none, ELayuotChildren.none, null, null, null, null,
                                                               false, ElistType.vertical, false));
            // Skips the four IDs just used; the first level block starts at the old value + 4.
            currentUIID += 4;

            // Each level takes 22 consecutive IDs from currentUIID. Offset 0 is the background, +1
            // the left strip with cups at +3, +17 and +21, and +2 the right strip. The right strip
            // holds the play group at +4 to +6, the water group at +7 to +10, the VIP group at +11
            // to +14, the name at +15, the timer at +16 and the points group at +18 and +19, with
            // +20 as the trailing spacer.
            for (int j = 0; j < categoryItems[ii].GetSubItems().Count; j++)
            {
                // Background picture of the level, inset horizontally by margin; the texture path
                // is "UISystem/" followed by the level's texture string, with the level looked up
                // by progresID.
                int levelContainerID = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID, string.Empty, levelsContainerLayoutCointainerID, true, -1,
                                                                                          EsnapType.upperLeft, EsnapType.upperLeft,
                                                                                          new Vector3(margin, 0, 1), 0, size2,
                                                                                          string.Empty, 0, false, "UISystem/" + loader.gameDataHolder.GetLevel(progresID, "challengeLevel").GetLevelTextureAsString(),
																					      null, ETextureStyle.v2_retainAspectRatioCropToCenter, 
                                                                                          ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
				// The background transform is passed to sclaeScript.CorectScale with the
				// crop-to-center mode that matches the item's texture style.
				sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(levelContainerID).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

                // Left strip covering 8% of the panel width with a tiled grey gradient; the three
                // cups are its children.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 1, string.Empty, currentUIID, true, -1,
                                                                   EsnapType.upperLeft, EsnapType.upperLeft,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "8%,100%", 0, false, "UISystem/other/grey_gradient_small", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

                // Right strip covering 18% of the panel width, anchored upper right; the buttons,
                // name bar, timer and points text are its children.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 2, string.Empty, currentUIID, true, -1,
                                                                   EsnapType.upperRight, EsnapType.upperRight,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "18%,100%", 0, false, "UISystem/other/grey_gradient_small", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

                // Top cup, pushed up by one cup step from the strip's centre and registered as
                // trophy slot 0. The middle cup at +17 is slot 1 and the lower cup at +21, pushed
                // down, is slot 2. UpdateLevelTrophyIcon turns them gold in that order, top first.
                int levelTrophyUp = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 3, string.Empty, currentUIID + 1, true, -1,
                                                                                           EsnapType.middleCenter, EsnapType.middleCenter,
                                                                                           new Vector3(0, distanceBetweenThrophy, 1), 0, trophyIconSize,
                                                                                           string.Empty, 0, false, "UISystem/icons/icon_cup_black", null,
                                                                                           ETextureStyle.none, ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetTrophies(UIItemsController.Instance.GetUIItem(levelTrophyUp), 0);
                int levelTrophyMiddle = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 17, string.Empty, currentUIID + 1, true, -1,
                                                                                           EsnapType.middleCenter, EsnapType.middleCenter,
                                                                                           new Vector3(0, 0, 1), 0, trophyIconSize,
                                                                                           string.Empty, 0, false, "UISystem/icons/icon_cup_black", null,
                                                                                           ETextureStyle.none, ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetTrophies(UIItemsController.Instance.GetUIItem(levelTrophyMiddle), 1);
                int levelTrophyDown = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 21, string.Empty, currentUIID + 1, true, -1,
                                                                                           EsnapType.middleCenter, EsnapType.middleCenter,
                                                                                           new Vector3(0 , -distanceBetweenThrophy, 1), 0, trophyIconSize,
                                                                                           string.Empty, 0, false, "UISystem/icons/icon_cup_black", null,
                                                                                           ETextureStyle.none, ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetTrophies(UIItemsController.Instance.GetUIItem(levelTrophyDown), 2);

                // The background is kept so LockLevelButton can swap its shader, and the top cup
                // is also kept through SetTrophy.
                categoryItems[ii].GetSubItems()[j].SetBCGImageItem(UIItemsController.Instance.GetUIItem(levelContainerID));
                categoryItems[ii].GetSubItems()[j].SetTrophy(UIItemsController.Instance.GetUIItem(levelTrophyUp));

                // Green play button filling the bottom 35% of the right strip; its playLevel
                // action carries progresID, the flat level index.
                int levelButtonPlay = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 4, string.Empty, currentUIID + 2, true, -1,
                                                                EsnapType.lowerRight, EsnapType.lowerRight,
                                                                new Vector3(0, 0, 1), 0, new Vector2(),
                                                                "100%,35%", 0, false, "UISystem/buttons/button_green", null, ETextureStyle.tileX, 
                                                                ELayuotChildren.none, null, null, 
																new UIAction(EMainActionType.playLevel, 0, 0, "challengeLevel", progresID), null, false, ElistType.vertical, false));

                // Play icon placed against the button's right middle, at cup size.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 5, string.Empty, currentUIID + 4, true, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(0, 0, 1), 0, trophyIconSize, 
                                                                   string.Empty, 0, false, "UISystem/icons/icon_play", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

                // "Play" label against the button's left middle; its texture argument is set, but
                // its content is the text item.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 6, string.Empty, currentUIID + 4, false, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleLeft,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "50%,35%", 0, false, "UISystem/icons/icon_play", null, ETextureStyle.none,
                                                                   ELayuotChildren.none, null, new UITextItem("Play", 4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));

                categoryItems[ii].GetSubItems()[j].SetLevelButtonPlay(UIItemsController.Instance.GetUIItem(levelButtonPlay));

                // Water unlock button in the same spot as the play button and with the same
                // playLevel action. Visibility decides which of the three buttons is showing.
                int levelButtonLockWater = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 7, string.Empty, currentUIID + 2, true, -1,
                                                                EsnapType.lowerRight, EsnapType.lowerRight,
                                                                new Vector3(0, 0, 1), 0, new Vector2(),
                                                                "100%,35%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                ELayuotChildren.none, null, null, 
																new UIAction(EMainActionType.playLevel, 0, 0, "challengeLevel", progresID), null, false, ElistType.vertical, false));

                // Water icon shifted 10 units left inside the orange button.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 8, string.Empty, currentUIID + 7, true, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(-10, 0, 1), 0, trophyIconSize,
                                                                   string.Empty, 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none,
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

                // Cost label built as costToUnlockWater followed by "x", placed to the left of the
                // water icon.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 9, string.Empty, currentUIID + 8, false, -1,
                                                                   EsnapType.middleLeft, EsnapType.middleRight,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "50%,35%", 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none,
                                                                   ELayuotChildren.none, null,
                                                                   new UITextItem("" + loader.gameDataHolder.GetLevel(progresID, "challengeLevel").costToUnlockWater + "x",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));


                // "Unlock" caption on the left half of the water button.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 10, string.Empty, currentUIID + 7, false, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleLeft,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, new UITextItem("Unlock",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetLevelButtonLockWater(UIItemsController.Instance.GetUIItem(levelButtonLockWater));

                // VIP unlock button, again in the play button's spot with the same playLevel
                // action. LockLevelButton shows it when a level is locked by points.
                int levelButtonLockVip = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 11, string.Empty, currentUIID + 2, true, -1,
                                                                                            EsnapType.lowerRight, EsnapType.lowerRight,
                                                                                            new Vector3(0, 0, 1), 0, new Vector2(),
                                                                                            "100%,35%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                                            ELayuotChildren.none, null, null,
																							new UIAction(EMainActionType.playLevel, 0, 0, "challengeLevel", progresID), null, false, ElistType.vertical, false));


                // VIP card icon shifted 5 units left inside the button.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 12, string.Empty, currentUIID + 11, true, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(-5, 0, 1), 0, trophyIconSize,
                                                                   string.Empty, 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none,
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

                // Kept through SetLevelButtonVIpText because LockLevelButton rewrites it. The
                // initial text is sumOfCostVip followed by "x", and the later rewrite drops the
                // "x".
                int levelButtonVipText = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 13, string.Empty, currentUIID + 12, false, -1,
                                                                   EsnapType.middleLeft, EsnapType.middleRight,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "50%,35%", 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none,
                                                                   ELayuotChildren.none, null, new UITextItem("" + loader.gameDataHolder.GetLevel(progresID, "challengeLevel").sumOfCostVip + "x",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));

                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 14, string.Empty, currentUIID + 11, false, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleLeft,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, new UITextItem("Unlock",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetLevelButtonLockVip(UIItemsController.Instance.GetUIItem(levelButtonLockVip));
                categoryItems[ii].GetSubItems()[j].SetLevelButtonVIpText(UIItemsController.Instance.GetUIItem(levelButtonVipText));

                // Both lock buttons start hidden, so each level shows only its play button until
                // CheckAllPanels applies the real state.
                categoryItems[ii].GetSubItems()[j].GetLevelButtonWater().GetTransform().gameObject.SetActive(false);
                categoryItems[ii].GetSubItems()[j].GetLevelButtonVipCard().GetTransform().gameObject.SetActive(false);

                // Name bar across the top 20% of the right strip. The number is the 1-based slot
                // within the category, not the global index, so the first level of every category
                // reads "1 …".
                int levelInfoName = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 15, string.Empty, currentUIID + 2, false, -1,
                                                                   EsnapType.upperLeft, EsnapType.upperLeft,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "100%,20%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null,
                                                                   new UITextItem("" + (j + 1) + " " + loader.gameDataHolder.GetLevel(progresID, "challengeLevel").GetName(),//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32), default(Rect), ETextScaleType.scaleXY), 
                                                                   null, null, false, ElistType.vertical, false));
                // The tag is set on the text mesh's transform. Unity only accepts tags defined in
                // the project's tag list, so "ChallengePanel" must exist there.
                UIItemsController.Instance.GetUIItem(levelInfoName).GetText().GetTextMesh().transform.tag = "ChallengePanel";

                // Timer box placed against the play button (its lower-left snapped to the button's
                // upper-left); the placeholder text is replaced in LockLevelButton when the level
                // is time-locked.
                int levelInfoTimer = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 16, string.Empty, currentUIID + 2, false, -1,
                                                                   EsnapType.upperLeft, EsnapType.lowerLeft,
                                                                   new Vector3(0, 0, 1), levelButtonPlay, new Vector2(),
                                                                   "100%,45%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null,
                                                                   new UITextItem("Wait\n 00h:00m:00s",//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter)                                                                   
                                                                   , null, null, false, ElistType.vertical, false));


                // Shows requiredPoints for the level next to a white cup. LockLevelButton shows it
                // only for the points lock and hides it for the other two states.
                int levelInfoXP = UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 18, string.Empty, currentUIID + 2, false, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "40%,35%", 0, false, "UISystem/icons/icon_cup_white", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, new UITextItem("" + loader.gameDataHolder.GetLevel(progresID, "challengeLevel").requiredPoints,//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleRight, default(Color32), default(Rect), ETextScaleType.none), null, null, false, ElistType.vertical, false));


                // White cup icon placed against the left side of the points text.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 19, string.Empty, currentUIID + 18, true, -1,
                                                                   EsnapType.middleRight, EsnapType.middleLeft,
                                                                   new Vector3(0, 0, 1), 0, trophyIconSize,
                                                                   string.Empty, 0, false, "UISystem/icons/icon_cup_white", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
                categoryItems[ii].GetSubItems()[j].SetLevelInfoName(UIItemsController.Instance.GetUIItem(levelInfoName));
                categoryItems[ii].GetSubItems()[j].SetLevelInfoTimer(UIItemsController.Instance.GetUIItem(levelInfoTimer));
                categoryItems[ii].GetSubItems()[j].SetLevelInfoXP(UIItemsController.Instance.GetUIItem(levelInfoXP));

                // Spacer at +20 after each panel inside the layout, so consecutive panels are
                // separated by one strip height.
                UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 20, string.Empty, levelsContainerLayoutCointainerID, false, -1,
                                                                   EsnapType.lowerLeft, EsnapType.lowerLeft,
                                                                   new Vector3(), 0, size1, string.Empty, 0,
                                                                   false, null, null, ETextureStyle.none, ELayuotChildren.none, null,
                                                                   null, null, null, false, ElistType.vertical, false));


                // Moves to the next 22-ID block. Offsets +5 to +21 are taken as fixed offsets from
                // the block start, so the block size has to stay at least 22.
                currentUIID += 22;
                // This is where a level's category index is recorded; progresID is the same flat
                // index that GetInfo used for levelPositionInCategory.
                listofLevelsCategories[progresID] = ii;
                progresID++;
            }
            // Closing spacer at currentUIID + 1; adding 2 afterwards skips both that ID and the
            // unused one before it.
            UIItemsController.Instance.CreateUIItem(new UIItem(currentUIID + 1, string.Empty, levelsContainerLayoutCointainerID, false, -1,
                                                                                            EsnapType.upperLeft, EsnapType.upperLeft,
                                                                                            default(Vector3), 0, size1, string.Empty, 0, false, null, null,
                                                                                            ETextureStyle.none, ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
            currentUIID += 2;
        }
    }


    /// <summary>
    /// Builds the scrolling list of category panels under the main container using fixed IDs: 3003
    /// for the list, 3004 for its top spacer, then 22-ID blocks from 3005. Each panel's play button
    /// opens the container that CreateLevelPanels made for that category.
    /// </summary>
    void CreateCategoriesPanels()
    {

        // Here size is the spacer strip (full width, 4% of screen height), not a square; margin
        // and the panel and cup sizes are computed exactly as in CreateLevelPanels.
        Vector2 size = screenSize;
        size.y *= 0.1f;
        size.x = screenSize.x;
        size.y *= 0.4f;

        margin = size.y;
        Vector2 size2 = screenSize;
        size2.y *= 0.76f;
        size2.y /= 3;
        size2.x -= (2 * margin);

        Vector2 trophyIconSize = size2;
        trophyIconSize = size2;
        trophyIconSize.y *= 0.75f;
        trophyIconSize.y /= 3f;
        trophyIconSize.x = trophyIconSize.y;

        // List container with the fixed ID 3003 and an upVertical layout. Its children name 3003
        // directly instead of using the returned ID, so the literal and the child references must
        // stay in step.
        int container = UIItemsController.Instance.CreateUIItem(new UIItem(3003, string.Empty, mainContainer, false, -1,
                                                                           EsnapType.upperLeft, EsnapType.upperLeft,
                                                                           new Vector3(0, 0, 1), 0, default(Vector2),
                                                                           ("100%,100%"), 0, false, null, null, ETextureStyle.none, 
																		   ELayuotChildren.upVertical, null, null, null, null, true, ElistType.vertical, false));
        // Names the GameObject so the list can be recognised in the scene hierarchy.
        UIItemsController.Instance.GetUIItem(container).GetTransform().name = "Challenge categories List";

        // Top spacer 3004 in the list, one strip high.
        UIItemsController.Instance.CreateUIItem(new UIItem(3004, string.Empty, 3003, false, -1,
                                                                   EsnapType.upperLeft, EsnapType.upperLeft,
                                                                   default(Vector3), 0, size, string.Empty, 0, false, null, null, ETextureStyle.none, ELayuotChildren.none, 
                                                                   null, null, null, null, false, ElistType.vertical, false));
        // IDM is set to 3005 here, so IDs taken earlier from IDM don't carry over. Categories get
        // blocks at 3005, 3027, 3049 and so on.
        IDM = 3005;

        // Five background images cycled by category index; i % 5 makes the sixth category reuse
        // the first image.
        string[] images = { "stadiums/1_Italy", "stadiums/2_France", "stadiums/3_Brasil", "stadiums/4_Ghana", "stadiums/5_Spain" };

        for (int i = 0; i < categoryItems.Count; i++)
        {
            // Category background, inset by margin and scaled with crop-to-center like the level
            // backgrounds.
            int levelContainerID = UIItemsController.Instance.CreateUIItem(new UIItem(IDM, string.Empty, 3003, true, -1,
                                                                                      EsnapType.upperLeft, EsnapType.upperLeft,
                                                                                      new Vector3(margin, 0, 1), 0, size2,
                                                                                      string.Empty, 0, false, 
																					  "UISystem/" + images[i % images.Length] , null, ETextureStyle.v2_retainAspectRatioCropToCenter, 
                                                                                      ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
			sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(levelContainerID).GetTransform(), TempSclale.retainAspectRatioCropToCenter);
            // Left strip at 16% width; unlike the level panel it holds a progress label instead of
            // cups.
            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 1, string.Empty, IDM, true, -1,
                                                               EsnapType.upperLeft, EsnapType.upperLeft, new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "16%,100%", 0, false, "UISystem/other/grey_gradient_small", null, ETextureStyle.tileX, ELayuotChildren.none,
                                                               null, null, null, null, false, ElistType.vertical, false));

            int levelTrophyButton = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 2, string.Empty, IDM + 1, true, -1,
                                                               EsnapType.middleCenter, EsnapType.middleCenter,
                                                               new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "100%,100%", 0, false, "UISystem/other/grey_gradient_small", null, ETextureStyle.tileX, 
                                                               ELayuotChildren.none, null,
                                                                new UITextItem(" Progress \n" + "0" + "%",//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));

            // Right strip at 18% width, holding the button and info items of the category.
            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 3, string.Empty, IDM, true, -1,
                                                               EsnapType.upperRight, EsnapType.upperRight,
                                                               new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "18%,100%", 0, false, "UISystem/other/grey_gradient_small", null, ETextureStyle.tileX, 
                                                               ELayuotChildren.none, null, null, 
																null, null, false, ElistType.vertical, false));
            categoryItems[i].GetThisUIItem().SetBCGImageItem(UIItemsController.Instance.GetUIItem(levelContainerID));
            categoryItems[i].GetThisUIItem().SetTrophy(UIItemsController.Instance.GetUIItem(levelTrophyButton));

            // Play button whose openID action carries the category container ID saved in
            // CreateLevelPanels, followed by 3000; this is why CreateLevelPanels has to run first.
            int categoryButtonPlay = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 4, string.Empty, IDM + 3, true, -1,
                                                               EsnapType.lowerRight, EsnapType.lowerRight,
                                                               new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "100%,35%", 0, false, "UISystem/buttons/button_green", null, ETextureStyle.tileX, ELayuotChildren.none,
                                                               null, null, 
															   new UIAction(EMainActionType.openID, categoryItems[i].GetButtonTargetID(), 3000, "challengeLevel", 0, transform), 
															   null, false, ElistType.vertical, false));

            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 5, string.Empty, IDM + 4, true, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(0, 0, 1), 0, trophyIconSize, 
                                                                   string.Empty, 0, false, "UISystem/icons/icon_play", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 6, string.Empty, IDM + 4, false, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleLeft,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "50%,35%", 0, false, "UISystem/icons/icon_play", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, new UITextItem("Play",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));


            UIItemsController.Instance.GetUIItem(categoryButtonPlay).GetTransform();
            categoryItems[i].GetThisUIItem().SetLevelButtonPlay(UIItemsController.Instance.GetUIItem(categoryButtonPlay));

            int categoryButtonLockWater = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 7, string.Empty, IDM + 3, true, -1,
                                                               EsnapType.lowerRight, EsnapType.lowerRight,
                                                               new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "100%,35%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, ELayuotChildren.none,
                                                               null, null, null, null, false, ElistType.vertical, false));

            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 8, string.Empty, IDM + 7, true, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleRight,
                                                                    new Vector3(-10, 0, 1), 0, trophyIconSize,
                                                                    string.Empty, 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

            // Fixed "10x" cost text; no method here changes it for categories.
            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 9, string.Empty, IDM + 8, false, -1,
                                                                    EsnapType.middleLeft, EsnapType.middleRight,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, new UITextItem("10x",//text 
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32), default(Rect), ETextScaleType.none), 
																	null, null, false, ElistType.vertical, false));


            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 10, string.Empty, IDM + 7, false, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleLeft,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_water", null, ETextureStyle.none, 
                                                                    ELayuotChildren.none, null, new UITextItem("Unlock",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32), default(Rect), ETextScaleType.none), null, null, false, ElistType.vertical, false));

            categoryItems[i].GetThisUIItem().SetLevelButtonLockWater(UIItemsController.Instance.GetUIItem(categoryButtonLockWater));

            // Category VIP button, also without an action, in the same spot as the play button.
            int categoryButtonLockVip = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 11, string.Empty, IDM + 3, true, -1,
                                                               EsnapType.lowerRight, EsnapType.lowerRight,
                                                               new Vector3(0, 0, 1), 0, new Vector2(),
                                                               "100%,35%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, ELayuotChildren.none,
                                                               null, null, null, null, false, ElistType.vertical, false));


            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 12, string.Empty, IDM + 11, true, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleRight,
                                                                    new Vector3(-5, 0, 1), 0, trophyIconSize,
                                                                    string.Empty, 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));

            // Fixed "xx" placeholder text next to the VIP icon.
            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 13, string.Empty, IDM + 12, false, -1,
                                                                    EsnapType.middleLeft, EsnapType.middleRight,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none,
                                                                    ELayuotChildren.none, null, new UITextItem("xx",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32), default(Rect), ETextScaleType.none), null, null, false, ElistType.vertical, false));

            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 14, string.Empty, IDM + 11, false, -1,
                                                                    EsnapType.middleCenter, EsnapType.middleLeft,
                                                                    new Vector3(0, 0, 1), 0, new Vector2(),
                                                                    "50%,35%", 0, false, "UISystem/icons/icon_vip_card", null, ETextureStyle.none, 
                                                                    ELayuotChildren.none, null, new UITextItem("Unlock",//text
                                                                                  4, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32), default(Rect), ETextScaleType.none), null, null, false, ElistType.vertical, false));


            categoryItems[i].GetThisUIItem().SetLevelButtonLockVip(UIItemsController.Instance.GetUIItem(categoryButtonLockVip));

            // Both lock buttons are hidden right after creation, so each category shows its play
            // button.
            categoryItems[i].GetThisUIItem().GetLevelButtonWater().GetTransform().gameObject.SetActive(false);
            categoryItems[i].GetThisUIItem().GetLevelButtonVipCard().GetTransform().gameObject.SetActive(false);

            //overlay
            int levelInfoName = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 15, string.Empty, IDM + 3, false, -1,
                                                                   EsnapType.upperCenter, EsnapType.upperCenter,
                                                                   new Vector3(0, 0, 1), 0, new Vector2(),
                                                                   "95%,20%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null,
                                                                   new UITextItem("Category " + (i + 1),//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));

            // Timer box at the upper left, shifted 40 units up. LockCategory only ever hides it.
            int levelInfoTimer = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 16, string.Empty, IDM + 3, false, -1,
                                                                   EsnapType.upperLeft, EsnapType.upperLeft,
                                                                   new Vector3(0, 40, 1), 0, new Vector2(),
                                                                   "95%,20%", 0, false, "UISystem/buttons/button_orange", null, ETextureStyle.tileX, 
                                                                   ELayuotChildren.none, null,
                                                                   new UITextItem("Wait\n 00h:00m:00s",//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter)                                                                   ,null, null, false, ElistType.vertical, false));


            // Points box sized with plain numbers ("50,32") rather than percentages, with a fixed
            // "Xp" text. Its icon at +19 is likewise "32,32".
            int levelInfoXP = UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 18, string.Empty, IDM + 3, false, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleRight,
                                                                   new Vector3(20, 0, 1), 0, new Vector2(),
                                                                   "50,32", 0, false, "UISystem/icons/icon_points", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, new UITextItem("Xp",//text
                                                                                  3, EFontStyle.ExoBold, EsnapType.middleCenter), null, null, false, ElistType.vertical, false));


            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 19, string.Empty, IDM + 18, true, -1,
                                                                   EsnapType.middleCenter, EsnapType.middleLeft,
                                                                   new Vector3(20, 0, 1), 0, new Vector2(),
                                                                   "32,32", 0, false, "UISystem/icons/icon_points", null, ETextureStyle.none, 
                                                                   ELayuotChildren.none, null, null, null, null, false, ElistType.vertical, false));
            //helper
            categoryItems[i].GetThisUIItem().SetLevelInfoName(UIItemsController.Instance.GetUIItem(levelInfoName));
            categoryItems[i].GetThisUIItem().SetLevelInfoTimer(UIItemsController.Instance.GetUIItem(levelInfoTimer));
            categoryItems[i].GetThisUIItem().SetLevelInfoXP(UIItemsController.Instance.GetUIItem(levelInfoXP));

            // Spacer after each category panel inside the list.
            UIItemsController.Instance.CreateUIItem(new UIItem(IDM + 20, string.Empty, 3003, false, -1,
                                                                   EsnapType.lowerLeft, EsnapType.lowerLeft,
                                                                   new Vector3(), 0, size, string.Empty, 0,
                                                                   false, null, null, ETextureStyle.none, ELayuotChildren.none, null,
                                                                   null, null, null, false, ElistType.vertical, false));
            // Same 22-ID block size as the level panels, even though +17 and +21 are not used
            // here.
            IDM += 22;
        }

        // Final spacer at IDM, which after the loop is the first ID past the last category block.
        UIItemsController.Instance.CreateUIItem(new UIItem(IDM, string.Empty, 3003, false, -1,
                                                                   EsnapType.lowerLeft, EsnapType.lowerLeft,
                                                                   default(Vector3), 0, size, string.Empty, 0, false, null, null, ETextureStyle.none, ELayuotChildren.none, 
                                                                   null, null, null, null, false, ElistType.vertical, false));
    }
    /// <summary>
    /// Refreshes every level panel and its category in Values order, with i as the flat index,
    /// matching how the index arrays were filled.
    /// </summary>
    public void CheckAllPanels()
    {
        int i = 0;
        foreach (var item in loader.gameDataHolder.challengeLevels.Values)
        {
            UpdateOneLevel(item, i);
            // Called with unlockPlay for every level, so each category ends up with its play
            // button shown and its lock buttons, timer and points hidden. A category is set once
            // per level it contains.
            LockCategory(i, false, false, true);
            i++;
        }
    }

    /// <summary>
    /// Decides the level's lock state, switches the level's buttons to match, then refreshes its
    /// category's progress and its cups.
    /// </summary>
    public void UpdateOneLevel(Level l, int levelPointer)
    {
        bool locked = false;
        int myscore = loader.playerDataHolder.globalScore;
        // Points lock applies only when the level is flagged isLockedByPoints and requiredPoints
        // exceeds globalScore. Example: required 500 with a score of 300 shows the VIP button.
        if (l.requiredPoints > myscore && l.isLockedByPoints)
        {
            LockLevelButton(l,levelPointer, false,true,false);

            locked = true;
        }
        // Checked after the points lock. If both apply, this second call wins for the buttons
        // (water shown, VIP and play hidden, timer shown, points hidden), and the background stays
        // grayscale from either call.
        if (l.isLockedByTime)
        {
            LockLevelButton(l, levelPointer, true,false,false);

            locked = true;
        }
        // Only a level with neither lock gets its play button and normal shader back.
        if (!locked)
        {
            LockLevelButton(l, levelPointer, false,false,true);


        }
        // Recomputes the whole category on each call; during CheckAllPanels that means walking all
        // levels once per level.
        UpdateCategoryPercentText(levelPointer, l.progresPercent);
        UpdateLevelTrophyIcon(levelPointer, l.scoreTrophies);
    }

    /// <summary>
    /// Sets the category panel's three buttons to the given flags, with the category found from a
    /// flat level index.
    /// </summary>
    public void LockCategory(int levelNumber,  bool lockWater = false, bool lockVip = false, bool unlockPlay = false)
    {
        int categoryPointer = listofLevelsCategories[levelNumber];

        categoryItems[categoryPointer].GetThisUIItem().GetLevelButtonPlay().GetTransform().gameObject.SetActive(unlockPlay);
        categoryItems[categoryPointer].GetThisUIItem().GetLevelButtonWater().GetTransform().gameObject.SetActive(lockWater);
        categoryItems[categoryPointer].GetThisUIItem().GetLevelButtonVipCard().GetTransform().gameObject.SetActive(lockVip);

        // Only the unlock path hides the timer and points; with a lock flag they keep whatever
        // visibility they had.
        if (unlockPlay)
        {

            categoryItems[categoryPointer].GetThisUIItem().GetLevelInfoTimer().GetTransform().gameObject.SetActive(false);
            categoryItems[categoryPointer].GetThisUIItem().GetLevelInfoXP().GetTransform().gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Writes the category's share of earned cups, floored to a whole percentage, into its progress
    /// label.
    /// </summary>
    public void UpdateCategoryPercentText(int levelNumber, float score)
    {
        int categoryPointer = listofLevelsCategories[levelNumber];

        int categoryTrophiesCounter = 0;
        int categoryProgresStepCounterCounter = 0;
        // The counter walks Values in step with listofLevelsCategories, which relies on Values
        // having the same order as when the array was filled.
        foreach (var item in loader.gameDataHolder.challengeLevels.Values)
        {
            if (listofLevelsCategories[categoryProgresStepCounterCounter] == categoryPointer)
            {
                categoryTrophiesCounter += item.scoreTrophies;
            }
            categoryProgresStepCounterCounter++;
        }


        // Every category holds at least one level, because a category is only created when a level
        // arrives, so the divisor is never zero. Example: five levels give 15 possible cups, and 7
        // earned gives 46.67%.
        float maxPossibleTrophies = (categoryItems[categoryPointer].GetSubItems().Count) * 3;
        float pertent = ((float)categoryTrophiesCounter / maxPossibleTrophies);
        pertent *= 100;
        // Floors 46.67 to 46. The result is stored back in a float but prints without decimals
        // because it is a whole number.
        pertent = Mathf.FloorToInt(pertent);
        categoryItems[categoryPointer].GetThisUIItem().GetTrophy().GetText().GetTextMesh().text = " Progress: \n" + pertent + "%";
    }
    /// <summary>
    /// Applies one of three states to a level panel, found through both index arrays. Points lock
    /// shows VIP and points, time lock shows water and the timer, and unlock shows play and hides
    /// both info items. The branches run in order, so with several flags the later one wins for
    /// shared items.
    /// </summary>
    public void LockLevelButton(Level l, int levelNumber, bool lockWater = false, bool lockVip = false, bool unlockPlay = false)
    {
        int categoryPointer = listofLevelsCategories[levelNumber];
        int levelCategoryPointer = levelPositionInCategory[levelNumber];
        categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelButtonPlay().GetTransform().gameObject.SetActive(unlockPlay);
        categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelButtonWater().GetTransform().gameObject.SetActive(lockWater);
        categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelButtonVipCard().GetTransform().gameObject.SetActive(lockVip);
        
        if (lockVip)
        {

            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoXP().GetTransform().gameObject.SetActive(true);
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoTimer().GetTransform().gameObject.SetActive(false);
            // Shader.Find only returns shaders that are included in the build, so this grayscale
            // shader must be part of it for the lock look to apply.
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetBCGImageItem().GetTransform().renderer.material.shader = Shader.Find("ZensaZo/SimpleGrayscale");
            // Replaces the creation-time "…x" text with sumOfCostVip alone.
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelButtonVipText().GetText().GetTextMesh().text = "" + l.sumOfCostVip;
        }
        if (lockWater)
        {
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoXP().GetTransform().gameObject.SetActive(false);
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoTimer().GetTransform().gameObject.SetActive(true);
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetBCGImageItem().GetTransform().renderer.material.shader = Shader.Find("ZensaZo/SimpleGrayscale");
            // Remaining wait time, taken from the level's span in seconds and formatted by
            // GlobalHelper.ConvertFlotToTime. The level is looked up through the ELevelType
            // overload, not the string one used while building.
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoTimer().GetText().GetTextMesh().text = "Wait\n" + GlobalHelper.ConvertFlotToTime((float)loader.gameDataHolder.GetLevel(levelNumber,ELevelType.challengeLevel).span.TotalSeconds);
        }
        if (unlockPlay)
        {
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoXP().GetTransform().gameObject.SetActive(false);
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetLevelInfoTimer().GetTransform().gameObject.SetActive(false);
            // Restores the unlit transparent shader, undoing the grayscale from either lock.
            categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetBCGImageItem().GetTransform().renderer.material.shader = Shader.Find("Unlit/Transparent");
        }

    }

    /// <summary>
    /// Shows trophyNumber gold cups from the top (slots 0, 1, 2) and black cups for the rest.
    /// </summary>
    public void UpdateLevelTrophyIcon(int levelNumber, int trophyNumber)
    {
        int categoryPointer = listofLevelsCategories[levelNumber];
        int levelCategoryPointer = levelPositionInCategory[levelNumber];
        // Both textures are loaded through Resources on every call, which means once per level
        // during CheckAllPanels.
        Texture2D trophyBlackTex = Resources.Load("Textures/UISystem/icons/icon_cup_black", typeof(Texture2D)) as Texture2D;
        Texture2D trophyGoldTex = Resources.Load("Textures/UISystem/icons/icon_cup_gold", typeof(Texture2D)) as Texture2D;

        // Values 0 to 3 set all three cups; for example, 2 makes the top and middle cups gold and
        // the lower one black. Any other value hits the default branch and leaves the cups as they
        // were.
        switch (trophyNumber)
        {



            case 0:
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(0).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(1).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(2).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                break;

            case 1:
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(0).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(1).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(2).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                break;
            case 2:
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(0).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(1).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(2).GetTransform().renderer.material.mainTexture = trophyBlackTex;
                break;
            case 3:
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(0).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(1).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                categoryItems[categoryPointer].GetSubItems()[levelCategoryPointer].GetTrophies(2).GetTransform().renderer.material.mainTexture = trophyGoldTex;
                break;
            default:
                break;
        }
    }
}
