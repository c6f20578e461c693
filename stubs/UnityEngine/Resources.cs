// Stand-in for UnityEngine.Resources: prefabs registered with Player.RegisterPrefab and text files under Resources/.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab = Player.Prefab(path);
			if (prefab != null)
				return prefab;
			foreach (string ext in new[] { ".txt", ".tsv", ".json" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			Object o = Load(path);
			return typeof(Component).IsAssignableFrom(typeof(T)) && o is GameObject go ? go.GetComponent<T>() : o as T;
		}
	}
}
