// Stand-in for the Unity 4 engine (UnityEngine): plain-state rendering, animation and audio (Renderer, Material, Texture, Animation, AudioSource), Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object {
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
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		internal Material[] shared_materials = new Material[] { new Material((Shader)null) };
		internal bool flag_own_material;
		public Material sharedMaterial {
			get { return shared_materials.Length > 0 ? shared_materials[0] : null; }
			set { shared_materials = new Material[] { value }; flag_own_material = false; }
		}
		public Material material {
			get { Own(); return sharedMaterial; }
			set { shared_materials = new Material[] { value }; flag_own_material = true; }
		}
		void Own() {
			if (flag_own_material) return;
			flag_own_material = true;
			// Copies keep the source material's name, whereas Unity appends " (Instance)" to the
			// name of the material it copies.
			shared_materials = Array.ConvertAll(shared_materials, m => m == null ? null : new Material(m));
		}
	}
	public class MeshRenderer : Renderer { }

	public class AnimationClip : Object { }

	public sealed class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		string str_playing;

		public bool Play() {
			if (clip != null) str_playing = clip.name;
			return str_playing != null;
		}
		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, panLevel = 1f, spread, dopplerLevel = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		bool flag_playing;
		// Clips are blank placeholders that last no time: only a looping source goes on playing.
		public bool isPlaying { get { return flag_playing && loop; } }
		public void Play() {
			if (clip == null) return;
			flag_playing = true;
			Engine.Sounds.Add(clip.name);
		}
		public void Stop() { flag_playing = false; }
		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { Stop(); }
	}

	public static class Gizmos {
		/// <summary>
		/// The empty body draws nothing, unlike Unity, which draws a wire sphere among the Scene
		/// view gizmos.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
