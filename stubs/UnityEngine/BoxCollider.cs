// Stand-in for UnityEngine.BoxCollider: a box in the object's local space.
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
