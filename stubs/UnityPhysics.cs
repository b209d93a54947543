// Stand-in for Unity's physics and navigation (colliders, rigidbodies, raycasts, triggers and collisions,
// the character controller, NavMesh), not Unity's engine: each collider is an axis-aligned box, its
// transform's world position and scale, and a step only moves bodies by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal bool Live => enabled && gameObject.activeInHierarchy;
		internal Vector3 Min(float dy = 0) => transform.position - transform.lossyScale / 2 + new Vector3(0, dy, 0);
		internal Vector3 Max(float dy = 0) => transform.position + transform.lossyScale / 2 + new Vector3(0, dy, 0);

		internal bool Overlaps(Collider o, float dy = 0)
		{
			Vector3 lo = Min(dy), hi = Max(dy), otherLo = o.Min(), otherHi = o.Max();
			for (int i = 0; i < 3; i++)
				if (lo[i] >= otherHi[i] || otherLo[i] >= hi[i])
					return false;
			return true;
		}

		// Slab test: the distance along the ray to the box, if it meets it.
		internal bool Hit(Ray ray, out float distance)
		{
			float near = 0, far = float.PositiveInfinity;
			Vector3 min = Min(), max = Max();
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (MathF.Abs(d) < 1e-6f)
				{
					if (o < lo || o > hi)
						far = -1;
					continue;
				}
				near = MathF.Max(near, MathF.Min((lo - o) / d, (hi - o) / d));
				far = MathF.Min(far, MathF.Max((lo - o) / d, (hi - o) / d));
			}
			distance = near;
			return near <= far;
		}

		internal bool Holds(Vector3 p)
		{
			Vector3 lo = Min(), hi = Max();
			for (int i = 0; i < 3; i++)
				if (p[i] < lo[i] || p[i] > hi[i])
					return false;
			return true;
		}
	}

	public class MeshCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		// A move that ends inside a solid collider stands on its top; grounded is a solid collider just below.
		public void Move(Vector3 motion)
		{
			transform.position += motion;
			Collider under = Physics.Solid(this, 0);
			if (under != null)
				transform.position += new Vector3(0, under.Max().y - Min().y, 0);
			isGrounded = Physics.Solid(this, -0.05f) != null;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public bool isKinematic;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		public void MoveRotation(Quaternion rot) => rotation = rot;

		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 d = transform.position - position;
			if (d.magnitude <= radius)
				velocity += d.normalized * force * (1 - d.magnitude / radius) * Time.deltaTime;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> All() => GameObject.scene.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

		internal static Collider Solid(Collider c, float dy) => All().FirstOrDefault(o => o != c && !o.isTrigger && c.Overlaps(o, dy));

		/// <summary>The nearest hit among active colliders, skipping one that holds the ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default;
			foreach (Collider c in All())
				if (!c.Holds(ray.origin) && c.Hit(ray, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

		public static Collider[] OverlapSphere(Vector3 position, float radius) => All().Where(c =>
		{
			Vector3 lo = c.Min(), hi = c.Max();
			Vector3 near = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
			return (near - position).magnitude <= radius;
		}).ToArray();

		static bool Moves(Collider c) => c is CharacterController || c.GetComponent<Rigidbody>() != null;

		// Moves the free bodies, then tells both sides of each pair of boxes that began to overlap.
		internal static void Step()
		{
			foreach (Rigidbody b in GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic).ToList())
				b.transform.position += b.velocity * Time.deltaTime;
			List<Collider> all = All();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b)) || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						Send(a, "OnCollisionEnter", new Collision { collider = b });
						Send(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static void Send(Collider to, string message, object arg)
		{
			foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (m.Live)
					m.Send(message, arg);
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		// No mesh is baked: every point is on it.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool hasPath { get; private set; }
		// Paths are computed at once here, so none is ever pending.
		public bool pathPending => false;
		public Vector3 destination { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		// Walks straight to the destination; there it has no path.
		void Update()
		{
			if (!hasPath)
				return;
			Vector3 to = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
			hasPath = to.magnitude > step;
		}
	}
}
