// Stand-in for Unity's engine: Time, a simulated clock that EngineHost.Step advances.
namespace UnityEngine
{
	public static class Time
	{
		static double clock;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; private set; } = 0.02f;
		/// <summary>
		/// Follows the simulated clock; Unity's counts real time.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float step)
		{
			clock += step;
			time = realtimeSinceStartup = (float)clock;
			deltaTime = step;
		}

		internal static void Reset()
		{
			clock = 0;
			time = deltaTime = realtimeSinceStartup = 0f;
		}
	}
}
