// Stand-in for UnityEngine.SphereCollider: a sphere in the object's local space.
namespace UnityEngine
{
	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}
}
