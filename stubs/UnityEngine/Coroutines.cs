// Stand-in for Unity's coroutines: yield null (next frame), WaitForSeconds (scaled time),
// WaitForFixedUpdate, WaitForEndOfFrame, a nested Coroutine or IEnumerator, AsyncOperation and
// WWW. A coroutine runs at once up to its first yield, and stops when its object is deactivated
// or destroyed or when it is stopped.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal string methodName;
		internal bool done;
		internal Coroutines.Wait wait;
		internal float resumeAt;
		internal object waitFor;
		internal int lastFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Only 0 or 1 here, whereas Unity reports the progress in between.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public int priority;
		/// <summary>
		/// Never read: a coroutine waiting on the operation goes on once it is done, and the scene
		/// loads regardless. Unity holds the scene back while this is false.
		/// </summary>
		public bool allowSceneActivation = true;
	}

	internal static class Coroutines
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Other }
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			running.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				c.waitFor = null;
				if (y is WaitForSeconds) { c.wait = Wait.Seconds; c.resumeAt = Time.time + ((WaitForSeconds)y).seconds; }
				else if (y is WaitForFixedUpdate) c.wait = Wait.Fixed;
				else if (y is WaitForEndOfFrame) c.wait = Wait.EndOfFrame;
				else if (y is Coroutine || y is AsyncOperation || y is WWW) { c.wait = Wait.Other; c.waitFor = y; }
				else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				else c.wait = Wait.Frame;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		static bool Ready(Coroutine c, Wait phase)
		{
			if (c.wait == Wait.Fixed) return phase == Wait.Fixed;
			if (c.wait == Wait.EndOfFrame) return phase == Wait.EndOfFrame;
			if (phase != Wait.Frame) return false;
			if (c.wait == Wait.Other)
			{
				object w = c.waitFor;
				if (w is Coroutine) return ((Coroutine)w).done;
				if (w is AsyncOperation) return ((AsyncOperation)w).isDone && c.lastFrame < Time.frameCount;
				if (w is WWW) return ((WWW)w).isDone;
				return true;
			}
			if (c.lastFrame >= Time.frameCount) return false;
			if (c.wait == Wait.Seconds) return Time.time >= c.resumeAt - 1e-5f;
			return true;
		}

		internal static void Resume(Wait phase)
		{
			// the host's frames run faster than real time: a request being waited on is given the
			// real time it needs before the frame goes on
			if (phase == Wait.Frame)
				foreach (Coroutine c in running.ToArray())
					if (!c.done && c.wait == Wait.Other && c.waitFor is WWW && !((WWW)c.waitFor).isDone) ((WWW)c.waitFor).WaitDone(15000);
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, phase)) Step(c);
			}
			// a coroutine that was waiting on one that just ended goes on in this frame
			if (phase == Wait.Frame)
				foreach (Coroutine c in running.ToArray())
					if (!c.done && c.wait == Wait.Other && c.waitFor is Coroutine && ((Coroutine)c.waitFor).done && c.owner) Step(c);
		}

		internal static void Reset() { running.Clear(); }

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running.ToArray()) if (c.owner == (object)owner) Finish(c);
		}
		internal static void StopAllOn(GameObject go)
		{
			foreach (Coroutine c in running.ToArray()) if ((object)c.owner.gameObject == go) Finish(c);
		}
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running.ToArray()) if (c.owner == (object)owner && c.methodName == methodName) Finish(c);
		}
		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in running.ToArray()) if (c.owner == (object)owner && c.root == routine) Finish(c);
		}
		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null) Finish(routine);
		}
	}
}
