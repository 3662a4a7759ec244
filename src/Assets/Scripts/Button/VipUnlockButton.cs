/*
 * Unlocks a level with VIP points after a confirmation popup. It shows a popup instead when there
 * are too few points, and a follow-up popup once the points reach zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipUnlockButton : LevelButton
{
	public static ToShopButton vipToShop;
	
	public override void OnClick ()
	{
		// Ignored while the level's details are shown or just closed.
		if (thisLevelHelper.reqInfoDisplayed) {
			return;
		}
		GameDataHolder.instance.StartCoroutine (OnClickC ());
	}

	IEnumerator OnClickC ()
	{
		if (!thisLevelHelper.l.HasEnoughVipsToUnlock ()) {
			Debug.LogWarning ("Not enough VIPs.");
			PopupHelper.PopupNotEnoughVips ();
		} else {
			PopupHelper.VipUnlockConfirm ();
			// Polls each frame until the popup closes, then reads the player's choice from
			// PopupHelper.vipWaterConfirm.
			while (PopupHelper.PopupIsActive ()) {
				yield return null;
			}
			
			if (!PopupHelper.vipWaterConfirm) {
				yield break;
			}
			
			thisLevelHelper.l.VipUnlock ();
			// Only exactly zero points left triggers the follow-up; ShowPopup locks menu input and
			// shows it 1.5 s later.
			if (PlayerDataHolder.instance.premiumPoints == 0) {
				GameDataHolder.instance.StartCoroutine (ShowPopup ());
			}
		}
	}

	IEnumerator ShowPopup ()
	{
		MainMenuController.inputEnabled = false;
		yield return new WaitForSeconds (1.5f);
		PopupHelper.PopupVipWater ();
	}
}
