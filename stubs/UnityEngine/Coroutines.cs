// Stand-in for Unity's engine: coroutines and what they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		internal bool isDone;
	}

	public sealed class Coroutine
	{
		static readonly List<Coroutine> running = new List<Coroutine>();   // in start order

		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		readonly string methodName;
		object waitFor;
		float resumeAt;
		int steppedFrame;
		bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			// An iterator method compiles to a class named "<Method>d__N".
			string typeName = routine.GetType().Name;
			methodName = typeName.StartsWith("<") && typeName.IndexOf('>') > 0 ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
		}

		// Runs to the first yield at once.
		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			running.Add(c);
			c.Step();
			return c;
		}

		void Step()
		{
			steppedFrame = EngineHost.frame;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || done)
			{
				done = true;
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds wait)
				resumeAt = Time.time + wait.seconds;
		}

		bool Ready(bool endOfFrame)
		{
			if (endOfFrame || waitFor is WaitForEndOfFrame)
				return endOfFrame && waitFor is WaitForEndOfFrame;
			if (steppedFrame >= EngineHost.frame)
				return false;
			switch (waitFor)
			{
				case WaitForSeconds _: return Time.time >= resumeAt - 1e-4f;
				case Coroutine c: return c.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		// Resumes what waits (for the frame's coroutine phase, or for its end); a coroutine whose behaviour is
		// destroyed or inactive stops.
		internal static void ResumeAll(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (c.Ready(endOfFrame))
					c.Step();
			}
			running.RemoveAll(c => c.done);
		}

		// methodName null: all of the owner's coroutines. By name also stops those started from an IEnumerator.
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName))
					c.done = true;
		}

		internal static void Clear() => running.Clear();
	}
}
