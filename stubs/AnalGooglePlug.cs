using UnityEngine;

// Stand-in for the Google Analytics plugin: nothing is sent; each event is written to the log, and the play count, last screen and last level are kept in AnalData in the player prefs.
public static class AnalGooglePlug
{
	static AnalData data = new AnalData();

	public static void Init()
	{
		data = PlayerPrefsController.LoadAnalyticsData();
		if (data == null)
		{
			data = new AnalData();
		}
	}

	public static void RegisterPlay()
	{
		data.playedTimes++;
		PlayerPrefsController.SaveAnalitycsData(data);
		Debug.Log("[Analytics] play " + data.playedTimes);
	}

	public static void SendEventtoGoogle(string category, string action, string label, int value = 0)
	{
		Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " / " + value);
	}

	public static void SaveCurrentScreen(string screen)
	{
		data.lastScreen = screen;
		PlayerPrefsController.SaveAnalitycsData(data);
		Debug.Log("[Analytics] screen " + screen);
	}

	public static string GetCurrentScreen()
	{
		return data.lastScreen;
	}

	public static void SendLevelsEndEvent(int levelID, int score)
	{
		data.lastPlayedLevel = levelID;
		PlayerPrefsController.SaveAnalitycsData(data);
		SendEventtoGoogle("Levels_end", "level_" + levelID, score.ToString());
	}
}
