// Stand-in for UnityEngine.Collision: what OnCollisionEnter/Stay/Exit receive.
namespace UnityEngine
{
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		// The other body's velocity minus this one's.
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody;
		public Collider collider;

		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}
}
