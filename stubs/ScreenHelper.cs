// Stand-in for the device's screen-orientation helper: the host's screen is always portrait, so there is nothing to set up.
public static class ScreenHelper
{
	public static void SetupOrientation()
	{
	}
}
