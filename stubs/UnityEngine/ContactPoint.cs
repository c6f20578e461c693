// Stand-in for UnityEngine.ContactPoint: a point where two colliders touch.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
		// The surface normal, pointing toward the object that receives the message.
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}
}
