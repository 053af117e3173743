// Stand-in for the game engine's physics (Physics, RaycastHit, Collider, BoxCollider,
// SphereCollider, Rigidbody, LayerMask): rays against colliders' world boxes, falling rigidbodies
// and trigger messages. There is no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		// The nearest box the ray enters within maxDistance; a box holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			// Every enabled collider is tested as its world box, spheres and turned boxes
			// included, and the Ignore Raycast layer is not skipped, unlike Unity's raycast
			// without a mask.
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Mathf.Abs(d[i]) < 1e-9f) {
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = far + 1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && (!found || near < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return found;
		}

		static List<Collider> Colliders()
		{
			return Host.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		// Non-kinematic rigidbodies fall and move by their velocity; boxes that overlap where either
		// collider is a trigger tell both objects once on entering and once on parting.
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Host.Active().Select(g => g.rigidbody).Where(r => r && !r.isKinematic).ToList()) {
				r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
			}
			List<Collider> cs = Colliders();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					// Trigger messages need no Rigidbody on either object here, while Unity sends
					// them only when at least one of the two has one.
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds))
						now[System.Math.Min(a.id, b.id) * 0x100000000L + System.Math.Max(a.id, b.id)] = new Collider[] { a, b };
				}
			}
			foreach (KeyValuePair<long, Collider[]> p in now.Where(p => !touching.ContainsKey(p.Key)).ToList()) Tell("OnTriggerEnter", p.Value);
			foreach (KeyValuePair<long, Collider[]> p in touching.Where(p => !now.ContainsKey(p.Key)).ToList())
				if (p.Value[0] && p.Value[1]) Tell("OnTriggerExit", p.Value);
			touching = now;
		}

		static void Tell(string message, Collider[] pair)
		{
			pair[0].gameObject.SendMessage(message, pair[1]);
			pair[1].gameObject.SendMessage(message, pair[0]);
		}

		internal static void Reset() { touching.Clear(); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider ? collider.rigidbody : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Extents() { return Vector3.zero; }

		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Extents() * 2); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		// The world box round the turned box.
		internal override Vector3 Extents()
		{
			Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
			return new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Extents()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * System.Math.Max(Mathf.Abs(s.x), System.Math.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Vector3(r, r, r);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "IntelligentCollisionLayer" };
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }
	}
}
