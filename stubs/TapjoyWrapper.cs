using System;
using System.Collections;

// Stand-in for the Tapjoy offer-wall SDK: there is no offer wall here, so the connection always fails and no points are awarded.
public class TapjoyWrapper
{
	public enum TapjoyStatus
	{
		Unknown,
		Fail
	}

	public static TapjoyWrapper instance = new TapjoyWrapper();

	public static Action<int> pointsAwardedCB;

	public TapjoyStatus GetConnectionStatus()
	{
		return TapjoyStatus.Fail;
	}

	public IEnumerator TapjoyBalanceHelper()
	{
		yield break;
	}

	public void ShowOffers()
	{
		UnityEngine.Debug.LogWarning("[Tapjoy] offer wall unavailable: no connection");
	}
}
