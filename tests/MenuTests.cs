// The main menu as a user drives it: title, save slots, world map, level window, quit query (TouchControl Update, WndStart, WndSlots, WndPause, WndLevel).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// A played slot 1 with full volumes, 120 gold bars, levels 1 and 2 open and level 1 won with 3
	/// stars. Level 3 stays closed, which the level-window tests rely on.
	/// </summary>
	static readonly object[] arr_played = { "game_slot", 1, "one_slot_first_play", 0, "Global_Sound_Volume", 1f, "Global_Music_Volume", 1f,
		"1_game_golden_bar", 120, "1_level_open_1", 1, "1_level_open_2", 1, "1_level_win_1_1", 3 };

	/// <summary>
	/// Starts the menu scene with the given key, value pairs and lets the title settle for 200
	/// frames before any tap.
	/// </summary>
	static void Title(params object[] prefs) {
		Play.Start("Main_Menu", null, prefs);
		Settle(200);
	}

	// Runs the frames the title window takes to slide in, and checks that it stands still, so taps go where its buttons stay.
	static void Settle(int n_frames) {
		Play.Run("frames " + n_frames);
		// Reads the slot button's rect, runs one more frame and requires the same rect. A window
		// that is still moving fails here rather than in a later tap that misses.
		Rect r = Play.Texture("slot_gui/slot_button").Rect;
		Play.Run("frames 1");
		Assert.Equal(r, Play.Texture("slot_gui/slot_button").Rect);
	}

	/// <summary>
	/// Waits up to 300 frames until no window is open and the big frame is drawn, then runs 30 more
	/// so the map is ready for taps.
	/// </summary>
	static void Map() {
		Title(arr_played);
		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.FramesUntil(() => TouchControl.GetWndName() == "none" && Play.Drawn("txtr_frame_big"), 300);
		Play.Run("frames 30");
	}

	static void TapOnMap(string str_object) {
		// WorldToScreenPoint counts y up from the bottom, while taps use the top-down y of GUI
		// rects, hence Screen.height - v.y. The 90 frames give an opened window time to appear.
		Vector3 v = Camera.main.WorldToScreenPoint(GameObject.Find(str_object).transform.position);
		Play.Run("tap " + (int)v.x + " " + (int)(Screen.height - v.y));
		Play.Run("frames 90");
	}

	static void TapThen(string str_texture, int n_frames) {
		Play.Tap(Play.Texture(str_texture));
		Play.Run("frames " + n_frames);
	}

	/// <summary>
	/// Reads each key as an int in the given order; PlayerPrefs.GetInt returns 0 for a key never
	/// set, so absent keys compare as 0.
	/// </summary>
	static int[] Ints(params string[] arr_keys) { return arr_keys.Select(k => PlayerPrefs.GetInt(k)).ToArray(); }

	/// <summary>
	/// Picks the n-th draw of a texture in draw order, counting from 0; ElementAt throws when fewer
	/// are drawn.
	/// </summary>
	static GuiDraw Nth(string str_texture, int n) { return Engine.Drawn.Where(d => d.Texture == str_texture).ElementAt(n); }

	static void LoadsThroughLoadingScreen(string str_scene) {
		// Requires exactly two LoadLevel entries, the empty loading scene first and the target
		// second, so loading the level directly fails the check.
		Play.FramesUntil(() => Play.Logged("LoadLevel " + str_scene), 600);
		Assert.Equal(new[] { "LoadLevel empty_scene", "LoadLevel " + str_scene }, Engine.Log.Where(l => l.StartsWith("LoadLevel")).ToArray());
	}

	[Fact]
	public void New_game_Play_initialises_slot_1_and_enters_level_1_through_the_loading_screen() {
		// Without prefs the title comes up in English, with slot 1 unplayed.
		Title();
		Assert.Equal("start", TouchControl.GetWndName());
		Assert.True(Play.Drawn("Map/start_parts/main_logo") && Play.Drawn("slot_gui/slot_button") && Play.Drawn("Flag/eng_on"));
		Play.Tap(Play.Texture("Language/eng/start_button"));
		LoadsThroughLoadingScreen("Level_01");
		// Play on an unplayed slot 1 marks it played and leaves slot 2 unplayed. It also grants
		// 500 gold bars and opens level 1 only.
		Assert.Equal(new[] { 1, 0, 1, 500, 1, 0 }, Ints("game_slot", "one_slot_first_play", "two_slot_first_play", "1_game_golden_bar", "1_level_open_1", "1_level_open_2"));
		// Towers 1 to 6 start researched and 7 to 42 closed.
		for (int n = 1; n <= 42; n++) Assert.Equal(n <= 6 ? 1 : 0, PlayerPrefs.GetInt("1_tower_open_" + n));
		Assert.Equal(new[] { 2, 2, 1, 6 }, Ints("1_tower_bookmark_8", "1_tower_level_8", "1_tower_bookmark_20", "1_tower_level_20"));
		Assert.True(PlayerPrefs.GetInt("1_tower_cost_7") > 0 && PlayerPrefs.GetInt("1_player_super_weapon_cannon_1") > 0);
		// After the level has run 30 frames, its resource count equals the stored
		// 1_player_resource_1_1 value and is positive.
		Play.Run("frames 30");
		Assert.Equal(PlayerPrefs.GetInt("1_player_resource_1_1"), GameControl.GetResourceVal());
		Assert.True(GameControl.GetResourceVal() > 0);
	}

	[Fact]
	public void Language_flags_switch_the_texts_and_sound_and_music_switches_are_kept() {
		Title(arr_played);
		// Three frames are enough for a flag tap to store the language and redraw the title in
		// Russian.
		TapThen("Flag/rus_off", 3);
		Assert.Equal("rus", PlayerPrefs.GetString("game_language"));
		Assert.True(Play.Drawn("Language/rus/start_button") && Play.Drawn("Flag/rus_on") && Play.Drawn("Flag/eng_off"));
		TapThen("slot_gui/slot_button", 90);
		// The slot window takes 90 frames to open, and its labels follow a language switched while
		// it is open.
		Assert.Contains("Слот I", Play.Texts());
		TapThen("Flag/eng_off", 3);
		Assert.Contains("Slot I", Play.Texts());
		Assert.Equal("eng", PlayerPrefs.GetString("game_language"));
		// Escape leaves the slot window, and Settle waits until the title stops moving again.
		Play.Run("key Escape");
		Settle(120);

		Assert.Contains("Sounds/click", Engine.Sounds);
		// With both stored volumes at 1 the menu's audio clip plays at volume 1. The two toggles
		// drop it to 0 and save both volumes as 0.
		Assert.Contains("audio: arrAudioClip_0 volume 1", Play.Screen());
		TapThen("main_gui/sound_on", 3);
		TapThen("main_gui/music_on", 3);
		string str_screen = Play.Screen();
		Assert.Contains("audio: arrAudioClip_0 volume 0", str_screen);
		Assert.DoesNotContain("Sounds/click_off_sound", str_screen);
		Assert.True(Play.Drawn("main_gui/sound_off") && Play.Drawn("main_gui/music_off"));
		Assert.Equal(new[] { 0f, 0f }, new[] { PlayerPrefs.GetFloat("Global_Sound_Volume"), PlayerPrefs.GetFloat("Global_Music_Volume") });
		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.Run("frames 200");
		Assert.True(Play.Drawn("main_gui/sound_off") && Play.Drawn("main_gui/music_off"));
		TapThen("main_gui/music_off", 3);
		Assert.True(Play.Drawn("main_gui/music_on"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Global_Music_Volume"));
		// Saves the prefs and starts the host on the same file rather than through Play.Start,
		// which would delete the file and clear all prefs. The restart shows the switches survive:
		// sound still off, music on.
		PlayerPrefs.Save();
		HostCore.Start(Play.prefs_path, null, 1920, 1080, "Main_Menu");
		Play.Run("frames 200");
		Assert.True(Play.Drawn("main_gui/sound_off") && Play.Drawn("main_gui/music_on"));
	}

	[Fact]
	public void Slot_window_picks_slot_2_for_the_next_play_and_Back_keeps_the_slot() {
		Title(arr_played);
		TapThen("slot_gui/slot_button", 90);
		Assert.Equal("start_slots", TouchControl.GetWndName());
		// Slot 1 shows its 120 bars, and slots 2 and 3 show the new-game label. The first ribbon
		// drawn is the gold one, for the chosen slot 1.
		Assert.Equal(new[] { "Slot I", "120", "Slot II", "New game.", "Slot III", "New game." }, Play.Texts().Where(t => t.StartsWith("Slot") || t == "120" || t == "New game.").ToArray());
		Assert.Equal("slot_gui/slot_ribbon_gold", Engine.Drawn.First(d => d.Texture != null && d.Texture.StartsWith("slot_gui/slot_ribbon")).Texture);
		Play.Run("key Escape");
		Settle(120);
		Assert.Equal("start", TouchControl.GetWndName());
		Assert.Equal(1, PlayerPrefs.GetInt("game_slot"));

		TapThen("slot_gui/slot_button", 90);
		// The second slot_01 draw belongs to slot 2; picking it closes the window and stores slot
		// 2 without a further tap.
		Play.Tap(Nth("slot_gui/slot_01", 1));
		Settle(120);
		Assert.Equal("start", TouchControl.GetWndName());
		Assert.Equal(2, PlayerPrefs.GetInt("game_slot"));
		Play.Tap(Play.Texture("Language/eng/start_button"));
		LoadsThroughLoadingScreen("Level_01");
		// Slot 2's first play grants it 500 bars and marks it played, while slot 1 keeps its 120.
		Assert.Equal(new[] { 500, 120, 0 }, Ints("2_game_golden_bar", "1_game_golden_bar", "two_slot_first_play"));
	}

	[Fact]
	public void Slot_reset_asks_first_and_OK_makes_the_slot_a_new_game() {
		Title(arr_played);
		TapThen("slot_gui/slot_button", 90);
		// The first cross belongs to slot 1 and opens the reset query instead of clearing the slot
		// at once.
		Play.Tap(Nth("main_gui/button_cross", 0));
		Play.Run("frames 60");
		Assert.Equal("start_slots_reset_query", TouchControl.GetWndName());
		Assert.Contains("Delete Slot?", Play.Texts());
		TapThen("main_gui/button_back", 60);
		Assert.Equal("start_slots", TouchControl.GetWndName());
		// Back leaves slot 1 as it was: still played and still showing 120.
		Assert.Equal(0, PlayerPrefs.GetInt("one_slot_first_play"));
		Assert.Contains("120", Play.Texts());

		Play.Tap(Nth("main_gui/button_cross", 0));
		Play.Run("frames 60");
		TapThen("main_gui/button_ok", 60);
		Assert.Equal("start_slots", TouchControl.GetWndName());
		// OK marks slot 1 unplayed, so all three slots read as new games. The next Play
		// re-initialises the slot with 500 bars and no level 1 win.
		Assert.Equal(1, PlayerPrefs.GetInt("one_slot_first_play"));
		Assert.Equal(3, Play.Texts().Count(t => t == "New game."));
		Play.Run("key Escape");
		Settle(120);
		Play.Tap(Play.Texture("Language/eng/start_button"));
		LoadsThroughLoadingScreen("Level_01");
		Assert.Equal(new[] { 500, 0 }, Ints("1_game_golden_bar", "1_level_win_1_1"));
	}

	[Fact]
	public void Map_drag_pans_and_pinch_zooms_the_camera_within_its_bounds() {
		Map();
		Assert.Contains("120", Play.Texts());
		Assert.False(Play.Logged("LoadLevel"));
		Camera cam = Camera.main;
		Vector3 v0 = cam.transform.position;
		float f_max = cam.orthographicSize;
		// A 400-pixel downward drag moves the camera more than 3 units up in z. The overlay camera
		// moves with it, and x is left alone.
		Play.Run("drag 960 300 960 700");
		Play.Run("frames 60");
		Assert.True(cam.transform.position.z > v0.z + 3f);
		Assert.Equal(cam.transform.position, GameObject.Find("OverlayCamera").transform.position);
		Assert.Equal(v0.x, cam.transform.position.x);
		// Four full-height drags reach the upper bound, which a fifth cannot pass; dragging back
		// moves the camera down again.
		for (int i = 0; i < 4; i++) Play.Run("drag 960 100 960 1000");
		float f_top = cam.transform.position.z;
		Play.Run("drag 960 100 960 1000");
		Assert.Equal(f_top, cam.transform.position.z);
		Play.Run("drag 960 1000 960 100");
		Assert.True(cam.transform.position.z < f_top);

		// f_max is the starting size, the widest zoom; a pinch of 1.5 divides it by 1.5, checked
		// to 3 decimals.
		Play.Run("pinch 960 540 1.5");
		Assert.Equal(f_max / 1.5f, cam.orthographicSize, 3);
		// Once zoomed in, a horizontal drag moves x. A second identical drag leaves x unchanged,
		// so the first already reached the side bound.
		Play.Run("drag 1500 540 300 540");
		Play.Run("frames 60");
		float f_x = cam.transform.position.x;
		Assert.True(f_x > v0.x);
		Play.Run("drag 1500 540 300 540");
		Assert.Equal(f_x, cam.transform.position.x);
		// Two pinches of 3 show the zoom-in limit: the second changes nothing. The limit lies
		// between a third of f_max and half a unit below f_max / 1.5.
		Play.Run("pinch 960 540 3");
		float f_min = cam.orthographicSize;
		Play.Run("pinch 960 540 3");
		Assert.Equal(f_min, cam.orthographicSize);
		Assert.InRange(f_min, f_max / 3f, f_max / 1.5f - 0.5f);
		// Zooming out by 0.1 stops at f_max and goes no further.
		Play.Run("pinch 960 540 0.1");
		Assert.Equal(f_max, cam.orthographicSize);

		// A screen longer than 2:1 gets the zoom of 2:1.
		Play.Start("Main_Menu", null, arr_played);
		// At 2400 by 1080, a ratio of about 2.22, the size after one frame lies between 4.9 and 5.
		Screen.SetResolution(2400, 1080, true);
		Play.Run("frames 1");
		Assert.InRange(Camera.main.orthographicSize, 4.9f, 5f);
	}

	[Fact]
	public void Open_level_points_open_the_level_window_and_Conquest_starts_the_level() {
		Map();
		// Level 3 is closed in arr_played, so its point opens no window, while open point 2 opens
		// the level window.
		TapOnMap("point_3");
		Assert.Equal("none", TouchControl.GetWndName());
		TapOnMap("point_2");
		Assert.Equal("levels", TouchControl.GetWndName());
		Assert.True(Play.Drawn("start_level_gui/Levels_minimap/Level_02_minimap") && Play.Drawn("Language/eng/rib_con_on"));
		Assert.Contains("Begin Battle!", Play.Texts());
		// Music off and on again while the window is open (a tap outside also closes it).
		TapThen("main_gui/music_on", 3);
		TapThen("main_gui/music_off", 3);
		Assert.Contains("audio: arrAudioClip_0 volume 1", Play.Screen());
		// Waits for the window to close before tapping point 2 again, so the tap opens it anew.
		Play.FramesUntil(() => TouchControl.GetWndName() == "none");
		TapOnMap("point_2");
		// The main button starts the level and stores game_level 2 and game_type 1 for the loading
		// screen.
		TapThen("main_gui/button_main", 0);
		LoadsThroughLoadingScreen("Level_02");
		Assert.Equal(new[] { 2, 1 }, Ints("game_level", "game_type"));
	}

	[Fact]
	public void King_Defense_and_Gold_Rush_wait_for_a_Conquest_win_on_the_level() {
		Map();
		TapOnMap("point_2");
		// Level 2 has no Conquest win, so either mode followed by the main button shows the notify
		// window. OK returns to the level window without loading anything.
		foreach (string str_mode in new[] { "king", "gold" }) {
			TapThen("Language/eng/rib_" + str_mode + "_off", 3);
			Assert.True(Play.Drawn("Language/eng/rib_" + str_mode + "_on"));
			TapThen("main_gui/button_main", 60);
			Assert.Equal("levels_notify", TouchControl.GetWndName());
			TapThen("main_gui/button_ok", 60);
			Assert.Equal("levels", TouchControl.GetWndName());
		}
		Assert.False(Play.Logged("LoadLevel"));
		TapThen("main_gui/button_cross", 90);
		Assert.Equal("none", TouchControl.GetWndName());

		// Won level 1 accepts Gold Rush: the load goes to Level_01_GR and game_type 3 is stored.
		TapOnMap("point_1");
		TapThen("Language/eng/rib_gold_off", 3);
		TapThen("main_gui/button_main", 0);
		LoadsThroughLoadingScreen("Level_01_GR");
		Assert.Equal(new[] { 1, 3 }, Ints("game_level", "game_type"));
	}

	[Fact]
	public void Achievements_button_shows_the_reported_ones_and_Escape_on_the_map_asks_before_quitting() {
		Title(arr_played);
		// Submitting 30 makes the achievements button log ACHIEVEMENT_ID_29 as fully done, and the
		// title window stays open.
		GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>().SubmitAchievement(30);
		TapThen("main_gui/button_android_achivements", 3);
		Assert.True(Play.Logged("ShowAchievementsUI PlayGames: ACHIEVEMENT_ID_29=100"));
		Assert.Equal("start", TouchControl.GetWndName());

		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.Run("frames 200");
		// On the map, Escape opens the leave query and Back closes it without quitting. A second
		// Escape followed by OK requests the quit and logs it.
		Play.Run("key Escape");
		Play.Run("frames 60");
		Assert.Contains("Are you sure you want to leave the game?", Play.Texts());
		TapThen("main_gui/button_back", 60);
		Assert.Equal("none", TouchControl.GetWndName());
		Assert.False(Engine.QuitRequested);
		Play.Run("key Escape");
		Play.Run("frames 60");
		TapThen("main_gui/button_ok", 60);
		Assert.True(Engine.QuitRequested);
		Assert.True(Play.Logged("Quit"));
	}

	[Fact]
	public void A_played_slot_after_an_unplayed_one_still_shows_its_bars_and_earns_while_away() {
		DateTime t = DateTime.UtcNow.AddHours(-1);
		// Slot 3 is current, and slots 2 and 3 are played with timestamps an hour old, a treasury
		// limit of 1000 and 60 as the stored gold update value. Slot 1 has nothing stored and
		// reads as a new game.
		object[] prefs = { "game_slot", 3, "3_level_open_1", 1, "3_level_win_1_1", 3 };
		int[] arr_gold = { 0, 980, 300 };
		for (int n = 2; n <= 3; n++)
			prefs = prefs.Concat(new object[] { (n == 2 ? "two" : "three") + "_slot_first_play", 0, n + "_game_golden_bar", arr_gold[n - 1], n + "_game_limit_treasury", 1000, n + "_game_gb_update", 60f,
				n + "_time_utc_year", t.Year, n + "_time_utc_month", t.Month, n + "_time_utc_day", t.Day, n + "_time_utc_hour", t.Hour, n + "_time_utc_minute", t.Minute, n + "_time_utc_second", t.Second }).ToArray();
		Title(prefs);
		// Slot 2 would reach 1040 from 980 but is capped at its 1000 limit. Slot 3 goes from 300
		// to about 360, with a margin of one bar either way.
		Assert.Equal(1000, PlayerPrefs.GetInt("2_game_golden_bar"));
		Assert.InRange(PlayerPrefs.GetInt("3_game_golden_bar"), 359, 361);
		TapThen("slot_gui/slot_button", 90);
		// Texts of three or four characters pick out the bar counts, which follow slot 1's
		// new-game label in slot order.
		Assert.Equal(new[] { "New game.", "1000", PlayerPrefs.GetInt("3_game_golden_bar").ToString() },
			Play.Texts().Where(x => x == "New game." || x.Length == 3 || x.Length == 4).ToArray());
		Play.Run("key Escape");
		Settle(120);
		// On the map: the hourly income and, over won level 1 (3 stars), the first tick's pick-up.
		TapThen("Language/eng/start_button", 200);
		Assert.Contains("+60", Play.Texts());
		Assert.Contains("+1", Play.Texts());
	}
}
