// The start: runs the stand-in engine's frames and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class HostCore {
	/// <summary>
	/// Set only by the quit command, after the prefs are saved. Program's read loop stops when it
	/// sees it.
	/// </summary>
	public static bool flag_quit;
	/// <summary>
	/// Count of Engine.Log entries that NewLog has already returned. Start sets it to 0, and NewLog
	/// sets it to 0 when the log has become shorter than this count.
	/// </summary>
	static int n_log_shown;

	/// <summary>
	/// Engine state and game statics are reset before the prefs are loaded and the scene is built,
	/// so the new scene sees fresh statics and the loaded prefs. A null scene name starts "first".
	/// </summary>
	public static void Start(string str_prefs_path, string str_obb_dir, int n_width, int n_height, string str_scene) {
		Engine.Reset();
		ResetStatics();
		Screen.SetResolution(n_width, n_height, true);
		PlayerPrefs.Load(str_prefs_path);
		// A null directory leaves expansion_path as it was.
		if (str_obb_dir != null) GooglePlayDownloader.expansion_path = str_obb_dir;
		Engine.SceneBuilder = Scenes.Build;
		flag_quit = false;
		n_log_shown = 0;
		Engine.LoadScene(str_scene ?? "first");
	}

	// A start is a fresh process: the game's static fields go back to their first values.
	static List<KeyValuePair<FieldInfo, object>> list_statics;

	/// <summary>
	/// The first call records every static field of the game's assembly that is neither const nor
	/// readonly, with a copy of its value. Later calls write copies of those values back, so each
	/// start begins from the values seen at the first start. Open generic types are skipped because
	/// their statics cannot be read without type arguments.
	/// </summary>
	static void ResetStatics() {
		if (list_statics == null) {
			list_statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(TouchControl).Assembly.GetTypes())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) list_statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		} else {
			foreach (KeyValuePair<FieldInfo, object> kv in list_statics) kv.Key.SetValue(null, Copy(kv.Value));
		}
	}

	/// <summary>
	/// Arrays get a shallow clone, and generic collections get a new instance built from the old
	/// one by a constructor that takes a collection. This way game code that mutates them leaves
	/// the recorded value alone. Elements, and all other objects, are shared, not copied.
	/// </summary>
	static object Copy(object v) {
		if (v is Array) return ((Array)v).Clone();
		if (v is System.Collections.ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	public static string Run(string str_line) {
		// Splits on runs of spaces and tabs, so a blank line gives no words and returns an empty
		// reply.
		string[] a = str_line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		try {
			switch (a[0]) {
			// A tap presses, runs one frame, releases, then runs two more frames so the release is
			// handled. A hold keeps the press for the given number of frames.
			case "frames": Engine.Frames(I(a[1])); return "";
			case "tap":
				Engine.Press(F(a[1]), F(a[2])); Engine.Frame();
				Engine.Release(); Engine.Frames(2);
				return "";
			case "hold":
				Engine.Press(F(a[1]), F(a[2])); Engine.Frames(I(a[3]));
				Engine.Release(); Engine.Frame();
				return "";
			case "drag": return Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4]), a.Length > 5 ? I(a[5]) : 10);
			case "pinch": return Pinch(F(a[1]), F(a[2]), F(a[3]));
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Frame(); return "";
			case "screen": return ScreenText();
			case "prefs": return Prefs(a.Length > 1 ? a[1] : "");
			case "quit": PlayerPrefs.Save(); flag_quit = true; return "";
			}
			return "error: unknown command: " + a[0];
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			return "error: bad arguments: " + str_line;
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same on every machine locale.
	/// </summary>
	static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Presses at the start, then over n frames moves a fraction i/n of the way, ending exactly on
	/// (x2,y2). For example, 0,0 to 100,0 with n=4 moves to 25, 50, 75, then 100. If n is 0 or
	/// less, the pointer releases where it was pressed.
	/// </summary>
	static string Drag(float x1, float y1, float x2, float y2, int n) {
		Engine.Press(x1, y1); Engine.Frame();
		for (int i = 1; i <= n; i++) {
			Engine.MoveTo(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n);
			Engine.Frame();
		}
		Engine.Release(); Engine.Frame();
		return "";
	}

	/// <summary>
	/// Two touches 200 apart, centred on x,y, are spread linearly over 10 frames to 200*f_scale. A
	/// scale of 2 ends at x-200 and x+200; a scale of 0.5 ends 100 apart.
	/// </summary>
	static string Pinch(float x, float y, float f_scale) {
		float d0 = 200f;
		Engine.Touches(new Vector2(x - d0 / 2, y), new Vector2(x + d0 / 2, y)); Engine.Frame();
		for (int i = 1; i <= 10; i++) {
			float d = d0 * (1f + (f_scale - 1f) * i / 10f);
			Engine.Touches(new Vector2(x - d / 2, y), new Vector2(x + d / 2, y));
			Engine.Frame();
		}
		Engine.Release(); Engine.Frames(2);
		return "";
	}

	/// <summary>
	/// Builds a text snapshot in this order: scene name, window, drawn GUI items with rounded
	/// rects, on-screen world renderers, playing audio, HUD and unit state, sounds since the last
	/// snapshot, and unread log lines. Trailing newlines are trimmed.
	/// </summary>
	static string ScreenText() {
		StringBuilder sb = new StringBuilder();
		sb.Append("scene: ").Append(Engine.CurrentScene).Append('\n');
		if (UnityEngine.Object.FindObjectOfType(typeof(TouchControl)) != null) sb.Append("window: ").Append(TouchControl.GetWndName()).Append('\n');
		foreach (GuiDraw d in Engine.Drawn) {
			sb.Append(d.Kind).Append(' ').Append(Mathf.RoundToInt(d.Rect.x)).Append(',').Append(Mathf.RoundToInt(d.Rect.y)).Append(',')
				.Append(Mathf.RoundToInt(d.Rect.width)).Append(',').Append(Mathf.RoundToInt(d.Rect.height));
			if (!string.IsNullOrEmpty(d.Text)) sb.Append(" \"").Append(d.Text.Replace("\n", "\\n")).Append('"');
			if (!string.IsNullOrEmpty(d.Texture)) sb.Append(" [").Append(d.Texture).Append(']');
			if (d.TexCoords.HasValue) sb.Append(" uv=").Append(Num(d.TexCoords.Value.x)).Append(',').Append(Num(d.TexCoords.Value.y))
				.Append(',').Append(Num(d.TexCoords.Value.width)).Append(',').Append(Num(d.TexCoords.Value.height));
			// GUITexture items always show their alpha; other items show it only when translucent.
			if (d.Kind == "GUITexture" || d.Alpha < 1f) sb.Append(" a=").Append(d.Alpha.ToString("0.00", CultureInfo.InvariantCulture));
			sb.Append('\n');
		}
		// The 3D world in the main camera's view: each enabled renderer, with its texture and texture offset.
		Camera cam = Camera.main;
		if (cam != null)
			foreach (Renderer r in UnityEngine.Object.FindObjectsOfType(typeof(Renderer))) {
				Vector3 v = cam.WorldToScreenPoint(r.transform.position);
				// A renderer is skipped when it is disabled or when its position falls outside the
				// screen rectangle.
				if (!r.enabled || v.x < 0f || v.x > Screen.width || v.y < 0f || v.y > Screen.height) continue;
				sb.Append("world: ").Append(r.name).Append(' ').Append(At(r.transform.position));
				Material m = r.sharedMaterial;
				if (m != null && m.mainTexture != null) sb.Append(" [").Append(m.mainTexture.name).Append(']');
				Vector2 v2_offset = m == null ? Vector2.zero : m.GetTextureOffset("_MainTex");
				if (v2_offset != Vector2.zero) sb.Append(" offset=").Append(Num(v2_offset.x)).Append(',').Append(Num(v2_offset.y));
				sb.Append('\n');
			}
		// What the speakers give: each playing source's clip and volume.
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
			if (a.enabled && a.isPlaying) sb.Append("audio: ").Append(a.clip.name).Append(" volume ").Append(Num(a.volume)).Append('\n');
		// The HUD's values and the level's towers and creeps, read from their state.
		if (UnityEngine.Object.FindObjectOfType(typeof(GameControl)) != null) {
			sb.Append("hud: gold bars ").Append(GameControl.GetGoldenBarsVal()).Append(", coins ").Append(GameControl.GetResourceVal())
				.Append(", lives ").Append(GameControl.GetPlayerLife()).Append(", waves started ").Append(SpawnManager.GetCurrentWave())
				.Append(" of ").Append(SpawnManager.GetTotalWave()).Append('\n');
			foreach (UnitTower t in UnityEngine.Object.FindObjectsOfType(typeof(UnitTower)))
				if (t.IsBuilt()) sb.Append("tower: ").Append(t.unitName).Append(" level ").Append(t.GetLevel()).Append(" at ").Append(At(t.transform.position)).Append('\n');
			foreach (UnitCreep c in UnityEngine.Object.FindObjectsOfType(typeof(UnitCreep)))
				if (!c.GetDead()) sb.Append("creep: ").Append(c.name).Append(" hp ").Append(Mathf.RoundToInt(c.HPAttribute.HP)).Append(" at ").Append(At(c.transform.position)).Append('\n');
		}
		foreach (string s in Engine.Sounds) sb.Append("sound: ").Append(s).Append('\n');
		// Clearing the sounds after listing them means each snapshot reports only the sounds
		// played since the previous one.
		Engine.Sounds.Clear();
		return (sb.ToString() + NewLog()).TrimEnd('\n');
	}

	static string Num(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

	/// <summary>
	/// Flips the screen y so the origin is top-left, as in GUI rects. With a screen height of 1080,
	/// a screen y of 80 becomes 1000.
	/// </summary>
	static string At(Vector3 v3_world) {
		Vector3 v = Camera.main.WorldToScreenPoint(v3_world);
		return Mathf.RoundToInt(v.x) + "," + Mathf.RoundToInt(Screen.height - v.y);
	}

	public static string NewLog() {
		StringBuilder sb = new StringBuilder();
		// A log shorter than the shown count is taken as restarted, and output begins again from
		// its first entry.
		if (n_log_shown > Engine.Log.Count) n_log_shown = 0;
		for (; n_log_shown < Engine.Log.Count; n_log_shown++) sb.Append("log: ").Append(Engine.Log[n_log_shown]).Append('\n');
		return sb.ToString();
	}

	/// <summary>
	/// Keys that start with the prefix, in ordinal order, one key=value per line. An empty prefix
	/// lists every key.
	/// </summary>
	static string Prefs(string str_prefix) {
		return string.Join("\n", PlayerPrefs.Keys().Where(k => k.StartsWith(str_prefix, StringComparison.Ordinal))
			.OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + PrefValue(k)));
	}

	/// <summary>
	/// Tries string, then int, then float, each with a default used as a marker for "not this
	/// type". A stored value equal to that default is read as the next type.
	/// </summary>
	static string PrefValue(string k) {
		string s = PlayerPrefs.GetString(k, "\u0001");
		if (s != "\u0001") return s;
		int n = PlayerPrefs.GetInt(k, int.MinValue);
		if (n != int.MinValue) return n.ToString(CultureInfo.InvariantCulture);
		return PlayerPrefs.GetFloat(k).ToString(CultureInfo.InvariantCulture);
	}
}
