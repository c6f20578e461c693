// Stand-in for UnityEngine.WaitForEndOfFrame: resume a coroutine after LateUpdate.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
