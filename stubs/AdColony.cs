// Stand-in for the AdColony video-ads SDK: there are no videos here, so no video ever pays a reward.
public static class AdColony
{
	public static int GetV4VCAmount()
	{
		return 0;
	}

	public static int GetV4VCAmount(string zoneID)
	{
		return 0;
	}
}
