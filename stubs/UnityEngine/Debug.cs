// Stand-in for Unity's engine: Debug (one line a message through EngineHost.LogHandler; nothing is drawn).
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3 }

	public static class Debug
	{
		public static void Log(object message) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		// An exception from a message or a coroutine: its message and where it was thrown.
		internal static void LogException(Exception e) =>
			LogError(e.GetType().Name + ": " + e.Message + "\n" + (e.StackTrace ?? "").Split('\n')[0].Trim());

		static void Write(LogType type, object message) => EngineHost.LogHandler?.Invoke(type, message == null ? "Null" : message.ToString());
	}
}
