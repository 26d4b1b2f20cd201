// Drives the game as the host does: a start with a prepared save, typed commands, what was drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	public static string prefs_path;

	// prefs: key, value pairs (int, float or string) stored before the start.
	public static void Start(string str_scene = null, string str_obb = null, params object[] prefs) {
		if (prefs_path != null) File.Delete(prefs_path);
		prefs_path = Path.Combine(Path.GetTempPath(), "game_test_" + Guid.NewGuid().ToString("N") + ".prefs");
		PlayerPrefs.Load(prefs_path);
		PlayerPrefs.DeleteAll();
		for (int i = 0; i + 1 < prefs.Length; i += 2) {
			string k = (string)prefs[i];
			if (prefs[i + 1] is int) PlayerPrefs.SetInt(k, (int)prefs[i + 1]);
			else if (prefs[i + 1] is float) PlayerPrefs.SetFloat(k, (float)prefs[i + 1]);
			else PlayerPrefs.SetString(k, (string)prefs[i + 1]);
		}
		PlayerPrefs.Save();
		HostCore.Start(prefs_path, str_obb, 1920, 1080, str_scene);
	}

	public static string Run(string str_command) { return HostCore.Run(str_command); }

	public static string Screen() { return HostCore.Run("screen"); }

	public static List<string> Texts() { return Engine.Drawn.Where(d => d.Text != null).Select(d => d.Text).ToList(); }

	public static bool Drawn(string str_text) { return Engine.Drawn.Any(d => d.Text == str_text || d.Texture == str_text); }

	public static GuiDraw Find(Func<GuiDraw, bool> pred) { return Engine.Drawn.LastOrDefault(pred); }

	public static GuiDraw Texture(string str_texture) { return Find(d => d.Texture == str_texture); }

	// The digits a font's glyphs show, read from their texture coordinates (a tenth of the font each).
	public static string Glyphs(string str_font) {
		return string.Concat(Engine.Drawn.Where(d => d.Texture == str_font).Select(d => (int)Math.Round(d.TexCoords.Value.x * 10)));
	}

	public static void Tap(GuiDraw d) {
		Assert.NotNull(d);
		Run("tap " + (int)(d.Rect.x + d.Rect.width / 2) + " " + (int)(d.Rect.y + d.Rect.height / 2));
	}

	public static bool Logged(string str_start) { return Engine.Log.Any(l => l.StartsWith(str_start, StringComparison.Ordinal)); }

	public static void FramesUntil(Func<bool> cond, int n_max = 1200) {
		for (int i = 0; i < n_max && !cond(); i++) Engine.Frame();
		Assert.True(cond());
	}
}
