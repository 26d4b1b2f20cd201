// Stand-in for the Unity 4 engine (UnityEngine): Camera (orthographic and perspective screen/world mapping), CameraClearFlags.
using System;

namespace UnityEngine {
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.components) if (c is Camera && ((Camera)c).flag_on) return (Camera)c;
				return null;
			}
		}
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		float HalfHeight(float dist) { return orthographic ? orthographicSize : dist * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		/// <summary>
		/// Maps across the whole screen, which matches Unity only for a camera with the default
		/// full viewport; this stub has no viewport rect.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1, hh = HalfHeight(p.z);
			return transform.position + transform.rotation * new Vector3(nx * hh * aspect, ny * hh, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeight(l.z);
			if (Math.Abs(hh) < 1e-9f) return new Vector3(Screen.width / 2f, Screen.height / 2f, l.z);
			return new Vector3((l.x / (hh * aspect) + 1) / 2 * Screen.width, (l.y / hh + 1) / 2 * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}
}
