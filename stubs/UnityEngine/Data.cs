// Stand-in for the Unity 4 engine (UnityEngine): PlayerPrefs (file-backed), Resources (blank placeholders), AsyncOperation, WWW (file:// only), Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string str_path;

		public static void Load(string path) {
			str_path = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]);
				if (p[1] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[1] == "f") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else values[key] = Unescape(p[2]);
			}
		}
		/// <summary>
		/// Writes nothing until Load has set a path, whereas Unity's Save writes to its own store
		/// with no setup.
		/// </summary>
		public static void Save() {
			if (str_path == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (string k in Keys()) {
				object v = values[k];
				string t = v is int ? "i" : v is float ? "f" : "s";
				string s = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : v is int ? ((int)v).ToString(CultureInfo.InvariantCulture) : Escape((string)v);
				sb.Append(Escape(k)).Append('\t').Append(t).Append('\t').Append(s).Append('\n');
			}
			File.WriteAllText(str_path, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		public static IEnumerable<string> Keys() { return values.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get { return true; } }
	}

	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		/// <summary>
		/// Returns a blank object for any path, so a missing asset never gives null as it does in
		/// Unity; only types other than audio, material, skin, texture or plain Object give null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			Object o;
			if (typeof(AudioClip).IsAssignableFrom(systemTypeInstance)) o = new AudioClip();
			else if (typeof(Material).IsAssignableFrom(systemTypeInstance)) o = new Material((Shader)null);
			else if (typeof(GUISkin).IsAssignableFrom(systemTypeInstance)) o = new GUISkin();
			else if (systemTypeInstance == typeof(Object) || typeof(Texture).IsAssignableFrom(systemTypeInstance)) o = new Texture2D(0, 0);
			else return null;
			o.str_name = path;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class WWW {
		public string error;
		public bool isDone { get { return true; } }
		public WWW(string url) {
			if (!url.StartsWith("file://")) { error = "no network"; return; }
			string path = Uri.UnescapeDataString(url.Substring(7));
			if (!File.Exists(path)) error = "Couldn't open file " + path;
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public static class Debug {
		internal static bool flag_on = Environment.GetEnvironmentVariable("UNITY_STUB_DEBUG") != null;
		static void Write(string kind, object message) { if (flag_on) Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}
