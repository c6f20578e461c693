// Stand-in for UnityEngine.AsyncOperation: progress of a scene loading in the background.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
