// Stand-in for Unity's player: runs the frames, loads the registered scenes and prefabs, and takes the host's input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Player
	{
		public static string prefsPath;
		public static bool logToConsole;
		public static bool quitRequested;
		public static float frameTime = 1f / 60f;
		// Exceptions thrown by the game's messages, as "<type>: <message> at <frame>"; the host prints and clears it.
		public static readonly List<string> errors = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, int> layerNames = new Dictionary<string, int>();
		internal static bool assetMode;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static float fixedTimeLeft;
		static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		static GameObject held;
		static List<string> gui = new List<string>(), lastGui = new List<string>();
		static string guiClick;

		static Player() { DefaultLayers(); }

		static void DefaultLayers()
		{
			layerNames.Clear();
			layerNames["Default"] = 0;
			layerNames["TransparentFX"] = 1;
			layerNames["Ignore Raycast"] = 2;
			layerNames["Water"] = 4;
			layerNames["UI"] = 5;
		}

		#region Registration
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }
		public static void DefineLayer(int index, string name) { layerNames[name] = index; }

		// The prefab asset registered under the path, built once outside the scene; null if none.
		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject prefab))
				return prefab;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build))
				return null;
			bool outerMode = assetMode;
			assetMode = true;
			try
			{
				prefab = build();
			}
			finally
			{
				assetMode = outerMode;
			}
			return prefabs[path] = prefab;
		}
		#endregion

		#region Scenes
		public static void LoadScene(string name)
		{
			Check(name);
			DoLoad(name);
		}

		static void Check(string name)
		{
			if (name == null || !scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not registered with Player.RegisterScene.");
		}

		internal static void QueueLoad(string name, AsyncOperation op)
		{
			Check(name);
			pendingScene = name;
			pendingOp = op;
		}

		static void DoLoad(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					Lifecycle.DestroyNow(go);
			Application.loadedLevelName = name;
			Lifecycle.BeginBuild();
			try
			{
				scenes[name]();
			}
			finally
			{
				Lifecycle.EndBuild();
			}
		}

		static void UpdateLoad()
		{
			if (pendingScene == null)
				return;
			AsyncOperation op = pendingOp;
			if (op != null && op.progress < 0.9f)
			{
				// The load here finishes after a fixed two frames, with progress going 0 to 0.45
				// to 0.9 and then to 1; in Unity, progress follows the real loading work.
				op.progress = Mathf.Min(0.9f, op.progress + 0.45f);
				return;
			}
			string name = pendingScene;
			pendingScene = null;
			pendingOp = null;
			try
			{
				DoLoad(name);
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (op != null)
			{
				op.progress = 1f;
				op.isDone = true;
			}
		}
		#endregion

		#region Frames
		/// <summary>
		/// Time passing with the app in the background: the clock moves on, no frame runs.
		/// </summary>
		public static void PassTimeInBackground(float seconds)
		{
			Time.realtimeSinceStartup += seconds;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = frameTime;
			Time.realtimeSinceStartup += frameTime;
			float dt = frameTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			Lifecycle.FlushDestroys();
			UpdateLoad();
			Input.keysDown.Clear();
			Input.keysDown.UnionWith(pressedKeys);
			Input.keysHeld.Clear();
			Input.keysHeld.UnionWith(pressedKeys);
			pressedKeys.Clear();

			for (int i = 0; i < pendingStart.Count; i++)
			{
				MonoBehaviour mb = pendingStart[i];
				if (mb.destroyed || mb.isActiveAndEnabled)
				{
					pendingStart.RemoveAt(i--);
					if (!mb.destroyed && !mb.started)
					{
						mb.started = true;
						Lifecycle.Send(mb, "Start");
					}
				}
			}

			fixedTimeLeft += dt;
			// Every step the accumulated time allows runs here, so a long frame can bring many
			// FixedUpdate calls; Unity caps the steps in one frame by Time.maximumDeltaTime.
			while (fixedTimeLeft >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				PhysicsWorld.Step(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}

			if (held && held.activeInHierarchy)
				SendMouse(held, "OnMouseDrag");
			Broadcast("Update");
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines(false);
			Broadcast("LateUpdate");
			Scheduler.RunCoroutines(true);
			gui = new List<string>();
			// OnGUI is sent once a frame here, while Unity calls it several times a frame, once
			// for each GUI event such as layout and repaint.
			Broadcast("OnGUI");
			lastGui = gui;
			gui = null;
			guiClick = null;
			Lifecycle.FlushDestroys();
			Input.keysDown.Clear();
			Input.keysHeld.Clear();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			PhysicsWorld.colliders.RemoveAll(c => c.destroyed);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Lifecycle.Has(mb, message) && !mb.destroyed && mb.isActiveAndEnabled)
					Lifecycle.Send(mb, message);
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1E-4f; t += frameTime)
				Frame();
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (float t = 0f; !done(); t += frameTime)
			{
				if (t >= maxSeconds - 1E-4f)
					return false;
				Frame();
			}
			return true;
		}

		internal static void Report(Exception e)
		{
			StackFrame[] frames = new StackTrace(e, false).GetFrames();
			MethodBase m = frames.Select(f => f.GetMethod()).FirstOrDefault(IsGame) ?? frames.FirstOrDefault()?.GetMethod();
			string where = m == null ? "?" : m.DeclaringType?.Name + "." + m.Name;
			string line = e.GetType().Name + ": " + e.Message + " at " + where;
			errors.Add(line);
			if (logToConsole)
				Console.Error.WriteLine("error: " + line);
		}

		static bool IsGame(MethodBase m)
		{
			Type t = m?.DeclaringType;
			return t != null && t.Assembly != typeof(Player).Assembly && !(t.Namespace ?? "").StartsWith("System");
		}
		#endregion

		#region Objects and input

		public static GameObject Find(string name)
		{
			int slash = name.LastIndexOf('/');
			string parentName = slash < 0 ? null : name.Substring(0, slash);
			string own = name.Substring(slash + 1);
			return objects
				.Where(o => o.name == own && o.activeInHierarchy
					&& (parentName == null || o.transform.parent != null && o.transform.parent.name == parentName))
				.OrderBy(o => o.GetComponent<Collider>() == null)
				.ThenBy(o => o.transform.position.z)
				.FirstOrDefault();
		}

		static void SendMouse(GameObject go, string message)
		{
			foreach (Component c in go.components.ToArray())
				Lifecycle.Send(c, message);
		}

		/// <summary>
		/// The three mouse messages go out at once, inside this call and outside any Frame; Unity
		/// delivers mouse events as part of its frame, before Update.
		/// </summary>
		public static bool Tap(string name)
		{
			GameObject go = Find(name);
			if (go != null)
			{
				SendMouse(go, "OnMouseDown");
				SendMouse(go, "OnMouseUp");
				SendMouse(go, "OnMouseUpAsButton");
				return true;
			}
			// GUI labels print on one line, so the name is matched as printed.
			string label = lastGui.Find(text => OneLine(text) == "gui button: " + name);
			if (label == null)
				return false;
			guiClick = label.Substring("gui button: ".Length);
			return true;
		}

		public static bool Hold(string name)
		{
			held = Find(name);
			if (held == null)
				return false;
			SendMouse(held, "OnMouseDown");
			return true;
		}

		// OnMouseUp, and OnMouseUpAsButton too when released on the object held, as Unity does.
		public static bool Release(string name)
		{
			GameObject go = Find(name);
			if (go == null)
				return false;
			SendMouse(go, "OnMouseUp");
			if (go == held)
				SendMouse(go, "OnMouseUpAsButton");
			held = null;
			return true;
		}

		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0f, -1f); }
		public static void Key(KeyCode key) { pressedKeys.Add(key); }

		public static void SendApplicationPause(bool paused) { SendAll("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focus) { SendAll("OnApplicationFocus", focus); }
		public static void SendApplicationQuit() { SendAll("OnApplicationQuit"); }

		static void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.isActiveAndEnabled)
					Lifecycle.Send(mb, message, args);
		}
		#endregion

		#region Screen
		internal static void GuiText(string text) { gui?.Add("gui: " + text); }

		internal static bool GuiButton(string text)
		{
			gui?.Add("gui button: " + text);
			if (guiClick != text)
				return false;
			guiClick = null;
			return true;
		}

		public static List<string> Screen()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.transform.parent == null)
					Texts(go, lines);
			foreach (string text in lastGui)
				lines.Add(OneLine(text));
			return lines;
		}

		static string OneLine(string text)
		{
			return text.Replace("\r", "").Replace("\n", " / ");
		}

		static void Texts(GameObject go, List<string> lines)
		{
			if (!go.activeSelf)
				return;
			TextMesh tm = go.GetComponent<TextMesh>();
			Renderer r = go.GetComponent<Renderer>();
			if (tm != null && !string.IsNullOrEmpty(tm.text) && (r == null || r.enabled))
				lines.Add(go.name + ": " + OneLine(tm.text));
			foreach (Transform child in go.transform.children)
				Texts(child.go, lines);
		}
		#endregion

		#region Restart
		public static void Restart()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			ResetStatics();
		}

		// Every static field of the game's assemblies and of the engine and plugin stand-ins back to its first value,
		// the engine's first; the host's settings are kept.
		static void ResetStatics()
		{
			string path = prefsPath;
			bool log = logToConsole;
			float frame = frameTime;
			Assembly engine = typeof(Player).Assembly;
			HashSet<Type> types = new HashSet<Type>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				bool game = a != engine && a.GetReferencedAssemblies().Any(n => n.Name == engine.GetName().Name);
				if (!game && a != engine)
					continue;
				foreach (Type t in a.GetTypes())
					for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
						if (!b.ContainsGenericParameters && (b == t || b.IsGenericType))
							types.Add(b);
			}
			// A type first used here would otherwise run its initializer twice.
			foreach (Type t in types)
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (Type t in types.OrderBy(x => x.Assembly != engine))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null)
					continue;
				// Reflection will not run a type initializer twice; a call from emitted code does.
				DynamicMethod rerun = new DynamicMethod("cctor", typeof(void), Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				try
				{
					((Action)rerun.CreateDelegate(typeof(Action)))();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			prefsPath = path;
			logToConsole = log;
			frameTime = frame;
		}
		#endregion
	}
}
