// Stand-in for UnityEngine.MeshCollider: there are no meshes here; treated as a unit box of the object's scale.
namespace UnityEngine
{
	public sealed class MeshCollider : Collider { }
}
