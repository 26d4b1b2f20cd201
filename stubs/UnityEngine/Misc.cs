// Stand-in for the Unity 4 engine (UnityEngine): plain-state rendering, animation and audio (Renderer, Material, Texture, Animation, AudioSource), Gizmos.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { str_name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; str_name = shader == null ? "" : shader.name; }
		public Material(Material source) {
			str_name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets); scales = new Dictionary<string, Vector2>(source.scales);
		}
		public Material(string contents) { str_name = contents; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
		public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
		public Color GetColor(string propertyName) { return color; }
		public void SetTexture(string propertyName, Texture t) { if (propertyName == "_MainTex") mainTexture = t; }
		public Texture GetTexture(string propertyName) { return mainTexture; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		internal Material[] shared_materials = new Material[] { new Material((Shader)null) };
		internal bool flag_own_material;
		public Material sharedMaterial {
			get { return shared_materials.Length > 0 ? shared_materials[0] : null; }
			set { shared_materials = new Material[] { value }; flag_own_material = false; }
		}
		public Material[] sharedMaterials { get { return shared_materials; } set { shared_materials = value; flag_own_material = false; } }
		public Material material {
			get { Own(); return sharedMaterial; }
			set { shared_materials = new Material[] { value }; flag_own_material = true; }
		}
		public Material[] materials { get { Own(); return shared_materials; } set { shared_materials = value; flag_own_material = true; } }
		void Own() {
			if (flag_own_material) return;
			flag_own_material = true;
			shared_materials = Array.ConvertAll(shared_materials, m => m == null ? null : new Material(m));
		}
		public bool isVisible { get { return enabled && go.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object {
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time, weight, length = 1f;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public sealed class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string str_playing;
		float f_started;

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
		public bool Play() { return clip != null ? Play(clip.name) : str_playing != null && Play(str_playing); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode) {
			str_playing = animation; f_started = Time.time;
			this[animation].enabled = true;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { str_playing = null; }
		public void Stop(string name) { if (str_playing == name) str_playing = null; }
		public bool IsPlaying(string name) { return isPlaying && str_playing == name; }
		public bool isPlaying {
			get {
				if (str_playing == null) return false;
				AnimationState s = this[str_playing];
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				float len = s.clip != null ? s.clip.length : clip != null && clip.name == str_playing ? clip.length : s.length;
				return Time.time - f_started < len / Math.Max(Math.Abs(s.speed), 1e-3f);
			}
		}
		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object {
		public float length { get { return 1f; } }
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, panLevel = 1f, spread, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f, pan, time;
		public bool loop, playOnAwake = true, mute, ignoreListenerVolume, bypassEffects;
		public int priority = 128;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		bool flag_playing;
		float f_started;
		public bool isPlaying { get { return flag_playing && (loop || Time.time - f_started < (clip == null ? 0f : clip.length)); } }
		public void Play() {
			if (clip == null) return;
			Engine.Sounds.Add(clip.name);
			flag_playing = true; f_started = Time.time;
		}
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { if (c != null) Engine.Sounds.Add(c.name); }
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
		public void Stop() { flag_playing = false; }
		public void Pause() { flag_playing = false; }
		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { Stop(); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
