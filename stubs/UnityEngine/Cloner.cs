// Stand-in engine core: Object.Instantiate, copying a hierarchy and its serialized fields as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Cloner).Assembly;
		// Marks a value Unity would not serialize: the clone keeps what its constructor gave.
		static readonly object skip = new object();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			if (original is Material m)
				return new Material(m);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Lifecycle.BeginBuild();
			try
			{
				GameObject root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				root.transform.localPosition = position ?? source.transform.position;
				root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, pair.Value, c.GetType(), map, 0);
				return original is GameObject ? root : map[original];
			}
			finally
			{
				Lifecycle.EndBuild();
			}
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.activeSelfFlag = source.activeSelfFlag;
			clone.layer = source.layer;
			clone.tag = source.tag;
			Transform st = source.transform, ct = clone.transform;
			map[source] = clone;
			map[st] = ct;
			if (parent != null)
			{
				ct.parentTransform = parent;
				parent.children.Add(ct);
			}
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					if (c is Behaviour b)
						((Behaviour)copy).isEnabled = b.isEnabled;
					copy.go = clone;
					clone.components.Add(copy);
					map[c] = copy;
					Lifecycle.Added(copy);
				}
			foreach (Transform child in st.children)
				CloneTree(child.go, ct, map);
			return clone;
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					object value = Copy(f.GetValue(source), f.FieldType, map, depth);
					if (value != skip)
						f.SetValue(target, value);
				}
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType && type.Assembly == engine)
				return value;
			// Past depth 7, an array or [Serializable] object is shared with the original rather
			// than copied. Unity copies nested serializable data down to its depth limit of 10.
			if (value == null || depth > 7)
				return type.IsArray || type.IsDefined(typeof(SerializableAttribute), false) ? value : skip;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Type e = type.GetElementType();
				Array a = (Array)value, copy = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object v = Copy(a.GetValue(i), e, map, depth + 1);
					copy.SetValue(v == skip ? null : v, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object v = Copy(item, e, map, depth + 1);
					copy.Add(v == skip ? null : v);
				}
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericType
				&& !(type.Namespace ?? "").StartsWith("System"))
			{
				// The copy takes the value's runtime type, so a derived object in a field of a
				// base type stays derived. Unity's default serialization keeps only the field's
				// declared type.
				object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
				ConstructorInfo ctor = value.GetType().GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (ctor != null)
					ctor.Invoke(copy, null);
				CopyFields(value, copy, value.GetType(), map, depth + 1);
				return copy;
			}
			return skip;
		}
	}
}
