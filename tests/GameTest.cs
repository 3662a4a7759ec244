// Starts the game as the host does (example/ Scenes and Game), one fresh start a test, and reads what it shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected Game game;
	/// <summary>
	/// Each test gets its own prefs file, so a second Start in the same test reads what the first
	/// one saved.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		// Set before any start, so the start's own messages are also caught.
		EngineHost.LogHandler = (type, message) => log.Add("[" + type + "] " + message);
	}

	// A start of the program as the host makes it, up to the menu (statics stay, as across Unity's level loads).
	protected void Start()
	{
		game = new Game();
		game.Start(prefs);
		game.Wait(5);
		Assert.Contains("TAP TO PLAY", game.Show());
		Run("tap 360 640");
		game.Wait(3);
	}

	protected string Run(string command)
	{
		return game.Run(command);
	}

	// The text of the active TextMesh shown as "parent/name: text" by the host's show command.
	protected string Text(string parentAndName)
	{
		// If several lines share the name, the last one wins.
		string line = game.Show().Split('\n').LastOrDefault(l => l.StartsWith(parentAndName + ": "));
		// The extra 2 skips the ": " after the name.
		return line == null ? null : line.Substring(parentAndName.Length + 2);
	}

	protected IEnumerable<string> Errors => log.Where(l => l.StartsWith("[Error]") || l.StartsWith("[Exception]"));

	public void Dispose()
	{
		// Runs between tests. They run one at a time because the assembly attribute turns parallel
		// runs off.
		EngineHost.Reset();
		File.Delete(prefs);
	}
}
