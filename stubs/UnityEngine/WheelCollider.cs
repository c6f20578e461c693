// Stand-in for UnityEngine.WheelCollider: a wheel that finds the ground by a downward ray.
namespace UnityEngine
{
	public sealed class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;

		public bool isGrounded { get { return GetGroundHit(out WheelHit hit); } }

		public bool GetGroundHit(out WheelHit hit)
		{
			return PhysicsWorld.WheelGround(this, out hit);
		}
	}
}
