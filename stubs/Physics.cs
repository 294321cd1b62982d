// Stand-in for Unity's physics: boxes, rays and a character controller that stops where a ray along its move hits.
// No physics runs on its own: the host sends OnTriggerEnter, OnTriggerExit and OnControllerColliderHit where Unity would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Where the ray enters the box (it moves and scales with its transform); a ray that starts inside does not hit it.
		internal bool Enter(Vector3 o, Vector3 d, out float t, out Vector3 normal) {
			Vector3 lo = transform.InverseTransformPoint(o) - center, ld = transform.InverseTransformPoint(o + d) - transform.InverseTransformPoint(o);
			float[] O = { lo.x, lo.y, lo.z }, D = { ld.x, ld.y, ld.z }, H = { size.x / 2, size.y / 2, size.z / 2 };
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			float[] n = new float[3];
			t = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (D[i] == 0) {
					if (System.Math.Abs(O[i]) > H[i]) return false;
					continue;
				}
				float a = (-H[i] - O[i]) / D[i], b = (H[i] - O[i]) / D[i];
				if (System.Math.Min(a, b) > enter) {
					enter = System.Math.Min(a, b);
					n = new float[3];
					n[i] = -System.Math.Sign(D[i]);
				}
				exit = System.Math.Min(exit, System.Math.Max(a, b));
			}
			// A ray that starts on the surface, within rounding, enters at once.
			t = System.Math.Max(enter, 0);
			normal = transform.rotation * new Vector3(n[0], n[1], n[2]);
			return enter >= -1e-4f && enter <= exit;
		}
	}

	public class CharacterController : Collider {
		public void Move(Vector3 motion) {
			bool hit = Physics.Cast(transform.position, motion, out RaycastHit h, motion.magnitude, -1, gameObject);
			transform.position += hit ? motion.normalized * h.distance : motion;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		static IEnumerable<BoxCollider> Boxes() {
			return GameObject.scene.Where(g => g.active).SelectMany(g => g.comps.OfType<BoxCollider>()).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
			return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);
		}

		// The nearest box that the ray enters within maxDistance, on the layers of the mask, the skipped object's left out.
		internal static bool Cast(Vector3 o, Vector3 direction, out RaycastHit hit, float max, int mask, GameObject skip) {
			Vector3 d = direction.normalized;
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider b in Boxes()) {
				if (b.gameObject == skip || (mask >> b.gameObject.layer & 1) == 0) continue;
				if (b.Enter(o, d, out float t, out Vector3 n) && t <= max && t < hit.distance)
					hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = b };
			}
			return hit.collider != null;
		}

		// Every box within radius of the segment that the sphere sweeps.
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
			Vector3 d = direction.normalized;
			return Boxes().Where(b => {
				Transform tr = b.transform;
				Vector3 p = origin + d * Mathf.Clamp(Vector3.Dot(tr.TransformPoint(b.center) - origin, d), 0, maxDistance);
				Vector3 l = tr.InverseTransformPoint(p) - b.center, h = b.size / 2;
				l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
				return Vector3.Distance(tr.TransformPoint(l + b.center), p) <= radius;
			}).Select(b => new RaycastHit { collider = b }).ToArray();
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
		public Vector3 normal;
	}

	public class Collision {
		public GameObject gameObject;
	}
}
