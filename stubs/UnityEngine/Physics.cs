// Stand-in for UnityEngine.Physics: gravity, raycasts and ignored pairs of the stand-in's physics.
namespace UnityEngine
{
	public class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// Trigger colliders are never hit here, while Unity's default settings let raycasts hit
		/// triggers.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return PhysicsWorld.Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers, null);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return PhysicsWorld.Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask, null);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return PhysicsWorld.Raycast(origin, direction, out hitInfo, maxDistance, layerMask, null);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			PhysicsWorld.Ignore(collider1, collider2, ignore);
		}
	}
}
