// The scenes: each one built as GameObjects with components and Inspector values (no scene files).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	static readonly List<GameObject> list_roots = new List<GameObject>();

	public static bool Build(string str_name) {
		if (str_name.StartsWith("Level_", StringComparison.Ordinal)) return ScenesLevel.Build(str_name);
		if (str_name == "first") First();
		else if (str_name == "empty_scene") EmptyScene();
		else if (str_name == "Main_Menu") MainMenu();
		else return false;
		Activate();
		return true;
	}

	// Objects are made inactive and switched on together once every Inspector value is set, so Awake
	// sees the whole scene as in the engine.
	public static GameObject Go(string str_name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null) {
		GameObject go = new GameObject(str_name);
		if (parent == null) {
			go.active = false;
			list_roots.Add(go);
		} else {
			go.transform.parent = parent.transform;
		}
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static void Activate() {
		foreach (GameObject go in list_roots) go.active = true;
		list_roots.Clear();
	}

	public static T Add<T>(GameObject go, params object[] arr_field_values) where T : Component {
		T c = go.AddComponent<T>();
		for (int i = 0; i + 1 < arr_field_values.Length; i += 2) Set(c, (string)arr_field_values[i], arr_field_values[i + 1]);
		Fill(c);
		return c;
	}

	public static void Set(object obj, string str_field, object value) {
		FieldInfo f = obj.GetType().GetField(str_field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		f.SetValue(obj, value);
	}

	// Inspector art and sound that the scene file would hold: blank placeholders named by the field.
	public static void Fill(Component c) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.DeclaringType.Assembly == typeof(Component).Assembly) continue;
			Type t = f.FieldType;
			if (t.IsArray && t.GetArrayRank() == 1) {
				Array arr = (Array)f.GetValue(c);
				if (arr == null) continue;
				for (int i = 0; i < arr.Length; i++) {
					if (arr.GetValue(i) == null) {
						object v = Placeholder(t.GetElementType(), f.Name + "_" + i);
						if (v != null) arr.SetValue(v, i);
					}
				}
			} else if (f.GetValue(c) == null) {
				object v = Placeholder(t, f.Name);
				if (v != null) f.SetValue(c, v);
			}
		}
	}

	static object Placeholder(Type t, string str_name) {
		if (t == typeof(Texture2D) || t == typeof(Texture)) return Resources.Load(str_name, typeof(Texture2D));
		if (t == typeof(AudioClip)) return Resources.Load(str_name, typeof(AudioClip));
		if (t == typeof(GUISkin)) return new GUISkin();
		return null;
	}

	// A shown map part: renderer (+ animation).
	public static GameObject Part(string str_name, float x, float z, GameObject parent = null, bool flag_anim = false, bool flag_visible = true) {
		GameObject go = Go(str_name, x, 0f, z, parent);
		go.AddComponent<MeshRenderer>().enabled = flag_visible;
		if (flag_anim) go.AddComponent<Animation>();
		return go;
	}

	public static void Box(GameObject go, float f_size) {
		go.AddComponent<BoxCollider>().size = new Vector3(f_size, 0.5f, f_size);
	}

	// Looks straight down at the map (x right, z up on screen), as TouchControl pans it.
	public static GameObject CameraObject(string str_name, bool flag_main) {
		GameObject go = Go(str_name, 0f, 50f, 0f);
		go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		if (flag_main) go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 8.15f;
		cam.farClipPlane = 100f;
		return go;
	}

	public static GUITexture Overlay(string str_name) {
		GUITexture gt = Go(str_name).AddComponent<GUITexture>();
		gt.texture = (Texture)Resources.Load(str_name, typeof(Texture2D));
		gt.enabled = false;
		return gt;
	}

	public static void Texts(GameObject go) {
		go.AddComponent<TxtLocalENG>();
		go.AddComponent<TxtLocalRUS>();
		go.AddComponent<TxtLocalDEU>();
		go.AddComponent<TxtLocalFRA>();
		go.AddComponent<TxtBase>();
	}

	// SocialNetwork and AudioBackground are kept across scenes: built only where none is kept yet
	// (the game's own copies would go only at the frame's end).
	public static void Kept(Vector3[] arr_audio_pos) {
		if (GameObject.Find("SocialNetwork") == null) {
			GameObject go = Go("SocialNetwork");
			go.AddComponent<GooglePlayPlugInScript>();
			go.AddComponent<SocialNetwork>();
		}
		if (GameObject.Find("AudioBackground") == null) {
			GameObject go = Go("AudioBackground");
			AudioSource[] arr_src = new AudioSource[arr_audio_pos.Length];
			for (int i = 0; i < arr_src.Length; i++)
				arr_src[i] = Go("audio_map_" + (i + 1), arr_audio_pos[i].x, 0f, arr_audio_pos[i].z, go).AddComponent<AudioSource>();
			Add<AudioBackground>(go, "audio_src_map", arr_src);
		}
	}

	static void First() {
		GameObject cam = CameraObject("Main Camera", true);
		Add<PreloaderScript>(cam, "gtLoading", Overlay("gtLoading"));
		Texts(cam);
	}

	static void EmptyScene() {
		GameObject cam = CameraObject("Main Camera", true);
		Add<EmptyScript>(cam, "gtLoading", Overlay("gtLoading"));
		Texts(cam);
	}

	static void MainMenu() {
		ScenesMenu.Build();
	}
}
