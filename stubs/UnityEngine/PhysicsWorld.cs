// Stand-in engine core: the plain physics of the stand-in (integration, box/sphere contacts, triggers, rays).
using System.Collections.Generic;

namespace UnityEngine
{
	static class PhysicsWorld
	{
		// A collider's shape in world space: an oriented box, or a sphere when sphere is set.
		class Shape
		{
			public Collider collider;
			public Rigidbody body;
			public bool sphere;
			public Vector3 center, half;
			public Vector3[] axes = new Vector3[3];
			public float radius;

			public void Refresh()
			{
				Transform t = collider.transform;
				Vector3 s = t.lossyScale;
				s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				if (collider is SphereCollider sc)
				{
					sphere = true;
					center = t.TransformPoint(sc.center);
					radius = sc.radius * Mathf.Max(s.x, s.y, s.z);
					return;
				}
				BoxCollider box = collider as BoxCollider;
				center = box != null ? t.TransformPoint(box.center) : t.position;
				half = Vector3.Scale(s, box != null ? box.size : Vector3.one) * 0.5f;
				half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
				Quaternion r = t.rotation;
				axes[0] = r * Vector3.right;
				axes[1] = r * Vector3.up;
				axes[2] = r * Vector3.forward;
				radius = half.magnitude;
			}

			public Vector3 Closest(Vector3 p)
			{
				if (sphere)
				{
					Vector3 d = p - center;
					return d.magnitude <= radius ? p : center + d.normalized * radius;
				}
				Vector3 q = center, rel = p - center;
				for (int i = 0; i < 3; i++)
					q += axes[i] * Mathf.Clamp(Vector3.Dot(rel, axes[i]), -half[i], half[i]);
				return q;
			}
		}

		class Contact
		{
			public Collider a, b;
			public Vector3 normal, point;
			// b's velocity minus a's, before the hit is resolved.
			public Vector3 relativeVelocity;
		}

		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), Contact> contacts = new Dictionary<(Collider, Collider), Contact>();
		static Dictionary<(Collider, Collider), Contact> triggers = new Dictionary<(Collider, Collider), Contact>();
		// Shapes for rays, built again each physics step or frame; those on a body are refreshed per ray.
		static List<Shape> rayShapes = new List<Shape>();
		static (int, int, int) rayStamp;
		static int steps;

		static bool Live(Collider c)
		{
			return !c.destroyed && c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy;
		}

		static (Collider, Collider) Key(Collider a, Collider b) { return a.id < b.id ? (a, b) : (b, a); }

		internal static void Ignore(Collider a, Collider b, bool ignore)
		{
			if (ignore)
				ignored.Add(Key(a, b));
			else
				ignored.Remove(Key(a, b));
		}

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		static Vector3 Velocity(Rigidbody rb) { return Dynamic(rb) ? rb.velocity : Vector3.zero; }

		internal static void Step(float dt)
		{
			steps++;
			List<Shape> shapes = new List<Shape>();
			Dictionary<Rigidbody, List<Shape>> bodies = new Dictionary<Rigidbody, List<Shape>>();
			foreach (Collider c in colliders.ToArray())
				if (Live(c))
				{
					Shape s = new Shape { collider = c, body = c.attachedRigidbody };
					shapes.Add(s);
					if (s.body != null)
					{
						if (!bodies.TryGetValue(s.body, out List<Shape> list))
							bodies[s.body] = list = new List<Shape>();
						list.Add(s);
					}
				}

			foreach (GameObject go in Player.objects.ToArray())
			{
				Rigidbody rb = go.destroyed || !go.activeInHierarchy ? null : go.GetComponent<Rigidbody>();
				if (!Dynamic(rb) || rb.sleeping && rb.velocity == Vector3.zero)
					continue;
				rb.sleeping = false;
				if (rb.useGravity)
					rb.velocity += Physics.gravity * dt;
				rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
				rb.angularVelocity *= Mathf.Clamp01(1f - rb.angularDrag * dt);
				Transform t = rb.transform;
				t.position += rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				if (w > 0f)
					t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * t.rotation;
			}
			foreach (Shape s in shapes)
				s.Refresh();

			Dictionary<(Collider, Collider), Contact> newContacts = new Dictionary<(Collider, Collider), Contact>();
			Dictionary<(Collider, Collider), Contact> newTriggers = new Dictionary<(Collider, Collider), Contact>();
			foreach (Shape a in shapes)
			{
				if (a.body == null)
					continue;
				foreach (Shape b in shapes)
				{
					if (b == a || b.body == a.body || b.body != null && b.collider.id < a.collider.id)
						continue;
					if (ignored.Contains(Key(a.collider, b.collider)))
						continue;
					bool trigger = a.collider.isTrigger || b.collider.isTrigger;
					if (!trigger && !Dynamic(a.body) && !Dynamic(b.body))
						continue;
					if ((a.center - b.center).magnitude > a.radius + b.radius)
						continue;
					if (!Overlap(a, b, out Vector3 n, out float depth, out Vector3 point))
						continue;
					Contact contact = new Contact { a = a.collider, b = b.collider, normal = n, point = point, relativeVelocity = Velocity(b.body) - Velocity(a.body) };
					if (trigger)
					{
						newTriggers[Key(a.collider, b.collider)] = contact;
						continue;
					}
					newContacts[Key(a.collider, b.collider)] = contact;
					Resolve(a, b, n, depth, bodies);
				}
			}

			Dictionary<(Collider, Collider), Contact> old = contacts;
			contacts = newContacts;
			foreach (KeyValuePair<(Collider, Collider), Contact> p in newContacts)
				SendCollision(old.ContainsKey(p.Key) ? "OnCollisionStay" : "OnCollisionEnter", p.Value);
			foreach (KeyValuePair<(Collider, Collider), Contact> p in old)
				if (!newContacts.ContainsKey(p.Key))
					SendCollision("OnCollisionExit", p.Value);

			old = triggers;
			triggers = newTriggers;
			foreach (KeyValuePair<(Collider, Collider), Contact> p in newTriggers)
				SendTrigger(old.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value);
			foreach (KeyValuePair<(Collider, Collider), Contact> p in old)
				if (!newTriggers.ContainsKey(p.Key))
					SendTrigger("OnTriggerExit", p.Value);
		}

		// Pushes the dynamic bodies apart along n (pointing from b to a) and takes away their closing speed.
		static void Resolve(Shape a, Shape b, Vector3 n, float depth, Dictionary<Rigidbody, List<Shape>> bodies)
		{
			// No bounce, friction or spin comes from a contact here: only the closing speed along
			// n is removed. Unity also applies the colliders' physic materials, and its default
			// material has friction.
			bool da = Dynamic(a.body), db = Dynamic(b.body);
			float ma = a.body.mass, mb = db ? b.body.mass : 0f;
			float shareA = !db ? 1f : !da ? 0f : mb / (ma + mb);
			Vector3 va = da ? a.body.velocity : Vector3.zero, vb = b.body != null ? b.body.velocity : Vector3.zero;
			if (da)
				Move(a.body, n * (depth * shareA), bodies);
			if (db)
				Move(b.body, -n * (depth * (1f - shareA)), bodies);
			float na = Vector3.Dot(va, n), nb = Vector3.Dot(vb, n);
			if (na - nb >= 0f)
				return;
			if (da && db)
			{
				float common = (ma * na + mb * nb) / (ma + mb);
				a.body.velocity += n * (common - na);
				b.body.velocity += n * (common - nb);
			}
			else if (da)
				a.body.velocity += n * (nb - na);
			else
				b.body.velocity += n * (na - nb);
		}

		static void Move(Rigidbody rb, Vector3 delta, Dictionary<Rigidbody, List<Shape>> bodies)
		{
			rb.transform.position += delta;
			foreach (Shape s in bodies[rb])
				s.Refresh();
		}

		#region Messages
		static void SendCollision(string message, Contact c)
		{
			SendCollision(message, c.a, c.b, c.normal, c.point, c.relativeVelocity);
			SendCollision(message, c.b, c.a, -c.normal, c.point, -c.relativeVelocity);
		}

		static void SendCollision(string message, Collider self, Collider other, Vector3 normal, Vector3 point, Vector3 relativeVelocity)
		{
			if (!self)
				return;
			Rigidbody mine = self.attachedRigidbody;
			// An exit carries no contacts, as in Unity.
			Collision collision = new Collision
			{
				rigidbody = other ? other.attachedRigidbody : null,
				collider = other,
				relativeVelocity = relativeVelocity,
				contacts = message == "OnCollisionExit" ? new ContactPoint[0] : new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } }
			};
			Deliver(self, mine, message, collision);
		}

		static void SendTrigger(string message, Contact c)
		{
			if (c.a && c.b)
			{
				Deliver(c.a, c.a.attachedRigidbody, message, c.b);
				Deliver(c.b, c.b.attachedRigidbody, message, c.a);
			}
		}

		// To every script of the collider's object and of its body's object, disabled ones too, as Unity.
		static void Deliver(Collider self, Rigidbody body, string message, object arg)
		{
			if (!self || !self.gameObject.activeInHierarchy)
				return;
			foreach (Component c in self.gameObject.components.ToArray())
				Lifecycle.Send(c, message, arg);
			if (body != null && body.gameObject != self.gameObject)
				foreach (Component c in body.gameObject.components.ToArray())
					Lifecycle.Send(c, message, arg);
		}
		#endregion

		#region Overlap tests
		// n points from b toward a: the way to push a out of b by depth.
		static bool Overlap(Shape a, Shape b, out Vector3 n, out float depth, out Vector3 point)
		{
			n = Vector3.zero;
			depth = 0f;
			point = Vector3.zero;
			if (a.sphere && b.sphere)
			{
				Vector3 d = a.center - b.center;
				float m = d.magnitude;
				depth = a.radius + b.radius - m;
				if (depth < 0f)
					return false;
				n = m > 1E-06f ? d / m : Vector3.up;
				point = b.center + n * b.radius;
				return true;
			}
			if (a.sphere || b.sphere)
			{
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				if (!SphereBox(s, box, out n, out depth, out point))
					return false;
				if (!a.sphere)
					n = -n;
				return true;
			}
			return BoxBox(a, b, out n, out depth, out point);
		}

		// n points from the box toward the sphere.
		static bool SphereBox(Shape s, Shape box, out Vector3 n, out float depth, out Vector3 point)
		{
			point = box.Closest(s.center);
			Vector3 d = s.center - point;
			float m = d.magnitude;
			n = Vector3.up;
			depth = 0f;
			if (m > s.radius)
				return false;
			if (m > 1E-06f)
			{
				n = d / m;
				depth = s.radius - m;
				return true;
			}
			Vector3 rel = s.center - box.center;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float p = Vector3.Dot(rel, box.axes[i]), gap = box.half[i] - Mathf.Abs(p);
				if (gap < best)
				{
					best = gap;
					n = box.axes[i] * Mathf.Sign(p);
				}
			}
			depth = s.radius + best;
			return true;
		}

		// Separating-axis test of two oriented boxes.
		static bool BoxBox(Shape a, Shape b, out Vector3 n, out float depth, out Vector3 point)
		{
			n = Vector3.up;
			depth = float.MaxValue;
			point = Vector3.zero;
			Vector3 d = a.center - b.center;
			for (int k = 0; k < 15; k++)
			{
				Vector3 axis = k < 3 ? a.axes[k] : k < 6 ? b.axes[k - 3] : Vector3.Cross(a.axes[(k - 6) / 3], b.axes[(k - 6) % 3]);
				if (k >= 6)
				{
					if (axis.sqrMagnitude < 1E-06f)
						continue;
					axis = axis.normalized;
				}
				float ra = 0f, rb = 0f;
				for (int i = 0; i < 3; i++)
				{
					ra += Mathf.Abs(Vector3.Dot(a.axes[i], axis)) * a.half[i];
					rb += Mathf.Abs(Vector3.Dot(b.axes[i], axis)) * b.half[i];
				}
				float dist = Vector3.Dot(d, axis), overlap = ra + rb - Mathf.Abs(dist);
				if (overlap < 0f)
					return false;
				// Edge axes only win when clearly shallower, so flat contacts keep face normals.
				if (k < 6 ? overlap < depth : overlap < depth * 0.9f)
				{
					depth = overlap;
					n = dist >= 0f ? axis : -axis;
				}
			}
			Vector3 onB = b.Closest(a.center);
			point = (onB + a.Closest(onB)) * 0.5f;
			return true;
		}
		#endregion

		#region Rays
		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, Rigidbody exclude)
		{
			hit = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			bool found = false;
			if (rayStamp != (Time.frameCount, steps, colliders.Count))
			{
				rayStamp = (Time.frameCount, steps, colliders.Count);
				rayShapes.Clear();
				foreach (Collider c in colliders)
					if (Live(c) && !c.isTrigger)
					{
						Shape s = new Shape { collider = c, body = c.attachedRigidbody };
						s.Refresh();
						rayShapes.Add(s);
					}
			}
			foreach (Shape s in rayShapes)
			{
				Collider c = s.collider;
				if (!Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0 || exclude != null && s.body == exclude)
					continue;
				if (s.body != null)
					s.Refresh();
				Vector3 rel = s.center - origin;
				float along = Vector3.Dot(rel, dir);
				if (along < -s.radius || along > maxDistance + s.radius || (rel - dir * along).sqrMagnitude > s.radius * s.radius)
					continue;
				if (Ray(s, origin, dir, out float t, out Vector3 normal) && t <= maxDistance && (!found || t < hit.distance))
				{
					found = true;
					hit = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
				}
			}
			return found;
		}

		// A ray that starts inside a shape does not hit it, as in Unity.
		static bool Ray(Shape s, Vector3 o, Vector3 dir, out float t, out Vector3 normal)
		{
			t = 0f;
			normal = Vector3.up;
			Vector3 rel = o - s.center;
			if (s.sphere)
			{
				float bq = Vector3.Dot(rel, dir), c = rel.sqrMagnitude - s.radius * s.radius, disc = bq * bq - c;
				if (c <= 0f || disc < 0f)
					return false;
				t = -bq - Mathf.Sqrt(disc);
				normal = (rel + dir * t).normalized;
				return t >= 0f;
			}
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float p = Vector3.Dot(rel, s.axes[i]), v = Vector3.Dot(dir, s.axes[i]);
				if (Mathf.Abs(v) < 1E-09f)
				{
					if (Mathf.Abs(p) > s.half[i])
						return false;
					continue;
				}
				float t1 = (-s.half[i] - p) / v, t2 = (s.half[i] - p) / v;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > near)
				{
					near = t1;
					normal = s.axes[i] * (v > 0f ? -1f : 1f);
				}
				far = Mathf.Min(far, t2);
				if (near > far)
					return false;
			}
			t = near;
			return near >= 0f;
		}

		internal static bool WheelGround(WheelCollider wheel, out WheelHit hit)
		{
			hit = default(WheelHit);
			Transform t = wheel.transform;
			float reach = wheel.radius * Mathf.Abs(t.lossyScale.y) + wheel.suspensionDistance;
			if (!wheel.enabled || !wheel.gameObject.activeInHierarchy
				|| !Raycast(t.TransformPoint(wheel.center), -t.up, out RaycastHit ray, reach, Physics.AllLayers, wheel.attachedRigidbody))
				return false;
			hit = new WheelHit { point = ray.point, normal = ray.normal, collider = ray.collider };
			return true;
		}
		#endregion
	}
}
