// Stand-in for UnityEngine.Input: keys and accelerometer as the host sets them through Player.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);

		// No joystick or keyboard axes on the device.
		public static float GetAxis(string axisName) { return 0f; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}
