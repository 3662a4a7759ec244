// The host standing in for the Unity editor/player's scenes: the player, typing one command a line on standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The prefs path comes from the first argument if one is given, else player.prefs in the
		// working directory.
		string prefs = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "player.prefs");
		var game = new Game { RealTime = true };
		game.Start(prefs);

		var lines = new ConcurrentQueue<string>();
		bool ended = false;
		// A background thread blocks on standard input so the main loop can keep stepping frames,
		// and marks the input as ended once ReadLine returns null.
		new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
			Volatile.Write(ref ended, true);
		}) { IsBackground = true }.Start();

		while (!game.Quit && !EngineHost.QuitRequested)
		{
			string line;
			// Each pass runs at most one queued command; an idle pass advances one frame, and the
			// loop stops once input has ended and the queue is empty.
			if (lines.TryDequeue(out line))
			{
				Console.WriteLine("> " + line);
				string result = game.Run(line);
				if (result.Length > 0) Console.WriteLine(result);
			}
			else if (Volatile.Read(ref ended) && lines.IsEmpty) break;
			else game.Frames(1);
		}
	}
}
