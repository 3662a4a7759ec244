using System;

// Stand-in for the AdColony manager: there are no videos here, so ShowAd plays nothing and no callback ever fires.
public static class AdColonyManager
{
	public static int lastV4VCAmount;

	public static Action onStartedCB;
	public static Action onFinishedCB;

	public static void SetAppVersion(string version)
	{
	}

	public static void SetAppID(string appID)
	{
	}

	public static void SetZoneID(string zoneID)
	{
	}

	public static void SetRewardCallback(Action<bool, string, int> callback)
	{
	}

	public static void Init()
	{
	}

	public static void ShowAd(string zoneID, bool showPrePopup, bool showPostPopup)
	{
	}
}
