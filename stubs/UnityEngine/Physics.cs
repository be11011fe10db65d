// Plain stand-in for the engine's physics: bodies move under gravity in fixed steps, spheres and
// axis-aligned boxes overlap, triggers and contacts send their messages, and a solid contact
// pushes the body out and bounces it. Ray casts report no hit.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode {
		Force, Acceleration, Impulse, VelocityChange
	}

	public enum CollisionDetectionMode {
		Discrete, Continuous, ContinuousDynamic
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform;
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public class Collider : Component {
		public bool isTrigger;

		internal Vector3 worldCenter { get { return transform.position; } }
		internal virtual Vector3 extents { get { return Vector3.zero; } }

		public Vector3 ClosestPointOnBounds(Vector3 position) {
			Vector3 lo = worldCenter - extents, hi = worldCenter + extents;
			return Vector3.Max(lo, Vector3.Min(hi, position));
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override Vector3 extents { get { return new Vector3(radius, radius, radius); } }
	}

	// Axis-aligned: size times the object's own localScale, centred on its position.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 extents { get { return Vector3.Scale(size, transform.localScale) / 2f; } }
	}

	public class Rigidbody : Component {
		Vector3 v;
		internal bool sleeping;
		public float mass = 1f;
		public Vector3 angularVelocity;
		public CollisionDetectionMode collisionDetectionMode;

		public Vector3 velocity {
			get { return v; }
			set { v = value; sleeping = false; }
		}

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		static Vector3 change(Vector3 force, ForceMode mode, float mass) {
			switch (mode) {
			case ForceMode.Force: return force / mass * Time.fixedDeltaTime;
			case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
			case ForceMode.Impulse: return force / mass;
			default: return force;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += change(force, mode, mass);
		}

		/// <summary>
		/// Torque is divided by mass alone here, whereas Unity scales it by the body's inertia
		/// tensor, so the same torque spins a body differently there.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			angularVelocity += change(torque, mode, mass);
			sleeping = false;
		}

		// Pushes away from the position, falling to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = position - explosionPosition;
			if (away.magnitude >= explosionRadius)
				return;
			AddForce(away.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
		}

		public void Sleep() {
			v = Vector3.zero;
			angularVelocity = Vector3.zero;
			sleeping = true;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const float bounce = 0.5f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			return false;
		}

		static List<T> live<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					if (c is T && !c.destroyed)
						found.Add((T)c);
				}
			}
			return found;
		}

		// Depth and normal (pointing from b to a) of the overlap of a with b, if they touch: a
		// sphere with a sphere or a box.
		static bool overlap(Collider a, Collider b, out Vector3 normal, out float depth) {
			normal = Vector3.zero;
			depth = 0f;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null) {
				Vector3 d = a.worldCenter - b.worldCenter;
				depth = sa.radius + sb.radius - d.magnitude;
				normal = d.magnitude > 0f ? d.normalized : Vector3.up;
				return depth >= 0f;
			}
			if (sa != null || sb != null) {
				SphereCollider s = sa != null ? sa : sb;
				Collider box = sa != null ? b : a;
				Vector3 c = s.worldCenter, p = box.ClosestPointOnBounds(c), d = c - p;
				if (d.sqrMagnitude > 0f) {
					depth = s.radius - d.magnitude;
					normal = d.normalized;
				} else {
					// The centre is inside the box: out through the nearest face.
					Vector3 off = c - box.worldCenter, ext = box.extents;
					float dx = ext.x - Mathf.Abs(off.x), dy = ext.y - Mathf.Abs(off.y), dz = ext.z - Mathf.Abs(off.z);
					if (dx <= dy && dx <= dz)
						normal = new Vector3(Mathf.Sign(off.x), 0f, 0f);
					else if (dy <= dz)
						normal = new Vector3(0f, Mathf.Sign(off.y), 0f);
					else
						normal = new Vector3(0f, 0f, Mathf.Sign(off.z));
					depth = s.radius + Mathf.Min(dx, Mathf.Min(dy, dz));
				}
				if (sb != null)
					normal = -normal;
				return depth >= 0f;
			}
			// Two boxes never overlap in this stub, whereas Unity's box colliders collide with
			// each other.
			return false;
		}

		internal static void step(float dt) {
			List<Rigidbody> bodies = live<Rigidbody>();
			foreach (Rigidbody rb in bodies) {
				if (rb.sleeping)
					continue;
				rb.velocity += gravity * dt;
				rb.position += rb.velocity * dt;
			}
			List<Collider> colliders = live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Rigidbody rb in bodies) {
				foreach (Collider own in colliders) {
					if (own.gameObject != rb.gameObject)
						continue;
					foreach (Collider other in colliders) {
						Rigidbody otherBody = other.GetComponent<Rigidbody>();
						if (other.gameObject == rb.gameObject || (otherBody != null && bodies.IndexOf(otherBody) < bodies.IndexOf(rb)))
							continue;
						Vector3 normal;
						float depth;
						if (!overlap(own, other, out normal, out depth))
							continue;
						now.Add((own, other));
						if (!touching.Contains((own, other)) && !touching.Contains((other, own)))
							entered.Add((own, other));
						if (own.isTrigger || other.isTrigger)
							continue;
						rb.position += normal * depth;
						float into = Vector3.Dot(rb.velocity, normal);
						// Any solid contact met at more than 1 into the surface rebounds at half
						// that speed, whereas Unity's default material has no bounciness, so such
						// a body would not bounce there.
						if (into < 0f)
							rb.velocity -= normal * into * (into < -1f ? 1f + bounce : 1f);
					}
				}
			}
			touching = now;
			// Only enter messages go out, whereas Unity also sends stay and exit messages.
			foreach ((Collider a, Collider b) in entered) {
				if (a.isTrigger || b.isTrigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", collision(b));
					b.gameObject.SendMessage("OnCollisionEnter", collision(a));
				}
			}
		}

		static Collision collision(Collider other) {
			return new Collision { gameObject = other.gameObject, transform = other.transform, collider = other, rigidbody = other.GetComponent<Rigidbody>() };
		}
	}
}
