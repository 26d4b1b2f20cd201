// Stand-in for the Unity 4 engine (UnityEngine): colliders (sphere, box), Ray, RaycastHit, Physics.Raycast and OverlapSphere.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Ray {
		Vector3 v_origin, v_direction;
		public Ray(Vector3 origin, Vector3 direction) { v_origin = origin; v_direction = direction.normalized; }
		public Vector3 origin { get { return v_origin; } set { v_origin = value; } }
		public Vector3 direction { get { return v_direction; } set { v_direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return v_origin + v_direction * distance; }
		public override string ToString() { return "Origin: " + v_origin + ", Dir: " + v_direction; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component {
		public bool enabled = true;
		internal bool Live { get { return enabled && !flag_destroyed && go != null && go.activeInHierarchy; } }
		internal virtual bool Hit(Ray ray, out float t) { t = 0; return false; }
		internal virtual bool Overlaps(Vector3 c, float r) { return false; }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			float t;
			hitInfo = new RaycastHit();
			if (!Hit(ray, out t) || t > distance) return false;
			// Unlike Unity, where RaycastHit.normal is the surface normal at the hit point, this
			// stub always sets it to the reversed ray direction.
			hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this, normal = -ray.direction };
			return true;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override bool Hit(Ray ray, out float t) {
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			t = 0;
			if (q <= 0 || disc < 0) return false;
			t = -b - (float)Math.Sqrt(disc);
			return t >= 0;
		}
		internal override bool Overlaps(Vector3 p, float r) { return Vector3.Distance(p, transform.TransformPoint(center)) <= r + WorldRadius; }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override bool Hit(Ray ray, out float t) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++) {
				float h = Math.Abs(size[i]) / 2;
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return false; continue; }
				float a = (-h - o[i]) / d[i], b = (h - o[i]) / d[i];
				if (a > b) { float x = a; a = b; b = x; }
				t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				if (t0 > t1) return false;
			}
			if (t0 < 0) return false;
			t = t0;
			return true;
		}
		internal override bool Overlaps(Vector3 p, float r) {
			Vector3 l = transform.InverseTransformPoint(p) - center, q = Vector3.zero;
			for (int i = 0; i < 3; i++) { float h = Math.Abs(size[i]) / 2; q[i] = Mathf.Clamp(l[i], -h, h); }
			return Vector3.Distance(transform.TransformPoint(q + center), p) <= r;
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4, AllLayers = -1;

		static IEnumerable<Collider> Colliders(int mask) {
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy || (mask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).Live) yield return (Collider)c;
			}
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders(layerMask)) {
				RaycastHit h;
				if (c.Raycast(ray, out h, distance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
			}
			return found;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> res = new List<Collider>();
			foreach (Collider c in Colliders(layerMask)) if (c.Overlaps(position, radius)) res.Add(c);
			return res.ToArray();
		}
	}
}
