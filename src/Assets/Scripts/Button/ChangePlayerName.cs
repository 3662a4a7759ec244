/*
 * Opens the on-screen keyboard on click, waits in a coroutine until it closes, then saves the
 * typed text as the player's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangePlayerName : AbstractButton
{
	TouchScreenKeyboard kbd;
	public override void OnClick ()
	{
		
		StartCoroutine (TextInputC ());
	}
	
	IEnumerator TextInputC ()
	{
		
		kbd = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, true);
		// If the keyboard cannot be opened, the click does nothing.
		if (kbd != null) {
			
			// Polls once per frame until the user confirms or cancels.
			while (!kbd.done && !kbd.wasCanceled) {
				yield return null;
			}
			// On cancel the name is left unchanged, but the UI is still refreshed below.
			if (kbd.done) {
				PlayerDataHolder.instance.player.playerName = kbd.text;
				MainLoader.instance.playerPrefsController.SavePlayerData (PlayerDataHolder.instance.player);
				kbd = null;
			}
			PlayerInfoController.UpdateAll ();
		}
	}
}
