using System.Collections.Generic;

// Stand-in for the game-services achievements: nobody is signed in here, so achievements are kept in a queue and never sent, and their screen never opens.
public static class Achievements
{
	static Queue<AchievID> queue = new Queue<AchievID>();

	// what is waiting to be sent, read-only (for tests)
	public static IReadOnlyCollection<AchievID> Queued
	{
		get { return queue; }
	}

	public static void Init()
	{
		queue.Clear();
	}

	public static void Queue(AchievID id)
	{
		queue.Enqueue(id);
	}

	public static void Show()
	{
	}
}
