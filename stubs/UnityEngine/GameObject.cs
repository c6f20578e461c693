// Stand-in for UnityEngine.GameObject: an object of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		// A prefab asset: outside the scene, no lifecycle.
		internal readonly bool asset = Player.assetMode;
		Transform ownTransform;

		public int layer;
		/// <summary>
		/// Any string can be set as the tag here, while Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			if (!asset)
				Player.objects.Add(this);
			ownTransform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parentTransform)
					if (!t.go.activeSelfFlag)
						return false;
				return !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag)
				return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Lifecycle.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Lifecycle.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default(T);
			T t = GetComponent<T>();
			if (t != null)
				return t;
			foreach (Transform child in ownTransform.children)
			{
				t = child.go.GetComponentInChildren<T>();
				if (t != null)
					return t;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy)
				return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in ownTransform.children)
				child.go.Collect(list);
		}

		// Calls the method so named on every script of this object, private ones too.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Lifecycle.Send(c, methodName);
		}
	}
}
