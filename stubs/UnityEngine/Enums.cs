// Stand-in for UnityEngine's enums: KeyCode, Space, ForceMode, ThreadPriority, FilterMode, NetworkReachability.
namespace UnityEngine
{
	/// <summary>
	/// Only a few of Unity's key codes exist here, with Unity's values.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27, Space = 32, LeftShift = 304, Joystick1Button9 = 359 }

	public enum Space { World = 0, Self = 1 }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
