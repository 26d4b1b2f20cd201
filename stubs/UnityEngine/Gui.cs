// Stand-in for the Unity 4 engine (UnityEngine): immediate-mode GUI (GUI, Event, GUIContent, GUISkin, GUIStyle, GUIUtility) and GUITexture, recorded into Engine.Drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	// OnGUI is called once a frame here, as that frame's repaint event.
	public enum EventType { Repaint }
	public class Event {
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
	}

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, stretchWidth = true, stretchHeight;
		public GUIStyle() { }
		internal int size { get { return fontSize > 0 ? fontSize : 14; } }
		public float lineHeight { get { return (float)Math.Round(size * 1.2f); } }
		/// <summary>
		/// Estimates height by character count (each character 0.55 × size wide, each line
		/// round(1.2 × size) high), not by font metrics as Unity does; e.g. size 14, width 100,
		/// wrapped, 25 characters: 12 per line, 3 lines, 51 pixels.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) {
			string text = content == null ? "" : content.text ?? "";
			float inner = Math.Max(1f, width);
			int per_line = Math.Max(1, (int)(inner / (size * 0.55f))), lines = 0;
			foreach (string line in text.Split('\n')) lines += wordWrap ? Math.Max(1, (line.Length + per_line - 1) / per_line) : 1;
			float h = lines * lineHeight;
			if (content != null && content.image != null) h = Math.Max(h, content.image.height);
			return h;
		}
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle { name = "box", alignment = TextAnchor.UpperCenter };
		public GUIStyle label = new GUIStyle { name = "label", wordWrap = true };
		public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUISkin() { str_name = "GUISkin"; }
		public GUIStyle GetStyle(string styleName) {
			foreach (GUIStyle s in new[] { box, label, button, horizontalSlider, horizontalSliderThumb })
				if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return new GUIStyle { name = styleName };
		}
	}

	public static class GUI {
		static GUISkin default_skin = new GUISkin(), p_skin;
		public static GUISkin skin { get { return p_skin ?? default_skin; } set { p_skin = value; } }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static int depth;
		public static string tooltip = "";
		static Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 v2_offset;

		internal static void Reset() { default_skin = new GUISkin(); tooltip = ""; depth = 0; BeginCall(); }
		internal static void BeginCall() {
			p_skin = null;
			matrix = Matrix4x4.identity;
			color = Color.white;
			groups.Clear(); v2_offset = Vector2.zero;
		}

		internal static Rect ToScreen(Rect r) {
			r.x += v2_offset.x; r.y += v2_offset.y;
			if (matrix.isIdentity) return r;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2 c in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax) }) {
				Vector3 p = matrix.MultiplyPoint3x4(c);
				x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
			}
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}
		static GuiDraw Draw(string kind, Rect r, GUIContent c) {
			GuiDraw d = new GuiDraw { Kind = kind, Rect = ToScreen(r), Alpha = color.a };
			if (c != null) {
				d.Text = c.text;
				if (c.image != null) d.Texture = c.image.name;
				if (!string.IsNullOrEmpty(c.tooltip) && d.Rect.Contains(Input.pointer_top_left)) tooltip = c.tooltip;
			}
			Engine.Drawn.Add(d);
			return d;
		}
		static GUIContent Text(string s) { return new GUIContent(s); }
		static GUIContent Image(Texture t) { return new GUIContent(t); }

		public static void Label(Rect position, string text) { Label(position, Text(text), skin.label); }
		public static void Label(Rect position, Texture image) { Label(position, Image(image), skin.label); }
		public static void Label(Rect position, GUIContent content) { Label(position, content, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, Text(text), style); }
		/// <summary>
		/// The style is ignored, and of GUI.color only alpha is kept: a draw records its kind,
		/// rect, text, texture name and alpha, whereas Unity renders with the style and colour.
		/// </summary>
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Draw("Label", position, content); }

		public static void Box(Rect position, string text) { Box(position, Text(text), skin.box); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Draw("Box", position, content); }

		public static bool Button(Rect position, string text) { return Button(position, Text(text), skin.button); }
		public static bool Button(Rect position, GUIContent content) { return Button(position, content, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, Text(text), style); }
		/// <summary>
		/// True on the frame the pointer is released inside the rect, wherever the press began,
		/// whereas a Unity button fires only when pressed and released on it.
		/// </summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			GuiDraw d = Draw("Button", position, content);
			return Input.pointer_released && d.Rect.Contains(Input.pointer_top_left);
		}


		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, Image(image)); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { Draw("Texture", position, Image(image)).TexCoords = texCoords; }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			return HorizontalSlider(position, value, leftValue, rightValue, skin.horizontalSlider, skin.horizontalSliderThumb);
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			GuiDraw d = Draw("Slider", position, null);
			Vector2 p = Input.pointer_top_left;
			if (Input.pointer_held && d.Rect.Contains(p) && d.Rect.width > 0) {
				float v = leftValue + (rightValue - leftValue) * Mathf.Clamp01((p.x - d.Rect.x) / d.Rect.width);
				value = v;
			}
			d.Text = value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		public static void BeginGroup(Rect position) {
			groups.Push(v2_offset);
			v2_offset += new Vector2(position.x, position.y);
		}
		public static void EndGroup() { if (groups.Count > 0) v2_offset = groups.Pop(); }
		internal static Vector2 Unclip(Vector2 p) { return p + v2_offset; }
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			Vector2 v = GUI.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(v, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-v, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			Vector2 v = GUI.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(v, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-v, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIElement : Behaviour { }

	public sealed class GUITexture : GUIElement {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
		/// <summary>
		/// Ignores the transform's scale, which Unity adds to the size; e.g. on 1920×1080, position
		/// (0.5, 0.5) with inset (−50, −50, 100, 100) records a top-left rect at (910, 490, 100,
		/// 100).
		/// </summary>
		internal void Record() {
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelInset.x, y = p.y * Screen.height + pixelInset.y;
			Engine.Drawn.Add(new GuiDraw {
				Kind = "GUITexture", Text = gameObject.name, Alpha = color.a, Texture = texture == null ? null : texture.name,
				Rect = new Rect(x, Screen.height - y - pixelInset.height, pixelInset.width, pixelInset.height)
			});
		}
	}
}
