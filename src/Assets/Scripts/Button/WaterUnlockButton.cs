/*
 * Skips a level with water bottles after a confirmation popup. It shows a popup when there is too
 * little water, and a follow-up popup when the bottles run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaterUnlockButton : LevelButton
{
	public static ToShopButton waterToShop;
	
	public override void OnClick ()
	{
		if (thisLevelHelper.reqInfoDisplayed) {
			return;
		}
		GameDataHolder.instance.StartCoroutine (OnClickC ());
	}

	IEnumerator OnClickC ()
	{
		if (!thisLevelHelper.l.HasEnoughWaterToSkip ()) {
			Debug.LogWarning ("Not enough water");
			PopupHelper.PopupNotEnoughWater ();
		} else {
			PopupHelper.WaterSkipConfirm ();
			
			// Waits until the confirmation popup closes before reading the choice.
			while (PopupHelper.PopupIsActive ()) {
				yield return null;
			}
			
			if (!PopupHelper.vipWaterConfirm) {
				yield break;
			}
			
			thisLevelHelper.l.WaterUnlock ();
			// Here menu input is locked before ShowPopup starts, and the popup follows 1.5 s
			// later.
			if (PlayerDataHolder.instance.waterBottles == 0) {
				MainMenuController.inputEnabled = false;
				GameDataHolder.instance.StartCoroutine (ShowPopup ());
			}
		}
	}

	IEnumerator ShowPopup ()
	{
		yield return new WaitForSeconds (1.5f);
		PopupHelper.PopupVipWater ();
	}
	
}
