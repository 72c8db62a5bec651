// Stand-in for Unity's physics, as little as the game needs: raycasts against box colliders (axis-aligned
// boxes), trigger messages while boxes overlap, and rigidbodies moved by their velocity. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		// The world box: min and max corners; a collider without a box has none.
		internal virtual bool Box (out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Box (out Vector3 min, out Vector3 max)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 c = m.MultiplyPoint3x4 (center + Vector3.Scale (size * 0.5f, new Vector3 ((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				for (int k = 0; k < 3; k++) { min [k] = Math.Min (min [k], c [k]); max [k] = Math.Max (max [k], c [k]); }
			}
			return true;
		}
	}

	/// <summary>
	/// Has no box, so raycasts and trigger checks in this stub never find it, unlike Unity, where
	/// mesh colliders are hit.
	/// </summary>
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float drag;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)> ();

		static IEnumerable<Collider> Colliders () => Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Collider> ()).Where (c => c.enabled);

		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) => Raycast (ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int mask) => Raycast (ray.origin, ray.direction, out hit, distance, mask);
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) => Raycast (origin, direction, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			hit = new RaycastHit ();
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders ()) {
				if ((mask & (1 << c.gameObject.layer)) == 0 || !c.Box (out Vector3 min, out Vector3 max)) continue;
				// Slab test: the entering distance and the face it enters through.
				float t0 = 0, t1 = best;
				int axis = -1;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++) {
					if (Math.Abs (direction [k]) < 1e-9f) { miss = origin [k] < min [k] || origin [k] > max [k]; continue; }
					float a = (min [k] - origin [k]) / direction [k], b = (max [k] - origin [k]) / direction [k];
					if (a > b) (a, b) = (b, a);
					if (a > t0) { t0 = a; axis = k; }
					t1 = Math.Min (t1, b);
					miss = t0 > t1;
				}
				// A ray starting inside a box hits it at distance 0 with a zero normal in this
				// stub, while Unity does not report colliders that contain the ray's origin.
				if (miss || t0 > best) continue;
				Vector3 normal = Vector3.zero;
				if (axis >= 0) normal [axis] = -Math.Sign (direction [axis]);
				best = t0;
				found = true;
				hit = new RaycastHit { point = origin + direction * t0, normal = normal, distance = t0, collider = c };
			}
			return found;
		}

		static bool Overlap (Collider a, Collider b) =>
			a.Box (out Vector3 a0, out Vector3 a1) && b.Box (out Vector3 b0, out Vector3 b1) &&
			a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;

		// Once a frame: bodies move by their velocity, then trigger messages go to both objects.
		internal static void Step ()
		{
			// Bodies get no gravity in this stub, while Unity pulls non-kinematic rigidbodies down
			// by default.
			foreach (Rigidbody r in Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Rigidbody> ()).ToList ())
				if (!r.isKinematic) { r.transform.position += r.velocity * Time.deltaTime; r.velocity /= 1 + r.drag * Time.deltaTime; }
			List<Collider> all = Colliders ().ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			foreach (Collider t in all.Where (c => c.isTrigger))
				foreach (Collider o in all)
					if (o.gameObject != t.gameObject && !now.Contains ((o, t)) && Overlap (t, o)) now.Add ((t, o));
			foreach (var p in now) {
				if (!pairs.Contains (p)) { Send (p.Item1, "OnTriggerEnter", p.Item2); Send (p.Item2, "OnTriggerEnter", p.Item1); }
				Send (p.Item1, "OnTriggerStay", p.Item2);
				Send (p.Item2, "OnTriggerStay", p.Item1);
			}
			foreach (var p in pairs.Where (p => !now.Contains (p) && p.Item1 && p.Item2).ToList ()) {
				Send (p.Item1, "OnTriggerExit", p.Item2);
				Send (p.Item2, "OnTriggerExit", p.Item1);
			}
			pairs.Clear ();
			pairs.UnionWith (now);
		}
		static void Send (Collider to, string message, Collider other)
		{
			if (!to || !other) return;
			foreach (MonoBehaviour m in to.gameObject.GetComponents<MonoBehaviour> ())
				if (m.gameObject.activeInHierarchy) Engine.Call (m, message, other);
		}
	}
}
