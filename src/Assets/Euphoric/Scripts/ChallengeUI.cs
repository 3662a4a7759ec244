/*
 * Builds the challenge level's on-screen controls and its end-of-level result popup as items of
 * the UIItemsController singleton, all sized as fractions of the screen size stored by Init. Init
 * must run first, because every builder reads the stored level controller and screen size. The
 * builder methods create items whose ids are offsets from a caller-supplied base id, and they keep
 * the ids of the labels that change later. During play ChangeShots rewrites the top bar label; at
 * the end ShowRewards hides the top bar, fills in the popup and calls PositionRewards to lay out
 * the earned reward tiers in a centred row. rewardsCont is filled by MakeEndGamePopUp and read by
 * MakeCorrectRewards, ShowRewards, PositionRewards and CenterContainers, so the popup has to be
 * built before any of those run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeUI:MonoBehaviour
{
	const int trainingTimerID=0;
	public static ChallengeUI instance;
	LevelController control;
	public int mainUIHolderID;//ids of main things, first pop up, container
	int mainUIPopUpID;//id of end game ui, texture change to lost/win
	int winTexID;//ref to texture text win/lost
	int maxShotsID;//ref to shots left text
	int postMaxShotsID;
	int doneShotsID;
	float rewardXsize=0;
	GameObject vincentVega;
	/// <summary>
	/// Screen size read once in Init; layout does not follow later resolution changes.
	/// </summary>
	Vector2 screenSize=new Vector2();
	
	/// <summary>
	/// Reward groups, each holding [container, icon, count text]. Entries 0, 1 and 2 are the
	/// bronze, silver and gold tiers, and entry 3 is the trophy score group. Every call to
	/// MakeEndGamePopUp appends four more groups, but the lookups only read entries 0 to 3.
	/// </summary>
	public List<List<UIItem>> rewardsCont=new List<List<UIItem>>();
	
	
	
	//create challenge UI
	public ChallengeUI ()
	{
	}
	
	
	
	public void Init (LevelController c)
	{
		// Sets the static instance and caches the controller and screen size that every builder
		// method reads.
		instance=this;
		control=c;
		screenSize=new Vector2(Screen.width,Screen.height);
	}
	//swipe start catcher for power shot
	public void MakeSwipeCatcher ()
	{
		// Invisible hit area 20% of the screen wide and 40% high, centred horizontally at the
		// bottom edge. With a 1920x1080 screen that gives 384x432, placed at x=960-192=768 and
		// y=1080-432=648.
		float _swipeSizeX=screenSize.x*0.2f;
		float _swipeSizeY=screenSize.y*0.4f;
		// This UIItem constructor takes the size as an "x,y" string in this slot, not as a
		// Vector2.
		string _ySizeUP=_swipeSizeX+","+_swipeSizeY+"";
		int _tempID=UIItemsController.Instance.CreateUIItem(new UIItem(-10,"",-2,true,-1,EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(Screen.width/2f-_swipeSizeX/2,Screen.height-_swipeSizeY),0,new Vector2(),_ySizeUP,0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null,null,null,false,ElistType.vertical,true));
		Transform _tempContainer=UIItemsController.Instance.GetUIItem(_tempID).GetTransform();
		if(_tempContainer!=null){
		// Renderer off and collider on, so the area catches touches without drawing anything.
		_tempContainer.renderer.enabled=false;
		_tempContainer.collider.enabled=true;
		_tempContainer.gameObject.SetActive(true);
		}
	}
	//make top bar unity version
	public void MakeTopBar (int id=0)
	{
		// Ids here are base+2 for the bar, base+5 for the shots label and base+10 for the back
		// button; both children name base+2 as their parent.
		int _idBuffer=id;
		// Fallback count shown when no level is loaded.
		int _shotsMax=10;
		if (control.thisLevel!=null) {
			_shotsMax=control.thisLevel.maxShots;
		}
		Vector2 _sizeMain=screenSize;
		// Bar spans the full width and 10% of the height. With 1920x1080 that is 1920x108.
		_sizeMain.y*=0.1f;
		mainUIHolderID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+2,"",_idBuffer,true,-1,
				EsnapType.upperCenter,EsnapType.upperCenter,new Vector3(),0,
				_sizeMain,"",0,false,"UISystem/other/grey_gradient_small",null,ETextureStyle.tileX,ELayuotChildren.none,null,null));
		//shot count
		Vector2 _shotMaxSize=_sizeMain;
		Vector2 _textSize=_sizeMain;
		// Square with the bar's height as its side, used for the back icon.
		_textSize.x=_textSize.y;
		_shotMaxSize.x-=_textSize.x*2;
		// Label width is a quarter of the width left after two squares. With 1920x1080 that is
		// (1920-216)*0.25=426.
		_shotMaxSize.x*=0.25f;
		// The returned id is kept so ChangeShots can rewrite this label later.
		maxShotsID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+5,"",_idBuffer+2,false,-1,
			       EsnapType.upperRight,EsnapType.upperRight,new Vector3(0,0,1),0,
			       _shotMaxSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem("shots left:"+_shotsMax,4,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect())));
		Transform _containerMain=UIItemsController.Instance.GetUIItem(mainUIHolderID).GetTransform();
		
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+10,"",_idBuffer+2,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,1),0,
				_textSize,"",0,false,"UISystem/icons/icon_back",null,ETextureStyle.none,ELayuotChildren.none,null,null,
				new UIAction(EMainActionType.ButtonBack,0,0,"mainMenu")));
		
		if (_containerMain!=null) {
			_containerMain.gameObject.SetActive(true);
		}
		
}
	public void MakeEndGamePopUp (int id=0)
	{
		int _idBuffer=id;
		int _doneShots=0;
		int _totalShots=0;
		// Counts are filled in here at build time and rewritten in ShowRewards, which runs when
		// the level ends.
		if (control!=null && control.thisLevel!=null) {
			_totalShots=control.thisLevel.maxShots;
			_doneShots=control.thisLevel.maxShots-control.shotsLeft;
		}
		//sizes, main textSize, bottom container size, button size, height buttons offset
		Vector2 _textSize=screenSize;
		// Every size derives from 10% of the screen height, h. The image is h x h, the button is
		// 1.5h x h, the lower panel adds 2h, and the button offset is h/2. With height 1080 these
		// are 108, 162x108, 216 and 54.
		_textSize.y*=0.1f;
		Vector2 _imageSize=_textSize;
		_imageSize.x=_imageSize.y;
		Vector2 _buttonSize=_textSize;
		_buttonSize.x=_buttonSize.y;
		_buttonSize.x*=1.5f;
		float _ysizeDown=_buttonSize.y*2;
		float _buttonOffset=_buttonSize.y/2;
		
		// First of two full-screen panels, base+20, which shows the result. The rewards panel is
		// base+29. Both begin as children of the base id.
		mainUIPopUpID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+20,"",_idBuffer,false,_idBuffer+20,EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,220),0,new Vector2(),"100%,100%",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null,null,null,false,ElistType.vertical,true));
		// Starts as the lost version, red with "You Lost!"; ShowRewards swaps the text and texture
		// on a win.
		winTexID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+21,"",_idBuffer+20,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,2),0,
				_textSize,"",0,false,"UISystem/buttons/button_red",null,ETextureStyle.tileX,ELayuotChildren.none,null,
			       new UITextItem("You Lost!",5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect())));
		// The OK button's action carries the rewards panel id (base+29) and the result panel id
		// (base+20), which ties the two pages together.
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+22,"",_idBuffer+20,true,-1,
				EsnapType.lowerCenter,EsnapType.lowerCenter,new Vector3(0,-_buttonOffset,2),0,
				_buttonSize,"",0,false,"UISystem/buttons/button_green",null,ETextureStyle.tileX,ELayuotChildren.none,null,
			       new UITextItem("OK",5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect()),
			       new UIAction(EMainActionType.openID,_idBuffer+29,_idBuffer+20,"challengeLevel",0,transform)));
		
		//little earn points container.
		Vector2 _textSizeSpecial=_textSize;
		// Lower panel height is h+2h. With height 1080 that is 108+216=324.
		_textSizeSpecial.y+=_ysizeDown;
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+23,"",_idBuffer+20,true,-1,
				EsnapType.lowerCenter,EsnapType.lowerCenter,new Vector3(0,0,2),0,
				_textSizeSpecial,"",0,false,"UISystem/other/grey_gradient_small",null,ETextureStyle.tileX,ELayuotChildren.none,null,null));
		int _tempBuffer=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+24,"",_idBuffer+23,false,-1,
				EsnapType.upperCenter,EsnapType.upperRight,new Vector3(0,0,2),0,_imageSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem("in",5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect())));
		// Each of these items passes the id returned for the item before it (0, _tempBuffer or
		// postMaxShotsID) in the slot after the position, chaining the line "in [icon] done /
		// total shots".
		_tempBuffer=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+25,"",_idBuffer+23,true,-1,
				EsnapType.upperLeft,EsnapType.upperRight,new Vector3(0,0,2),_tempBuffer,_imageSize,"",0,false,"UISystem/icons/icon_target",null,ETextureStyle.none,ELayuotChildren.none,null,null));
		doneShotsID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+26,"",_idBuffer+23,false,-1,
				EsnapType.upperLeft,EsnapType.upperRight,new Vector3(0,0,2),_tempBuffer,_imageSize,"",0,false,"UISystem/icons/icon_target",null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem(""+_doneShots,5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect())));
		// Done and total counts keep their ids so ShowRewards can overwrite them.
		postMaxShotsID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+27,"",_idBuffer+23,false,-1,
				EsnapType.upperCenter,EsnapType.upperLeft,new Vector3(0,0,2),0,_imageSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem(""+_totalShots,5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect())));
		
		_tempBuffer=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+28,"",_idBuffer+23,false,-1,
				EsnapType.upperRight,EsnapType.upperLeft,new Vector3(0,0,2),postMaxShotsID,_imageSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem("shots",5,EFontStyle.ExoBold,EsnapType.middleLeft,new Color32(),new Rect())));
		
		//earn rewards over here.. turn off if not needed..
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+29,"",_idBuffer,false,_idBuffer+29,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,220),0,new Vector2(),"100%,100%",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null,null,null,false,ElistType.vertical,true));
		
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+30,"",_idBuffer+29,true,-1,
				EsnapType.lowerCenter,EsnapType.lowerCenter,new Vector3(0,0,2),0,
				_textSizeSpecial,"",0,false,"UISystem/other/grey_gradient_small",null,ETextureStyle.tileX,ELayuotChildren.none,null,null));
		
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+31,"",_idBuffer+29,true,-1,
				EsnapType.lowerCenter,EsnapType.lowerCenter,new Vector3(0,-_buttonOffset,4),0,
				_buttonSize,"",0,false,"UISystem/buttons/button_green",null,ETextureStyle.tileX,ELayuotChildren.none,null,
			       new UITextItem("claim",5,EFontStyle.ExoBold,EsnapType.middleCenter,new Color32(),new Rect(),ETextScaleType.scaleX),
			       new UIAction(EMainActionType.BackFromLevel,0,0,"mainMenu")));
		Vector2 _containerSize=_imageSize;
		// Each reward group is three image squares wide (plus icon, reward icon, count).
		// PositionRewards spaces the groups by this width, for example 3*108=324 at height 1080.
		_containerSize.x*=3;
		rewardXsize=_containerSize.x;
		// Score group, base+32..35. It is added to rewardsCont last, so it becomes entry 3.
		int _containerID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+32,"",_idBuffer+30,false,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,2),0,_containerSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null));
		
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+33,"",_idBuffer+32,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,2),0,_imageSize,"",0,false,"UISystem/icons/icon_plus_white",null,ETextureStyle.none,ELayuotChildren.none,null,null));
		int _plusID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+34,"",_idBuffer+32,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(_imageSize.y,0,2),0,_imageSize,"",0,false,"UISystem/icons/icon_points",null,ETextureStyle.none,ELayuotChildren.none,null,null));
		int _scoreID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+35,"",_idBuffer+32,false,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(_imageSize.y*2,0,2),0,_imageSize,"",0,false,"UISystem/icons/icon_points",null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem("0",5,EFontStyle.ExoBold,EsnapType.middleLeft,new Color32(),new Rect())));
		//rewards creation for loop, 3
		for (int i=1; i<4; i++) {
			List<UIItem> _currRewards=new List<UIItem>();
			
			// All containers are snapped upper-left in base+30 at the same offset, so they start
			// on top of one another until PositionRewards spreads them out.
			int _tempContatinerID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+36+i*4,"",_idBuffer+30,false,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,2),0,_containerSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null));
		
		UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+37+i*4,"",_idBuffer+36+i*4,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(0,0,2),0,_imageSize,"",0,false,"UISystem/icons/icon_plus_white",null,ETextureStyle.none,ELayuotChildren.none,null,null));
		// Default icon is water with count "0"; MakeCorrectRewards swaps both from the loaded
		// level.
		int _tempPointContParentID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+38+i*4,"",_idBuffer+36+i*4,true,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(_imageSize.y,0,2),0,_imageSize,"",0,false,"UISystem/icons/icon_water",null,ETextureStyle.none,ELayuotChildren.none,null,null));
		int _tempPointContID=UIItemsController.Instance.CreateUIItem(new UIItem(_idBuffer+39+i*4,"",_idBuffer+36+i*4,false,-1,
				EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(_imageSize.y*2,0,2),0,_imageSize,"",0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,
			       new UITextItem("0",5,EFontStyle.ExoBold,EsnapType.middleLeft,new Color32(),new Rect())));
		
		_currRewards.Add(UIItemsController.Instance.GetUIItem(_tempContatinerID));
		_currRewards.Add(UIItemsController.Instance.GetUIItem(_tempPointContParentID));
		_currRewards.Add(UIItemsController.Instance.GetUIItem(_tempPointContID));
		
		rewardsCont.Add(_currRewards);
		}
		//rewards creation end
		//add score for rewards container
		List<UIItem> _currRewardsSpec=new List<UIItem>();
		_currRewardsSpec.Add(UIItemsController.Instance.GetUIItem(_containerID));
		// _plusID actually holds the points icon item (base+34), so slot [1] of the score group is
		// its icon, like the other groups.
		_currRewardsSpec.Add(UIItemsController.Instance.GetUIItem(_plusID));
		_currRewardsSpec.Add(UIItemsController.Instance.GetUIItem(_scoreID));
		rewardsCont.Add(_currRewardsSpec);
		
		//quick correct of rewards.. stupid, but yet another way to add rewards...
		MakeCorrectRewards();
		
		Transform _containerPop=UIItemsController.Instance.GetUIItem(mainUIPopUpID).GetTransform();
		Debug.Log("Turning on "+mainUIPopUpID+", transform:"+_containerPop);
		if(_containerPop!=null){
			// Popup is built hidden; ShowRewards turns it on.
			_containerPop.gameObject.SetActive(false);
	}else{
			Debug.LogWarning("no main container returned from UIItems controller! why?");
	}
		
}
	//correct rewards for new ones from loaded level..
	public void MakeCorrectRewards ()
	{
		//change textures and counts on reward items
		if (control!=null && control.thisLevel!=null) {
			// Water keeps the default icon, so only its count changes. Reward types that are
			// neither water, vipCard nor ordered after vipCard keep the water icon and "0".
			if (control.thisLevel.challengeBronzeRewardID==ERewardType.water) {
				rewardsCont[0][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeBronzeRewardCount;
			}
			if (control.thisLevel.challengeSilverRewardID==ERewardType.water) {
				rewardsCont[1][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeSilverRewardCount;
			}
			if (control.thisLevel.challengeGoldRewardID==ERewardType.water) {
				rewardsCont[2][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeGoldRewardCount;
			}
			//vip cards
			if (control.thisLevel.challengeBronzeRewardID==ERewardType.vipCard) {
				rewardsCont[0][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/icons/icon_vip_card",typeof(Texture2D)) as Texture2D;
				rewardsCont[0][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeBronzeRewardCount;
			}
			if (control.thisLevel.challengeSilverRewardID==ERewardType.vipCard) {
				rewardsCont[1][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/icons/icon_vip_card",typeof(Texture2D)) as Texture2D;
				rewardsCont[1][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeSilverRewardCount;
			}
			if (control.thisLevel.challengeGoldRewardID==ERewardType.vipCard) {
				rewardsCont[2][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/icons/icon_vip_card",typeof(Texture2D)) as Texture2D;
				rewardsCont[2][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeGoldRewardCount;
			}
			//change textures on balls..
			if (control.thisLevel.challengeBronzeRewardID>ERewardType.vipCard) {
				// Any reward id ordered after vipCard is treated as a ball. Its allBalls index is
				// the id minus BonusBall, so BonusBall itself maps to allBalls[0]. The texture
				// path is relative to Textures/UISystem/ under Resources.
				rewardsCont[0][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/"+control.mainLoader.gameDataHolder.allBalls[control.thisLevel.challengeBronzeRewardID-ERewardType.BonusBall].texturePath,typeof(Texture2D)) as Texture2D;
				rewardsCont[0][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeBronzeRewardCount;
			}
			if (control.thisLevel.challengeSilverRewardID>ERewardType.vipCard) {
				rewardsCont[1][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/"+control.mainLoader.gameDataHolder.allBalls[control.thisLevel.challengeSilverRewardID-ERewardType.BonusBall].texturePath,typeof(Texture2D)) as Texture2D;
				rewardsCont[1][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeSilverRewardCount;
			}
			if (control.thisLevel.challengeGoldRewardID>ERewardType.vipCard) {
				rewardsCont[2][1].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/"+control.mainLoader.gameDataHolder.allBalls[control.thisLevel.challengeGoldRewardID-ERewardType.BonusBall].texturePath,typeof(Texture2D)) as Texture2D;
				rewardsCont[2][2].GetText().GetTextMesh().text=""+control.thisLevel.challengeGoldRewardCount;
			}
		}
}
	//show End rewards screen..
	public void ShowRewards (int oldScore=0,EGamePlayWinState winState=EGamePlayWinState.lost)
	{
		//show right end title ...
		if (winState==EGamePlayWinState.didntWin) {
			// didntWin returns before anything changes, so the top bar stays and the popup stays
			// hidden. The default state, lost, still shows the popup.
			return;
		}
		
		if (control!=null && control.shooter!=null) {
			Vector3 _lookAt=control.shooterStartPosition;
			_lookAt.y+=1;
			// Orbits the main camera around a point one unit above the shooter's start position.
			Camera.main.transform.GetComponent<MainCameraControl>().RotateAroundTarget(_lookAt,3,10);
		}
		 int _doneShots=0;
		int _totalShots=0;
		//turn off main UI holder
		Transform _mainContainer=UIItemsController.Instance.GetUIItem(mainUIHolderID).GetTransform();
			if (_mainContainer!=null) {
			_mainContainer.gameObject.SetActive(false);
		}
		//change texture in pop up
		if (winState==EGamePlayWinState.won) {
			// Only a win changes the title; otherwise it keeps the red "You Lost!" state it was
			// built with.
			UIItemsController.Instance.GetUIItem(winTexID).GetText().GetTextMesh().text="Congratulations! You won!";
			UIItemsController.Instance.uiItemsDict[winTexID].GetTransform().renderer.material.mainTexture=Resources.Load("Textures/UISystem/buttons/button_green",typeof(Texture2D)) as Texture2D;
		}
		
		if (control!=null && control.thisLevel!=null) {
			_totalShots=control.thisLevel.maxShots;
			// Done shots are the level maximum minus what is left. For example, with a maximum of
			// 10 and 4 left, the popup shows 6 and 10.
			_doneShots=control.thisLevel.maxShots-control.shotsLeft;
		}
		UIItemsController.Instance.GetUIItem(postMaxShotsID).GetText().GetTextMesh().text=""+_totalShots;
		UIItemsController.Instance.GetUIItem(doneShotsID).GetText().GetTextMesh().text=""+_doneShots;
		
		// Dereferences control without a null check, so ShowRewards requires Init to have run with
		// a controller.
		if (control.thisLevel!=null) {
			// Score group count shows trophies gained this run, the level's scoreTrophies minus
			// oldScore.
			rewardsCont[3][2].GetText().GetTextMesh().text=""+(control.thisLevel.scoreTrophies-oldScore);
		}
		Transform _containerPop=UIItemsController.Instance.GetUIItem(mainUIPopUpID).GetTransform();
		if(_containerPop!=null){
			_containerPop.gameObject.SetActive(true);
		}
		
		//2. position rewards accordingly..
		if (control!=null && control.thisLevel!=null) {
			int _newScore=control.thisLevel.scoreTrophies;
			 PositionRewards(oldScore,_newScore);
		}
		
}
	
	/// <summary>
	/// Builds the list of shown groups: the score group first, then tiers from newScore down to
	/// oldScore+1. All four groups are hidden first, so tiers not earned stay off.
	/// </summary>
	void PositionRewards (int oldScore,int newScore)
	{
		List<Transform> _rewards=new List<Transform>();
		_rewards.Add(rewardsCont[3][0].GetTransform());
		//turn off ALL
		for (int i=0; i<4; i++) {
			rewardsCont[i][0].GetTransform().gameObject.SetActive(false);
			
		}
		Debug.Log("Will go from:"+newScore+" to "+oldScore);
		// i is a 1-based tier (1 bronze, 2 silver, 3 gold), hence rewardsCont[i-1]. For example,
		// old 1 and new 3 adds gold, then silver, giving [score, gold, silver]. When newScore <=
		// oldScore only the score group shows.
		for (int i=newScore; i>oldScore; i--) {
			string _name="?";
			if (i==3) {
				_name="Gold";
			}
			if (i==2) {
				_name="silver";
			}
			if (i==1) {
				_name="Bronze";
			}
			Debug.Log("Will give reward: "+_name+"("+i+")");
			_rewards.Add(rewardsCont[i-1][0].GetTransform());
		}
		// A new empty pivot object is created on every call and starts at the score group's
		// position.
		vincentVega=new GameObject("vincentVega");
		vincentVega.transform.position=_rewards[0].position;
		
		Transform _parent=null;
		for (int i=0; i<_rewards.Count; i++) {
			_parent=_rewards[i].parent;
			// Unparented first so the world position can be set directly before it is re-parented
			// under the pivot.
			_rewards[i].parent=null;
			Vector3  startPos=_rewards[i].position;
			Vector3 startPosScreen=UIItemsController.Instance.uiCamera.WorldToScreenPoint(startPos);
			// Shifts the item right by i group widths in screen pixels. Because the groups start
			// at the same spot, this lays them out as a row.
			startPosScreen.x+=i*rewardXsize;
			Vector3 startPosWorld=UIItemsController.Instance.uiCamera.ScreenToWorldPoint(startPosScreen);
			_rewards[i].position=startPosWorld;
			_rewards[i].parent=vincentVega.transform;
			_rewards[i].gameObject.SetActive(true);
			//+offset for x .. so add more rewards on the side
		}
		//centering magic
		Vector3 startPosWorldBuff=vincentVega.transform.position;
		Vector3 startPosScreenBuff=UIItemsController.Instance.uiCamera.WorldToScreenPoint(startPosWorldBuff);
		// Puts the pivot so the row's total width is centred on screen. With width 1920, 3 groups
		// and 324 px each, x=960-486=474, and the children move with it.
		startPosScreenBuff.x=Screen.width/2f-_rewards.Count*rewardXsize/2;
		Vector3 startPosWorldBuffer=UIItemsController.Instance.uiCamera.ScreenToWorldPoint(startPosScreenBuff);
		
		
		vincentVega.transform.position=startPosWorldBuffer;
		// The pivot goes under the last reward's original parent, the lower panel all groups
		// share, so the row stays in the popup hierarchy.
		if (_parent!=null) {
			vincentVega.transform.parent=_parent;
		}
		
	}
	//change shots ui
	public void ChangeShots (int shotsLeft)
	{
		// Needs maxShotsID from MakeTopBar; it rewrites the label with the same "shots left:"
		// prefix.
		UIItem _shotsUI=UIItemsController.Instance.GetUIItem(maxShotsID);
		_shotsUI.GetText().GetTextMesh().text="shots left:"+shotsLeft;
}
	
	//center containers levelUped
	void CenterContainers (int scoreToGive=0)
	{
		int _newScore=scoreToGive;
		int _oldScore=0;
		if (control.thisLevel!=null) {
			_oldScore=control.thisLevel.scoreTrophies;
		}
		// Slot count is newly gained tiers plus one for the score group, clamped to 1..3.
		int _changeEndElemCount=Mathf.Clamp(_newScore-_oldScore+1,1,3);//1 buffer, levelled up, 3 elems, or new score
		float _offsetSize=192;
		// Uses a fixed 192 px spacing across the full screen width instead of rewardXsize.
		float[] _positions=GetPositions (0, _offsetSize, _changeEndElemCount,screenSize.x);
		
		//new ones
		for (int i=_oldScore; i<_newScore; i++) {
			Transform _reward=rewardsCont[i][0].GetTransform();
			Transform _par=_reward.parent;
			_reward.parent=null;
			Vector3 _tempPosBuff=UIItemsController.Instance.uiCamera.WorldToScreenPoint(_reward.position);
			// Slot 0 is reserved for the score group, so the first new tier takes slot 1. For
			// example, old 0 and new 2 on a 1920 wide screen gives slots 672, 864 and 1056: score
			// at 672, bronze at 864 and silver at 1056.
			_tempPosBuff.x=_positions[i-_oldScore+1];
			// Only x changes; the screen y and depth from WorldToScreenPoint are kept through the
			// round trip.
			_reward.position=UIItemsController.Instance.uiCamera.ScreenToWorldPoint(_tempPosBuff);
			_reward.parent=_par;
		}
		//main,
		Transform _mainReward=rewardsCont[3][0].GetTransform();
		Transform _parSpec=_mainReward.parent;
		_mainReward.parent=null;
		Vector3 _tempPosBuffMain=UIItemsController.Instance.uiCamera.WorldToScreenPoint(_mainReward.position);
		_tempPosBuffMain.x=_positions[0];
		_mainReward.position=UIItemsController.Instance.uiCamera.ScreenToWorldPoint(_tempPosBuffMain);
		_mainReward.parent=_parSpec;
	}
	//carefull with this.. could make issues
	
	float[] GetPositions (float zeroXpos, float objectSize, int objects,float containerSize)
	{
		// Returns the left x of each of `objects` equal-width slots, centred on the container's
		// midpoint and offset by zeroXpos. It returns an empty array when objects is 0.
		float[] _posSizes=new float[objects];
		float _zeroOffset=containerSize/2;
		for (int i=0; i<objects; i++) {
			// The formula is start = mid - size*count/2 + i*size. For example, container 1920,
			// size 192 and count 3 give 960-288=672, then 864 and 1056.
			_posSizes[i]=zeroXpos+_zeroOffset-(objectSize*objects/2)+(i*objectSize);
		}
		return _posSizes;
	}
}
