// Stand-in engine core: MonoBehaviour invokes and coroutines, run by Player.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Scheduler
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeatRate;
		}

		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeatRate)
		{
			if (Lifecycle.FindMethod(mb.GetType(), method, 0) == null)
				Player.errors.Add("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
			else
				invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + delay, repeatRate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));
		}

		internal static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.time)
					continue;
				if (inv.repeatRate < 0f)
					invokes.Remove(inv);
				else
					inv.time += inv.repeatRate;
				MethodInfo m = Lifecycle.FindMethod(inv.owner.GetType(), inv.method, 0);
				try
				{
					m.Invoke(inv.owner, null);
				}
				catch (TargetInvocationException e)
				{
					Player.Report(e.InnerException);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine(mb, routine);
			if (!mb.gameObject.activeInHierarchy)
			{
				Player.errors.Add("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)mb)
					c.done = true;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Player.Report(ex);
					break;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitFor = e.Current;
				c.frame = Time.frameCount;
				if (c.waitFor is WaitForSeconds w)
					c.resumeTime = Time.time + w.seconds;
				return;
			}
			c.done = true;
			// Whoever waits on this coroutine goes on at once, as in Unity.
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.waitFor == c && !waiting.done && waiting.owner)
					Step(waiting);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.frameCount > c.frame && Time.time >= c.resumeTime;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return Time.frameCount > c.frame;
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner)
					continue;
				if (endOfFrame ? c.waitFor is WaitForEndOfFrame : Ready(c))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done || !c.owner);
		}
	}
}
