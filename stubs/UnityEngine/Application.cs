// Stand-in for UnityEngine.Application: scene loading and the application state.
namespace UnityEngine
{
	public sealed class Application
	{
		/// <summary>
		/// This is always true here, while Unity gives false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";


		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Player.QueueLoad(name, op);
			return op;
		}

		public static void Quit() { Player.quitRequested = true; }
	}
}
