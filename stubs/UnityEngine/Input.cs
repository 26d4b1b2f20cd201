// Stand-in for the Unity 4 engine (UnityEngine): Input (touches, mouse button 0, keys) fed by the host, Touch, TouchPhase, KeyCode.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input {
		internal const int EvPress = 0, EvMove = 1, EvRelease = 2, EvTouches = 3;
		class Ev { public int kind; public Vector2 pos; public Vector2[] many; }
		static Queue<Ev> events = new Queue<Ev>();
		internal static HashSet<KeyCode> pending_keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] arr_touches = new Touch[0];
		static Vector2 v2_pointer;
		static bool flag_down, flag_went_down, flag_went_up;

		internal static void Queue(int kind, Vector2 pos = default(Vector2)) { events.Enqueue(new Ev { kind = kind, pos = pos }); }
		internal static void Queue(int kind, Vector2[] many) { events.Enqueue(new Ev { kind = kind, many = many ?? new Vector2[0] }); }
		internal static void Reset() {
			events.Clear(); pending_keys.Clear(); keys.Clear();
			arr_touches = new Touch[0];
			v2_pointer = Vector2.zero;
			flag_down = flag_went_down = flag_went_up = false;
		}

		static Vector2 Flip(Vector2 top_left) { return new Vector2(top_left.x, Screen.height - top_left.y); }

		internal static void NextFrame() {
			keys = new HashSet<KeyCode>(pending_keys);
			pending_keys.Clear();
			flag_went_down = flag_went_up = false;
			List<Touch> now = arr_touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled).ToList();
			for (int i = 0; i < now.Count; i++) { Touch t = now[i]; t.phase = TouchPhase.Stationary; now[i] = t; }
			Ev e = events.Count > 0 ? events.Dequeue() : null;
			if (e != null && e.kind == EvPress) {
				now.Clear();
				now.Add(new Touch { position = Flip(e.pos), phase = TouchPhase.Began });
				v2_pointer = e.pos; flag_down = flag_went_down = true;
			} else if (e != null && e.kind == EvMove) {
				for (int i = 0; i < now.Count; i++) {
					Touch t = now[i]; Vector2 p = Flip(e.pos);
					t.position = p; t.phase = TouchPhase.Moved; now[i] = t;
				}
				v2_pointer = e.pos;
			} else if (e != null && e.kind == EvRelease) {
				for (int i = 0; i < now.Count; i++) { Touch t = now[i]; t.phase = TouchPhase.Ended; now[i] = t; }
				if (flag_down) flag_went_up = true;
				flag_down = false;
			} else if (e != null && e.kind == EvTouches) {
				// Fingers are matched only by count: as many as last frame makes them all Moved,
				// and any other number makes them all Began, whereas Unity follows each finger by
				// its id.
				bool same = now.Count == e.many.Length;
				List<Touch> next = new List<Touch>();
				for (int i = 0; i < e.many.Length; i++) {
					Vector2 p = Flip(e.many[i]);
					next.Add(new Touch { position = p, phase = same ? TouchPhase.Moved : TouchPhase.Began });
				}
				if (e.many.Length == 0 && flag_down) flag_went_up = true;
				if (e.many.Length > 0) { if (!flag_down) flag_went_down = true; flag_down = true; v2_pointer = e.many[0]; }
				else flag_down = false;
				now = next;
			}
			arr_touches = now.ToArray();
		}

		internal static Vector2 pointer_top_left { get { return v2_pointer; } }
		internal static bool pointer_held { get { return flag_down; } }
		internal static bool pointer_released { get { return flag_went_up; } }

		public static int touchCount { get { return arr_touches.Length; } }
		public static Touch GetTouch(int i) { return arr_touches[i]; }
		public static Vector3 mousePosition { get { Vector2 p = Flip(v2_pointer); return new Vector3(p.x, p.y, 0); } }
		/// <summary>
		/// Only button 0 is tracked, driven by the same press, release and touch events; other
		/// buttons always give false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && flag_went_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && flag_went_up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}
}
