// Stand-in for Unity's engine: Screen (the size the host fixes), SleepTimeout, SystemInfo.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => EngineHost.ScreenWidth;
		public static int height => EngineHost.ScreenHeight;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceVersion => "OpenGL ES 2.0";
	}
}
