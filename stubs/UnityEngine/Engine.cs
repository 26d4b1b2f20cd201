// Stand-in for the Unity 4 engine (UnityEngine): the host-facing Engine (frame loop, scenes, input feed), Time, Screen, Application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GuiDraw {
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Texture;
		public float Alpha = 1f;
		public Rect? TexCoords;
	}

	public static class Engine {
		public static Func<string, bool> SceneBuilder;
		public static string CurrentScene = "";
		public static int FrameCount;
		public static bool QuitRequested;
		public static List<string> Log = new List<string>();
		public static List<string> Sounds = new List<string>();
		public static List<GuiDraw> Drawn = new List<GuiDraw>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pending_destroy = new List<KeyValuePair<Object, float>>();
		internal static string str_pending_level;
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) if (go.transform.p_parent == null) DestroyNow(go);
			objects.Clear();
			pending_destroy.Clear();
			str_pending_level = null;
			CurrentScene = "";
			FrameCount = 0;
			QuitRequested = false;
			Time.Reset();
			Screen.Reset();
			Input.Reset();
			GUI.Reset();
			Random.rnd = new System.Random(0);
			Application.targetFrameRate = -1;
			Log.Clear(); Sounds.Clear(); Drawn.Clear();
			Social.achievements.Clear();
		}

		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) if (go.transform.p_parent == null && !go.flag_keep) DestroyNow(go);
			CurrentScene = name;
			if (SceneBuilder == null || !SceneBuilder(name)) Log.Add("scene not built: " + name);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame() {
			FrameCount++;
			Input.NextFrame();
			Time.Advance();
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (b.flag_on && !b.flag_started && !b.flag_destroyed) { b.flag_started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in list) if (b.flag_on && b.flag_started && !b.flag_destroyed) b.Call("Update");
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine c in b.coroutines.ToArray()) if (!c.flag_done && c.Ready()) c.Step();
			foreach (MonoBehaviour b in list) if (b.flag_on && b.flag_started && !b.flag_destroyed) b.Call("LateUpdate");
			Drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.flag_on && b.flag_started && !b.flag_destroyed && b.HasMessage("OnGUI")) { GUI.BeginCall(); b.Call("OnGUI"); }
			GUI.BeginCall();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is GUITexture && ((GUITexture)c).flag_on) ((GUITexture)c).Record();
			KeyValuePair<Object, float>[] due = pending_destroy.Where(p => p.Value <= Time.time).ToArray();
			pending_destroy.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			if (str_pending_level != null) {
				string n = str_pending_level;
				str_pending_level = null;
				LoadScene(n);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> res = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour) res.Add((MonoBehaviour)c);
			return res;
		}

		public static void Press(float x, float y) { Input.Queue(Input.EvPress, new Vector2(x, y)); }
		public static void MoveTo(float x, float y) { Input.Queue(Input.EvMove, new Vector2(x, y)); }
		public static void Release() { Input.Queue(Input.EvRelease); }
		public static void Touches(params Vector2[] top_left_positions) { Input.Queue(Input.EvTouches, top_left_positions); }
		public static void PressKey(KeyCode key) { Input.pending_keys.Add(key); }

		public static void MakePrefab(GameObject go) {
			go.flag_prefab = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children) MakePrefab(t.gameObject);
			go.RefreshTree();
		}

		internal static Type FindType(string name) {
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				t = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			return types[name] = t;
		}

		internal static object Guard(Object o, string what, Func<object> f) {
			try { return f(); }
			catch (TargetInvocationException e) { Report(o, what, e.InnerException ?? e); }
			catch (Exception e) { Report(o, what, e); }
			return null;
		}
		internal static void Report(Object o, string what, Exception e) {
			Log.Add("Exception in " + o.GetType().Name + "." + what + ": " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine("Exception in " + o.GetType().Name + "." + what + " (" + o.name + "): " + (Debug.flag_on ? e.ToString() : e.GetType().Name + ": " + e.Message));
		}

		internal static void DestroyNow(Object o) {
			if (o.flag_destroyed) return;
			if (o is GameObject) {
				List<GameObject> tree = new List<GameObject>();
				Collect((GameObject)o, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).flag_on) { ((Behaviour)c).flag_on = false; ((Behaviour)c).EngineDisable(); }
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).flag_awake) ((Behaviour)c).EngineDestroy();
				foreach (GameObject g in tree) {
					g.flag_destroyed = true;
					foreach (Component c in g.components) c.flag_destroyed = true;
					objects.Remove(g);
				}
				Transform t = ((GameObject)o).transform;
				if (t.p_parent != null) t.p_parent.children.Remove(t);
			} else if (o is Component) {
				Component c = (Component)o;
				if (c is Behaviour && ((Behaviour)c).flag_on) { ((Behaviour)c).flag_on = false; ((Behaviour)c).EngineDisable(); }
				if (c is Behaviour && ((Behaviour)c).flag_awake) ((Behaviour)c).EngineDestroy();
				c.flag_destroyed = true;
				if (c.go != null) c.go.components.Remove(c);
			} else o.flag_destroyed = true;
		}
		static void Collect(GameObject go, List<GameObject> tree) {
			tree.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, tree);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		internal static void Advance() {
			// Each frame adds a fixed 1/60 s scaled by timeScale, whatever the real time or
			// Application.targetFrameRate, whereas Unity measures the real frame; e.g. timeScale
			// 0.5 gives a deltaTime of 1/120 s.
			deltaTime = 1f / 60f * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1f; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true, autorotateToPortrait, autorotateToPortraitUpsideDown;
		static Screen() { Reset(); }
		public static void SetSize(int w, int h) { width = w; height = h; }
		/// <summary>
		/// The full-screen flag is ignored; only the size changes.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { SetSize(w, h); }
		internal static void Reset() {
			SetSize(1920, 1080);
			orientation = ScreenOrientation.LandscapeLeft;
			autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
			autorotateToPortrait = autorotateToPortraitUpsideDown = false;
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.Log.Add("LoadLevel " + name); Engine.str_pending_level = name; }
		/// <summary>
		/// Only logged; unlike Unity, no browser is opened.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log.Add("OpenURL " + url); }
		/// <summary>
		/// Only logs and sets Engine.QuitRequested; the process is not ended here, unlike Unity's
		/// Quit in a player build.
		/// </summary>
		public static void Quit() { Engine.Log.Add("Quit"); Engine.QuitRequested = true; }
	}
}
