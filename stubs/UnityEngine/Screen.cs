// Stand-in for UnityEngine.Screen: the device screen, sized by the host.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
