// Stand-in for Unity's engine: Input and the on-screen keyboard, fed by the host through EngineHost.
namespace UnityEngine
{
	public static class Input
	{
		static bool held, down, up;

		public static Vector3 mousePosition => EngineHost.MousePosition;
		public static bool multiTouchEnabled { get; set; }
		/// <summary>
		/// There are never any touches here, whereas Unity reports the device's current touches.
		/// </summary>
		public static int touchCount => 0;

		public static Touch GetTouch(int index) => throw new System.ArgumentOutOfRangeException(nameof(index));

		/// <summary>
		/// Only button 0 is tracked and other buttons always read false, whereas Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && EngineHost.MouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static bool GetKeyDown(KeyCode key) => EngineHost.KeysDown.Contains(key);

		// Button edges against the previous frame.
		internal static void BeginFrame()
		{
			down = EngineHost.MouseHeld && !held;
			up = !EngineHost.MouseHeld && held;
			held = EngineHost.MouseHeld;
		}

		internal static void Reset()
		{
			held = down = up = false;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

	public enum KeyCode { Escape = 27 }

	public enum TouchScreenKeyboardType { ASCIICapable = 1 }

	// The host completes it: sets text and done (or wasCanceled).
	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) =>
			EngineHost.Keyboard = new TouchScreenKeyboard { text = text };
	}
}
