// Stand-in for UnityEngine.Rigidbody: a body moved by the stand-in's plain physics step.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		// Radians per second, world axes.
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		internal bool sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }


		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		/// <summary>
		/// Velocity changes at once and even when isKinematic is set, unlike Unity, which ignores
		/// forces on kinematic bodies and applies the rest at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		// Pushes away from the point, falling off linearly to nothing at radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float dist = Vector3.Distance(transform.position, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((d == Vector3.zero ? Vector3.up : d.normalized) * (explosionForce * falloff), mode);
		}
	}
}
