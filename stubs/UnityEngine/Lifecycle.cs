// Stand-in engine core: sends Unity's messages (Awake, OnEnable, OnDisable, OnDestroy...) and destroys objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Lifecycle
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int buildDepth;
		static List<Component> pendingAwake = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();

		// The message method of that name on the script's class or its bases, private too; null if none.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (methods.TryGetValue((type, name, argCount), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition)
					{
						int n = m.GetParameters().Length;
						if (n == argCount)
						{
							found = m;
							break;
						}
						if (n == 0)
							found = m;
					}
			return methods[(type, name, argCount)] = found;
		}

		internal static bool Has(Component c, string message) { return FindMethod(c.GetType(), message, 0) != null; }

		// Calls the message on a script; an exception is logged and the game goes on, as Unity does.
		internal static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour mb))
				return;
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m == null)
				return;
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Player.Report(e.InnerException);
				return;
			}
			if (result is System.Collections.IEnumerator routine)
				mb.StartCoroutine(routine);
		}

		internal static void Added(Component c)
		{
			if (c.go.asset)
				return;
			if (c is MonoBehaviour mb)
				Player.behaviours.Add(mb);
			if (c is Collider col)
				PhysicsWorld.colliders.Add(col);
			if (c.go.activeInHierarchy)
				Awaken(c);
		}

		#region Deferred Awake while a scene or a clone is built
		internal static void BeginBuild() { buildDepth++; }

		internal static void EndBuild()
		{
			if (--buildDepth > 0)
				return;
			List<Component> list = pendingAwake;
			pendingAwake = new List<Component>();
			list.Sort((a, b) => a.id.CompareTo(b.id));
			foreach (Component c in list)
				if (!c.destroyed && c.go.activeInHierarchy)
					DoAwake(c);
		}

		static void Awaken(Component c)
		{
			if (buildDepth > 0)
				pendingAwake.Add(c);
			else
				DoAwake(c);
		}
		#endregion

		static void DoAwake(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			if (!(c is Behaviour b))
				return;
			if (b is MonoBehaviour mb)
			{
				Send(mb, "Awake");
				Player.pendingStart.Add(mb);
			}
			if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy)
				SetLive(b, true);
		}

		internal static void SetLive(Behaviour b, bool live)
		{
			if (b.live == live)
				return;
			b.live = live;
			Send(b, live ? "OnEnable" : "OnDisable");
		}

		// The object's activeInHierarchy may have changed from "was".
		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.asset || go.destroyed || go.activeInHierarchy == was)
				return;
			if (was)
				Deactivate(go);
			else
				Activate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (go.activeInHierarchy)
				{
					if (!c.awoken)
						Awaken(c);
					else if (c is Behaviour b && b.isEnabled)
						SetLive(b, true);
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeInHierarchy)
					Activate(child.go);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b)
				{
					SetLive(b, false);
					if (b is MonoBehaviour mb)
						Scheduler.StopCoroutines(mb);
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelfFlag)
					Deactivate(child.go);
		}

		#region Destroy
		internal static void Destroy(Object obj)
		{
			if (obj && !pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		internal static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		/// <summary>
		/// Destroying a Transform is silently ignored here; Unity refuses it with an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				DestroyTree(go);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b)
					SetLive(b, false);
				if (c.awoken)
					Send(c, "OnDestroy");
				c.go.components.Remove(c);
				Gone(c);
			}
			else if (!(obj is Transform))
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken)
					Send(c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.go);
			foreach (Component c in go.components)
				Gone(c);
			go.destroyed = true;
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				Scheduler.StopCoroutines(mb);
				Scheduler.CancelInvoke(mb, null);
			}
		}
		#endregion
	}
}
