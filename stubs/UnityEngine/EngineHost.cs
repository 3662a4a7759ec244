// Stand-in for Unity's engine: not Unity API, the host's handle on the stand-in (levels, frames, input, prefabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static int ScreenWidth = 720, ScreenHeight = 1280;
		public static float FrameTime = 1f / 30f;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Action<int> BuildLevel;

		public static Vector3 MousePosition;
		public static bool MouseHeld;
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static TouchScreenKeyboard Keyboard;
		public static bool QuitRequested;
		public static Action<LogType, string> LogHandler = (type, message) => Console.Out.WriteLine("[" + type + "] " + message);

		internal static int frame;
		internal static bool inFrame, building;
		internal static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();

		public static IEnumerable<GameObject> SceneObjects => GameObject.all.Where(go => go.Live).ToList();

		// The prefab becomes an asset: no messages, not found in the scene, kept across loads; Instantiate gives live clones.
		// Build it inactive (or inside BuildLevel) so that it never wakes; registering makes its root active.
		public static void RegisterPrefab(string resourcePath, GameObject prefab)
		{
			MarkAsset(prefab);
			prefab.activeSelf = true;
			Resources.prefabs[resourcePath] = prefab;
		}

		static void MarkAsset(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform.m_Children)
				MarkAsset(child.gameObject);
		}

		public static void LoadPrefs(string file) => PlayerPrefs.Load(file);

		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.m_Parent is null)
					Object.DestroyNow(go);
			foreach (GameObject go in GameObject.all)   // made by an OnDestroy meanwhile
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			GameObject.all.Clear();
			Object.ClearPending();
			Coroutine.Clear();
			Application.Reset();
			Resources.Clear();
			PlayerPrefs.Load(null);
			Time.Reset();
			Input.Reset();
			MousePosition = Vector3.zero;
			MouseHeld = false;
			KeysDown.Clear();
			Keyboard = null;
			QuitRequested = false;
			frame = 0;
			inFrame = building = false;
			deferred.Clear();
		}

		public static void StartGame() => Application.LoadLevel(0);

		// Builds a level through the host; as when Unity loads a scene, Awake/OnEnable wait until the level is built.
		internal static void Build(int level)
		{
			building = true;
			try
			{
				BuildLevel?.Invoke(level);
			}
			finally
			{
				building = false;
			}
			MonoBehaviour[] waiting = deferred.Distinct().ToArray();
			deferred.Clear();
			foreach (MonoBehaviour m in waiting)
				m.Activated();
		}

		public static void Step()
		{
			frame++;
			inFrame = true;
			Time.Advance(FrameTime);
			Input.BeginFrame();
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				if (cam != null && Physics.Raycast(cam.ScreenPointToRay(MousePosition), out hit))
					hit.collider.gameObject.Send("OnMouseDown", null, true);
			}
			for (bool again = true; again; )   // Start of what is waiting for it (also of what a Start makes)
			{
				again = false;
				foreach (MonoBehaviour m in Object.FindSceneComponents<MonoBehaviour>())
					if (!m.started && m.awoken && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
					{
						m.started = again = true;
						m.Send("Start");
					}
			}
			// FixedUpdate runs exactly once a frame here. Unity runs it zero or more times a
			// frame, depending on its fixed time step.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			Coroutine.ResumeAll(false);
			Broadcast("LateUpdate");
			Coroutine.ResumeAll(true);
			Object.DestroyPending();
			KeysDown.Clear();
			Application.LoadPending();
			PlayerPrefs.Flush();
			inFrame = false;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour m in Object.FindSceneComponents<MonoBehaviour>())
				if (m.Running)
					m.Send(message);
		}

		// The physics part, on the host's word: target is hit by other.
		public static void Collide(GameObject target, GameObject other)
		{
			// Only target gets the message. In Unity, both colliders of a contact or trigger are
			// told.
			Collider c = other.GetComponent<Collider>(), t = target.GetComponent<Collider>();
			if (t != null && t.isTrigger)
				target.Send("OnTriggerEnter", c, false);
			else
				target.Send("OnCollisionEnter", new Collision(c), false);
		}
	}
}
