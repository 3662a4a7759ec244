// The host standing in for the Unity editor/player's scenes: one run of the game, its frames and the player's commands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public class Game
{
	/// <summary>
	/// Frames compares the frames already run, converted to milliseconds, with the stopwatch that
	/// Start restarts.
	/// </summary>
	public bool RealTime;	// pace frames so that the game's clock and DateTime.Now agree
	public bool Quit;
	const int AfterInput = 6;	// frames run after an input so that its effect shows
	readonly Stopwatch clock = new Stopwatch();
	long frames;

	/// <summary>
	/// Order matters here. The host is reset first, and Scenes.Install sets the level builder and
	/// the prefabs before StartGame can load a level. The stopwatch and frame count restart last,
	/// so RealTime pacing counts only from this point.
	/// </summary>
	public void Start(string prefsFile)
	{
		EngineHost.Reset();
		Scenes.Install();
		EngineHost.LoadPrefs(prefsFile);
		EngineHost.StartGame();
		clock.Restart();
		frames = 0;
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			EngineHost.Step();
			frames++;
			if (RealTime)
			{
				// This is how long the frames run so far should have taken, minus the real time
				// that has passed. For example, with FrameTime 0.02 at frame 50 that is 1000 ms,
				// so a stopwatch reading 900 gives a 100 ms sleep. When the game is behind, it
				// does not sleep.
				int ahead = (int)(frames * EngineHost.FrameTime * 1000 - clock.ElapsedMilliseconds);
				if (ahead > 0) Thread.Sleep(ahead);
			}
		}
	}

	/// <summary>
	/// The frame count rounds up. With FrameTime 0.02, 0.05 seconds is 2.5 frames, so 3 frames run.
	/// Zero or negative seconds give zero or fewer frames, so nothing runs.
	/// </summary>
	public void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / EngineHost.FrameTime)); }

	public string Run(string commandLine)
	{
		// Splits on whitespace into at most two parts: the command word and the rest of the line.
		string[] parts = commandLine.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return "";
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		// Each word of the argument is parsed with the invariant culture, and a non-number becomes
		// NaN. Commands can then check both the count and NaN: "tap 100 200" gives [100, 200], and
		// "tap Play" gives [NaN].
		float[] numbers = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
			.Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (parts[0])
		{
			case "tap":
				// Two numbers are taken as screen coordinates. Anything else is the name of an
				// active object, which is tapped at its centre on screen.
				if (numbers.Length == 2 && !float.IsNaN(numbers[0]) && !float.IsNaN(numbers[1])) return Tap(numbers[0], numbers[1]);
				GameObject go = Live(arg, true);
				if (go == null) return "no active object " + arg;
				Vector3 p = ScreenPoint(go);
				return Tap(p.x, p.y);
			case "swipe":
				if (numbers.Length != 4 || numbers.Any(float.IsNaN)) return "usage: swipe X1 Y1 X2 Y2";
				Press(new Vector3(numbers[0], numbers[1], 0), true);
				// The swipe holds at the start point, then spends eight held frames moving along
				// the line, with the eighth landing on the end point, and releases there. Going
				// from 0,0 to 80,0 moves 10 units per frame.
				for (int i = 1; i <= 8; i++) Press(Vector3.Lerp(new Vector3(numbers[0], numbers[1], 0), new Vector3(numbers[2], numbers[3], 0), i / 8f), true);
				Press(new Vector3(numbers[2], numbers[3], 0), false);
				Frames(AfterInput);
				return "";
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) return "no key " + arg;
				// One frame lets the key be seen as down; the AfterInput frames follow so its
				// effect shows.
				EngineHost.KeysDown.Add(key);
				Frames(1 + AfterInput);
				return "";
			case "type":
				if (EngineHost.Keyboard == null) return "no keyboard open";
				EngineHost.Keyboard.text = arg;
				EngineHost.Keyboard.done = true;
				Frames(AfterInput);
				return "";
			case "wait":
				if (numbers.Length != 1 || float.IsNaN(numbers[0])) return "usage: wait SECONDS";
				Wait(numbers[0]);
				return "";
			case "hit":
				// The target must be active, but the ball is the last object named "Ball", whether
				// active or not.
				GameObject target = Live(arg, true), ball = Live("Ball", false);
				if (target == null || ball == null) return "no " + (target == null ? arg : "Ball");
				EngineHost.Collide(target, ball);
				Frames(AfterInput);
				return "";
			case "show":
				return Show();
			case "quit":
				Quit = true;
				return "";
		}
		return "unknown command: " + parts[0];
	}

	public string Show()
	{
		// The output starts with the level index, then adds one line per active TextMesh as
		// "parent/name: text", with its line breaks joined by " / ".
		var sb = new StringBuilder("level " + Application.loadedLevel);
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			TextMesh t = go.GetComponent<TextMesh>();
			if (t != null && go.activeInHierarchy)
				sb.Append('\n').Append(go.transform.parent != null ? go.transform.parent.name + "/" : "").Append(go.name).Append(": ").Append((t.text ?? "").Trim().Replace("\n", " / "));
		}
		return sb.ToString();
	}

	string Tap(float x, float y)
	{
		Press(new Vector3(x, y, 0), true);
		Press(new Vector3(x, y, 0), false);
		Frames(AfterInput);
		return "";
	}

	/// <summary>
	/// Each press state lasts exactly one frame. A tap is therefore one held frame followed by one
	/// released frame.
	/// </summary>
	void Press(Vector3 position, bool held)
	{
		EngineHost.MousePosition = position;
		EngineHost.MouseHeld = held;
		Frames(1);
	}

	// The last created live object of that name (active ones only when asked).
	static GameObject Live(string name, bool activeOnly)
	{
		// Returns null when no object matches; callers report that as a missing object.
		return EngineHost.SceneObjects.LastOrDefault(g => g.name == name && (!activeOnly || g.activeInHierarchy));
	}

	// Centre of the object on screen, through the camera that renders its layer.
	static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 centre = go.transform.position;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
			centre = go.transform.position + go.transform.rotation * Vector3.Scale(box.center, go.transform.lossyScale);
		// Objects on the panels layer are projected through the UI camera and all others through
		// Camera.main. With no camera found, the result is the screen origin.
		Camera cam = go.layer == Scenes.Panels ? Scenes.UICamera() : Camera.main;
		return cam != null ? cam.WorldToScreenPoint(centre) : Vector3.zero;
	}
}
