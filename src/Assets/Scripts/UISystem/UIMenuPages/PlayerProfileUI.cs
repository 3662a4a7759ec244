using UnityEngine;

public class PlayerProfileUI : UIControl
{
    public Player p;

    private int playerBox;
    private int mainPlayerContainer;
    private int[][] buttons = new int[3][];
    private int chosedCountryName;

    public Transform[] playerPrefabs;
    private Transform playerModel;
    public Transform playerShadow;

    /// <summary>
    /// If createPanel is false nothing is built and only a warning is logged. Later calls such as
    /// ChangePlayerNationality then work on unset fields.
    /// </summary>
    public override void Init(MainLoader m)
    {
        base.Init(m);
        if (createPanel)
        {
            PrepareData();
        }
        else
        {
            Debug.LogWarning("[UI Controll] derived class " + name + " not set to run, but was called. Did you forgot to set it to true? (expect errors)");
        }
    }

    /// <summary>
    /// Order matters. GetPlayerData fills p, which the last step reads. MakeMainContainer sets the
    /// container that MakeUI measures. MakeUI creates playerBox and advances IDM, both of which
    /// CreatePlayerModel depends on. ChangePlayerNationality needs playerModel and
    /// chosedCountryName, so it runs last.
    /// </summary>
    private void PrepareData()
    {
        buttons[0] = new int[2];
        buttons[1] = new int[2];
        buttons[2] = new int[2];

        GetPlayerData();
        MakeMainContainer();
        MakeUI();
        CreatePlayerModel();
        ChangePlayerNationality(p.nationalityType);
    }

    /// <summary>
    /// Each missing link leaves p at whatever value it already had, for example one assigned in the
    /// inspector.
    /// </summary>
    private void GetPlayerData()
    {
        if (loader == null)
        {
            return;
        }

        if (loader.playerDataHolder == null)
        {
            return;
        }

        if (loader.playerDataHolder.player == null)
        {
            return;
        }

        p = loader.playerDataHolder.player;
    }

    /// <summary>
    /// This container sits under the "mainMenuBelka" item and keeps that area free above it. It
    /// fills the full width and 76% of the height, and its ID also serves as its entity ID.
    /// </summary>
    private void MakeMainContainer()
    {
        int upperMenu = UIItemsController.Instance.GetUIItem("mainMenuBelka").GetID();

        mainPlayerContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM, // ID
                string.Empty, // NAME
                0, // PARENT
                false, // HAS BAKGROUNDIMAGE
                IDM, // ENTITY ID
                EsnapType.lowerLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 0), // LOCAL OFFSET POSITION
                upperMenu, // FIXED AREA ABOVE (0=no such area)
                default(Vector2), // FIXED SIZE
                "100%,76%",  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
    }

    private void MakeUI()
    {
        // Example with a 1000x600 container: buttonSize becomes 100x600, offset is 18, and
        // playerBoxSize is (1000-100)*0.5-18 = 432 wide and 600-18 = 582 high.
        Vector2 buttonSize = UIItemsController.Instance.GetUIItem(mainPlayerContainer).GetSize();
        buttonSize.x *= 0.1f;

        Vector2 playerBoxSize = UIItemsController.Instance.GetUIItem(mainPlayerContainer).GetSize();
        playerBoxSize.x -= buttonSize.x;
        playerBoxSize.x *= 0.5f;
        // The gap is 3% of the height, and it is used on both axes, so spacing stays uniform
        // wherever it appears below.
        float offset = playerBoxSize.y * 0.03f;
        playerBoxSize.x -= offset;
        playerBoxSize.y -= offset;

        UIItemsController.Instance.CreateUIItem(
                   new UIItem(
                       IDM + 1, // ID
                       string.Empty, // NAME
                       IDM, // PARENT
                       false, // HAS BAKGROUNDIMAGE
                       -1, // ENTITY ID
                       EsnapType.upperLeft, // SNAP
                       EsnapType.upperLeft, // SNAP THIS
                       new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                       0, // FIXED AREA ABOVE (0=no such area)
                       buttonSize, // FIXED SIZE
                       string.Empty,  // PERCENT SIZE
                       0, // USECPUSAGE
                       false, // USE ALWAYLASTSIBLING
                       null, // TEXTURE PATH
                       null,  // TEXTURE
                       ETextureStyle.none, // TEXTURE STYLE
                       ELayuotChildren.none, // LAYOUT CHILDREN
                       null, // BORDER
                       null, // TEXT
                       null, // ACTION
                       null, // MULTIPLE ACTIONS ARRAY
                       false, // USE SCROLLVIEW
                       ElistType.vertical, // LIST TYPE
                       false // USE SCROLL FOR TEXT
                       )
               );

        // The box snaps its upper-left corner to the upper-right corner of the button column, so
        // it starts just right of that column.
        playerBox = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 2, // ID
                string.Empty, // NAME
                IDM + 1, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperRight, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                playerBoxSize, // FIXED SIZE
                string.Empty, // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/stadiums/stadium_profile", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.v2_retainAspectRatioCropToCenter, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
        // The crop-to-centre scale fix has to run after the item exists, because it works on the
        // created transform.
        sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(playerBox).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

        int menuContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 3, // ID
                string.Empty, // NAME
                IDM, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperRight, // SNAP
                EsnapType.upperRight, // SNAP THIS
                new Vector3(-offset, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                playerBoxSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // This second column has the same size and snap as IDM+1 but uses z 0. It is the parent of
        // the square action buttons, while IDM+1 anchors the player box.
        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 4, // ID
                string.Empty, // NAME
                IDM + 1, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 0), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                buttonSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // Action buttons are square, at 90% of the column width. For a 100-wide column they are
        // 90x90.
        buttonSize.x *= 0.9f;
        buttonSize.y = buttonSize.x;

        buttons[0][0] = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 5, // ID
                string.Empty, // NAME
                IDM + 4, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                buttonSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/blue_bcg", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // This button is shifted by one button height plus one gap from the first, which stacks it
        // as the second button in the column.
        buttons[1][0] = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 6, // ID
                string.Empty, // NAME
                IDM + 4, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, buttonSize.y + offset, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                buttonSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/blue_bcg", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The icon is the same size as its blue background and centred on it. It is attached to
        // the background's ID, not to the handle stored in buttons[0][0].
        buttons[0][1] = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 8, // ID
                string.Empty, // NAME
                IDM + 5, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.middleCenter, // SNAP
                EsnapType.middleCenter, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                buttonSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/icons/icon_ball_1", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        buttons[1][1] = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 9, // ID
                string.Empty, // NAME
                IDM + 6, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.middleCenter, // SNAP
                EsnapType.middleCenter, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                buttonSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/icons/icon_achievements", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                new UIAction(EMainActionType.showAchievements), // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The header bar height is 7% of the player box height. Later code only changes
        // rectanlewsize.x, so every header bar and the selected-country bar share this height.
        Vector2 rectanlewsize = UIItemsController.Instance.GetUIItem(playerBox).GetSize();
        rectanlewsize.y *= 0.07f;

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 11, // ID
                string.Empty, // NAME
                playerBox, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("Player", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The two halves split the box height 55/45. Each loses half a gap, so both plus one gap
        // add up to the full height. With a height of 582 and a gap of 18 they come to 311.1 and
        // 252.9.
        Vector2 menuSize = playerBoxSize;
        menuSize.y *= 0.55f;
        menuSize.y -= offset / 2;

        Vector2 menuSize2 = playerBoxSize;
        menuSize2.y *= 0.45f;
        menuSize2.y -= offset / 2;

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 12, // ID
                string.Empty, // NAME
                menuContainer, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                menuSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 13, // ID
                string.Empty, // NAME
                menuContainer, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                menuSize2, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The width is reset for each group of headers, always from a size computed earlier. The
        // height stays at the bar height.
        rectanlewsize.x = menuSize.x;
        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 14, // ID
                string.Empty, // NAME
                IDM + 12, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("Player sex", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // This box is what remains of the upper half after the header bar and one gap.
        Vector2 sexContainer = menuSize;
        sexContainer.y -= rectanlewsize.y;
        sexContainer.y -= offset;

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 15, // ID
                string.Empty, // NAME
                IDM + 12, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                sexContainer, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // Halving and then taking half a gap makes the two halves plus one gap equal the full
        // width. The male box snaps to the lower right and the female box to the lower left, which
        // leaves exactly that gap between them.
        sexContainer.x *= 0.5f;
        sexContainer.x -= offset / 2;

        int maleContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 16, // ID
                string.Empty, // NAME
                IDM + 15, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                sexContainer, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/stadiums/stadium_profile", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.v2_retainAspectRatioCropToCenter, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
        sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(maleContainer).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

        int femaleContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 17, // ID
                string.Empty, // NAME
                IDM + 15, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerLeft, // SNAP
                EsnapType.lowerLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                sexContainer, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/stadiums/stadium_profile", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.v2_retainAspectRatioCropToCenter, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
        sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(femaleContainer).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

        // Action argument 0 selects male and 1 selects female, the same values CreatePlayerModel
        // reads from p.sex.
        int buttonForMaleContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 18, // ID
                string.Empty, // NAME
                maleContainer, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                sexContainer, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/art/male", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.v2_retainAspectRatioCropToCenter, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                new UIAction(EMainActionType.menuPlayerSexSwap, 0, 0, string.Empty, 0, this.transform), // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
        sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(buttonForMaleContainer).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

        int buttonForFemaleContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 19, // ID
                string.Empty, // NAME
                femaleContainer, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                sexContainer, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/art/female", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.v2_retainAspectRatioCropToCenter, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                new UIAction(EMainActionType.menuPlayerSexSwap, 1, 0, string.Empty, 0, this.transform), // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );
        sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(buttonForFemaleContainer).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

        // The name bars for the male and female pictures match the width of half the sex area.
        rectanlewsize.x = sexContainer.x;

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 20, // ID
                string.Empty, // NAME
                IDM + 18, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("Male", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 21, // ID
                string.Empty, // NAME
                IDM + 19, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("Female", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        rectanlewsize.x = menuSize2.x;

        UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 22, // ID
                string.Empty, // NAME
                IDM + 13, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("Choose country", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The list area sits one bar height down, below the "Choose country" header, and is
        // shorter by that same height.
        Vector2 countryListSize = menuSize2;
        countryListSize.y -= rectanlewsize.y;

        int countrylistContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 23, // ID
                string.Empty, // NAME
                IDM + 13, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperLeft, // SNAP
                EsnapType.upperLeft, // SNAP THIS
                new Vector3(0, rectanlewsize.y, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                countryListSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // The scrolling list is 80% of the area's width and loses one more bar height, which
        // leaves room for the selected-country bar snapped to the area's lower edge.
        countryListSize.x *= 0.8f;
        countryListSize.y -= rectanlewsize.y;

        // This name differs from countrylistContainer above only in letter case. That one is the
        // outer area, and this one is the horizontal scroll list that holds the flags.
        int countryListContainer = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 24, // ID
                string.Empty, // NAME
                countrylistContainer, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.upperCenter, // SNAP
                EsnapType.upperCenter, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                countryListSize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.leftHorizontal, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                true, // USE SCROLLVIEW
                ElistType.horizontal, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // Every item in MakeUI before this point uses a fixed offset from IDM+1 to IDM+24, so IDM
        // moves past that block here. The flag loop and CreatePlayerModel then take IDs from the
        // new value, and any fixed item added above must stay below IDM+25.
        IDM += 25;

        // Flags are sized from the list height, not its width. Example: a list 100 high gives
        // flags 80 wide and 51.2 high, plus spacers 16 wide. The z value comes from a Vector2 and
        // is therefore 0.
        Vector3 buttonSizeForFlags = countryListSize;
        buttonSizeForFlags.x = countryListSize.y;
        buttonSizeForFlags.x *= 0.8f;
        buttonSizeForFlags.y = buttonSizeForFlags.x;
        buttonSizeForFlags.y *= 0.64f;// height for flag
        Vector2 backgroundSize = buttonSizeForFlags;
        backgroundSize.x *= 0.2f;

        Nationality[] ns = loader.GetComponent<Nationalities>().nationalities;
        for (int i = 0; i < ns.Length; i++)
        {
            // The action carries the array index i rather than an ENationalityType, so the order
            // of the nationalities array decides which country each flag selects.
            UIAction flagAction = new UIAction(EMainActionType.menuPlayerNationSwap, i, 0, string.Empty, 0, this.transform);
            int flagButton = UIItemsController.Instance.CreateUIItem(
                new UIItem(
                    IDM,
                    string.Empty,
                    countryListContainer,
                    true,
                    -1,
                    EsnapType.middleLeft,
                    EsnapType.middleLeft,
                    new Vector3(0, 0, 1),
                    0,
                    buttonSizeForFlags,
                    string.Empty,
                    0,
                    false,
                    null,
                    ns[i].GetFlag(),
                    ETextureStyle.streachToNearestRatio,
                    ELayuotChildren.none,
                    null,
                    null,
                    flagAction,
                    null,
                    false,
                    ElistType.vertical,
                    false
                )
            );
            sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(flagButton).GetTransform(), TempSclale.retainAspectRatioCropToCenter);

            // A spacer with no image, one fifth of a flag's width, added after each flag in the
            // left-to-right layout so neighbouring flags do not touch.
            UIItemsController.Instance.CreateUIItem(
                new UIItem(
                    IDM + 1,
                    string.Empty,
                    countryListContainer,
                    false,
                    -1,
                    EsnapType.upperLeft,
                    EsnapType.upperLeft,
                    new Vector3(),
                    0,
                    backgroundSize,
                    string.Empty,
                    0,
                    false,
                    null,
                    null,
                    ETextureStyle.none,
                    ELayuotChildren.none,
                    null,
                    null,
                    null,
                    null,
                    false,
                    ElistType.vertical,
                    false
                )
            );

            // Each country takes a stride of three IDs: the flag uses IDM and the spacer IDM+1.
            // After n countries IDM has advanced by 3n.
            IDM += 3;
        }

        // Created last in the list area with the bar size, snapped to its lower edge.
        // ChangePlayerNationality later overwrites its placeholder text.
        chosedCountryName = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM, // ID
                string.Empty, // NAME
                countrylistContainer, // PARENT
                true, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.lowerRight, // SNAP
                EsnapType.lowerRight, // SNAP THIS
                new Vector3(0, 0, 1), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                rectanlewsize, // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                "UISystem/other/grey_gradient_small", // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.tileX, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                new UITextItem("choosed country", 3, EFontStyle.ExoBold, EsnapType.middleCenter, default(Color32)), // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        // Moves IDM past the selected-country bar, so the model placeholder created later at IDM+1
        // falls after every item made here.
        IDM += 2;
    }

    /// <summary>
    /// Builds the 3D player inside playerBox. It calls CreateUIItem at IDM+1 each time it runs,
    /// including from ShowHidePlayerModel and ChangePlayerSex.
    /// </summary>
    private void CreatePlayerModel()
    {
        // This 10x10 item only provides a world position at the centre of playerBox. The model is
        // not parented to it.
        int mesh = UIItemsController.Instance.CreateUIItem(
            new UIItem(
                IDM + 1, // ID
                string.Empty, // NAME
                playerBox, // PARENT
                false, // HAS BAKGROUNDIMAGE
                -1, // ENTITY ID
                EsnapType.middleCenter, // SNAP
                EsnapType.middleCenter, // SNAP THIS
                default(Vector3), // LOCAL OFFSET POSITION
                0, // FIXED AREA ABOVE (0=no such area)
                new Vector2(10, 10), // FIXED SIZE
                string.Empty,  // PERCENT SIZE
                0, // USECPUSAGE
                false, // USE ALWAYLASTSIBLING
                null, // TEXTURE PATH
                null,  // TEXTURE
                ETextureStyle.none, // TEXTURE STYLE
                ELayuotChildren.none, // LAYOUT CHILDREN
                null, // BORDER
                null, // TEXT
                null, // ACTION
                null, // MULTIPLE ACTIONS ARRAY
                false, // USE SCROLLVIEW
                ElistType.vertical, // LIST TYPE
                false // USE SCROLL FOR TEXT
                )
            );

        Vector3 pos = UIItemsController.Instance.GetUIItem(mesh).GetTransform().position;
        // Sex 0 uses prefab 0 and sex 1 uses prefab 2. Any other value falls through to prefab 0,
        // so playerPrefabs needs at least three entries.
        int sex = 0;
        switch (p.sex)
        {
            case 0:
                {
                    sex = 0;
                    break;
                }
            case 1:
                {
                    sex = 2;
                    break;
                }
        }

        // Moves the model 100 units along -z from the panel position, and the rotation then faces
        // it along -z.
        pos.z -= 100;
        playerModel = Instantiate(playerPrefabs[sex], pos, Quaternion.identity) as Transform;
        playerModel.rotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        Renderer playerModelMesh = null;
        playerModel.gameObject.layer = LayerMask.NameToLayer("panels");
        // Only children that have a renderer get the "panels" layer. The last such child is the
        // one whose bounds set the scale.
        foreach (Transform child in playerModel.transform)
        {
            if (child.renderer != null)
            {
                child.gameObject.layer = LayerMask.NameToLayer("panels");
                playerModelMesh = child.renderer;
            }
        }
        // With no rendered child the model stays active at prefab scale, with no shadow, and it is
        // never hidden here.
        if (playerModelMesh == null)
        {
            return;
        }
        Vector2 boxsize = UIItemsController.Instance.GetUIItem(playerBox).GetSize();
        // The target is 80% of the box height, and sex 1 gets 97% of that. Example: a box 582 high
        // gives 465.6. With bounds extents.y of 1 the uniform scale is 232.8.
        float coefficient = boxsize.y / 10 * 8;
        if (p.sex == 1)
        {
            coefficient *= 0.97f;
        }
        // The extents are read before localScale is changed, so they reflect the prefab's own
        // size.
        Vector3 size = playerModelMesh.bounds.extents;
        Vector3 scale = new Vector3(size.y * coefficient / 2, size.y * coefficient / 2, size.y * coefficient / 2);
        playerModel.localScale = scale;
        pos = playerModel.localPosition;
        // Lowers the model by its scale so it stands lower in the box rather than centred on it.
        pos.y -= scale.y;
        playerModel.localPosition = pos;
        Transform shadow = Instantiate(playerShadow, playerModel.localPosition, playerShadow.localRotation) as Transform;
        shadow.gameObject.layer = LayerMask.NameToLayer("panels");
        // The shadow gets the same scale before it is parented. Setting Transform.parent keeps
        // world position and scale by default.
        shadow.localScale = scale;
        shadow.parent = playerModel;
        // The model starts hidden. ShowHidePlayerModel is what makes it visible.
        playerModel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the model and reapplies the nationality when playerModel is null, which in Unity
    /// also covers a destroyed object. Otherwise it only toggles visibility.
    /// </summary>
    public void ShowHidePlayerModel(bool b)
    {
        if (playerModel == null)
        {
            GetPlayerData();
            CreatePlayerModel();
            ChangePlayerNationality(p.nationalityType);
        }
        playerModel.gameObject.SetActive(b);
    }

    /// <summary>
    /// The new sex is compared with the stored player, not with p. An equal value only logs a
    /// message and changes nothing.
    /// </summary>
    public void ChangePlayerSex(int newSex)
    {
        if (newSex != loader.playerDataHolder.player.sex)
        {
            // p.sex has to be set before CreatePlayerModel, because that method picks the prefab
            // and scale from p.sex.
            p.sex = newSex;

            // The old model is destroyed before the new one is built, so only one model remains
            // under the panel.
            DestroyImmediate(playerModel.gameObject);
            loader.playerDataHolder.player.sex = newSex;
            CreatePlayerModel();
            // The new model is shown right away, because this change happens while the profile is
            // on screen.
            playerModel.gameObject.SetActive(true);
            // A fresh model has the prefab's default skin, so the current nationality is applied
            // again.
            ChangePlayerNationality(loader.playerDataHolder.player.nationalityType);

            loader.playerPrefsController.SavePlayerData(loader.playerDataHolder.player);
        }
        else
        {
            Debug.Log("New sex to set is the same as the old one, so nothing to do!");
        }

    }

    /// <summary>
    /// Updates both the stored player and p. The skin change only touches children with exactly two
    /// materials, and player data is saved once for each child that matches.
    /// </summary>
    public void ChangePlayerNationality(ENationalityType nationalityType)
    {
        loader.playerDataHolder.player.ChangeNationality(loader.GetComponent<Nationalities>(), nationalityType);
        p.ChangeNationality(loader.GetComponent<Nationalities>(), nationalityType);

        foreach (Transform child in playerModel.transform)
        {
            if ((child.renderer != null) && (child.renderer.materials.Length == 2))
            {
                loader.playerDataHolder.player.changeNationalitySkin(child, loader.playerDataHolder.player.sex);
                loader.playerPrefsController.SavePlayerData(loader.playerDataHolder.player);
            }
        }

        // Sets the selected-country bar to the chosen nationality's name. This needs
        // chosedCountryName, which MakeUI creates.
        string nationalityName = loader.GetComponent<Nationalities>().GetNationality(nationalityType).GetNationalityName();
        UIItemsController.Instance.GetUIItem(chosedCountryName).GetText().GetTextMesh().text = nationalityName;
    }
}
