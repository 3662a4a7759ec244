/*
 * Builds the main menu screen from numbered UIItem records registered with
 * UIItemsController.Instance, and switches between its content panels at run time. Init calls
 * MakeUI, which creates these parts in order: a full-screen background, a top band with a logo, a
 * bar of four menu buttons, a home panel with three buttons, a play panel with three picture
 * boxes, and a small bar with three counters. Each step reads handles stored by the steps before
 * it. Items refer to earlier items either by a stored handle or by repeating an earlier item's
 * literal number, so those numbers must stay consistent across methods. The counters' text meshes
 * are handed to loader.uiUpdater, and MenuChange is the public entry that hides one panel, shows
 * another, picks which bar is visible and moves the bold font to the selected menu button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu controller built on UIControl. It keeps integer handles to its main items so that later
/// build steps and MenuChange can fetch the same UIItem objects again through
/// UIItemsController.Instance.GetUIItem instead of holding them directly.
/// </summary>
public class MainMenuUI : UIControl
{
	#region variables
	/// <summary>
	/// Handle of the full-screen background made in MakeMainHolder. CreateHomeContent reads this
	/// item's size to derive the home button row, so MakeMainHolder has to run before it.
	/// </summary>
	int mainSceneHolder;

	/// <summary>
	/// Handle of the top band made in MakeAdvPanel. MakeMenu passes it as the ninth argument of the
	/// menu bar together with lowerLeft/upperLeft snaps, so MakeAdvPanel must run first; otherwise
	/// the bar receives the field's default value 0.
	/// </summary>
	int advBelka;

	/// <summary>
	/// Handle of the menu button bar. The home panel, the play panel and the small bar all pass it
	/// as their ninth argument. CreateSmallMenu copies its size, and MenuChange shows it or hides
	/// it as the opposite of smallMenu.
	/// </summary>
	int mainMenuBelka;

	/// <summary>
	/// Handle of the home panel. Items 4 and 5 pass it as their third argument, and MakeUI copies
	/// it into curentOpenedID so that this panel is the one hidden by the first switch.
	/// </summary>
	int homeContainer;
	
	/// <summary>
	/// Handle of the play panel. CreatePlayContent reads its size through this field, but the play
	/// panel's children name it by the literal 500, the number it was created with. The Play
	/// button's OpenPlay action also carries 500.
	/// </summary>
	int playContainer;

	/// <summary>
	/// Index into menuTextItems of the button currently shown in the bold font. It starts at the
	/// int default 0, the Home button, which matches Home being the only menu button created with
	/// EFontStyle.ExoBold. MenuChange sets this index back to ExoLight before bolding the newly
	/// chosen button.
	/// </summary>
	int curentActiveMenu;
	
	/// <summary>
	/// Handle of the content panel that MenuChange will hide on the next switch. MakeUI sets it to
	/// homeContainer, and each successful MenuChange replaces it with the uiItemID it has just
	/// shown.
	/// </summary>
	int curentOpenedID;

	/// <summary>
	/// Handle of the small bar. It holds -1 until CreateSmallMenu stores the real handle.
	/// MenuChange looks it up on every call and toggles the two bars only when both lookups return
	/// an item.
	/// </summary>
	int smallMenu = -1;

	/// <summary>
	/// The four menu button items in the order MakeMenu adds them: 0 Home, 1 Play, 2 Shop, 3
	/// Player. MenuChange indexes this list directly with both menuItemIDToOpen and
	/// curentActiveMenu, so any index outside 0 to 3 makes the List indexer throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	List<UIItem> menuTextItems = new List<UIItem>();
	#endregion

	/// <summary>
	/// Empty. Every item is created later, in Init through MakeUI, so a new instance has no valid
	/// handles and smallMenu still holds -1.
	/// </summary>
	public MainMenuUI()
	{
	}

	#region inherited classes
	/// <summary>
	/// Hands the id to the base class and then logs. This override adds no handling of its own and
	/// never looks at the id.
	/// </summary>
	public override void RunAction(int id)
	{
		base.RunAction(id);
		Debug.Log("MainMenuUI will run its actions");
	}

	/// <summary>
	/// Builds the menu when the inherited createPanel flag is set. base.Init(m) runs first, before
	/// MakeUI reads inherited members such as screenSize, loader, sclaeScript and IDM.
	/// </summary>
	public override void Init(MainLoader m)
	{
		base.Init(m);
		if (createPanel == true)
		{
			// The whole layout is built in this one call, and the handle fields are written as it
			// goes.
			MakeUI();
		}
		else 
		{
			// With createPanel false nothing is built. Every handle field keeps its default value
			// (0, or -1 for smallMenu), and the warning itself tells the reader to expect errors
			// from later use of this class.
			Debug.LogWarning("[UI Controll] derived class " + name + " not set to run, but was called. " +
			                 "Did you forgot to set it to true? (expect errors)");
		}
	}
	#endregion

	#region private methodes
	/// <summary>
	/// Creates every item in a fixed order in which each step depends on fields written by the
	/// earlier ones. MakeMenu needs advBelka, the two containers and the small bar need
	/// mainMenuBelka, CreateHomeContent needs homeContainer and mainSceneHolder, and
	/// CreatePlayContent needs playContainer. Moving a call earlier would hand it default 0 handles
	/// without any error at that point.
	/// </summary>
	void MakeUI()
	{
		// The background comes first because CreateHomeContent later reads its size through
		// mainSceneHolder.
		MakeMainHolder();
		MakeAdvPanel();
		MakeMenu();
		// The home container must exist before CreateHomeContent, which passes homeContainer as
		// the third argument of items 4 and 5.
		CreateHomeContainer();
		CreateHomeContent();
		// The play container is created before its content because CreatePlayContent reads the
		// container's size and its children refer to it by the number 500.
		CreatePlayContainer();
		CreatePlayContent();
		// The small bar is built last. It also fills loader.uiUpdater.scoreTeexts and calls
		// UpdateScores, so loader and its uiUpdater must be usable by this point.
		CreateSmallMenu();

		// Set after homeContainer holds its handle, so the first MenuChange call hides the home
		// panel and records the panel it shows in place of it.
		curentOpenedID = homeContainer;
	}

	/// <summary>
	/// Creates the full-screen background, sized exactly to screenSize and textured with the
	/// background art. Unlike every other item in this file, its number is not a literal but the
	/// current value of IDM.
	/// </summary>
	void MakeMainHolder()
	{
		mainSceneHolder = UIItemsController.Instance.CreateUIItem(new UIItem(IDM, 
		                                                                     string.Empty, 
		                                                                     -1, 
		                                                                     true, 
		                                                                     -1, 
		                                                                     EsnapType.upperLeft, 
		                                                                     EsnapType.upperLeft, 
		                                                                     Vector3.zero, 
		                                                                     0, 
		                                                                     screenSize, 
		                                                                     string.Empty, 
		                                                                     0, 
		                                                                     false, 
		                                                                     "UISystem/art/background", null, 
		                                                                     ETextureStyle.none, 
		                                                                     ELayuotChildren.none,
		                                                                     null, 
		                                                                     null, 
		                                                                     null, 
		                                                                     null,
		                                                                     false));
		// IDM is advanced after use, so the next use of IDM gives a different number from the one
		// this background took.
		IDM++;
	}
	
	/// <summary>
	/// Builds the top band and the logo inside it, then rescales the logo's transform. The logo's
	/// size is worked out here instead of being given as a percentage string.
	/// </summary>
	void MakeAdvPanel()
	{
		// Top band numbered 1, with no texture and an empty Vector2 size. Its size comes from the
		// string 100%,14%, i.e. full width and 14% height. The handle is stored in advBelka for
		// MakeMenu.
		advBelka = UIItemsController.Instance.CreateUIItem(new UIItem(1, 
		                                                              string.Empty, 
		                                                              0, 
		                                                              false, 
		                                                              -1, 
		                                                              EsnapType.upperLeft, 
		                                                              EsnapType.upperLeft, 
		                                                              new Vector3(0, 0, 1), 
		                                                              0, 
		                                                              new Vector2(), 
		                                                              "100%,14%",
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
		                                                              false));
		// The logo is sized from the screen, not from the band item. Its height is 14% of
		// screenSize.y, the same fraction as the band's size string.
		Vector2 logoSize = screenSize;
		logoSize.y *= 0.14f;
		// The width is four times the height. For a 1280 by 720 screen the height is 720 × 0.14 =
		// 100.8 and the width is 403.2.
		logoSize.x = logoSize.y * 4;
		// The logo uses the negative number -3, snaps upperCenter to upperCenter with a five-unit
		// x offset, and uses the crop-to-center texture style. Its handle is kept only for the
		// rescale call that follows.
		int logoID = UIItemsController.Instance.CreateUIItem(new UIItem(-3, 
		                                                                string.Empty, 
		                                                                1, 
		                                                                true, 
		                                                                -1, 
		                                                                EsnapType.upperCenter, 
		                                                                EsnapType.upperCenter, 
		                                                                new Vector3(5, 0.0f, 1), 
		                                                                0, 
		                                                                logoSize, 
		                                                                string.Empty, 
		                                                                0, 
		                                                                false, 
		                                                                "UISystem/art/logo", 
		                                                                null, 
		                                                                ETextureStyle.v2_retainAspectRatioCropToCenter, 
		                                                                ELayuotChildren.none,
		                                                                null, 
		                                                                null, 
		                                                                null, 
		                                                                null,
		                                                                false));
		// Called right after creation, so the logo's transform already exists when it is rescaled.
		// The TempSclale value matches the logo's ETextureStyle, and the same pairing follows each
		// of the three play pictures in CreatePlayContent.
		sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(logoID).GetTransform(), 
		                        TempSclale.retainAspectRatioCropToCenter);
	}

	/// <summary>
	/// Builds the menu bar (number 2), a button container (number 20) and four buttons numbered 21
	/// to 24, then stores the four button items in menuTextItems. Each button carries a UIAction
	/// whose EMainActionType names what it opens. The bar's handle goes into mainMenuBelka, which
	/// later methods and MenuChange depend on.
	/// </summary>
	void MakeMenu()
	{
		// Bar of 100% width and 10% height, named "mainMenuBelka". It passes advBelka in the ninth
		// argument with lowerLeft/upperLeft snaps, the same pattern the home and play containers
		// later use against this bar.
		mainMenuBelka = UIItemsController.Instance.CreateUIItem(new UIItem(2, 
		                                                                   "mainMenuBelka",
		                                                                   0, 
		                                                                   false, 
		                                                                   -1, 
		                                                                   EsnapType.lowerLeft, 
		                                                                   EsnapType.upperLeft, 
		                                                                   new Vector3(0, 0, 1), 
		                                                                   advBelka, 
		                                                                   new Vector2(), 
		                                                                   "100%, 10%", 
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
		                                                                   false));
		// The container's handle is not stored. The four buttons below name it by repeating its
		// number 20 in their third argument, so changing 20 here means changing it in all four
		// buttons. It takes 75% of the bar's width and lays out its children with
		// centerHorizontal.
		UIItemsController.Instance.CreateUIItem(new UIItem(20, 
		                                 			   "contener for buttons", 
		                                 			   mainMenuBelka, 
		                                 			   false, 
		                                 			   -1, 
		                                 			   EsnapType.upperLeft, 
		                                 			   EsnapType.upperLeft, 
		                                 			   new Vector3(0, 0, 2), 
		                                 			   0, 
		                                 			   new Vector2(0, 0), 
		                                 			   "75%,100%", 
		                                 			   0,
		                                 			   false,
		                                 			   null,
		                                 			   null,
		                                 			   ETextureStyle.none,
		                                 			   ELayuotChildren.centerHorizontal,
		                                 			   null,
		                                 			   null,
		                                 			   null,
		                                 			   null,
		                                 			   false));
		// Six labels, of which only indices 0 to 3 get buttons here. Each label's index equals the
		// index its button gets in menuTextItems, which is also the index MenuChange expects in
		// menuItemIDToOpen.
		string[] menuItemsNames = new string[] {"Home", "Play", "Shop", "Player", "Free","info"};
		
		// Home button: size string 18%,100%, a tiled green texture and a label in opaque black. It
		// is the only one of the four buttons created with EFontStyle.ExoBold, which matches
		// curentActiveMenu starting at 0. Its action type is EMainActionType.OpenHome.
		var homeButton = UIItemsController.Instance.CreateUIItem(new UIItem(21, 
		                                                      string.Empty, 
		                                                      20, 
		                                                      false, 
		                                                      -1, 
		                                                      EsnapType.upperLeft, 
		                                                      EsnapType.upperLeft, 
		                                                      new Vector3(0, 0, 1), 
		                                                      0, 
		                                                      new Vector2(), 
		                                                      "18%,100%", 
		                                                      2, 
		                                                      false, 
		                                                      "UISystem/buttons/button_green",
		                                                      null,
		                                                      ETextureStyle.tileX, 
		                                                      ELayuotChildren.none,
		                                                      null, 
		                                                      new UITextItem(menuItemsNames[0], 
		                                             			 			 4,
		                                             						 EFontStyle.ExoBold, 
		                                             					     EsnapType.middleCenter,
									                                         new Color32(0, 0, 0, 255), 
		                                                                     new Rect(), 
											                                 ETextScaleType.scaleX), 
		                                                      new UIAction(EMainActionType.OpenHome, 
		                                                                   3, 
		                                                                   0, 
		                                                                   string.Empty,
		                                        		     			   0, 
		                                        		     			   null, 
		                                        		     			   string.Empty, 
		                                        		     			   -1,
		                                                                   null),
		                                                      null,
		                                                      false));
		// Play button, with its label in ExoLight. Its OpenPlay action carries 500 as the second
		// argument, the same number CreatePlayContainer gives first to the play panel.
		var playButton = UIItemsController.Instance.CreateUIItem(new UIItem(22, 
		                                                     string.Empty, 
		                                                     20, 
		                                                     false, 
		                                                     -1, 
		                                                     EsnapType.upperLeft, 
		                                                     EsnapType.upperLeft, 
		                                                     new Vector3(0, 0, 1), 
		                                                     0, 
		                                                     new Vector2(), 
		                                                     "18%,100%", 
		                                                     2, 
		                                                     false, 
		                                                     "UISystem/buttons/button_green",
		                                		     		 null,
		                                		     		 ETextureStyle.tileX, 
		                                		     		 ELayuotChildren.none,
		                                                     null, 
		                                                     new UITextItem(menuItemsNames[1], 
		                                             			 			4,
		                                             						EFontStyle.ExoLight, 
		                                             					    EsnapType.middleCenter,
									                                        new Color32(0, 0, 0, 255), 
		                                                                    new Rect(), 
											                                ETextScaleType.scaleX), 
		                                                     new UIAction(EMainActionType.OpenPlay, 
		                                                                  500, 
		                                                                  0, 
		                                                                  string.Empty,
		                                        		     			  0, 
		                                        		     			  null, 
		                                        		     			  string.Empty, 
		                                        		     			  -1,
		                                                                  null),
		                                                     null,
		                                                     false));
		// Shop button. Its action is OpenShop with 50000, the same action type and number used by
		// the two plus icons on the small bar.
		var shopButton = UIItemsController.Instance.CreateUIItem(new UIItem(23, 
		                                                      string.Empty, 
		                                                      20, 
		                                                      false, 
		                                                      -1, 
		                                                      EsnapType.upperLeft, 
		                                                      EsnapType.upperLeft, 
		                                                      new Vector3(0, 0, 1), 
		                                                      0, 
		                                                      new Vector2(), 
		                                                      "18%,100%", 
		                                                      2, 
		                                                      false, 
		                                                      "UISystem/buttons/button_green", 
		                                		     		  null,
		                                		     		  ETextureStyle.tileX, 
		                                		     		  ELayuotChildren.none,
		                                                      null, 
		                                                      new UITextItem(menuItemsNames[2], 
		                                             			  			 4,
		                                             						 EFontStyle.ExoLight, 
		                                             						 EsnapType.middleCenter,
									                                         new Color32(0, 0, 0, 255), 
		                                                                     new Rect(), 
											                                 ETextScaleType.scaleX),
		                                                      new UIAction(EMainActionType.OpenShop, 
		                                                                   50000, 
		                                                                   0, 
		                                                                   string.Empty,
		                                        		     			   0, 
		                                        		     			   null, 
		                                        		     			   string.Empty, 
		                                        		     			   -1,
		                                                                   null),
		                                                      null,
		                                                      false));
		// Player button, the last of the four. At 18% each, the four buttons take 72% of the width
		// of container 20.
		var playerButton = UIItemsController.Instance.CreateUIItem(new UIItem(24, 
		                                              	     string.Empty, 
		                                              	     20, 
		                                              	     false, 
		                                              	     -1, 
		                                              	     EsnapType.upperLeft, 
		                                              	     EsnapType.upperLeft, 
		                                              	     new Vector3(0, 0, 1), 
		                                              	     0, 
		                                              	     new Vector2(), 
		                                              	     "18%,100%", 
		                                              	     2, 
		                                              	     false, 
		                                              	     "UISystem/buttons/button_green",
		                                		     		 null,
		                                		     		 ETextureStyle.tileX, 
		                                		     		 ELayuotChildren.none,
		                                              	     null, 
		                                              	     new UITextItem(menuItemsNames[3], 
		                                             			 			4,
		                                             			 			EFontStyle.ExoLight, 
		                                             			 			EsnapType.middleCenter,
									                                        new Color32(0, 0, 0, 255), 
		                                                                    new Rect(), 
											                                ETextScaleType.scaleX),
		                                              	     new UIAction(EMainActionType.OpenPlayer, 
		                                                                  700, 
		                                                                  0, 
		                                                                  string.Empty,
		                                              			          0, 
		                                              			          null, 
		                                              			          string.Empty, 
		                                              			          -1,
		                                                                  null),
		                                              	     null,
		                                              	     false));

		Vector2 mainMenuButtonSize = UIItemsController.Instance.GetUIItem(mainMenuBelka).GetSize();
		mainMenuButtonSize.x -= 0.75f * mainMenuButtonSize.x;
		mainMenuButtonSize.x -= mainMenuButtonSize.y;
		mainMenuButtonSize.y *= 0.9f;
		Vector2 homeTextItemSize = mainMenuButtonSize;
		mainMenuButtonSize = UIItemsController.Instance.GetUIItem(mainMenuBelka).GetSize();
		homeTextItemSize.x = mainMenuButtonSize.y;

		// The stored objects are the UIItems themselves, so MenuChange can change their text
		// meshes later without fetching them again. The order of these four adds fixes the indices
		// 0 to 3.
		menuTextItems.Add(UIItemsController.Instance.GetUIItem(homeButton));
		menuTextItems.Add(UIItemsController.Instance.GetUIItem(playButton));
		menuTextItems.Add(UIItemsController.Instance.GetUIItem(shopButton));
		menuTextItems.Add(UIItemsController.Instance.GetUIItem(playerButton));
	}

	/// <summary>
	/// Creates the home panel: 100% width by 65% height, with no texture, placed against
	/// mainMenuBelka with lowerLeft/upperLeft snaps. Items 4 and 5 in CreateHomeContent pass its
	/// handle as their third argument, and MenuChange hides or shows it as a whole.
	/// </summary>
	void CreateHomeContainer()
	{
	homeContainer = 	UIItemsController.Instance.CreateUIItem(new UIItem(3, 
		                                                              string.Empty, 
		                                                              0, 
		                                                              false, 
		                                                              -1, 
		                                                              EsnapType.lowerLeft, 
		                                                              EsnapType.upperLeft,
		                                                              new Vector3(), 
		                                                              mainMenuBelka, 
		                                                              new Vector2(), 
		                                                              "100%,65%",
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
		                                                              false));
	}

	/// <summary>
	/// Fills the home panel with a full-size image that has a caption (item 4), and a row (item 5)
	/// holding three buttons: Tutorial, Play and Update. Each button is made of a background, an
	/// icon and a text item, numbered in threes: 6 to 8, 9 to 11 and 12 to 14. Every size here
	/// comes from the background's size, so MakeMainHolder must have run first.
	/// </summary>
	void CreateHomeContent()
	{
		#region main image
		Vector2 mainMenuSizez = screenSize;
		
		// Caption drawn on item 4 at size 6 in ExoBold, aligned lowerCenter.
		string mainImageText = "Welcome in Penalty Tournament 2014";
		
		// Full-size home image cropped to center, placed inside homeContainer through the third
		// argument.
		UIItemsController.Instance.CreateUIItem(new UIItem(4, 
		                                                   string.Empty, 
		                                                   homeContainer, 
		                                                   true, 
		                                                   -1, 
		                                                   EsnapType.upperLeft, 
		                                                   EsnapType.upperLeft, 
		                                                   new Vector3(0, 0, 1), 
		                                                   0, 
		                                                   new Vector2(), 
		                                                   "100%,100%", 
		                                                   0, 
		                                                   false, 
		                                                   "UISystem/art/main_graphic", 
		                                                   null, 
		                                                   ETextureStyle.v2_retainAspectRatioCropToCenter, 
		                                                   ELayuotChildren.none,
		                                                   null, 
		                                                   new UITextItem(mainImageText, 
		                                                		          6,
		                                                   				  EFontStyle.ExoBold, 
		                                                   				  EsnapType.lowerCenter,
									                                      new Color32(), 
		                                                                   	  new Rect(), 
											                                  ETextScaleType.scaleX), 
			                                                   null, 
			                                                   null,
			                                                   false));
		#endregion

		#region buttons

		// buttons view 
		mainMenuSizez = UIItemsController.Instance.GetUIItem(mainSceneHolder).GetSize();
		// The row height is 10% of the background height and the width stays the full background
		// width. For a 1280 by 720 background the row is 1280 by 72.
		mainMenuSizez.y = 0.1f * mainMenuSizez.y;
		
		// The padding is a tenth of the row height (7.2 for a 72-high row) and becomes the row's y
		// offset below.
		float posYpadding = mainMenuSizez.y * 0.1f;

		// Row item 5 snaps lowerCenter to upperCenter with the padding as its y offset and uses
		// centerHorizontal child layout. Its handle is not stored because items 6, 9 and 12 refer
		// to it by the literal 5.
		UIItemsController.Instance.CreateUIItem(new UIItem(5, 
		                                                   				    string.Empty, 
		                                                   				    homeContainer, 
		                                                   				    false, 
		                                                   				    -1, 
		                                                   				    EsnapType.lowerCenter, 
		                                                   				    EsnapType.upperCenter, 
		                                                   				    new Vector3(0, posYpadding, 1), 
		                                                   				    0, 
		                                                   				    mainMenuSizez, 
		                                                   				    string.Empty, 
		                                                   				    0, 
		                                                   				    false, 
		                                                   				    null,
		                                                   				    null,
		                                                   				    ETextureStyle.none, 
		                                                   				    ELayuotChildren.centerHorizontal,
		                                                   				    null, null, null, null,
			                                                   				false));

		//tutorial

		string tutorialButtonText = "Tutorial";
		string playButtonText = "Play";
		string updateButtonText = "Update";
		// Each button takes a quarter of the row width and 90% of its height. A 1280 by 72 row
		// gives 320 by 64.8, so the three buttons together use three quarters of the row.
		Vector2 buttontSize = mainMenuSizez;
		buttontSize.x *= 0.25f;
		buttontSize.y *= 0.9f;
		
		// The icon is square, with both sides set to the button height: 64.8 by 64.8 in the
		// example. The same tutorialSize is used for all three icons.
		Vector2 tutorialSize = buttontSize;
		tutorialSize.x = buttontSize.y;
		// The text area is 60% of the button width at full button height, 192 by 64.8 in the
		// example, and it is used for all three labels.
		Vector2 tutorialTextSize = buttontSize;
		// Inside each button the icon snaps middleCenter to middleRight and the text middleCenter
		// to middleLeft. Tutorial and Update use the orange texture and Play uses the green one.
		// Every icon and label names its button by that button's literal number: 6, 9 or 12.
		tutorialTextSize.x *= 0.6f;

		#region Tutorial --- 6 , 7, 8
		//button
		UIItemsController.Instance.CreateUIItem(new UIItem(6, 
		                                                   				   string.Empty, 
		                                                   				   5, 
		                                                   				   true, 
		                                                   				   -1, 
		                                                   				   EsnapType.upperLeft, 
		                                                   				   EsnapType.upperLeft,
		                                                   				   new Vector3(0, 0, 1), 
		                                                   				   0, 
		                                                   				   buttontSize, 
		                                                   				   string.Empty, 
		                                                   				   0,
		                                                   				   false, 
		                                                   				   "UISystem/buttons/button_orange", 
		                                                   				   null,
		                                                   				   ETextureStyle.tileX, 
		                                                   				   ELayuotChildren.none,
		                                                   				   null, null, null, null,
			                                                   				false));

		//icon
		UIItemsController.Instance.CreateUIItem(new UIItem(7, 
		                                                   		  string.Empty, 
		                                                   		  6, 
		                                                   		  true, 
		                                                   		  -1, 
		                                                   		  EsnapType.middleCenter, 
		                                                   		  EsnapType.middleRight, 
		                                                   		  new Vector3(0, 0, 1), 
		                                                   		  0, 
		                                                   		  tutorialSize, 
		                                                   		  string.Empty, 
		                                                   		  0, 
		                                                   		  false, 
		                                                   		  "UISystem/icons/icon_tutorial", 
		                                                   		  null,
		                                                   		  ETextureStyle.streachToFitRatio, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null, null, null, null,
			                                                   	  false));

		//text
		UIItemsController.Instance.CreateUIItem(new UIItem(8, 
		                                                   				string.Empty, 
		                                                   				6, 
		                                                   				false, 
		                                                   				-1, 
		                                                   				EsnapType.middleCenter, 
		                                                   				EsnapType.middleLeft, 
		                                                   				new Vector3(0, 0, 1), 
		                                                   				0, 
		                                                   				tutorialTextSize, 
		                                                   				string.Empty, 
		                                                   				0, 
		                                                   				false, 
		                                                   				null,
		                                                   				null,
		                                                   				ETextureStyle.none, 
		                                                   				ELayuotChildren.none,
		                                                   				null,
		                                                   				new UITextItem (tutorialButtonText, 
		                                                				4,
		                                                				EFontStyle.ExoBold, 
		                                                				EsnapType.middleLeft,
										                                new Color32(), 
		                                                                new Rect(), 
											                            ETextScaleType.scaleX),
			                                                   			null, 
			                                                   			null,
			                                                   			false));
		#endregion

		#region play ---- 9, 10, 11
		//play button
		UIItemsController.Instance.CreateUIItem(new UIItem(9, 
		                                                   				   string.Empty, 
		                                                   				   5, 
		                                                   				   true, 
		                                                   				   -1, 
		                                                   				   EsnapType.upperLeft, 
		                                                   				   EsnapType.upperLeft,
		                                                   				   new Vector3(0, 0, 1), 
		                                                   				   0, 
		                                                   				   buttontSize, 
		                                                   				   string.Empty, 
		                                                   				   0,
		                                                   				   false, 
		                                                   				   "UISystem/buttons/button_green", 
		                                                   				   null,
		                                                   				   ETextureStyle.tileX, 
		                                                   				   ELayuotChildren.none,
		                                                   				   null, null, null, null,
			                                                   				false));

		//icon
		UIItemsController.Instance.CreateUIItem(new UIItem(10, 
		                                                   		  string.Empty, 
		                                                   		  9, 
		                                                   		  true, 
		                                                   		  -1, 
		                                                   		  EsnapType.middleCenter, 
		                                                   		  EsnapType.middleRight, 
		                                                   		  new Vector3(0, 0, 1), 
		                                                   		  0, 
		                                                   		  tutorialSize, 
		                                                   		  string.Empty, 
		                                                   		  0, 
		                                                   		  false, 
		                                                   		  "UISystem/icons/icon_play", 
		                                                   		  null,
		                                                   		  ETextureStyle.streachToFitRatio, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null, null, null, null,
			                                                   	  false));

		//text
		UIItemsController.Instance.CreateUIItem(new UIItem(11, 
		                                                   				string.Empty, 
		                                                   				9, 
		                                                   				false, 
		                                                   				-1, 
		                                                   				EsnapType.middleCenter, 
		                                                   				EsnapType.middleLeft, 
		                                                   				new Vector3(0, 0, 1), 
		                                                   				0, 
		                                                   				tutorialTextSize, 
		                                                   				string.Empty, 
		                                                   				0, 
		                                                   				false, 
		                                                   				null,
		                                                   				null,
		                                                   				ETextureStyle.none, 
		                                                   				ELayuotChildren.none,
		                                                   				null,
		                                                   				new UITextItem (playButtonText, 
		                                                				4,
		                                                				EFontStyle.ExoBold, 
		                                                				EsnapType.middleLeft,
										                                new Color32(), 
		                                                                new Rect(), 
											                            ETextScaleType.scaleX),
			                                                   			null, 
			                                                   			null,
			                                                   			false));
		#endregion

		#region update --- 12, 13, 14
		//update button
		UIItemsController.Instance.CreateUIItem(new UIItem(12, 
		                                                   				   string.Empty, 
		                                                   				   5, 
		                                                   				   true, 
		                                                   				   -1, 
		                                                   				   EsnapType.upperLeft, 
		                                                   				   EsnapType.upperLeft,
		                                                   				   new Vector3(0, 0, 1), 
		                                                   				   0, 
		                                                   				   buttontSize, 
		                                                   				   string.Empty, 
		                                                   				   0,
		                                                   				   false, 
		                                                   				   "UISystem/buttons/button_orange", 
		                                                   				   null,
		                                                   				   ETextureStyle.tileX, 
		                                                   				   ELayuotChildren.none,
		                                                   				   null, null, null, null,
			                                                   				false));

		//icon
		UIItemsController.Instance.CreateUIItem(new UIItem(13, 
		                                                   		  string.Empty, 
		                                                   		  12, 
		                                                   		  true, 
		                                                   		  -1, 
		                                                   		  EsnapType.middleCenter, 
		                                                   		  EsnapType.middleRight, 
		                                                   		  new Vector3(0, 0, 1), 
		                                                   		  0, 
		                                                   		  tutorialSize, 
		                                                   		  string.Empty, 
		                                                   		  0, 
		                                                   		  false, 
		                                                   		  "UISystem/icons/icon_update", 
		                                                   		  null,
		                                                   		  ETextureStyle.streachToFitRatio, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null, null, null, null,
			                                                   	  false));

		//text
		UIItemsController.Instance.CreateUIItem(new UIItem(14, 
		                                                   				string.Empty, 
		                                                   				12, 
		                                                   				false, 
		                                                   				-1, 
		                                                   				EsnapType.middleCenter, 
		                                                   				EsnapType.middleLeft, 
		                                                   				new Vector3(0, 0, 1), 
		                                                   				0, 
		                                                   				tutorialTextSize, 
		                                                   				string.Empty, 
		                                                   				0, 
		                                                   				false, 
		                                                   				null,
		                                                   				null,
		                                                   				ETextureStyle.none, 
		                                                   				ELayuotChildren.none,
		                                                   				null,
		                                                   				new UITextItem (updateButtonText, 
		                                                				4,
		                                                				EFontStyle.ExoBold, 
		                                                				EsnapType.middleLeft,
										                                new Color32(), 
		                                                                new Rect(), 
											                            ETextScaleType.scaleX),
			                                                   			null, 
			                                                   			null,
			                                                   			false));
		#endregion
		#endregion
	}

	/// <summary>
	/// Creates the play panel: 100% width by 76% height, placed against mainMenuBelka like the home
	/// panel but taller. Unlike most items it passes its own number 500 in the fifth argument as
	/// well as the first; the small bar does the same with 520. Its handle goes into playContainer,
	/// but its children refer to it as 500.
	/// </summary>
	void CreatePlayContainer()
	{
		playContainer = UIItemsController.Instance.CreateUIItem(new UIItem(500, 
		                                                                   string.Empty, 
		                                                                   0, 
		                                                                   false, 
		                                                                   500, 
		                                                                   EsnapType.lowerLeft, 
		                                                                   EsnapType.upperLeft,
		                                                                   new Vector3(), 
		                                                                   mainMenuBelka, 
		                                                                   new Vector2(), 
		                                                                   "100%,76%",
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
		                                                                   false));
	}

	/// <summary>
	/// Builds the small bar the same size as mainMenuBelka, then three counter groups: one with
	/// coinsScore (items 50 to 52), one with livesScore (53 to 55) and one with allScoreHolder (56
	/// to 58). Every item after 50 names the item before it in its third argument and snaps left
	/// against that item's right side, so moving one item moves everything after it. The three text
	/// meshes are then handed to loader.uiUpdater.
	/// </summary>
	public void CreateSmallMenu()
	{
		// The menu bar's size is read before the small bar exists and copied to it, so the two
		// bars that MenuChange alternates between have the same size.
		Vector2 smallMenuSB = UIItemsController.Instance.GetUIItem(mainMenuBelka).GetSize();
		// Small bar numbered 520, with a tiled grey gradient texture. Like the menu bar's
		// children, it passes mainMenuBelka as its ninth argument. The handle goes into smallMenu,
		// replacing its initial -1.
		smallMenu = UIItemsController.Instance.CreateUIItem(new UIItem(520, 
		                                               			 string.Empty, 
		                                               			 0, 
		                                               			 true, 
		                                               			 520, 
		                                               			 EsnapType.upperLeft, 
		                                               			 EsnapType.upperLeft, 
		                                               			 new Vector3(0, 0, 1), 
		                                               			 mainMenuBelka, 
		                                               			 smallMenuSB, 
		                                               			 string.Empty, 
		                                               			 0,
		                                               			 false, 
		                                               			 "UISystem/other/grey_gradient_small",
		                                               			 null,
		                                               			 ETextureStyle.tileX, 
		                                               			 ELayuotChildren.none,
		                                               			 null, 
		                                               			 null, 
		                                               			 null, 
		                                               			 null,
		                                               			 false));

		// All sizes come from the bar height h. Buttons are h by h, score fields 1.5h by h, and
		// icons 60% of a score field's width, i.e. 0.9h by h. With a 1280 by 72 bar these are 72
		// by 72, 108 by 72 and 64.8 by 72.
		Vector2 buttonSize = smallMenuSB;
		buttonSize.x = smallMenuSB.y;
		Vector2 scoreField = buttonSize;
		scoreField.x *= 1.5f;
		Vector2 icon = scoreField;
		icon.x *= 0.6f;

		#region 50-55
		#region coins
		// Plus icon at the bar's upper right, with an OpenShop action carrying 50000. Its eighth
		// action argument is 1, while the lives plus icon passes 0; that is the only difference
		// between the two actions.
		UIItemsController.Instance.CreateUIItem(new UIItem(50, 
		                                                   			 string.Empty, 
		                                                   			 smallMenu, 
		                                                   			 true, 
		                                                   			 -1, 
		                                                   			 EsnapType.upperRight, 
		                                                   			 EsnapType.upperRight, 
		                                                   			 new Vector3(0, 0, 1), 
		                                                   			 0, 
		                                                   			 buttonSize, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 "UISystem/icons/icon_plus",
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 new UIAction(EMainActionType.OpenShop, 50000, 0, string.Empty, 0, 
		                                                   			             null, string.Empty, 1, null),
		                                                   			 null, 
		                                                   			 false));
		// Text item holding "000", snapped with its upper right against item 50's upper left and
		// shifted five units left. Its handle is kept for the text mesh handoff at the end of this
		// method.
		var coinsScore = UIItemsController.Instance.CreateUIItem(new UIItem(51, 
		                                                   			 string.Empty, 
		                                                   			 50, 
		                                                   			 false, 
		                                                   			 -1, 
		                                                   			 EsnapType.upperLeft, 
		                                                   			 EsnapType.upperRight, 
		                                                   			 new Vector3(-5, 0, 1), 
		                                                   			 0, 
		                                                   			 scoreField, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 null,
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null,
		                                                   			 new UITextItem("000", 
		                                               							5, 
		                                               							EFontStyle.ExoBold, 
		                                               							EsnapType.middleCenter,
											                                new Color32(), 
		                                                                        new Rect(), 
											                                    ETextScaleType.scaleX),
			                                                   			 null,
		                                                   			 null, 
		                                                   			 false));
		// Icon for the first group, icon-sized and placed middleLeft to middleRight against item
		// 51.
		UIItemsController.Instance.CreateUIItem(new UIItem(52, 
		                                                   			 string.Empty, 
		                                                   			 51, 
		                                                   			 true, 
		                                                   			 -1, 
		                                                   			 EsnapType.middleLeft, 
		                                                   			 EsnapType.middleRight, 
		                                                   			 new Vector3(0, 0, 1), 
		                                                   			 0, 
		                                                   			 icon, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 "UISystem/icons/icon_vip_card",
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null,
		                                                   			 false));
		#endregion

		#region lives
		// Second plus icon. It hangs off item 52 rather than off the bar and is shifted left by
		// half an icon width (32.4 in the example), so changing the first group's sizes moves this
		// group too.
		UIItemsController.Instance.CreateUIItem(new UIItem(53, 
		                                                   			 string.Empty, 
		                                                   			 52, 
		                                                   			 true, 
		                                                   			 -1, 
		                                                   			 EsnapType.upperLeft, 
		                                                   			 EsnapType.upperRight, 
		                                                   			 new Vector3(-icon.x * 0.5f, 0, 1), 
		                                                   			 0, 
		                                                   			 buttonSize, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 "UISystem/icons/icon_plus",
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 new UIAction(EMainActionType.OpenShop, 50000, 0, string.Empty, 0, null, 
		                                                   			             string.Empty, 0, null),
		                                                   			 null, 
		                                                   			false));
		// Second counter text, laid out like item 51 and also starting at "000". Its handle goes
		// into slot 2 of scoreTeexts.
		var livesScore = UIItemsController.Instance.CreateUIItem(new UIItem(54, 
		                                                   			 string.Empty, 
		                                                   			 53, 
		                                                   			 false, 
		                                                   			 -1, 
		                                                   			 EsnapType.upperLeft, 
		                                                   			 EsnapType.upperRight, 
		                                                   			 new Vector3(-5, 0, 1), 
		                                                   			 0, 
		                                                   			 scoreField, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 null,
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null,
		                                                   			 new UITextItem("000", 
		                                               							5, 
		                                               							EFontStyle.ExoBold, 
		                                               							EsnapType.middleCenter,
											                                new Color32(), 
		                                                                        new Rect(), 
											                                    ETextScaleType.scaleX),
			                                                   			 null,
		                                                   			 null, 
		                                                   			 false));
		// Icon for the second group, placed against item 54 the same way item 52 sits against item
		// 51.
		UIItemsController.Instance.CreateUIItem(new UIItem(55, 
		                                                   			 string.Empty, 
		                                                   			 54, 
		                                                   			 true, 
		                                                   			 -1, 
		                                                   			 EsnapType.middleLeft, 
		                                                   			 EsnapType.middleRight, 
		                                                   			 new Vector3(0, 0, 1), 
		                                                   			 0, 
		                                                   			 icon, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 "UISystem/icons/icon_water",
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null,
		                                                   			 false));
		#endregion

		#endregion

		// The third group's background spans a button, a score field and an icon side by side. In
		// the example that is 72 + 108 + 64.8 = 244.8 wide by 72 high.
		Vector2 allScoreSize = buttonSize;
		allScoreSize.x += scoreField.x + icon.x;
		
		// Orange background numbered 56, hung off item 55 with the same half-icon left shift used
		// for the second group.
		UIItemsController.Instance.CreateUIItem(new UIItem(56, 
		                                                   				string.Empty, 
		                                                   				55, 
		                                                   				true, 
		                                                   				-1, 
		                                                   				EsnapType.upperLeft, 
		                                                   				EsnapType.upperRight, 
		                                                   				new Vector3(-icon.x * 0.5f, 0, 1), 
		                                                   				0, 
		                                                   				allScoreSize, 
		                                                   				string.Empty, 
		                                                   				0,
		                                                   				false, 
		                                                   				"UISystem/buttons/button_orange",
		                                                   				null,
		                                                   				ETextureStyle.tileX, 
		                                                   				ELayuotChildren.none,
		                                                   				null, 
		                                                   				null, 
		                                                   				null, 
		                                                   				null,
		                                                   				false));
		// Third counter text, snapped middleRight to middleRight inside item 56 and five units in
		// from its edge.
		var allScoreHolder = UIItemsController.Instance.CreateUIItem(new UIItem(57, 
		                                                   			 string.Empty, 
		                                                   			 56, 
		                                                   			 false, 
		                                                   			 -1, 
		                                                   			 EsnapType.middleRight, 
		                                                   			 EsnapType.middleRight, 
		                                                   			 new Vector3(-5, 0, 1), 
		                                                   			 0, 
		                                                   			 scoreField, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 null,
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null,
		                                                   			 new UITextItem("000", 
		                                               							5, 
		                                               							EFontStyle.ExoBold, 
		                                               							EsnapType.middleCenter,
											                                new Color32(), 
		                                                                        new Rect(), 
											                                    ETextScaleType.scaleX),
			                                                   			 null,
		                                                   			 null, 
		                                                   			 false));
		// Cup icon for the third group, placed against item 57 like the other two icons.
		UIItemsController.Instance.CreateUIItem(new UIItem(58, 
		                                                   			 string.Empty, 
		                                                   			 57, 
		                                                   			 true, 
		                                                   			 -1, 
		                                                   			 EsnapType.middleLeft, 
		                                                   			 EsnapType.middleRight, 
		                                                   			 new Vector3(-0, 0, 1), 
		                                                   			 0, 
		                                                   			 icon, 
		                                                   			 string.Empty, 
		                                                   			 0,
		                                                   			 false, 
		                                                   			 "UISystem/icons/icon_cup_white",
		                                                   			 null,
		                                                   			 ETextureStyle.none, 
		                                                   			 ELayuotChildren.none,
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null, 
		                                                   			 null,
		                                                   			 false));

		// Slot 0 gets item 57's text, slot 1 item 51's and slot 2 item 54's. Each
		// GetText().GetTextMesh() call depends on the item having been built with a UITextItem,
		// which is true for all three.
		loader.uiUpdater.scoreTeexts[0] = UIItemsController.Instance.GetUIItem(allScoreHolder).GetText().GetTextMesh();
		loader.uiUpdater.scoreTeexts[1] = UIItemsController.Instance.GetUIItem(coinsScore).GetText().GetTextMesh();
		loader.uiUpdater.scoreTeexts[2] = UIItemsController.Instance.GetUIItem(livesScore).GetText().GetTextMesh();

		// Called only after all three slots are filled, so the update covers every mesh this
		// method registered.
		loader.uiUpdater.UpdateScores();
	}

	/// <summary>
	/// Fills the play panel with a left column holding the tournament and training boxes and a
	/// right side holding the challenge box. Each box is a cropped picture with an action, a title
	/// strip and a description strip below the title. All sizes come from the play panel, so
	/// CreatePlayContainer must run first.
	/// </summary>
	public void CreatePlayContent()
	{
		Vector2 pcSize = UIItemsController.Instance.GetUIItem(playContainer).GetSize();
		// The padding is 3% of the panel height. The left column takes half the panel width and
		// loses two paddings in each direction. For a 1280 by 547.2 panel: padding 16.416, column
		// 640 − 32.832 = 607.168 wide and 547.2 − 32.832 = 514.368 high.
		float padding = (pcSize.y * 0.03f);
		pcSize.x = pcSize.x * 0.5f;
		pcSize.x = pcSize.x - (padding * 2f);
		pcSize.y = pcSize.y - (padding * 2f);

		// Left column numbered 501, offset right by one padding. It names the play panel by the
		// literal 500, and its handle is passed as the third argument of both pictures.
		var playContentHolder = UIItemsController.Instance.CreateUIItem(new UIItem(501, 
		                                                                           "container for training and tournament boxes ", 
		                                                                           500, 
		                                                                           false, 
		                                                                           -1, 
		                                                                           EsnapType.upperLeft, 
		                                                                           EsnapType.upperLeft, 
		                                                                           new Vector3(padding , 0, 1), 
		                                                                           0, 
		                                                                           pcSize, 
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
		                                                                           false));

		//----------------------------------------@@Tournament box@@ 
		var tournamentPicture = UIItemsController.Instance.CreateUIItem(new UIItem(502, 
		                                                               		   string.Empty, 
		                                                               		   playContentHolder, 
		                                                               		   true, 
		                                                               		   -1, 
		                                                               		   EsnapType.upperLeft, 
		                                                               		   EsnapType.upperLeft, 
		                                                               		   new Vector3(0, 0, 1), 
		                                                               		   0, 
		                                                               		   new Vector2(), 
		                                                               		   "100%,50%",
		                                                               		   0, 
		                                                               		   false, 
		                                                               		   "UISystem/art/tournament_art",
		                                                               		   null,
		                                                               		   ETextureStyle.v2_retainAspectRatioCropToCenter, 
		                                                               		   ELayuotChildren.none,
		                                                               		   null, 
		                                                               		   null, 
		                                                               		   new UIAction(EMainActionType.OpenTournament, 
		                                                                             	    0, 
		                                                                             	    0, 
		                                                                             	    string.Empty,
		                                                           			            0, 
							                                                   			null, 
		                                                                                string.Empty,
		                                                           			            -1,
		                                                                                null),
		                                                               		   null, 
		                                                               		   false));

		// The tournament picture, sized by 100%,50%, sits at the top of the column with an
		// OpenTournament action whose numbers are all zero. It is rescaled right after creation,
		// like the logo.
		sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(tournamentPicture).GetTransform(), 
		                        TempSclale.retainAspectRatioCropToCenter);
		// Title strip 503 is sized by 100%,13% and placed inside the tournament picture. It holds
		// "Tournament" at size 5, scaled on both axes.
		UIItemsController.Instance.CreateUIItem(new UIItem(503, 
		                                                   		   string.Empty, 
		                                                   		   tournamentPicture, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,13%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem("Tournament", 
		                                                   						 5, 
		                                                   						EFontStyle.ExoBold, 
		                                                   						EsnapType.upperLeft,
										                      							new Color32(), 
		                                                   						 new Rect(), 
											                                			ETextScaleType.scaleXY),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));
		// Description strip 504 names 503 and snaps lowerLeft to upperLeft against it, sized by
		// 100%,80%. It holds size-3 ExoLight text, and the same text is repeated in all three
		// boxes.
		UIItemsController.Instance.CreateUIItem(new UIItem(504, 
		                                                   		   string.Empty, 
		                                                   		   503, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.lowerLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,80%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem(
		                                                   		"The challenge sent to the viewer is a distorted image", 
		                                                   						 3, 
		                                                   						EFontStyle.ExoLight, 
		                                                   						EsnapType.upperLeft,
										                                new Color32(), 
		                                                   						 new Rect(), 
											                          			ETextScaleType.scaleX),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));

		//----------------------------------------@@Training box@@ 
		var trainingPicture = UIItemsController.Instance.CreateUIItem(new UIItem(505, 
		                                                               			string.Empty, 
		                                                               			playContentHolder, 
		                                                               			true, 
		                                                               			-1, 
		                                                               			EsnapType.lowerLeft, 
		                                                               			EsnapType.lowerLeft, 
		                                                               			new Vector3(0, padding, 1), 
		                                                               			0, 
		                                                               			new Vector2(), 
		                                                               			"100%,50%",
		                                                               			0, 
		                                                               			false, 
		                                                               			"UISystem/art/training_art",
		                                                               			null,
		                                                               			ETextureStyle.v2_retainAspectRatioCropToCenter, 
		                                                               			ELayuotChildren.none,
		                                                               			null, 
		                                                               			null, 
		                                                               			 new UIAction(EMainActionType.OpenTraining, 
		                                                                             	    0, 
		                                                                             	    0, 
		                                                                             	    string.Empty,
		                                                           			            0, 
							                                                   			null, 
		                                                                                string.Empty,
		                                                           			            -1,
		                                                                                null),
		                                                               			null, 
		                                                               			false));
		
		// The training picture snaps lowerLeft to lowerLeft inside the column, is lifted by one
		// padding and carries OpenTraining. It is rescaled the same way as the tournament picture.
		sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(trainingPicture).GetTransform(), 
		                        TempSclale.retainAspectRatioCropToCenter);
		// Title strip 506 for the training box, with "Training" at size 4 where the tournament
		// title uses 5.
		UIItemsController.Instance.CreateUIItem(new UIItem(506, 
		                                                   		   string.Empty, 
		                                                   		   trainingPicture, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,13%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem("Training", 
		                                                   						 4, 
		                                                   						EFontStyle.ExoBold, 
		                                                   						EsnapType.upperLeft,
										                      							new Color32(), 
		                                                   						 new Rect(), 
											                               	 		ETextScaleType.scaleXY),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));
		// Description strip 507, laid out against 506 exactly as 504 is against 503.
		UIItemsController.Instance.CreateUIItem(new UIItem(507, 
		                                                   		   string.Empty, 
		                                                   		   506, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.lowerLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,80%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem(
		                                                   		"The challenge sent to the viewer is a distorted image", 
		                                                   						 3, 
		                                                   						EFontStyle.ExoLight, 
		                                                   						EsnapType.upperLeft,
										                      							new Color32(), 
		                                                   						 new Rect(), 
											                              		 	ETextScaleType.scaleX),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));

		#region Challenge --- right

		// The right side is recomputed from the panel's full size with only one padding taken off
		// each axis. In the example that is 640 − 16.416 = 623.584 wide and 547.2 − 16.416 =
		// 530.784 high. The padding value carries over from above.
		pcSize = UIItemsController.Instance.GetUIItem(playContainer).GetSize();
		pcSize.x *= 0.5f;
		pcSize.x = pcSize.x - padding;
		pcSize.y = pcSize.y - padding;

		// The challenge picture is the right side itself. It names the panel by 500, snaps
		// upperRight to upperRight, is moved one padding left, and carries an OpenChallenge action
		// with 3000.
		var challengePicture = UIItemsController.Instance.CreateUIItem(new UIItem(508, 
		                                                 		 string.Empty, 
		                                                 		 500, 
		                                                 		 true, 
		                                                 		 -1, 
		                                                 		 EsnapType.upperRight, 
		                                                 		 EsnapType.upperRight, 
		                                                 		 new Vector3(-padding, 0, 1), 
		                                                 		 0, 
		                                                 		 pcSize, 
		                                                 		 string.Empty, 
		                                                 		 0,
		                                                 		 false, 
		                                                 		 "UISystem/art/challenge_art",
		                                                 		 null,
		                                                 		 ETextureStyle.v2_retainAspectRatioCropToCenter,
		                                                 		 ELayuotChildren.none,
		                                                		 null, 
		                                                 		 null, 
		                                             			 new UIAction(EMainActionType.OpenChallenge, 
		                                                                  3000, 
		                                                                  0, 
		                                                                  string.Empty,
		                                        		     			  0, 
		                                        		     			  null, 
		                                        		     			  string.Empty, 
		                                        		     			  -1,
		                                                                  null),
		                                                 		 null,
		                                                 		 false));
		// Rescaled right after creation, like the other two pictures.
		sclaeScript.CorectScale(UIItemsController.Instance.GetUIItem(challengePicture).GetTransform(), 
		                        TempSclale.retainAspectRatioCropToCenter);

		// Title strip 509 for the challenge box is 7% high, against 13% for the two left boxes.
		UIItemsController.Instance.CreateUIItem(new UIItem(509, 
		                                                   		   string.Empty, 
		                                                   		   508, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,7%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem("Challenge", 
		                                                   						 4, 
		                                                   						EFontStyle.ExoBold, 
		                                                   						EsnapType.upperLeft,
										                      							new Color32(), 
		                                                   						 new Rect(), 
											                              		 	ETextScaleType.scaleXY),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));
		// Description strip 510 hangs off 509 with the same snaps and size string as the left
		// boxes' descriptions.
		UIItemsController.Instance.CreateUIItem(new UIItem(510, 
		                                                   		   string.Empty, 
		                                                   		   509, 
		                                                   		   true, 
		                                                   		   -1, 
		                                                   		   EsnapType.lowerLeft, 
		                                                   		   EsnapType.upperLeft, 
		                                                   		   new Vector3(0, 0, 1), 
		                                                   		   0, 
		                                                   		   new Vector2(), 
		                                                   		   "100%,80%", 
		                                                   		   0,
		                                                   		   false, 
		                                                   		   "UISystem/other/grey_gradient_small", 
		                                                   		   null,
		                                                   		  ETextureStyle.tileX, 
		                                                   		  ELayuotChildren.none,
		                                                   		  null,
		                                                   		  new UITextItem(
		                                                   		"The challenge sent to the viewer is a distorted image", 
		                                                   						 3, 
		                                                   						EFontStyle.ExoLight, 
		                                                   						EsnapType.upperLeft,
										                        						new Color32(), 
		                                                   						 new Rect(), 
											                                 			ETextScaleType.scaleX),
			                                                   					null,
		                                                   					  	null,
		                                                   					  	false));
		#endregion
	}

	#endregion
	#region public methodes
	/// <summary>
	/// Switches the visible panel and the highlighted button. menuItemIDToOpen indexes
	/// menuTextItems (0 to 3), uiItemID is the handle of the panel to show, and withSmallMenu picks
	/// which bar is visible. Nothing changes unless both the current and the new panel are found.
	/// Example from the start: MenuChange(1, playContainer) hides the home panel, shows the play
	/// panel, shows the menu bar, makes Home ExoLight and Play ExoBold, and sets curentActiveMenu
	/// to 1.
	/// </summary>
	public void MenuChange(int menuItemIDToOpen, int uiItemID, bool withSmallMenu = false)
	{
		Debug.Log("Will open:" + uiItemID + " and close " + curentOpenedID);
		// The current panel is looked up by its handle on every call; only the handle is kept
		// between calls.
		UIItem oldHomeContainer = UIItemsController.Instance.GetUIItem(curentOpenedID);
		UIItem newHomeContainer = UIItemsController.Instance.GetUIItem(uiItemID);
		if (oldHomeContainer != null && newHomeContainer != null)
		{
			Debug.Log("Will open:" + uiItemID + " and close " + curentOpenedID);
			// The old panel is hidden before the new one is shown, so if uiItemID equals
			// curentOpenedID the same object is deactivated and then reactivated, and it ends up
			// visible.
			oldHomeContainer.GetTransform().gameObject.SetActive(false);
			newHomeContainer.GetTransform().gameObject.SetActive(true);
			// Updated only after a successful switch, so a failed lookup leaves the old panel
			// recorded.
			curentOpenedID = uiItemID;
			UIItem smallmenuUI = UIItemsController.Instance.GetUIItem(smallMenu);
			UIItem mainmenuUI = UIItemsController.Instance.GetUIItem(mainMenuBelka);
			// The bar toggle is skipped if either bar lookup returns null. The panel switch above
			// and the font change below still happen.
			if (smallmenuUI != null && mainmenuUI != null)
			{
				// Exactly one of the two bars is left active, and which one depends only on
				// withSmallMenu.
				if (withSmallMenu)
				{
					smallmenuUI.GetTransform().gameObject.SetActive(true);
					mainmenuUI.GetTransform().gameObject.SetActive(false);
				}
				else {
					smallmenuUI.GetTransform().gameObject.SetActive(false);
					mainmenuUI.GetTransform().gameObject.SetActive(true);					
				}
			}
		
		 	// The old index is set to ExoLight before the new one is set to ExoBold, so when both
		 	// indices are equal that button ends up bold. Fonts are loaded by path from Resources
		 	// on every call. A missing asset makes Resources.Load return null, and the as cast
		 	// passes that null straight into the assignment.
		 	menuTextItems[curentActiveMenu].GetText().GetTextMesh().font = Resources.Load("Fonts/ExoLight/ExoLight", 
			                                                                            typeof(Font)) as Font;
			menuTextItems[menuItemIDToOpen].GetText().GetTextMesh().font = Resources.Load("Fonts/ExoBold/ExoBold", 
			                                                                              typeof(Font)) as Font;
			// The renderer's material is swapped alongside the font, loaded from the same paths
			// but with typeof(Material).
			menuTextItems[curentActiveMenu].GetText().GetTransform().renderer.material = Resources.Load("Fonts/ExoLight/ExoLight", 
			                                                                            				typeof(Material)) as Material;
			menuTextItems[menuItemIDToOpen].GetText().GetTransform().renderer.material = Resources.Load("Fonts/ExoBold/ExoBold", 
			                                                                              				typeof(Material)) as Material;
			// Recorded last, so the next call knows which button to set back to ExoLight.
			curentActiveMenu = menuItemIDToOpen;
	}
		else 
		{
			// Reached when either panel lookup returns null. The open panel, the bars, the fonts
			// and both tracking fields are left unchanged.
			Debug.Log("Menu not functioning");
		}
	}
	#endregion
}
