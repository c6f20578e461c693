// Stand-in for UnityEngine.Object: base of engine objects, with Unity's "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get { return this is Component c && c.go != null ? c.go.name : objectName; }
			set { if (this is Component c && c.go != null) c.go.name = value; else objectName = value; }
		}


		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Lifecycle.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Lifecycle.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// A child object is marked too, while Unity accepts only root objects and warns about
			// others.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Player.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (go is T t)
					return t;
				foreach (Component c in go.components)
					if (c is T found)
						return found;
			}
			return null;
		}
	}
}
