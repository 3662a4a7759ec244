/*
 * Opens the pause menu only while the static pauseEnabled is true.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour, IClickable
{
	public static bool pauseEnabled = false;

	public void OnClick ()
	{
		if (!pauseEnabled) {
			return;
		}

		PopupHelper.PauseMenu ();
	}
}
