// Stand-in for UnityEngine.PlayerPrefs: saved settings, kept in the text file Player.prefsPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (Player.prefsPath != null && File.Exists(Player.prefsPath))
					foreach (string line in File.ReadAllLines(Player.prefsPath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3)
							continue;
						string v = string.Join("\t", p, 2, p.Length - 2).Replace("\\n", "\n").Replace("\\\\", "\\");
						values[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Only this call writes the file. Unity also writes PlayerPrefs to disk by itself when the
		/// application quits, and this class does not.
		/// </summary>
		public static void Save()
		{
			if (Player.prefsPath == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n");
				lines.Add(kv.Key + "\t" + type + "\t" + v);
			}
			File.WriteAllLines(Player.prefsPath, lines);
		}
	}
}
