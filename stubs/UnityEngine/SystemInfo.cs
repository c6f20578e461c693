// Stand-in for UnityEngine.SystemInfo: device abilities, set by the host.
namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static bool supportsAccelerometer = true;
	}
}
