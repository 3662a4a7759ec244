// Stand-in for Unity's engine: Application (level loading through the host, quitting).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		static readonly List<(int level, AsyncOperation additive)> pending = new List<(int, AsyncOperation)>();

		public static int loadedLevel { get; private set; }

		// At the end of the current frame, or at once outside a frame.
		public static void LoadLevel(int index) => Request(index, null);

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			var operation = new AsyncOperation();
			Request(index, operation);
			return operation;
		}

		/// <summary>
		/// Only raises a flag for the host to read, whereas Unity's Quit shuts the running player
		/// down.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }

		static void Request(int index, AsyncOperation additive)
		{
			pending.Add((index, additive));
			if (!EngineHost.inFrame)
				LoadPending();
		}

		internal static void LoadPending()
		{
			var loads = pending.ToArray();
			pending.Clear();
			foreach (var (level, additive) in loads)
			{
				if (additive != null)
				{
					EngineHost.Build(level);
					additive.isDone = true;
					continue;
				}
				foreach (GameObject go in GameObject.all.ToArray())
					if (go.Live && go.transform.m_Parent is null && !go.keepOnLoad)
						Object.DestroyNow(go);
				EngineHost.Build(level);
				loadedLevel = level;
				foreach (MonoBehaviour m in Object.FindSceneComponents<MonoBehaviour>())
					if (m.enabled && !m.destroyed)
						m.Send("OnLevelWasLoaded", level);
			}
		}

		internal static void Reset()
		{
			pending.Clear();
			loadedLevel = 0;
		}
	}
}
