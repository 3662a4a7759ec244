/*
 * On mouse down, stops the crowd sound, rechecks the time lock of the last played level and loads
 * scene 6.
 */
using UnityEngine;

public class ClaimContinueButton : MonoBehaviour
{
	
	void OnMouseDown ()
	{
		SoundControler.Instance.StopSound ("msc_stadiumCrowdIdle_01");
		
		// Needs lastResults to be set; its levelID indexes challengeLevels.
		GameDataHolder.instance.challengeLevels [GameDataHolder.instance.lastResults.levelID].TimeLockCheck (true);

		// Suppresses analytics for AnalyticsOnEnable components that opt into the flag while the
		// next scene starts.
		AnalyticsOnEnable.dontSendFlag = true;
		Application.LoadLevel (6);
		MainMenuController.escapeEnabled = true;
	}

}
