/*
 * Runs the action attached to a clicked UI item. RunAction looks up the item's UIAction by ID and,
 * by its type, switches menu pages, buys shop items, changes the player's sex or nationality,
 * opens tournaments or other screens, or leaves a level. Init must run first, because several
 * cases read the loader it stores. Level buttons go through PlayLevel. It either loads the level
 * scene or, for a locked level, runs the Unlock coroutine on GameDataHolder's object to spend
 * water or VIP cards.
 */
using System.Collections;
using UnityEngine;

public class UIControl : MonoBehaviour
{
	public int IDM;
	public bool createPanel;
	
	protected MainLoader loader;
	protected Vector2 screenSize;
	protected ScaleScript sclaeScript = new ScaleScript();
	
	public virtual void Init(MainLoader m)
	{
		loader = m;
		screenSize = new Vector2(Screen.width, Screen.height);
	}
	
	public virtual void RunAction(int itemID)
	{
		// An item whose action is null throws here, before any case runs.
		UIAction action = UIItemsController.Instance.GetUIItem(itemID).GetAction();
		Debug.Log("[UI Control] item " + itemID + " runs " + action.GetActionType());
		
		switch(action.GetActionType())
		{
		case EMainActionType.OpenHome:
			// The MenuChange calls number the pages 0 for home, 1 for play and challenge, 2 for
			// shop and 3 for player.
			GetComponent<MainMenuUI>().MenuChange(0, action.GetTargetID());
			GetComponent<PlayerProfileUI>().ShowHidePlayerModel(false);
			break;
		case EMainActionType.OpenPlay:
			GetComponent<MainMenuUI>().MenuChange(1, action.GetTargetID());
			break;
		case EMainActionType.OpenShop:
			GetComponent<MainMenuUI>().MenuChange(2, action.GetTargetID(), true);
			// A non-negative option also opens that shop group, passing the clicked item's ID.
			if(action.GetOptionID() >= 0)
				GetComponent<ShopListUI>().MenuChange(action.GetOptionID(), itemID);
			break;
		case EMainActionType.OpenPlayer:
			GetComponent<MainMenuUI>().MenuChange(3, action.GetTargetID());
			GetComponent<PlayerProfileUI>().ShowHidePlayerModel(true);
			break;
		case EMainActionType.OpenChallenge:
			GetComponent<MainMenuUI>().MenuChange(1, action.GetTargetID(), true);
			break;
		case EMainActionType.openID:
			// Hides the item named by the second ID before showing the target, so one panel
			// replaces another.
			UIItemsController.Instance.GetUIItem(action.GetSecondID()).GetTransform().gameObject.SetActive(false);
			UIItemsController.Instance.GetUIItem(action.GetTargetID()).GetTransform().gameObject.SetActive(true);
			break;
		case EMainActionType.openShopGroup:
			GetComponent<ShopListUI>().MenuChange(action.GetTargetID(), action.GetSecondID());
			break;
		case EMainActionType.BuyShopItem:
			ShopBuyButton.BuyItem(loader.gameDataHolder.GetShopItem(action.GetTargetID()));
			break;
		case EMainActionType.playLevel:
			PlayLevel(loader.gameDataHolder.GetLevel(action.GetLevelID(), action.GetLevelType()));
			break;
		case EMainActionType.menuPlayerSexSwap:
			GetComponent<PlayerProfileUI>().ChangePlayerSex(action.GetTargetID());
			break;
		case EMainActionType.menuPlayerNationSwap:
			// The target ID indexes the loader's Nationalities list.
			GetComponent<PlayerProfileUI>().ChangePlayerNationality(loader.GetComponent<Nationalities>().nationalities[action.GetTargetID()].GetNationalityType());
			break;
		case EMainActionType.OpenTournament:
			loader.gameDataHolder.PrepareTournament(action);
			break;
		case EMainActionType.showAchievements:
			Achievements.Show();
			break;
		case EMainActionType.openBallMenu:
			action.GetOwner().GetComponent<BallBallsMenu>().ShowBallMenu();
			break;
		case EMainActionType.ButtonBack:
			PopupHelper.PauseMenu();
			break;
		case EMainActionType.BackFromLevel:
			SoundControler.Instance.StopSound("msc_stadiumCrowdIdle_01");
			// Before scene 6 loads, the last played level gets a time-lock check and
			// AnalyticsOnEnable.dontSendFlag is set.
			GameDataHolder.instance.challengeLevels[GameDataHolder.instance.lastResults.levelID].TimeLockCheck(true);
			AnalyticsOnEnable.dontSendFlag = true;
			Application.LoadLevel(6);
			MainMenuController.escapeEnabled = true;
			MainMenuController.inputEnabled = true;
			break;
		}
	}
	
	#region levels
	//locked by time -> skip with water, locked by points -> unlock with VIP cards, else play it
	void PlayLevel(Level l)
	{
		if(l.isLockedByTime)
		{
			// The coroutine is started on GameDataHolder's instance, so it runs on that object.
			GameDataHolder.instance.StartCoroutine(Unlock(l, true));
		}
		else if(l.isLockedByPoints && l.requiredPoints > loader.playerDataHolder.globalScore)
		{
			GameDataHolder.instance.StartCoroutine(Unlock(l, false));
		}
		else
		{
			// The level's type and ID are stored before scene 7 loads, because GamePlayController
			// reads them back there to set up the level.
			GameDataHolder.instance.currentLevelTypePlaying = l.levelType;
			GameDataHolder.instance.currentLevelID = l.ID;
			
			// Input and pausing are off during the load; GamePlayController turns its input back
			// on once scene 7 has loaded.
			MainMenuController.inputEnabled = false;
			GamePlayController.inputEnabled = false;
			MainMenuController.escapeEnabled = false;
			PauseButton.pauseEnabled = false;
			Application.LoadLevel(7);
		}
	}
	
	//the flows of WaterUnlockButton and VipUnlockButton: too little -> its popup; confirmed -> unlocked, shown and saved
	IEnumerator Unlock(Level l, bool withWater)
	{
		// The check depends on the currency: water skips a time lock, and VIP cards lift a points
		// lock.
		if(withWater ? !l.HasEnoughWaterToSkip() : !l.HasEnoughVipsToUnlock())
		{
			if(withWater)
				PopupHelper.PopupNotEnoughWater();
			else
				PopupHelper.PopupNotEnoughVips();
			yield break;
		}
		if(withWater)
			PopupHelper.WaterSkipConfirm();
		else
			PopupHelper.VipUnlockConfirm();
		// Waits frame by frame until the confirm popup closes; vipWaterConfirm then decides
		// whether to go on.
		while(PopupHelper.PopupIsActive())
		{
			yield return null;
		}
		if(!PopupHelper.vipWaterConfirm)
		{
			yield break;
		}
		if(withWater)
			l.WaterUnlock();
		else
			l.VipUnlock();
		// After unlocking, the challenge panels and the shown scores are refreshed.
		GetComponent<ChallengeListUI>().CheckAllPanels();
		loader.uiUpdater.UpdateScores();
		// If the spend left exactly zero of that currency, menu input is turned off and
		// PopupVipWater opens after 1.5 seconds.
		if((withWater ? PlayerDataHolder.instance.waterBottles : PlayerDataHolder.instance.premiumPoints) == 0)
		{
			MainMenuController.inputEnabled = false;
			yield return new WaitForSeconds(1.5f);
			PopupHelper.PopupVipWater();
		}
	}
	#endregion
}
