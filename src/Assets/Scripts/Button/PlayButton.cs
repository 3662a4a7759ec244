/*
 * Starts the level held by thisLevelHelper: it records the choice in GameDataHolder, locks input
 * and loads scene 7.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayButton : LevelButton
{
	public override void OnClick ()
	{
		StartCoroutine (OnClickC ());
	}

	IEnumerator OnClickC ()
	{
		// After 0.1 s the flag set by LevelDetailsButton is checked, and a tap that toggled the
		// details does not start the level.
		yield return new WaitForSeconds (0.1f);
		if (!thisLevelHelper.reqInfoDisplayed) {
			GameDataHolder.instance.currentLevelHelper = thisLevelHelper;
			GameDataHolder.instance.currentLevelTypePlaying = thisLevelHelper.l.levelType;
			GameDataHolder.instance.currentLevelID = thisLevelHelper.l.ID;
			// The list position is stored with the level so the list can be put back at this pane
			// later.
			GameDataHolder.instance.levelListPosition = thisLevelHelper.swipeScript.activeItemIndex;
			
			// All menu, gameplay, escape and pause input is locked before the scene load.
			MainMenuController.inputEnabled = false;
			GamePlayController.inputEnabled = false;
			MainMenuController.escapeEnabled = false;
			PauseButton.pauseEnabled = false;
			Application.LoadLevel (7);
		}
	}
}
