// Stand-in for the store's rating prompt: there is no store to rate in here, so the prompt is never due.
public static class RatingManager
{
	public static void Init()
	{
	}

	public static bool ShouldShow()
	{
		return false;
	}

	public static void HasShown()
	{
	}

	public static void DontEverRate()
	{
	}

	public static void Rate()
	{
	}
}
