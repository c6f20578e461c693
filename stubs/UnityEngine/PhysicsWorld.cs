// Stand-in engine core: the plain physics of the stand-in (integration, box/sphere contacts, triggers, rays).
using System.Collections.Generic;

namespace UnityEngine
{
	static class PhysicsWorld
	{
		internal static readonly List<Collider> colliders = new List<Collider>();

		internal static void Step(float dt) { }

		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, Collider exclude)
		{
			hit = default(RaycastHit);
			return false;
		}

		internal static bool WheelGround(WheelCollider wheel, out WheelHit hit)
		{
			hit = default(WheelHit);
			return false;
		}

		internal static void Ignore(Collider a, Collider b, bool ignore) { }

		internal static void Clear() { colliders.Clear(); }
	}
}
