// The start, the expansion-file check and the loading screen (PreloaderScript, EmptyScript).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void Start_fades_in_the_loading_screen_then_asks_for_the_menu() {
		// Without a scene name, the host starts its first scene, which shows the loading screen.
		Play.Start();
		Play.Run("frames 20");
		Play.Screen();
		GuiDraw overlay = Play.Find(d => d.Kind == "GUITexture" && d.Text == "gtLoading");
		// After 20 frames the overlay is only partly faded in, between 0.5 and 0.99 alpha.
		Assert.InRange(overlay.Alpha, 0.5f, 0.99f);
		Assert.Contains("LOADING...", Play.Texts());
		Play.FramesUntil(() => Play.Logged("LoadLevel Main_Menu"), 600);
		// No expansion directory was given, so no fetch is logged.
		Assert.False(Play.Logged("FetchOBB"));

		// A screen longer than 2:1 gets the camera of 2:1.
		Play.Start();
		Screen.SetResolution(2400, 1080, true);
		Play.Run("frames 1");
		Assert.InRange(Camera.main.orthographicSize, 4.9f, 5f);
	}

	[Fact]
	public void Missing_expansion_file_is_fetched_and_polled_until_it_appears() {
		string str_dir = Path.Combine(Path.GetTempPath(), "obb_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(str_dir);
		// An empty expansion directory makes the first scene fetch once and then keep waiting.
		// Forty more frames add no second FetchOBB, and the scene stays first.
		Play.Start(null, str_dir);
		Play.FramesUntil(() => Play.Logged("FetchOBB"), 600);
		Play.Run("frames 40");
		Assert.Equal(1, Engine.Log.Count(l => l == "FetchOBB"));
		Assert.Contains("Downloading file extension", Play.Texts());
		Assert.Equal("first", Engine.CurrentScene);
		// Once a file appears in the directory, the next 40 frames load the main menu.
		File.WriteAllText(Path.Combine(str_dir, "main.2.test.obb"), "data");
		Play.Run("frames 40");
		Assert.True(Play.Logged("LoadLevel Main_Menu"));
	}

	[Fact]
	public void Loading_screen_shows_a_tip_in_the_stored_language_and_loads_the_level_of_the_type() {
		// game_type 2 picks the _KD scene for level 3, type 3 the _GR scene and type 1 the plain
		// scene, with the level number written in two digits.
		Play.Start("empty_scene", null, "game_level", 3, "game_type", 2, "game_language", "rus", "1_current_loading_screen_help", 2);
		TxtBase txt_base = GameObject.Find("Main Camera").GetComponent<TxtBase>();
		// The tip comes from table 0 at the stored index 2, and the second line from table 8 at
		// index 10, both in Russian.
		string str_tip = txt_base.GetText(0, 2, "rus"), str_add = txt_base.GetText(8, 10, "rus");
		Play.Run("frames 1");
		Assert.Equal(str_tip, Play.Texts()[0]);
		Assert.Contains(str_tip, c => c >= 'А' && c <= 'я');
		Assert.Equal(str_add, Play.Texts()[1]);
		Assert.True(Play.Logged("LoadLevel Level_03_KD"));
		// The tip index stays the same on the way to a level.
		Assert.Equal(2, PlayerPrefs.GetInt("1_current_loading_screen_help"));

		Play.Start("empty_scene", null, "game_level", 3, "game_type", 3);
		Play.Run("frames 1");
		Assert.True(Play.Logged("LoadLevel Level_03_GR"));
		Play.Start("empty_scene", null, "game_level", 12, "game_type", 1);
		Play.Run("frames 1");
		Assert.True(Play.Logged("LoadLevel Level_12"));
	}

	[Fact]
	public void Loading_screen_moves_the_tip_on_only_on_the_way_to_the_menu_and_wraps() {
		Play.Start("empty_scene", null, "game_slot", 2, "2_current_loading_screen_help", 4);
		Play.Run("frames 1");
		// With no level stored, the loading screen goes to Main_Menu and slot 2's own counter
		// advances from 4 to 5.
		Assert.True(Play.Logged("LoadLevel Main_Menu"));
		Assert.Equal(5, PlayerPrefs.GetInt("2_current_loading_screen_help"));

		Play.Start("empty_scene");
		TxtBase txt_base = GameObject.Find("Main Camera").GetComponent<TxtBase>();
		Play.Run("frames 1");
		// GetMaxIndex gives the last tip index; starting there wraps the counter to 0 instead of
		// going past it.
		int n_max = txt_base.GetMaxIndex(0, "none");
		Play.Start("empty_scene", null, "1_current_loading_screen_help", n_max);
		Play.Run("frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("1_current_loading_screen_help"));

		// Every language's table reaches its last tip, 12, before the wrap.
		foreach (string str_language in new[] { "eng", "rus", "deu", "fra" }) {
			Play.Start("empty_scene", null, "game_language", str_language, "1_current_loading_screen_help", 11);
			Play.Run("frames 1");
			Assert.Equal(12, PlayerPrefs.GetInt("1_current_loading_screen_help"));
		}
	}
}
