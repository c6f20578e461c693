// Stand-in for UnityEngine.PhysicMaterial: friction settings, held only.
namespace UnityEngine
{
	public sealed class PhysicMaterial : Object { }
}
