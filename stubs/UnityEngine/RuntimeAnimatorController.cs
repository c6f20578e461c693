// Stand-in for UnityEngine.RuntimeAnimatorController: an animation state machine, held only.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }
}
