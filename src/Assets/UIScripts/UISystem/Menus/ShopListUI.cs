/*
 * Builds a shop screen out of UIItems registered with UIItemsController, and switches which of its
 * categories is visible. CreateUI first groups the game data's shop items into categories. It then
 * creates a main container, a back button, one panel of item rows per category, and a narrow
 * column of category buttons that sits to the left of those panels. Every item gets an integer ID
 * taken from the IDM counter, which moves on after each item or block, and children name their
 * parents by these computed IDs, so the creation order and the offset arithmetic must stay in
 * step. The activeCategory field is shared by MenuChange and ChangeCategory, which hide the shown
 * category container before showing another. A second, fixed-pixel layout built by
 * CreateCategoryList and CreateItemsPanels uses hard-coded IDs starting at 600 and 6000.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Menu control whose category list, categoryItems, is filled once by GetInfo and then read by
/// every layout and switching method. The list index of a category is also the group number it was
/// opened for, and the value its menu button puts in its openShopGroup action.
/// </summary>
public class ShopListUI : UIControl {

	public Texture2D[] buttonTextures;
	/// <summary>
	/// ID returned by CreateUIItem for the shop's root container. CreateShopBackButton,
	/// MakeSmallMenu and CreateItemsPanels2 parent items to it or read its size, so
	/// CreateMainContainer must run before any of them.
	/// </summary>
	private int mainContainer;
	/// <summary>
	/// Index into categoryItems of the category whose container is currently shown. It starts at 0
	/// because both panel builders switch on only the first category's container.
	/// </summary>
	private int activeCategory=0;

	/// <summary>
	/// One entry per shop group, in the order the groups are met. Each entry holds one sub-item per
	/// shop item in that group, and the sub-item count decides how many rows the panel builders
	/// create for it.
	/// </summary>
	public List<UIInfoCategory> categoryItems = new List<UIInfoCategory>();
	/// <summary>
	/// Receives the ID of the button column container made by CreateItemsPanels.
	/// </summary>
	private List<int> buttonsIDs = new List<int>();
	/// <summary>
	/// Horizontal inset in pixels. Rows are offset by it, and CreateItemsPanels2 shrinks the row
	/// width by twice its value, leaving 10 px on each side.
	/// </summary>
	private float margin= 10;

	/// <summary>
	/// Entry point given the MainLoader. The shop is built only when the createPanel flag is set,
	/// and only after base.Init has run.
	/// </summary>
	public override void Init( MainLoader m ) {
		base.Init(m);
		if (createPanel) CreateUI();
	}
	
	/// <summary>
	/// Fixed build order. GetInfo fills categoryItems, which every later loop iterates.
	/// CreateMainContainer sets mainContainer, which the rest parent to and size from.
	/// CreateItemsPanels2 runs before MakeSmallMenu, so the category panels take lower IDs than the
	/// menu buttons. Calling CreateUI a second time would append another set of categories, because
	/// categoryItems is never cleared.
	/// </summary>
	public void CreateUI(){	
		GetInfo();
		CreateMainContainer();
		// The back button comes right after the root container and takes the next ID.
		CreateShopBackButton();

	
		// Panels are placed to the right of a column one tenth of the root container's width;
		// MakeSmallMenu fills that column afterwards.
		CreateItemsPanels2();
		MakeSmallMenu();

	}
	/// <summary>
	/// Turns the shop items into categories by group number, walking the dictionary values in their
	/// enumeration order. A new category is opened whenever an item's group is greater than the
	/// last category index. Every item then adds one UIInfoLevel to the current last category.
	/// Example: groups 0,0,1,1,1 give two categories holding 2 and 3 sub-items. The check compares
	/// only with the last index, so an item with a lower group lands in the current category.
	/// </summary>
	private void GetInfo(){
		// Starts below zero so that an item of group 0 opens category 0.
		int lastGroup = -1;
		foreach (ShopItem shopItem in loader.gameDataHolder.shopItems.Values) {
			if(shopItem.group > lastGroup){
				// Rises by exactly one however far the group jumped, so a jump from group 0 to
				// group 2 opens category 1 and the indices stay dense from 0.
				lastGroup++;
				UIInfoCategory newCategory = new UIInfoCategory(lastGroup, true);
				categoryItems.Add(newCategory);
			}
			// Only the count of sub-items is used by CreateItemsPanels2; CreateItemsPanels also
			// stores each row's price button in the matching sub-item.
			UIInfoLevel sub = new UIInfoLevel();
			// Valid because categories are appended one at a time as lastGroup climbs by one, so
			// the list index of the newest category always equals lastGroup.
			categoryItems[lastGroup].GetSubItems().Add(sub);
		}
	}

	/// <summary>
	/// Creates the shop's root container at 100% width and 76% height. It passes the ID of the
	/// existing item named mainMenuBelka along with the lowerLeft and upperLeft snap types, and
	/// records the returned ID in mainContainer.
	/// </summary>
	private void CreateMainContainer() {
		// GetUIItem is dereferenced directly, so an item named mainMenuBelka must already exist
		// when this runs.
		int mainMenuMenuBelka = UIItemsController.Instance.GetUIItem("mainMenuBelka").GetID() ;
		// Size is given as the string "100%,76%" with an empty Vector2, the same pattern used
		// below wherever a percentage or fixed-pixel string replaces an explicit vector.
		mainContainer = UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                                   "mainShopContainer", 
		                                                                   0, false, IDM,
		                                                                   EsnapType.lowerLeft, 
		                                                                   EsnapType.upperLeft, 
		                                                                   new Vector3(0,0,1), 
		                                                                   mainMenuMenuBelka, 
		                                                                   new Vector2(), 
		                                                                   "100%,76%",  
		                                                                   0, false, 
		                                                                   null, null,  
		                                                                   ETextureStyle.none,  
		                                                                   ELayuotChildren.none,  
		                                                                   null,  
		                                                                   null,  
		                                                                   null, 
		                                                                   null, 
		                        														false, 
																						ElistType.vertical, 
																						false)); 
		// Advances the ID counter so the next item does not reuse the container's ID. The same
		// create-then-increment step follows each item in this class.
		IDM++;
	}
	
	/// <summary>
	/// Adds a square back button to the root container, with a side of 10% of the screen height;
	/// for example, 72 by 72 on a 1280x720 screen. Its action is OpenHome with arguments 3 and 0.
	/// It needs mainContainer to be set first.
	/// </summary>
	public void CreateShopBackButton() {
		Vector2 size = screenSize;
		size.y *= 0.1f;
		// Width is set equal to height to make the button square.
		size.x = size.y;
		UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                   string.Empty, 
		                                                   mainContainer, 
		                                                   true, -1, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.lowerLeft, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   size, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/icons/icon_back", null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                                   new UIAction(EMainActionType.OpenHome, 3, 0, string.Empty, 0, null, string.Empty, -1, null), 
		                                                   null,  
		                                                    false, 
		                                                    ElistType.vertical, 
		                                                    false)); 
		IDM++;
	}

	/// <summary>
	/// Builds the narrow category column: a container one tenth of the root container's width and
	/// its full height, holding one square button per category stacked from the top. Each button
	/// carries an openShopGroup action with its category index and its own ID, the same two values
	/// MenuChange takes in that order.
	/// </summary>
	public void MakeSmallMenu(){
		// Size of the root container. Only x is scaled, so the column keeps the container's full
		// height.
		Vector2 size = UIItemsController.Instance.GetUIItem(mainContainer).GetSize();
		size.x *= 0.1f;
		Vector2 myPos = UIItemsController.Instance.GetUIItem(mainContainer).GetSize();
		myPos.x -= size.x;
		myPos.x *= 0.5f;
		// 3% of the root container's height; myPos.y still equals that height at this point,
		// because only x has been changed. A 547 px container gives about 16.4 px, the gap above
		// the first button.
		float marginVert = myPos.y * 0.03f;
		myPos.x -= marginVert;
		myPos.y -= marginVert;
		  
		// Column container anchored at the root container's upper left. Its ID, kept in
		// containerMain, is the parent of every category button.
		int containerMain = UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                                        string.Empty, 
		                                                                        mainContainer, 
		                                                                        false, 
		                                                                        -1, 
		                                                                        EsnapType.upperLeft, 
		                                                                        EsnapType.upperLeft, 
		                                                                        new Vector3(0,0,1), 
		                                                                        0, 
		                                                                        size, 
		                                                                        string.Empty,  
		                                                                        0, false, 
		                                                                      	null, null,  
		                                                                       ETextureStyle.none,  
		                                                                       ELayuotChildren.none,  
		                                                                       null,  
		                                                                       null,  
		                                                                       null, 
		                                                                       null, 
		                                                                       false, 
		                                                                       ElistType.vertical, 
		                                                                       false)); 
	
		IDM++;
		// Buttons are squares 90% as wide as the column; for example, a 128 px column gives 115.2
		// by 115.2 buttons.
		size.x *= 0.9f;
		size.y = size.x;
		// Each category gets two items: the button at IDM and its icon at IDM+1.
		for (int x=0; x<categoryItems.Count;x++) {
			// Button x sits marginVert below the column top plus x button heights, with no gap
			// between buttons. With 115.2 px buttons and a marginVert of 16.4, button 2 starts at
			// 16.4 + 230.4 = 246.8. The icon on the next call names IDM as its parent, which
			// relies on CreateUIItem registering the item under the ID passed in.
			UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                   string.Empty, 
		                                                   containerMain, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.upperLeft, 
		                                                   new Vector3(0,marginVert+size.y*x,1), 
		                                                   0, 
		                                                   size, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/other/blue_bcg", null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                                   new UIAction(EMainActionType.openShopGroup, x, IDM, string.Empty, 0, null, string.Empty, -1, null), 
		                                                   null,  
		                                                    false, 
		                                                    ElistType.vertical, 
		                                                    false)); 
			Debug.LogWarning("IDM:"+IDM+" x:"+x);
			// Icon the same size as the button, centred on it with middleCenter snaps.
			UIItemsController.Instance.CreateUIItem(new UIItem(IDM+1, 
		                                                   string.Empty, 
		                                                   IDM, 
		                                                   true, 
		                                                   -1,
		                                                   EsnapType.middleCenter, 
		                                                   EsnapType.middleCenter, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   size, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/icons/icon_ball_1", null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                                   null, 
		                                                   null,  
		                                                   false, 
		                                                   ElistType.vertical, 
		                                                   false)); 
			// Each category reserves a block of ten IDs although only two are used, so consecutive
			// button IDs differ by ten.
			IDM+=10;
		}
	}
	
	/// <summary>
	/// Pulls the number at the end of a store price string, allowing one comma followed by more
	/// digits. Example: "4,99 €" gives "4,99" and "1200 kr" gives "1200". Any exception is logged
	/// and turned into an empty string, which the caller treats like a missing price.
	/// </summary>
	private string FilterPrice(string priceString) {
			try {
				Debug.Log("Trying to regex: " + priceString);
				// \D*$ allows only non-digits, such as a currency sign or code, after the captured
				// number, so the match must reach the last digit in the string.
				Match match = Regex.Match(priceString, @"(\d+(?:\.|\,\d+)?)\D*$");
				Debug.Log("Result: " + match.Groups[1].Value);
				// A failed Match still has a Groups[1] whose Value is an empty string, so a string
				// without digits returns "" without reaching the catch.
				return match.Groups[1].Value;
			} catch (System.Exception ex) {
				Debug.LogWarning("Error regexing price: " + priceString + " " + ex.Message);
				return string.Empty;
			}
		}
		
	/// <summary>
	/// Builds one panel per category to the right of the category column, filled with one row per
	/// shop item: a picture over the left 80% and a text and button panel over the right 20%.
	/// vipCard items show name, description and a buy button labelled with a money price. Other
	/// items show name, description and a buy button carrying a "Buy" label, a vip card icon and
	/// the price as a count. Only the first category's panel is switched on. Shop items are taken
	/// by a running index, shopItemID, that continues across categories, so the nth row overall
	/// shows GetShopItem(n).
	/// </summary>
	public void CreateItemsPanels2() {  
		// Leaves a gap of ten IDs after the previously created items before this method's blocks
		// begin.
		IDM+=10;
		int shopItemID = 0;
		// A square of 10% of the screen height, used only as the base for imageSize.
		Vector2 size = screenSize;
		size.y *= 0.1f;
		size.x = size.y;
		
		// A strip as wide as the screen and 4% of its height (0.1 × 0.4); for example, 1280 by
		// 28.8. It sizes the empty item added after every row.
		Vector2 imageSize = size;
		imageSize.x = screenSize.x;
		imageSize.y *= 0.4f;
		
		// Width of the category column: the same one tenth of the root container's width that
		// MakeSmallMenu uses. Each panel, placed at this x offset, starts where the column ends.
		Vector2 containerSizeMain = UIItemsController.Instance.GetUIItem(mainContainer).GetSize();
		containerSizeMain.x *= 0.1f;
		
		// Panel size: the screen width minus the column width, by 76% of the screen height. A
		// 1280x720 screen with a 128 px column gives 1152 by 547.2.
		Vector3 shopSizeContainerSubContainer = screenSize;
		shopSizeContainerSubContainer.x -= containerSizeMain.x;
		shopSizeContainerSubContainer.y *= 0.76f;
		
		
		// Row size: a third of the panel height, by the panel width less one margin on each side;
		// for example, 1132 by 182.4. Assigning the Vector3 panel size to this Vector2 drops z.
		Vector2 buttonTextureSize = screenSize;
		buttonTextureSize = shopSizeContainerSubContainer;
		buttonTextureSize.y/=3;
		buttonTextureSize.x -= 2*margin;
		
		// Square for the vip card icon, a quarter of the row height (0.75 ÷ 3); for example, 45.6
		// by 45.6.
		Vector2 lockImageSizeM = buttonTextureSize;
		lockImageSizeM = buttonTextureSize;
		lockImageSizeM.y*=0.75f;
		lockImageSizeM.y /= 3;
		lockImageSizeM.x = lockImageSizeM.y;
		
		
		// The picture area takes 80% of the row width and sizeCena the remaining 20%, both at full
		// row height; for example, 905.6 and 226.4 px wide.
		Vector2 sizeOpis = buttonTextureSize;
		sizeOpis.x*=0.8f;
		
		Vector2 sizeCena = buttonTextureSize;
		sizeCena.x *= 0.2f;
		
		// iap price set
		
		PurchasableItem[] allItems = StoreManager.GetAvailableItems();
		// Localized store prices, in the order StoreManager returns them. An entry stays null when
		// its price string is null or empty, and holds an empty string when FilterPrice finds no
		// number.
		string[] prices = new string[allItems.Length];
		for (int i=0; i<allItems.Length; ++i) {
			string priceString = allItems[i].localizedPriceString;
			// Null or empty price strings are never passed to FilterPrice.
			if (!string.IsNullOrEmpty(priceString)) {		
				prices[i] = FilterPrice(priceString);
			}
				
			Debug.Log("Item " + i + ": " + allItems[i].localizedPriceString);
		}
		// For each category: create its panel, then its rows, then switch the panel on if it is
		// the first.
		for (int x=0; x<categoryItems.Count;x++) {
			  

			// Category panel, a child of the root container, offset right by the column width and
			// using the upVertical child layout. Every row below gets the same (margin, 0) offset,
			// so their vertical placement is left to that layout.
			int container = UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                   string.Empty, 
		                                                   mainContainer, 
		                                                   false, 
		                                                   IDM, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.upperLeft, 
		                                                   new Vector3(containerSizeMain.x,0,1), 
		                                                   mainContainer, 
		                                                   shopSizeContainerSubContainer, 
		                                                   string.Empty,  
		                                                   0, false,
		                                                    null, 
		                                                    null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.upVertical,  
		                                                   null,  
		                                                   null,  
		                                                   null, 
		                                                   null, 
		                                                   true, 	             
		                                                   ElistType.vertical, 
		                                                   false));
			// Stores the panel's ID in the category so MenuChange can find and toggle it.
			categoryItems[x].SetCategoryNumber(container);
			// Rows start ten IDs after the panel.
			IDM+=10;
		
			int shopItemNr = 0;
			// Each row uses IDs IDM to IDM+12, parented by offset. IDM is the row, IDM+1 the
			// picture and IDM+2 the right panel. IDM+3 to IDM+5 hold vipCard content, IDM+6 to
			// IDM+11 other content, and IDM+12 the spacer. The two branches use separate offsets,
			// so whichever runs, no ID in the block is created twice.
			for (int y=0; y<categoryItems[x].GetSubItems().Count;y++) {
			

			// Row item inside the category panel, sized buttonTextureSize.
			UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                   string.Empty, 
		                                                   container, 
		                                                   false, 
		                                                   -1, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.upperLeft, 
		                                                   new Vector3(margin ,0,1), 
		                                                   0, 
		                                                   buttonTextureSize, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   null, null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                null,  
		                                                null,  
		                                                null, 
		                                                null,  
		                                                false, 
		                                                ElistType.vertical, 
		                                                false)); 
			// Picture taken from "UISystem/" plus the shop item's level texture path, cropped to
			// the centre with its aspect ratio kept. The returned ID is needed to reach its
			// transform on the next line.
			int itemImage = UIItemsController.Instance.CreateUIItem(new UIItem(IDM+1, 
		                                                   string.Empty, 
		                                                    IDM, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.upperLeft, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   sizeOpis, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/"+loader.gameDataHolder.GetShopItem(shopItemID).GetLevelTextureAsString(), null,  
		                                                   ETextureStyle.v2_retainAspectRatioCropToCenter,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                                   null, 
		                                                   null,  
		                                                   false, 
		                                                   ElistType.vertical,
		                                                    false ) ); 
			// Passes the picture's transform to sclaeScript.CorectScale with the
			// retainAspectRatioCropToCenter mode, the same mode named in the picture's texture
			// style.
			sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(itemImage).GetTransform(), TempSclale.retainAspectRatioCropToCenter);
			// Right-hand panel with a horizontally tiled grey gradient, snapped to the row's upper
			// right. The texts and buttons below are its children through the parent ID IDM+2.
			UIItemsController.Instance.CreateUIItem(new UIItem(IDM+2, 
		                                                   string.Empty, 
		                                                    IDM, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.upperRight, 
		                                                   EsnapType.upperRight, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   sizeCena, 
		                                                   string.Empty,  
		                                                   0, false, 
		                                                    "UISystem/other/grey_gradient_small", null,  
		                                                   ETextureStyle.tileX,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                                   null, 
		                                                   null,  
		                                                   false, 
		                                                   ElistType.vertical,
		                                                       false ) );
            
            // The same shop item as the picture's, since shopItemID does not change within a row.
            ShopItem currentShopItem = loader.gameDataHolder.GetShopItem(shopItemID);
			string itemName = currentShopItem.GetName();
			string itemOpis =  currentShopItem.GetDescription();
            // vipCard items get a money price on their buy button; all other types get a buy
            // button showing a count next to a vip card icon.
            if (currentShopItem.GetThisItemType() == ERewardType.vipCard) {
				// The label stays "error" when the store returned fewer than y+1 prices, with y
				// being the row's position inside its category. With prices[y] = "4,99", the label
				// is "4,99*". When prices[y] is null or empty, it falls back to the item's own
				// price plus "$"; for example, "2$" for a price of 2.
				string price = "error";
				if (prices.Length > y) {
					if (!string.IsNullOrEmpty(prices[y])) {
						price = prices[y] + "*";
					}
					else {
						price = currentShopItem.GetPrice() + "$" ;	
					}
				}
				
				// Item name, sized to 20% of the right panel's height and scaled on y.
				UIItemsController.Instance.CreateUIItem(new UIItem(IDM+3, 
		                                                                 string.Empty, 
		                                                                 IDM+2, 
		                                                                 false, 
		                                                                 -1, 
		                                                                 EsnapType.upperLeft, 
		                                                                 EsnapType.upperLeft, 
		                                                                 new Vector3(0,0,1), 
		                                                                 0, 
		                                                                 new Vector2(),
		                                                                 "100%,20%",  
		                                                                 0, false,
		                                                                 null, null,  
		                                                                 ETextureStyle.none,  
		                                                                 ELayuotChildren.none,  
		                                                                 null,  
		                                                                 new UITextItem(itemName, 
		                                                                                4, 
		                                                                                EFontStyle.ExoBold, 
		                                                                                EsnapType.middleCenter, 
		                                                                                new Color32(), 
		                                                                                new Rect(), 
		                                                                                ETextScaleType.scaleY), 
		                                                                 null, 
		                                                                 null, 
		                                                                 false, 
	                                     												ElistType.vertical, 
	                                     												false)); 
				  
				  // Description text, sized to 45% of the panel's height and scaled on x.
				  UIItemsController.Instance.CreateUIItem(new UIItem(IDM+4, 
		                                                                 string.Empty, 
		                                                                 IDM+2, 
		                                                                 false, 
		                                                                 -1, 
		                                                                 EsnapType.upperLeft, 
		                                                                 EsnapType.upperLeft, 
		                                                                 new Vector3(0,0,1), 
		                                                                 0, 
		                                                                 new Vector2(),
		                                                                 "100%,45%",  
		                                                                 0, false,
		                                                                 null, null,  
		                                                                 ETextureStyle.none,  
		                                                                 ELayuotChildren.none,  
		                                                                 null,  
		                                                                 new UITextItem(itemOpis, 
		                                                                                3, 
		                                                                                EFontStyle.ExoLight, 
		                                                                                EsnapType.middleCenter, 
		                                                                                new Color32(), 
		                                                                                new Rect(), 
		                                                                                ETextScaleType.scaleX), 
		                                                                 null, 
		                                                                 null, 
		                                                                 false, 
	                                     												ElistType.vertical, 
	                                     												false)); 
				

			 // Green buy button over the bottom 35% of the panel, labelled with the price. Its
			 // BuyShopItem action carries shopItemID and the item's reward type cast to int.
			 UIItemsController.Instance.CreateUIItem(new UIItem(IDM+5, 
		                                                   string.Empty, 
		                                                   IDM+2, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.lowerRight, 
		                                                   EsnapType.lowerRight, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   new Vector2(),
		                                                   "100%,35%",
		                                                   0, false, 
		                                                   "UISystem/buttons/button_green", null,  
		                                                   ETextureStyle.tileX,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   new UITextItem(price, 
		                                              						3,  
		                                         							 EFontStyle.ExoBold,  
		                                              						EsnapType.middleCenter,  
		                                                  					new Color32(),  
		                                                  					new Rect(),  
		                                         							ETextScaleType.scaleX), 
	 	                                               new UIAction(EMainActionType.BuyShopItem, shopItemID, (int)loader.gameDataHolder.GetShopItem(shopItemID).GetThisItemType(), string.Empty, 0, null, string.Empty, -1, null), 
	 	                                               null, 	          
	 	                                               false, 
	                                     				ElistType.vertical, 
	                                     				false)); 
				
			}
			else{
			

				// Same name text as in the vipCard branch, under ID IDM+6.
				UIItemsController.Instance.CreateUIItem(new UIItem(IDM+6, 
		                                                                 string.Empty, 
		                                                                 IDM+2, 
		                                                                 false, 
		                                                                 -1, 
		                                                                 EsnapType.upperLeft, 
		                                                                 EsnapType.upperLeft, 
		                                                                 new Vector3(0,0,1), 
		                                                                 0, 
		                                                                 new Vector2(),
		                                                                 "100%,20%",  
		                                                                 0, false, 
		                                                                 null, null,  
		                                                                 ETextureStyle.none,  
		                                                                 ELayuotChildren.none,  
		                                                                 null,  
		                                                                 new UITextItem(itemName, 
		                                                                                4, 
		                                                                                EFontStyle.ExoBold, 
		                                                                                EsnapType.middleCenter, 
		                                                                                new Color32(), 
		                                                                                new Rect(), 
		                                                                                ETextScaleType.scaleY), 
		                                                                 null, 
		                                                                 null, 
		                                                                 false, 
	                                     												ElistType.vertical, 
	                                     												false)); 
				// Same description text as in the vipCard branch, under ID IDM+7.
				UIItemsController.Instance.CreateUIItem(new UIItem(IDM+7, 
		                                                                 string.Empty, 
		                                                                 IDM+2, 
		                                                                 false, 
		                                                                 -1, 
		                                                                 EsnapType.upperLeft, 
		                                                                 EsnapType.upperLeft, 
		                                                                 new Vector3(0,0,1), 
		                                                                 0, 
		                                                                 new Vector2(),
		                                                                 "100%,45%",  
		                                                                 0, false, 
		                                                                 null, null,  
		                                                                 ETextureStyle.none,  
		                                                                 ELayuotChildren.none,  
		                                                                 null,  
		                                                                 new UITextItem(itemOpis, 
		                                                                                3, 
		                                                                                EFontStyle.ExoLight, 
		                                                                                EsnapType.middleCenter, 
		                                                                                new Color32(), 
		                                                                                new Rect(), 
		                                                                                ETextScaleType.scaleX), 
		                                                                 null, 
		                                                                 null, 
		                                                                 false, 
	                                     												ElistType.vertical, 
	                                     												false)); 

			  // Green buy button over the bottom 35%, with the same BuyShopItem action as the
			  // vipCard branch but no text of its own. Its label pieces are the three children
			  // that follow, parented to IDM+8.
			  UIItemsController.Instance.CreateUIItem(new UIItem(IDM+8, 
		                                                   string.Empty, 
		                                                  		IDM+2, 
		                                                  	 true, 
		                                                   	-1, 
		                                                   	EsnapType.lowerRight, 
		                                                   	EsnapType.lowerRight, 
		                                                   	new Vector3(0,0,1), 
		                                                   	0, 
		                                                   	new Vector2(),
		                                                   	"100%,35%",
		                                                   	0, false, 
		                                                   	"UISystem/buttons/button_green", null,  
		                                                   	ETextureStyle.tileX,  
		                                                   	ELayuotChildren.none,  
		                                               		null,  
		                                               		null,  
		                                              new UIAction(EMainActionType.BuyShopItem, shopItemID, (int)loader.gameDataHolder.GetShopItem(shopItemID).GetThisItemType(), string.Empty, 0, null, string.Empty, -1, null), 
		                                              null, 	          
		                                              false, 
	                                     				ElistType.vertical, 
	                                     				false));   
        
			  // Vip card icon in the lockImageSizeM square, snapped to the button's middle right.
			  UIItemsController.Instance.CreateUIItem(new UIItem(IDM+9, 
		                                                   string.Empty, 
		                                                  IDM+8, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.middleCenter, 
		                                                   EsnapType.middleRight, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   lockImageSizeM,
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/icons/icon_vip_card", null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   null,  
		                                               null, 
		                                              null, 
		                                              false, 
	                                     				ElistType.vertical,
	                                     				false ) );
			  // Label area half as wide as the right panel; for example, 113.2 px.
			  Vector2 size2 = sizeCena;
			  size2.x *= 0.5f;

			  // "Buy" text on the play icon, at the button's middle left, using size2 before it is
			  // narrowed.
			  UIItemsController.Instance.CreateUIItem(new UIItem(IDM+10, 
		                                                   string.Empty, 
		                                                  IDM +8,
		                                                   false, 
		                                                   -1, 
		                                                   EsnapType.middleCenter, 
		                                                   EsnapType.middleLeft, 
		                                                   new Vector3(0,0,1), 
		                                                   0, 
		                                                   size2,
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   "UISystem/icons/icon_play", null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   new UITextItem("Buy", 
		                                                  				4, 
		                                                  				EFontStyle.ExoBold, 
		                                                  				EsnapType.middleCenter, 
		                                                  				new Color32(), 
		                                                  				new Rect(), 
		                                                  				ETextScaleType.scaleX), 
		                                               	null, 
		                                              	null, 
		                                              false, 
	                                     				ElistType.vertical, 
	                                     				false)); 
			   // Narrowed by the icon width, e.g. 113.2 − 45.6 = 67.6, so the count text fits
			   // beside the icon.
			   size2.x -= lockImageSizeM.x;


			// Price shown as a count; for example, a price of 10 gives "10x".
			string number = loader.gameDataHolder.GetShopItem(shopItemID).GetPrice()+"x";
			  // Shifted left from the button's middle right by the icon width, so the count sits
			  // just left of the vip card icon.
			  UIItemsController.Instance.CreateUIItem(new UIItem(IDM+11, 
		                                                   string.Empty, 
		                                                   	IDM+8,
		                                                   false, 
		                                                   -1, 
		                                                   EsnapType.middleCenter, 
		                                                   EsnapType.middleRight, 
		                                                   new Vector3(-lockImageSizeM.x,0,1), 
		                                                   0, 
		                                                   size2,
		                                                   string.Empty,  
		                                                   0, false, 
		                                                   null, null,  
		                                                   ETextureStyle.none,  
		                                                   ELayuotChildren.none,  
		                                                   null,  
		                                                   new UITextItem(number, 
		                                               		 4, 
		                                               		 EFontStyle.ExoBold, 
		                                               		 EsnapType.middleCenter, 
		                                               		 new Color32(), 
		                                               		 new Rect(), 
		                                               		 ETextScaleType.scaleX), 
		                                               null, 
		                                               null, 
		                                              false, 
	                                     				ElistType.vertical, 
	                                     				false)); 
			}                     

			// Empty strip after every row inside the category panel, imageSize high, with no
			// texture, text or action.
			UIItemsController.Instance.CreateUIItem(new UIItem(IDM+12, 
		                                                   string.Empty, 
		                                                  container, 
		                                                   false, 
		                                                   -1, 
		                                                   EsnapType.lowerLeft, 
		                                                   EsnapType.lowerLeft, 
		                                                   new Vector3(), 
		                                                   0, 
		                                                   imageSize,
		                                                   string.Empty,  
		                                                   0, false, 
		                                               null, null,  
		                                               ETextureStyle.none,  
		                                               ELayuotChildren.none,  
		                                               null,  
		                                               null,  
		                                               null, 
		                                               null, 
		                                              false, 
	                                     				ElistType.vertical, 
	                                     				false)); 

			// Counts rows within the category.
			shopItemNr++;
			// Moves on regardless of category, pairing rows with shop items 0, 1, 2 and so on in
			// creation order.
			shopItemID++;
			// Skips the 13-ID block used by this row.
			IDM+=13;			
			
		}
			// Only the first category's panel is switched on here; the others become visible
			// through MenuChange.
			if (x==0) 
			UIItemsController.Instance.GetUIItem(container).GetTransform().gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Hides the panel of activeCategory and shows the panel of categoryToOpen, using the IDs
	/// CreateItemsPanels2 stored with SetCategoryNumber, so it needs that method to have run. The
	/// button ID is only logged. Opening the category already shown hides and then shows the same
	/// panel, so it stays visible.
	/// </summary>
	public void MenuChange(int categoryToOpen, int uiItemIDofButton) {
		Debug.Log("Open category container: " + categoryToOpen + " , change button ID: " + uiItemIDofButton);
		// Both lookups index categoryItems directly; a category index outside the list makes the
		// List indexer throw before anything is hidden.
		UIItem main = UIItemsController.Instance.GetUIItem(categoryItems[activeCategory].GetCategoryNumber());
		UIItem target = UIItemsController.Instance.GetUIItem(categoryItems[categoryToOpen].GetCategoryNumber());
		// If either panel is not found, nothing is toggled and activeCategory keeps its old value.
		if (main!=null && target!=null) {
			main.GetTransform().gameObject.SetActive(false);
			target.GetTransform().gameObject.SetActive(true);
			// Recorded only after a successful switch, so the next call hides the panel that is
			// actually visible.
			activeCategory = categoryToOpen;
		}
	}
	
	/// <summary>
	/// Fixed-pixel layout: a 74 px wide column of category buttons under the item with ID 600 and,
	/// for each category, a container beside it. Each container holds rows with a picture, name and
	/// main text, a buy button, and a playLevel button with vip card icons and a "10x" label. IDs
	/// are assigned from 6000 upward by offset rather than from IDM. Each button's openShopGroup
	/// action carries its category container's ID and its index, in the argument order of
	/// ChangeCategory. Each category stores that container ID with SetButtonTargetID for
	/// ChangeCategory to find.
	/// </summary>
	public void CreateItemsPanels(){
		int startID = 6000;
		// The row width is the screen width less two margins, and the text width is 100 px less
		// again; for example, 1280 gives 1260 and 1160.
		float buttonWidth = screenSize.x-2*margin;
		// Runs across all categories, so the nth row overall uses GetShopItem(n).
		int shopItemNr = 0;		
		float textWidth = buttonWidth-100;


		
		// Button column container, ID 6001, a child of the item with ID 600 that
		// CreateCategoryList makes, 74 px wide at full height, with the upVertical layout.
		int container = UIItemsController.Instance.CreateUIItem(new UIItem(startID+1, 
		                                                                            string.Empty, 
		                                                                            600, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "74,100%",  
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.upVertical,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	true, 
															ElistType.vertical, 
															false)); 
		buttonsIDs.Add(container);
		// 5 px spacer at the top of the column.
		UIItemsController.Instance.CreateUIItem(new UIItem(startID+2, 
		                                                                            string.Empty, 
		                                                                            container, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                             "74,5",  
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
			                                                false)); 
		
		// From here, each category takes IDs startID to startID+4: its button, the button's
		// background, a spacer, its category container and a top spacer. Example: the first
		// category uses 6003 to 6007, and its rows start at 6008.
		startID+=3;
		for (int i=0; i<categoryItems.Count;i++) {
			// 64 by 64 category button. Its action passes startID+3, the ID of the category
			// container made below, as the target, along with the category index and
			// this.transform.
			int buttonCategoryID = UIItemsController.Instance.CreateUIItem(new UIItem(startID, 
		                                                                            string.Empty, 
		                                                                            container, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(margin,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "64,64",  
		                                                                            0, false, 
		                                                                            "UISystem/icons/icon_ball_1", null,  
		                                                                            ETextureStyle.tile,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            new UIAction(
			                                                                            EMainActionType.openShopGroup, 
			                                                                            startID+3, 
			                                                                            i, 
			                                                                            string.Empty, 
			                                                                            0, 
			                                                                            this.transform, 
			                                                                            string.Empty, 
			                                                                            -1, 
			                                                                            null), 
		                                                                            null,  
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			
			// Blue background, a child of the button, placed at z −1.
			int categoryBCG = UIItemsController.Instance.CreateUIItem(new UIItem(startID+1, 
		                                                                            string.Empty, 
		                                                                            startID, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(margin,0,-1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "64,64",  
		                                                                            0, false, 
		                                                                            "UISystem/other/blue_bcg", null,  
		                                                                            ETextureStyle.tile,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			// The button and background IDs are stored in the category.
			categoryItems[i].SetButtonItem(buttonCategoryID);
			categoryItems[i].SetButtonBCGItem(categoryBCG);

			// 5 px gap under the button in the column.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+2, 
		                                                                            string.Empty, 
		                                                                            container, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                             "74,5",  
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                                            false, 
															ElistType.vertical, 
															false)); 
			
			
			// Category container, a child of ID 600, placed 100 px from the left and textWidth
			// wide, with the upVertical layout.
			int categotyContainer = UIItemsController.Instance.CreateUIItem(new UIItem(startID+3, 
		                                                                            string.Empty, 
		                                                                            600, 
		                                                                            false, 
		                                                                            startID+3, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(100,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            ""+textWidth+",100%", 
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.upVertical,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	true, 
															ElistType.vertical, 
															false)); 
			
			// Stored so that ChangeCategory can hide this container when another category is
			// opened.
			categoryItems[i].SetButtonTargetID(categotyContainer);
			// 30 px spacer at the top of the category container.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+4, 
		                                                                            string.Empty, 
		                                                                            categotyContainer, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "100%,30",  
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			
			
			
			
			// Rows start after the five category IDs.
			startID+=5;
			
			// Each row reserves 20 IDs: offsets 0 to 8 for the row and its children, and offset 19
			// for the spacer after it. For example, the first row of the first category uses 6008
			// to 6016 and 6027, and the next row starts at 6028.
			for (int y = 0; y<categoryItems[i].GetSubItems().Count;y++) {

				// Row picture from the shop item's level texture, textWidth by 160 px, with the
				// streachToNearestRatio style.
				UIItemsController.Instance.CreateUIItem(new UIItem(startID, 
		                                                                            string.Empty, 
		                                                                            categotyContainer, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(margin,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            ""+textWidth+",160", 
		                                                                            0, false, 
		                                                                            "UISystem/"+loader.gameDataHolder.GetShopItem(shopItemNr).GetLevelTextureAsString(), null,  
		                                                                            ETextureStyle.streachToNearestRatio,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			// 230 px grey panel at the row's right edge, the parent of the texts and buttons.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+1, 
		                                                                            string.Empty, 
		                                                                            startID, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.upperRight, 
		                                                                            EsnapType.upperRight, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "230,100%", 
		                                                                            0, false, 
		                                                                            "UISystem/other/grey_gradient_small", null,  
		                                                                            ETextureStyle.tileX,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			// Green 230x60 button at the panel's bottom right, with a BuyShopItem action whose two
			// numeric arguments are both 0.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+2, 
		                                                                            string.Empty, 
		                                                                            startID+1, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.lowerRight, 
		                                                                            EsnapType.lowerRight, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "230,60", 
		                                                                            0, false, 
		                                                                            "UISystem/buttons/button_green", null,  
		                                                                            ETextureStyle.tileX,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                           null,  
		                                                                           new UIAction(EMainActionType.BuyShopItem, 0, 0, string.Empty, 0, null, string.Empty, -1, null), 
		                                                                           null,  
		                                                                          false, 
		                                                                          ElistType.vertical, 
		                                                                          false)); 
				// Orange 40 px bar at the top of the panel, showing the shop item's name field.
				UIItemsController.Instance.CreateUIItem(new UIItem(startID+3, 
		                                                                            string.Empty, 
		                                                                            startID+1, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "230,40", 
		                                                                            0, false, 
		                                                                            "UISystem/buttons/button_orange", null,  
		                                                                            ETextureStyle.tileX,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            new UITextItem(loader.gameDataHolder.GetShopItem(shopItemNr).name, 
		                                                                                           3, 
		                                                                                           EFontStyle.ExoBold, 
		                                                                                           EsnapType.middleCenter, 
		                                                                                           new Color32(), 
		                                                                                           new Rect(), 
		                                                                                           ETextScaleType.none), 
		                                                                            null, 
		                                                                            null, 
		                                                                            false, 
		                                                                            ElistType.vertical, 
		                                                                            false)); 
				// Second orange bar, 40 px lower, showing the item's mainText.
				UIItemsController.Instance.CreateUIItem(new UIItem(startID+4, 
		                                                                            string.Empty, 
		                                                                            startID+1, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(0,40,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "230,40", 
		                                                                            0, false, 
		                                                                            "UISystem/buttons/button_orange", null,  
		                                                                            ETextureStyle.tileX,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            new UITextItem(loader.gameDataHolder.GetShopItem(shopItemNr).mainText, 
		                                                                                           3, 
		                                                                                           EFontStyle.ExoBold, 
		                                                                                           EsnapType.middleCenter, 
		                                                                                           new Color32(), 
		                                                                                           new Rect(), 
		                                                                                           ETextScaleType.none), 
		                                                                            null, 
		                                                                            null, 
		                                                                            false, 
		                                                                             ElistType.vertical, 
		                                                                             false)); 
				
				
				
				
				// A second 230x60 green button at the same bottom-right spot, whose playLevel
				// action names "challengeLevel" and passes shopItemNr. Its ID is kept for the
				// row's sub-item.
				int priceButton = UIItemsController.Instance.CreateUIItem(new UIItem(startID+5, 
		                                                                            string.Empty, 
		                                                                            startID+1, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.lowerRight, 
		                                                                            EsnapType.lowerRight, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "230,60", 
		                                                                            0, false, 
		                                                                            "UISystem/buttons/button_green", null,  
		                                                                            ETextureStyle.tileX,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                           new UIAction(EMainActionType.playLevel, 0, 0, "challengeLevel", shopItemNr, null, string.Empty, -1, null), 
		                                                                           null,  
		                                                                          false, 
		                                                                          ElistType.vertical, 
		                                                                          false)); 
			// 32 px vip card icon, 10 px in from the button's right edge.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+6, 
		                                                                            string.Empty, 
		                                                                            startID+5, 
		                                                                            true, 
		                                                                            -1, 
		                                                                            EsnapType.middleCenter, 
		                                                                            EsnapType.middleRight, 
		                                                                            new Vector3(-10,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "32,32", 
		                                                                            0, false, 
		                                                                            "UISystem/icons/icon_vip_card", null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                                           false, 
		                                                                            ElistType.vertical, 
		                                                                            false )); 
			// Fixed "10x" count on a 64 px vip card icon, attached to the small icon through its
			// middleLeft and middleRight snaps.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+7, 
		                                                                            string.Empty, 
		                                                                            startID+6, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.middleLeft, 
		                                                                            EsnapType.middleRight, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                             "64,64", 
		                                                                            0, false, 
		                                                                            "UISystem/icons/icon_vip_card", null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            new UITextItem("10x", 
		                                                                                           4, 
		                                                                                           EFontStyle.ExoBold, 
		                                                                                           EsnapType.middleCenter, 
		                                                                                           new Color32(), 
		                                                                                           new Rect(), 
		                                                                                           ETextScaleType.none), 
		                                                                            null, 
		                                                                            null, 
		                                                                            false, 
		                                                                           	ElistType.vertical, 
		                                                                           	false)); 
				// "Buy" text, 80 by 64, snapped to the price button's middle left.
				UIItemsController.Instance.CreateUIItem(new UIItem(startID+8, 
		                                                                            string.Empty, 
		                                                                            startID+5, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.middleCenter, 
		                                                                            EsnapType.middleLeft, 
		                                                                            new Vector3(0,0,1), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                            "80,64", 
		                                                                            0, false, 
		                                                                            "UISystem/icons/icon_vip_card", null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            new UITextItem("Buy", 
		                                                                                           4, 
		                                                                                           EFontStyle.ExoBold, 
		                                                                                           EsnapType.middleCenter, 
		                                                                                           new Color32(), 
		                                                                                           new Rect(), 
		                                                                                           ETextScaleType.none), 
		                                                                            null, 
		                                                                            null, 
		                                                                            false, 
		                                                                            ElistType.vertical, 
		                                                                            false)); 
				// Hands the price button's UIItem to the matching sub-item, so row y of category i
				// pairs with sub-item y from GetInfo.
				categoryItems[i].GetSubItems()[y].SetLevelButtonLockVip(UIItemsController.Instance.GetUIItem(priceButton));
				
				// 30 px spacer after the row, at offset 19, the last ID of the row's block.
				UIItemsController.Instance.CreateUIItem(new UIItem(startID+19, 
		                                                                            string.Empty, 
		                                                                            categotyContainer, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                              "100%,30", 
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null,  
		                                                                            false, 
		                                                                            ElistType.vertical, 
		                                                                            false)); 
				shopItemNr++;




				// Skips past the row's 20-ID block.
				startID+=20;
			}
			// 30 px spacer closing the category container; two IDs are then skipped, so the next
			// category's button starts at the old startID+2.
			UIItemsController.Instance.CreateUIItem(new UIItem(startID+1, 
		                                                                            string.Empty, 
		                                                                            categotyContainer, 
		                                                                            false, 
		                                                                            -1, 
		                                                                            EsnapType.upperLeft, 
		                                                                            EsnapType.upperLeft, 
		                                                                            new Vector3(), 
		                                                                            0, 
		                                                                            new Vector2(),
		                                                                             "100%,30", 
		                                                                            0, false, 
		                                                                            null, null,  
		                                                                            ETextureStyle.none,  
		                                                                            ELayuotChildren.none,  
		                                                                            null,  
		                                                                            null,  
		                                                                            null, 
		                                                                            null, 
		                                                    	false, 
															ElistType.vertical, 
															false)); 
			startID+=2;
			// Only the first category container is shown at first; ChangeCategory switches to the
			// others.
			if (i==0) 
			UIItemsController.Instance.GetUIItem(categotyContainer).GetTransform().gameObject.SetActive(true);
		}
	}
	
	private void CorrectButtonTextures(){
	}
	
	/// <summary>
	/// Hides the container of activeCategory, found through the ID stored by SetButtonTargetID in
	/// CreateItemsPanels, then shows the item with targetID. Unlike MenuChange, activeCategory is
	/// updated even when either item is missing. Passing the target already shown hides and reshows
	/// it, leaving it visible. Both methods share activeCategory but read different stored IDs:
	/// MenuChange the panels of CreateItemsPanels2, ChangeCategory the containers of
	/// CreateItemsPanels.
	/// </summary>
	public void ChangeCategory(int targetID, int categoryNumber) {
		// activeCategory indexes the list directly, so it must hold a valid category index when
		// this runs.
		int currentTargetID = categoryItems[activeCategory].GetButtonTargetID();
		UIItem current = UIItemsController.Instance.GetUIItem(currentTargetID);
		if (current!=null) {
			current.GetTransform().gameObject.SetActive(false);
			Debug.Log("Closing " + current.GetID()); 
		}
		UIItem target = UIItemsController.Instance.GetUIItem(targetID);
		
		
		// A missing target is skipped silently, which can leave no category container visible.
		if (target!=null) target.GetTransform().gameObject.SetActive(true);
		
		activeCategory = categoryNumber;
	}


	/// <summary>
	/// Creates the root item with ID 600, which CreateItemsPanels names as the parent of its column
	/// and category containers. It starts 180 px below the top and fills the rest of the screen;
	/// for example, 1280 by 540 on a 1280x720 screen.
	/// </summary>
	public void CreateCategoryList(){
		Vector2 size=screenSize;
		// 180 px at the top of the screen are kept free, matching the y offset given to the item
		// below.
		size.y-=180;
		
		UIItemsController.Instance.CreateUIItem(new UIItem(600, 
		                                                    string.Empty, 
		                                                    0, 
		                                                    false, 
		                                                    600, 
		                                                    EsnapType.upperLeft, 
		                                                    EsnapType.upperLeft, 
		                                                    new Vector3(0,180,0), 
		                                                    0,
		                                                    new Vector2(size.x, size.y), 
		                                                    string.Empty, 
		                                                    0, false, 
		                                                    null, null,  
		                                                    ETextureStyle.none,  
		                                                    ELayuotChildren.none,  
		                                                    null,  
		                                                    null,  
		                                                    null, 
		                                                    null, 
		                                                    false, 
		                                                    ElistType.vertical, 
		                                                    false));  
	}
}
