/*
 * Toggles a level's details and info text, and keeps the helper's reqInfoDisplayed flag true while
 * the details are open and for 0.3 s after they close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelDetailsButton : LevelButton
{
	public GameObject details;
	public GameObject levelInfoText;
	public GameObject[] buttons;
	
	public override void OnClick ()
	{
		// While the flag is false it is set at once. While it is true this coroutine waits 0.3 s
		// and then clears it.
		GameDataHolder.instance.StartCoroutine (StateUpdate ());
		
		details.SetActive (!details.activeSelf);
		levelInfoText.SetActive (!levelInfoText.activeSelf);
		
		if (!details.activeSelf) {
			// Closing starts a second run; it also sees the flag still true, so both runs clear it
			// after 0.3 s. PlayButton checks the flag after 0.1 s, so the tap that closes the
			// details does not also start the level.
			thisLevelHelper.StartCoroutine (StateUpdate ());
		}
	}
	
	IEnumerator StateUpdate ()
	{
		if (!thisLevelHelper.reqInfoDisplayed) {
			thisLevelHelper.reqInfoDisplayed = true;
		} else {
			yield return new WaitForSeconds (.3f);
			thisLevelHelper.reqInfoDisplayed = false;
		}
	}
}
