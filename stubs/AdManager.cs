// Stand-in for the ads SDK (banners and full-screen ads): there are no ads here, so nothing is ever shown.
public class AdManager
{
	public static AdManager Instance = new AdManager();

	public static bool canShowInterstitial = true;
	public static bool shouldShowFS_7;
	public static string fs_entry_ZoneName = "fs_entry";

	public void Hello()
	{
	}

	public void TryShowBanner()
	{
	}

	public void HideAllBanners()
	{
	}

	public void TryShowInterstitial(string zoneName)
	{
	}

	public void IncrementLosesCount()
	{
	}
}
