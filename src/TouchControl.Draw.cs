/*
 * Lays out and draws the game's menu and level windows with Unity's immediate-mode GUI, and loads
 * the per-slot data those windows show. RectInParent and the wndCoord helpers turn percent
 * coordinates into screen rects; the Init routines read PlayerPrefs keys prefixed with the slot
 * number to set map points, houses, and the 42 tower records with their textures. OnGUI picks what
 * to draw from the wndView string and draws only from rects, textures, strings and flag_perekat_
 * pressed flags that other routines set. AppTestAndRestoreState refits the camera when the screen
 * size changes.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour {

	// Window layout. Numbers are percent of the parent rect: x of its width, y of its height, from its
	// left/top edges, or from its right/bottom edges when flag_from_right_bottom is set. A corner pair
	// given in the wrong order gives a negative size (a mirrored draw; ClickOnElement accepts it).
	public static void RectInParent(Rect parent, out Rect r, float x1, float y1, float x2, float y2, bool flag_from_right_bottom) {
		// Mirroring turns a percent taken from the far edge into one taken from the near edge, so
		// 10 becomes 90.
		if(flag_from_right_bottom) {
			x1 = 100f - x1; y1 = 100f - y1; x2 = 100f - x2; y2 = 100f - y2;
		}
		// Example: parent (0, 0, 800, 600) with 10, 20, 30, 40 gives (80, 120, 160, 120). With the
		// flag, the same numbers give x 720, y 480 and a size of -160 by -120; passing 30, 40, 10,
		// 20 instead gives (560, 360, 160, 120).
		r = new Rect(parent.x + parent.width * x1 / 100f, parent.y + parent.height * y1 / 100f, parent.width * (x2 - x1) / 100f, parent.height * (y2 - y1) / 100f);
	}

	// Corners (x1, y1) and (x2, y2).
	void wndCoord(Rect parent, out Rect r, float x1, float y1, float x2, float y2, bool flag_from_right_bottom = false) {
		// The flag defaults to false, so corners count from the left and top unless it is passed.
		RectInParent(parent, out r, x1, y1, x2, y2, flag_from_right_bottom);
	}

	// A square whose side is size percent of the parent's width, its top-left corner at (x, y).
	void wndCoord(Rect parent, out Rect r, float x, float y, float size, bool flag_from_right_bottom = false) {
		// Passing the same corner twice gives a zero-size rect at (x, y); the next line then sets
		// the side.
		RectInParent(parent, out r, x, y, x, y, flag_from_right_bottom);
		// Both sides come from the parent's width, so the result stays square in pixels: width 800
		// and size 5 give 40 by 40. With the flag, (x, y) is measured from the right/bottom, but
		// the square still extends right and down from it.
		r.width = r.height = parent.width * size / 100f;
	}

	// As wndCoord, half as high as wide (buttons, ribbons, slot panels).
	public void wndCoordHalfWidth(Rect parent, out Rect r, float x, float y, float size, bool flag_from_right_bottom) {
		wndCoord(parent, out r, x, y, size, flag_from_right_bottom);
		// Example: size 5 on an 800-wide parent gives 40 by 20.
		r.height = r.width / 2f;
	}

	// The larger touch zone of a small button: the same square, twice the side, around the same centre.
	void wndCoordMax(Rect parent, out Rect r, float x, float y, float size, bool flag_from_right_bottom) {
		wndCoord(parent, out r, x, y, size, flag_from_right_bottom);
		// Moving the corner back by half a side keeps the centre: a 40 square at (100, 100)
		// becomes an 80 square at (80, 80).
		r = new Rect(r.x - r.width / 2f, r.y - r.height / 2f, r.width * 2f, r.height * 2f);
	}

	void OnEnable() {
		// The start-game background belongs to the first 5 s after launch (Start); any later entry finds it done.
		if(Time.time >= 5f) flag_start_game_background = false;
	}

	// Level points and paths of the map. Waits for the first Update, when every map script has started.
	bool InitMapPoint(int n_slot) {
		// When deferred, it sets flag_init_ribon_point_on_map and returns false without reading
		// PlayerPrefs; OffCloudsRoutine waits while that flag is set.
		if(flag_start_in_update || path_map_script == null) {
			flag_init_ribon_point_on_map = true;
			return false;
		}
		// A level opened by the last battle gets its path drawn (PathMapAnimation also opens 9 after 7).
		int n_anim_level = PlayerPrefs.GetInt(n_slot + "_animation_map_path", 0);
		// array_level_points is read at indices 1 to 12, so it needs at least 13 entries.
		for(int i = 1; i <= 12; i++) {
			if(PlayerPrefs.GetInt(n_slot + "_level_open_" + i) != 1 || (i == 9 && n_anim_level == 7)) continue;
			if(i == n_anim_level) {
				// The level reached by the last battle is passed true and gets no star data.
				path_map_script.VisiblePoint(array_level_points[i], i, true);
			}
			else {
				// Mode 1 is read as a star count and passed both as a zero test and as is; modes 2
				// and 3 are passed only as nonzero tests.
				int n_stars = PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_1");
				path_map_script.VisiblePoint(array_level_points[i], i, false, n_stars == 0, PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_2") != 0, PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_3") != 0, n_stars);
			}
		}
		// Cleared after the pass, so the path is drawn once; the next init shows that level like
		// the others.
		PlayerPrefs.SetInt(n_slot + "_animation_map_path", 0);
		return true;
	}

	// Houses 2..9 of the capital: built ones at their level (3 stars + level), the others ruined.
	bool InitHousesPoint(int n_slot) {
		if(flag_start_in_update) {
			// Same deferral as InitMapPoint, with its own flag.
			flag_init_houses_on_map = true;
			return false;
		}
		// The component is looked up on each call, so map_houses must carry a MapHousesAnimation.
		map_houses_script = map_houses.GetComponent<MapHousesAnimation>();
		for(int n = 2; n <= 9; n++) {
			// Keys join slot and house: slot 1 and house 4 give 1_house_4_button_build.
			string str_key = n_slot + "_house_" + n;
			// A house counts as built only when its build key is 1; any other value, a missing key
			// included since GetInt defaults to 0, resets it.
			if(PlayerPrefs.GetInt(str_key + "_button_build") == 1) {
				// Example: the easy interface gives 0; otherwise current level 2 gives 5.
				int n_stars = PlayerPrefs.GetInt(str_key + "_easy_interface") == 1 ? 0 : 3 + PlayerPrefs.GetInt(str_key + "_current_lvl");
				map_houses_script.SetHouseState(n, true, true, n_stars);
			}
			else {
				map_houses_script.ResetHouseState(n);
			}
		}
		return true;
	}

	Texture2D LoadTexture(string str_path) {
		// Resources.Load returns null for a missing path; DrawTxtr skips null textures, so a
		// missing picture just leaves a gap.
		return (Texture2D)Resources.Load(str_path, typeof(Texture2D));
	}

	// Librarium: the 42 towers (state, price, texts) and the window's art.
	bool InitLibrarium(int n_slot) {
		// Indexed by bookmark minus one; these names build every resource path below.
		string[] arr_str_name = { "seal", "slow", "destr", "ballista", "cannon", "steam" };
		// Levels 4..7 of the magic books (0..2) need house 3, of the mechanic books (3..5) house 2.
		bool flag_magic = PlayerPrefs.GetInt(n_slot + "_house_3_button_build") == 1;
		bool flag_factory = PlayerPrefs.GetInt(n_slot + "_house_2_button_build") == 1;
		// Cleared first, so running the init again does not add the towers twice.
		tower_state.Clear();
		for(int i = 1; i <= 42; i++) {
			StructTowerState ts = new StructTowerState();
			ts.n_number = i;
			// Keys carry the slot and the tower number: slot 2 and tower 15 read
			// 2_tower_bookmark_15.
			ts.n_bookmark = PlayerPrefs.GetInt(n_slot + "_tower_bookmark_" + i);
			ts.n_level = PlayerPrefs.GetInt(n_slot + "_tower_level_" + i);
			// Records whose bookmark is outside 1..6 or whose level is outside 1..7, as with keys
			// never written (0), are skipped: they neither enter tower_state nor set a cell of
			// build_tower_state.
			if(ts.n_bookmark < 1 || ts.n_bookmark > 6 || ts.n_level < 1 || ts.n_level > 7) continue;
			// These zero-based book and level indices address every table below.
			int n_book = ts.n_bookmark - 1, n_lvl = ts.n_level - 1;
			ts.n_cost = PlayerPrefs.GetInt(n_slot + "_tower_cost_" + i);
			ts.str_damage = PlayerPrefs.GetString(n_slot + "_tower_damage_" + i);
			ts.str_overcharge = PlayerPrefs.GetString(n_slot + "_tower_overcharge_" + i);
			ts.str_accuracy = PlayerPrefs.GetString(n_slot + "_tower_accuracy_" + i);
			// Text topic 4 lists name/description pairs: mechanic books first, then magic, each book's
			// levels 1..3, then all books' levels 4..7.
			int n_line = (n_book < 3 ? 42 : 0) + (n_lvl < 3 ? (n_book % 3) * 6 + n_lvl * 2 : 18 + (n_book % 3) * 8 + (n_lvl - 3) * 2);
			ts.str_header = txt_base.GetText(4, n_line);
			ts.str_description = txt_base.GetText(4, n_line + 1);
			// The states are the strings locked, open and close; the draw code compares against
			// them, so their spelling must match.
			if(n_lvl >= 3 && !(n_book < 3 ? flag_magic : flag_factory)) ts.str_state = "locked";
			else ts.str_state = PlayerPrefs.GetInt(n_slot + "_tower_open_" + i) == 1 ? "open" : "close";
			tower_state.Add(ts);
			// Two records with the same bookmark and level share one cell, and the later tower
			// number wins.
			build_tower_state[n_book, n_lvl] = ts.str_state;
		}
		// Icons [closed, open]; book pages: 0 big picture, 1 icon, 2.. the parts it is built from.
		for(int n_book = 0; n_book < 6; n_book++) {
			for(int n_lvl = 0; n_lvl < 7; n_lvl++) {
				// Resource names join the book name and the level, e.g. cannon_3 for book 4 at
				// index 2.
				string str_tower = arr_str_name[n_book] + "_" + (n_lvl + 1);
				wnd_txtr_tower_icons[n_book, n_lvl, 0] = LoadTexture("Librarium/tower_icons/" + str_tower + "_off");
				wnd_txtr_tower_icons[n_book, n_lvl, 1] = LoadTexture("Librarium/tower_icons/" + str_tower + "_on");
				// Pages per level: level 1 has 3 (k 0..2), levels 2, 4 and 6 have 4, and levels 3,
				// 5 and 7 have 5, matching the one, two and three parts DrawWndLibrarium shows.
				int n_pages = n_lvl == 0 ? 3 : n_lvl % 2 == 1 ? 4 : 5;
				for(int k = 0; k < n_pages; k++) {
					// Page 1 is not loaded but takes the open or closed icon by build_tower_state,
					// so this loop has to follow the record loop; a cell no record set keeps
					// whatever it held and gives the closed icon unless that was open.
					wnd_texture_tower_book[n_book, n_lvl, k] = k == 1 ? wnd_txtr_tower_icons[n_book, n_lvl, build_tower_state[n_book, n_lvl] == "open" ? 1 : 0] : LoadTexture("Librarium/book/" + str_tower + "_" + k);
				}
			}
			wnd_txtr_bookmark_imp[n_book] = LoadTexture("Librarium/bookmarks/" + arr_str_name[n_book] + "_imp");
		}
		// Each bookmark has on and off textures; DrawWndLibrarium uses on only for the chosen
		// book.
		wnd_txtr_seal_bkmrk_on = LoadTexture("Librarium/bookmarks/seal_on"); wnd_txtr_seal_bkmrk_off = LoadTexture("Librarium/bookmarks/seal_off");
		wnd_txtr_slow_bkmrk_on = LoadTexture("Librarium/bookmarks/slow_on"); wnd_txtr_slow_bkmrk_off = LoadTexture("Librarium/bookmarks/slow_off");
		wnd_txtr_destr_bkmrk_on = LoadTexture("Librarium/bookmarks/destr_on"); wnd_txtr_destr_bkmrk_off = LoadTexture("Librarium/bookmarks/destr_off");
		wnd_txtr_ballista_bkmrk_on = LoadTexture("Librarium/bookmarks/ballista_on"); wnd_txtr_ballista_bkmrk_off = LoadTexture("Librarium/bookmarks/ballista_off");
		wnd_txtr_cannon_bkmrk_on = LoadTexture("Librarium/bookmarks/cannon_on"); wnd_txtr_cannon_bkmrk_off = LoadTexture("Librarium/bookmarks/cannon_off");
		wnd_txtr_steam_bkmrk_on = LoadTexture("Librarium/bookmarks/steam_on"); wnd_txtr_steam_bkmrk_off = LoadTexture("Librarium/bookmarks/steam_off");
		wnd_txtr_font_gold = LoadTexture("LevelGUI/font_gold");
		wnd_txtr_goldbars = LoadTexture("LevelGUI/gold_bars");
		wnd_txtr_close = LoadTexture("main_gui/button_cross");
		wnd_txtr_page_left = LoadTexture("Librarium/page_left");
		wnd_txtr_page_right = LoadTexture("Librarium/page_right");
		wnd_txtr_page_head = LoadTexture("Librarium/page_head");
		wnd_txtr_plus = LoadTexture("Librarium/plus");
		wnd_txtr_select_frame = LoadTexture("Librarium/select_frame");
		wnd_txtr_stats_back = LoadTexture("Librarium/stats_back");
		wnd_txtr_goldbars_galka = LoadTexture("Librarium/goldbars_galka");
		wnd_txtr_goldcost_back = LoadTexture("Librarium/goldcost_back");
		wnd_txtr_grid = LoadTexture("Librarium/grid");
		wnd_txtr_magic_locked_image = LoadTexture("Librarium/magic_locked");
		wnd_txtr_factory_locked_image = LoadTexture("Librarium/factory_locked");
		return true;
	}

	// Dissolves the clouds over the open regions once the level points are up and no window covers the
	// map. Clouds already cleared in this slot were hidden at once by Start/Update.
	IEnumerator OffCloudsRoutine() {
		// The flag stays set for as long as the routine runs, including the frames it waits.
		flag_off_clouds_routine = true;
		while(flag_init_ribon_point_on_map || wndView != "none") yield return null;
		// With no clouds_main_menu, the routine only clears its flag.
		if(clouds_main_menu != null) {
			for(int i = 1; i <= clouds_main_menu.level_num; i++) {
				// Each open level in 1..level_num has its cloud point dissolved.
				if(PlayerPrefs.GetInt(nSlot + "_level_open_" + i) == 1) clouds_main_menu.DissolutionCloudPoint(i, true);
			}
		}
		flag_off_clouds_routine = false;
	}

	// Every 2 s: when the screen is no longer the size the camera was fitted to (a resumed app, a
	// rotated or resized screen), fits the camera options again and keeps the view inside the new limits.
	void AppTestAndRestoreState() {
		// Returns at once while the screen matches main_menu_resolution, so the check costs little
		// when nothing changed.
		if(screen_resolution.main_menu_resolution.x == Screen.width && screen_resolution.main_menu_resolution.y == Screen.height) return;
		// Position and zoom are taken before SetCameraOptions so the view can be restored after
		// the refit.
		Vector3 v3_pos = camera_transform.position;
		float f_zoom = Camera.main.orthographicSize;
		// SetCameraOptions adds 9 to this size on every fit by ratio.
		if(screen_resolution.str_name_device == string.Empty) txtset_screen_start.font_size -= 9;
		// The zoom limits and screen_resolution values read below are the ones this refit leaves.
		SetCameraOptions(Screen.width, Screen.height);
		// The old zoom is clamped into the new range: 12 with limits of 5..10 becomes 10.
		f_zoom = Mathf.Clamp(f_zoom, ortho_size_min, ortho_size_max);
		Camera.main.orthographicSize = f_zoom;
		// The same limits as a pinch to this zoom.
		if(mapMainMenu) {
			// At full zoom-out the slack ortho_size_max - f_zoom is 0, so top falls to its base
			// value and right to 0, which locks horizontal pan; e.g. max 10, zoom 7 and base 5
			// give top 8.
			current_top = screen_resolution.v2_main_menu_max.x + ortho_size_max - f_zoom;
			// right grows with the slack, scaled by v2_main_menu_min.y over main_menu_zoom_min.
			current_right = (screen_resolution.v2_main_menu_min.y / screen_resolution.main_menu_zoom_min) * (ortho_size_max - f_zoom);
			// The map's vertical range is mirrored around cam_init_pos.z: bottom = 2z - top.
			current_bottom = -(current_top - cam_init_pos.z * 2f);
		}
		else {
			current_top = screen_resolution.v2_game_max.x + ortho_size_max - f_zoom;
			current_right = (screen_resolution.v2_game_min.y / screen_resolution.game_zoom_min) * (ortho_size_max - f_zoom);
			// In a level, the vertical range is symmetric around 0.
			current_bottom = -current_top;
		}
		// left always mirrors right around 0.
		current_left = -current_right;
		// The camera is moved back inside the new bounds: x 15 with a right limit of 9 becomes 9.
		v3_pos.x = Mathf.Clamp(v3_pos.x, current_left, current_right);
		v3_pos.z = Mathf.Clamp(v3_pos.z, current_bottom, current_top);
		camera_transform.position = v3_pos;
		if(overlay_camera) {
			// The overlay camera copies position and size so overlays stay aligned with the main
			// view.
			overlay_camera.transform.position = v3_pos;
			overlay_camera.camera.orthographicSize = f_zoom;
		}
	}


	// Draws what the window routines laid out: the map's own pieces, the open window(s) of wndView,
	// the help pages and the insufficient-resources notice on top. Input stays with the routines.
	void OnGUI() {
		// The skin is set on each call; DrawTxt then changes its label style in place.
		GUI.skin = customSkin;
		// Map pieces come first, so any window drawn later lies over them.
		if(mapMainMenu) DrawMapPieces();
		string str_view = wndView;
		// The start window stays during the slot states; the slot panels show only in start_slots
		// and its reset query.
		if(str_view == "start" || str_view == "start_slots" || str_view == "close_window_slots" || str_view == "start_slots_reset_query") {
			// OnScreen skips windows that lie fully above or below the screen.
			if(OnScreen(wndRect)) DrawWndStart();
			if(str_view != "start" && str_view != "close_window_slots" && OnScreen(wndRectSlots1)) DrawWndStartSlots();
		}
		if(str_view == "screen_start_level") DrawScreenStartLevel();
		if(str_view == "levels" || str_view == "levels_notify" || str_view == "levels_help") DrawWndLevels();
		if(str_view == "select_librarium") DrawWndSelectLibrarium();
		if(str_view == "monsters" || str_view == "notify_monsters") DrawWndMonsters(str_view == "notify_monsters");
		if(str_view == "houses" || str_view == "houses_notify") DrawWndHouses();
		// Pause states draw only in a level; on the map, a pause_ view draws no pause window.
		if(!mapMainMenu && (str_view == "pause" || str_view.StartsWith("pause_"))) DrawWndPause();
		// This is a substring match: librarium, pause_librarium and other states containing it
		// draw the book, except the selector and levels_librarium.
		if(str_view.Contains("librarium") && str_view != "select_librarium" && str_view != "levels_librarium") DrawWndLibrarium();
		// The checks are independent, so one value can draw several windows: pause_librarium draws
		// the pause window and then the book over it.
		if(str_view.Contains("market")) DrawWndMarket();
		if(str_view == "win_game") DrawWndWinGame();
		if(str_view == "lost_game") DrawWndLostGame();
		// Queries are drawn late so they cover the pause or start window under them.
		if(str_view == "pause_query" || str_view == "start_slots_reset_query") DrawWndQuery();
		// Help is always called and decides by its page rects; the insufficient-resources notice
		// is drawn last, over everything.
		DrawWndHelp();
		if(wndIRNotifyView == "insuff_res") DrawWndInsuffRes();
	}

	void DrawTxtr(Rect r, Texture2D t) {
		// Zero-width or zero-height rects draw nothing; negative sizes still draw, mirrored.
		if(t != null && r.width != 0f && r.height != 0f) GUI.DrawTexture(r, t);
	}

	void DrawBtn(Rect r, Rect r_min, Texture2D t, bool flag_pressed) {
		// A pressed button is drawn in its _min rect instead of its normal one.
		DrawTxtr(flag_pressed ? r_min : r, t);
	}

	void DrawTxt(Rect r, string str, TextSettings ts) {
		// Every field of the shared label style is set on each call, so the settings of one text
		// never carry into the next; the size is font_size plus font_size_koef.
		GUI.skin.label.fontSize = ts.font_size + ts.font_size_koef;
		GUI.skin.label.normal.textColor = ts.textColor;
		GUI.skin.label.fontStyle = ts.font_style;
		GUI.skin.label.alignment = ts.text_anchor;
		GUI.skin.label.stretchHeight = ts.stretchHeight;
		GUI.skin.label.stretchWidth = ts.stretchWidth;
		GUI.skin.label.wordWrap = ts.wordWrap;
		GUI.Label(r, str);
	}

	// The few rects the routines keep as raw corner percents of their window.
	Rect RawRect(Rect parent, Rect r) {
		Rect r_out;
		// r holds x1, y1, x2 and y2 in its x, y, width and height fields: (10, 20, 30, 40) on an
		// 800 by 600 window at the origin gives (80, 120, 160, 120).
		wndCoord(parent, out r_out, r.x, r.y, r.width, r.height, false);
		return r_out;
	}

	static Rect Span(Rect r1, Rect r2) {
		// Runs from r1's top-left to r2's bottom-right: (10, 10, 20, 20) and (40, 5, 10, 10) give
		// (10, 10, 40, 5).
		return new Rect(r1.x, r1.y, r2.xMax - r1.x, r2.yMax - r1.y);
	}

	static bool OnScreen(Rect r) {
		// Only the vertical extent is tested; a rect beside the screen still counts as on it.
		return r.yMax > 0f && r.y < Screen.height;
	}

	// Map: crystal converter, gold bars and income counter with the market "+", the pick-up
	// animation, the sound and music buttons.
	void DrawMapPieces() {
		// With nSlot 0, neither the converter nor the counter is drawn; the converter button shows
		// while its frame rect has a width, and the indicator shows while the converter menu is
		// open.
		if(nSlot != 0 && (rect_convert_crystal_button_frame.width != 0f || flag_menu_convert_crystal)) {
			if(!flag_menu_convert_crystal) {
				DrawTxtr(rect_convert_crystal_button_frame, txtr_button_convert_long_button);
				DrawTxtr(rect_convert_crystal_button_gold, txtr_gold_bars);
				DrawTxtr(rect_convert_crystal_button_arrow, txtr_button_convert_arrow);
				DrawTxtr(rect_convert_crystal_button_icon, txtr_crystal_icon);
			}
			else {
				DrawTxtr(rect_convert_crystal_indicator_frame, txtr_frame_big_long);
				DrawTxtr(rect_convert_crystal_indicator_crst_one, txtr_crystal_icon);
				DrawTxtr(rect_convert_crystal_indicator_crst_plus, txtr_font_plus_white);
				Rect r_gb = rect_convert_crystal_indicator_gb_counter;
				// The price text fills the gap between the crystal icon and the gold bars, at the
				// counter's height.
				DrawTxt(new Rect(rect_convert_crystal_indicator_crst_one.xMax, r_gb.y, rect_convert_crystal_indicator_gold_bars.x - rect_convert_crystal_indicator_crst_one.xMax, r_gb.height), nPrice.ToString(), txtset_control);
				DrawTxtr(rect_convert_crystal_indicator_gold_bars, txtr_gold_bars);
				DrawTxtr(rect_convert_crystal_button_buy, txtr_market_plus);
			}
		}
		// f_coord_indicator slides the counter upward; within 1 px of f_coord_indicator_hide it
		// counts as hidden.
		if(nSlot != 0 && f_coord_indicator < f_coord_indicator_hide - 1f) {
			// 0.0959 * 9.88 is about 0.9475, so at offset 0 the row sits about 5.25% of the screen
			// height from the top: 31.5 px on a 600 px screen.
			float f_w = Screen.width, f_y = Screen.height - Screen.height * 0.0959f * 9.88f - f_coord_indicator;
			// The frame is 0.179 of the screen width wide and 0.038 of it high, so it keeps its
			// shape on any aspect.
			Rect r_frame = new Rect(f_w - f_w * 0.072f * 4.22f, f_y - Screen.height * 0.0959f * 0.04f, f_w * 0.179f, f_w * 0.038f);
			DrawTxtr(new Rect(f_w - f_w * 0.072f * 4.65f, f_y, f_w * 0.033f, f_w * 0.033f), txtr_market_plus);
			DrawTxtr(r_frame, txtr_frame_big);
			DrawTxtr(new Rect(f_w - f_w * 0.072f * 2.6f, f_y - Screen.height * 0.0959f * 0.22f, f_w * 0.063f, f_w * 0.063f), txtr_gold_bars);
			// The count is read from PlayerPrefs on every draw, so it follows saves at once.
			DrawTxt(new Rect(r_frame.x, r_frame.y, r_frame.width * 0.7f, r_frame.height), PlayerPrefs.GetInt(nSlot + "_game_golden_bar").ToString(), txtset_control);
			if(!flag_librarium_hide_counter_hour && f_golden_bars_in_hour > 0f) {
				// The hour row hangs under the frame, shifted right by 3% of the screen width.
				Rect r_hour = new Rect(r_frame.x + f_w * 0.03f, r_frame.yMax, f_w * 0.1f, f_w * 0.03f);
				DrawTxtr(r_hour, txtr_frame_big_medium);
				// The cast truncates: 12.7 per hour shows as +12.
				DrawTxt(r_hour, "+" + (int)f_golden_bars_in_hour, txtset_control);
				DrawTxtr(new Rect(r_hour.xMax, r_hour.y, r_hour.height * 2f, r_hour.height), txtr_hour_icon);
			}
		}
		if(flag_get_golden_bars_anim) {
			bool flag_any = false;
			// Several pickups can animate at once, each with its own entry.
			for(int i = 0; i < array_get_golden_bars_anim.Length; i++) {
				// -1 marks a free or finished entry.
				if(array_get_golden_bars_anim[i].value_get_golden_bars_anim == -1) continue;
				Rect rect_bars = array_get_golden_bars_anim[i].rect_golden_bars;
				// Each call eases y toward the target by a share of 1.5 * deltaTime: from 300
				// toward 100 with deltaTime 0.02, y becomes 294. OnGUI runs once per GUI event, so
				// several steps can land in one frame.
				rect_bars.y = Mathf.Lerp(rect_bars.y, array_get_golden_bars_anim[i].animation, 1.5f * Time.deltaTime);
				array_get_golden_bars_anim[i].rect_golden_bars = rect_bars;
				DrawTxtr(rect_bars, txtr_gold_bars);
				DrawTxt(new Rect(rect_bars.x - rect_bars.width, rect_bars.y, rect_bars.width, rect_bars.height), "+" + array_get_golden_bars_anim[i].value_get_golden_bars_anim, txtset_control);
				// An entry ends once y is within 0.5 px above the target, or at once if it began
				// at or above it; the flag drops when no entry is left.
				if(rect_bars.y <= array_get_golden_bars_anim[i].animation + 0.5f) array_get_golden_bars_anim[i].value_get_golden_bars_anim = -1;
				else flag_any = true;
			}
			flag_get_golden_bars_anim = flag_any;
		}
		// The texture follows the current setting, and the rect follows the pressed flag.
		DrawBtn(wnd_rect_game_start_sound_off, wnd_rect_game_start_sound_off_min, flag_sound_enabled ? wnd_txtr_game_start_sound_on : wnd_txtr_game_start_sound_off, flag_perekat_game_start_sound_off);
		DrawBtn(wnd_rect_game_start_music_off, wnd_rect_game_start_music_off_min, flag_music_enabled ? wnd_txtr_game_start_music_on : wnd_txtr_game_start_music_off, flag_perekat_game_start_music_off);
	}

	// "start": logo, Play in the chosen language, slots, achievements, language flags.
	void DrawWndStart() {
		// Any language other than eng shows the Russian Play button and flag states.
		bool flag_eng = str_game_select_language == "eng";
		DrawTxtr(wndRect, wnd_txtr_fon);
		DrawTxtr(wnd_rect_game_start, flag_eng ? wnd_txtr_game_start_eng : wnd_txtr_game_start_rus);
		DrawTxtr(wnd_rect_game_start_slot_button, wnd_txtr_game_start_slot_button);
		DrawTxtr(wnd_rect_game_start_apple_g_center, wnd_txtr_game_start_apple_g_center);
		DrawTxtr(wnd_rect_game_start_slot_language_one_img, flag_eng ? wnd_txtr_game_start_flag_eng_on : wnd_txtr_game_start_flag_eng_off);
		DrawTxtr(wnd_rect_game_start_slot_language_two_img, flag_eng ? wnd_txtr_game_start_flag_rus_off : wnd_txtr_game_start_flag_rus_on);
	}

	// "start_slots": three save panels.
	void DrawWndStartSlots() {
		// Each slot passes its own rect set; Span joins each pair of score rects into one text
		// area.
		DrawSlot(1, wndRectSlots1, wnd_str_slot_one_header, wnd_int_game_slot_one, flag_perekat_slot_one_close, wnd_rect_game_slot_one_wnd_header, wnd_rect_game_slot_one_wnd_header_text, wnd_rect_game_slot_one_wnd_txt_new_game, wnd_rect_game_slot_one_wnd_reset_button, wnd_rect_game_slot_one_wnd_reset_button_min,
			wnd_rect_game_slot_one_wnd_cristal_frame_big, wnd_rect_game_slot_one_wnd_cristal_icon, Span(wnd_rect_game_slot_one_wnd_cristal_score, wnd_rect_game_slot_one_wnd_cristal_score2),
			wnd_rect_game_slot_one_wnd_gold_bars_frame_big, wnd_rect_game_slot_one_wnd_gold_bars_icon, Span(wnd_rect_game_slot_one_wnd_gold_bars_score, wnd_rect_game_slot_one_wnd_gold_bars_score2));
		DrawSlot(2, wndRectSlots2, wnd_str_slot_two_header, wnd_int_game_slot_two, flag_perekat_slot_two_close, wnd_rect_game_slot_two_wnd_header, wnd_rect_game_slot_two_wnd_header_text, wnd_rect_game_slot_two_wnd_txt_new_game, wnd_rect_game_slot_two_wnd_reset_button, wnd_rect_game_slot_two_wnd_reset_button_min,
			wnd_rect_game_slot_two_wnd_cristal_frame_big, wnd_rect_game_slot_two_wnd_cristal_icon, Span(wnd_rect_game_slot_two_wnd_cristal_score, wnd_rect_game_slot_two_wnd_cristal_score2),
			wnd_rect_game_slot_two_wnd_gold_bars_frame_big, wnd_rect_game_slot_two_wnd_gold_bars_icon, Span(wnd_rect_game_slot_two_wnd_gold_bars_score, wnd_rect_game_slot_two_wnd_gold_bars_score2));
		DrawSlot(3, wndRectSlots3, wnd_str_slot_three_header, wnd_int_game_slot_three, flag_perekat_slot_three_close, wnd_rect_game_slot_three_wnd_header, wnd_rect_game_slot_three_wnd_header_text, wnd_rect_game_slot_three_wnd_txt_new_game, wnd_rect_game_slot_three_wnd_reset_button, wnd_rect_game_slot_three_wnd_reset_button_min,
			wnd_rect_game_slot_three_wnd_cristal_frame_big, wnd_rect_game_slot_three_wnd_cristal_icon, Span(wnd_rect_game_slot_three_wnd_cristal_score, wnd_rect_game_slot_three_wnd_cristal_score2),
			wnd_rect_game_slot_three_wnd_gold_bars_frame_big, wnd_rect_game_slot_three_wnd_gold_bars_icon, Span(wnd_rect_game_slot_three_wnd_gold_bars_score, wnd_rect_game_slot_three_wnd_gold_bars_score2));
	}

	void DrawSlot(int n_slot, Rect r_wnd, string str_header, int n_gold_bars, bool flag_reset_pressed, Rect r_ribbon, Rect r_header, Rect r_new_game, Rect r_reset, Rect r_reset_min, Rect r_crst_frame, Rect r_crst_icon, Rect r_crst_score, Rect r_gb_frame, Rect r_gb_icon, Rect r_gb_score) {
		DrawTxtr(r_wnd, wnd_txtr_slots_fon);
		// The ribbon is gold for the slot in use and silver for the others.
		DrawTxtr(r_ribbon, nSlot == n_slot ? wnd_txtr_slots_ribbon_gold : wnd_txtr_slots_ribbon_silvr);
		DrawTxt(r_header, str_header, txtset_header);
		// A slot never played shows the new-game text instead of crystals and gold bars.
		if(init_game_script.GetFirstPlay(n_slot)) {
			DrawTxt(r_new_game, wnd_str_slot_new_game, txtset_control);
		}
		else {
			DrawTxtr(r_crst_frame, wnd_txtr_slots_frame_big);
			DrawTxtr(r_crst_icon, wnd_txtr_slots_cristal);
			// Crystals are read from PlayerPrefs here; the gold bar count comes from the field
			// passed in.
			DrawTxt(r_crst_score, PlayerPrefs.GetInt(n_slot + "_game_crystal").ToString(), txtset_control);
			DrawTxtr(r_gb_frame, wnd_txtr_slots_frame_long);
			DrawTxtr(r_gb_icon, wnd_txtr_slots_golden_bars);
			DrawTxt(r_gb_score, n_gold_bars.ToString(), txtset_control);
		}
		// The reset cross shows on every slot, played or not.
		DrawBtn(r_reset, r_reset_min, wnd_txtr_close, flag_reset_pressed);
	}

	// The yes/no queries (slot reset, map comment and quit, pause home and restart).
	void DrawWndQuery() {
		DrawTxtr(wndRectQueryPause, wnd_txtr_query_pause_fon);
		// The query text shares wnd_str_IR_text with the insufficient-resources notice.
		DrawTxt(wnd_rect_query_pause_text, wnd_str_IR_text, txtset_description);
		DrawBtn(wnd_rect_query_pause_back, wnd_rect_query_pause_back_min, wnd_txtr_query_pause_back, flag_perekat_query_pause_back);
		DrawBtn(wnd_rect_query_pause_ok, wnd_rect_query_pause_ok_min, wnd_txtr_query_pause_ok, flag_perekat_query_pause_ok);
	}

	// "levels": mode ribbons, minimap, texts, the rewards of the chosen mode, Start, bestiary, towers.
	void DrawWndLevels() {
		DrawTxtr(wndRect, wnd_txtr_fon);
		// The ribbon of the chosen mode (n_game_type 1, 2 or 3) uses its on texture.
		DrawTxtr(wnd_rect_level_top_btn1, n_game_type == 1 ? wnd_txtr_level_top_btn1_on : wnd_txtr_level_top_btn1_off);
		DrawTxtr(wnd_rect_level_top_btn2, n_game_type == 2 ? wnd_txtr_level_top_btn2_on : wnd_txtr_level_top_btn2_off);
		DrawTxtr(wnd_rect_level_top_btn3, n_game_type == 3 ? wnd_txtr_level_top_btn3_on : wnd_txtr_level_top_btn3_off);
		DrawTxtr(wnd_rect_level_map, wnd_txtr_level_map);
		// Mode 1 uses the victory count; modes 2 and 3 map their flag to 3 or 0. Example: mode 3
		// with flag_wnd_level_victory_gold_rush set gives 3.
		int n_victory = n_game_type == 1 ? n_wnd_level_victory_conquest_count : (n_game_type == 2 ? flag_wnd_level_victory_king_defense : flag_wnd_level_victory_gold_rush) ? 3 : 0;
		// The victory overlay shares the map rect; counts at or below 0 show 00, and any count
		// above 2 shows 03.
		DrawTxtr(wnd_rect_level_map, n_victory <= 0 ? wnd_txtr_level_victory_00 : n_victory == 1 ? wnd_txtr_level_victory_01 : n_victory == 2 ? wnd_txtr_level_victory_02 : wnd_txtr_level_victory_03);
		// Outside 1..12 the texts are empty, so the arrays are read only at indices up to 12.
		bool flag_level = nWndLevel >= 1 && nWndLevel <= 12;
		// Any n_game_type other than 1 or 2 draws the gold rush layout.
		if(n_game_type == 1) {
			DrawTxt(wnd_rect_level_header, flag_level ? str_arr_wnd_header[nWndLevel] : string.Empty, txtset_header);
			DrawTxt(wnd_rect_level_description, flag_level ? str_arr_wnd_text[nWndLevel] : string.Empty, txtset_description);
			DrawTxtr(wnd_rect_level_star_left, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_star1_center, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_star2_center, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_star1_right, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_star2_right, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_star3_right, wnd_txtr_level_star);
			DrawTxtr(wnd_rect_level_conquest_counter_frame_big, wnd_txtr_level_frame_big);
			DrawTxtr(wnd_rect_level_conquest_counter_plus_white, txtr_font_plus_white);
			DrawTxtr(wnd_rect_level_conquest_counter_slash, txtr_font_slash_white);
			DrawTxtr(wnd_rect_level_conquest_counter_hour, txtr_hour_icon);
			DrawTxtr(wnd_rect_level_conquest_limit_frame_big, wnd_txtr_level_frame_big);
			DrawTxtr(wnd_rect_level_conquest_limit_plus_white, txtr_font_plus_white);
			DrawTxtr(wnd_rect_level_conquest_gold_bars_max, wnd_txtr_level_gold_bars_max);
			DrawTxtr(wnd_rect_level_crystal, txtr_crystal_icon);
		}
		else if(n_game_type == 2) {
			DrawTxt(wnd_rect_level_header, str_level_king_defense_header, txtset_header);
			DrawTxt(wnd_rect_level_description, str_level_king_defense_text, txtset_description);
			DrawTxtr(wnd_rect_level_crystal_def2, txtr_crystal_icon);
		}
		else {
			DrawTxt(wnd_rect_level_header, str_level_gold_rush_header, txtset_header);
			DrawTxt(wnd_rect_level_description, str_level_gold_rush_text, txtset_description);
			DrawTxtr(wnd_rect_level_gold_rush_limit_frame_big, wnd_txtr_level_frame_big);
			DrawTxtr(wnd_rect_level_limit_plus_white, txtr_font_plus_white);
			DrawTxtr(wnd_rect_level_gold_rush_gold_bars_max, wnd_txtr_level_gold_bars_max);
			// The bonus row shows only when the bonus is not 0; its text rect is kept in raw
			// percents, hence RawRect.
			if(wnd_int_level_bonus_gold_rush != 0) {
				DrawTxtr(wnd_rect_level_gold_rush_golden_bars_frame_big, wnd_txtr_level_frame_big);
				DrawTxt(RawRect(wndRect, wnd_rect_level_gold_rush_golden_bars_inf), wnd_int_level_bonus_gold_rush.ToString(), txtset_control);
				DrawTxtr(wnd_rect_level_gold_rush_golden_bars, wnd_txtr_level_golden_bars);
			}
		}
		// An unavailable Start is still drawn, at half alpha; white is restored so later pieces
		// draw opaque.
		GUI.color = new Color(1f, 1f, 1f, flag_wnd_level_button_start ? 1f : 0.5f);
		DrawBtn(wnd_rect_level_start, wnd_rect_level_start_min, wnd_txtr_level_start, flag_perekat_start_button);
		GUI.color = Color.white;
		// The Start label is drawn after the colour reset, so it stays opaque even when the button
		// is dimmed.
		DrawTxt(wnd_rect_level_start_text, str_level_start_text, txtset_control);
		DrawBtn(wnd_rect_level_monstr_button, wnd_rect_level_monstr_button_min, wnd_txtr_level_monstr_button, flag_perekat_start_monstr);
		DrawBtn(wnd_rect_level_towers_button, wnd_rect_level_towers_button_min, wnd_txtr_level_towers_button, flag_perekat_start_towers);
		DrawBtn(wnd_rect_close_levels, wnd_rect_close_levels_min, wnd_txtr_close, flag_perekat_close);
	}

	// "insuff_res" (wndIRNotifyView): the notice over any window.
	void DrawWndInsuffRes() {
		DrawTxtr(wndIRNotifyRect, wnd_txtr_insuff_res_fon);
		if(flag_insuff_res_image) DrawTxtr(wnd_rect_insuff_res_image, wnd_txtr_IR_image);
		DrawTxt(wnd_rect_insuff_res_text, wnd_str_IR_text, txtset_description);
		// The OK shares flag_perekat_button_help with the help pages' button.
		DrawBtn(wnd_rect_insuff_res_ok, wnd_rect_insuff_res_ok_min, wnd_txtr_insuff_res_ok, flag_perekat_button_help);
	}

	// "select_librarium": bestiary or towers.
	void DrawWndSelectLibrarium() {
		DrawTxtr(wndRectSL, wnd_txtr_select_librarium_fon);
		DrawTxt(wnd_rect_select_librarium_header_window, str_select_librarium_header_window, txtset_header);
		DrawTxt(wnd_rect_select_librarium_header_first, str_select_librarium_header_first, txtset_header);
		DrawTxt(wnd_rect_select_librarium_description_first, str_select_librarium_description_first, txtset_description);
		DrawTxt(wnd_rect_select_librarium_header_second, str_select_librarium_header_second, txtset_header);
		DrawTxt(wnd_rect_select_librarium_description_second, str_select_librarium_description_second, txtset_description);
		DrawBtn(wnd_rect_select_librarium_close, wnd_rect_select_librarium_close_min, wnd_txtr_select_librarium_close, flag_perekat_select_librarium_close);
	}

	// "librarium" (and its pause/help/notify/market states): the tower book of the chosen bookmark.
	void DrawWndLibrarium() {
		// n_book 0..5 picks the bookmark, and n_tower 0..6 picks the level on the grid.
		int n_book = wnd_int_current_bookmarks, n_tower = wnd_int_tower_select;
		DrawTxtr(wnd_rect_page_left, wnd_txtr_page_left);
		DrawTxtr(wnd_rect_page_right, wnd_txtr_page_right);
		// wnd_txtr_bookmark_imp holds one texture per book, loaded by InitLibrarium.
		DrawTxtr(wnd_rect_bookmark_imp, wnd_txtr_bookmark_imp[n_book]);
		DrawTxtr(wnd_rect_page_head, wnd_txtr_page_head);
		DrawTxtr(wnd_rect_grid, wnd_txtr_grid);
		// The small icons use page 1 of each level, the open or closed icon chosen in
		// InitLibrarium.
		for(int i = 0; i < 7; i++) DrawTxtr(wnd_rect_icon_small[i], wnd_texture_tower_book[n_book, i, 1]);
		DrawTxtr(wnd_rect_select_frame[n_tower], wnd_txtr_select_frame);
		if(build_tower_state[n_book, n_tower] == "locked") {
			// Books 0..2 show the magic-locked picture and books 3..5 the factory one, matching
			// the houses InitLibrarium checks for them.
			DrawTxtr(wnd_rect_locked_image, n_book < 3 ? wnd_txtr_magic_locked_image : wnd_txtr_factory_locked_image);
			DrawTxt(wnd_rect_locked_textblock, str_tower_locked, txtset_description_tower);
		}
		else {
			DrawTxtr(wnd_rect_icon_big, wnd_texture_tower_book[n_book, n_tower, 0]);
			DrawTxt(wnd_rect_header, str_tower_header, txtset_header_tower);
			// Level 1 shows one part, levels 2, 4 and 6 show two, and levels 3, 5 and 7 show
			// three, matching the page counts loaded for them.
			if(n_tower == 0) {
				DrawTxtr(wnd_rect_build_center, wnd_texture_tower_book[n_book, n_tower, 2]);
			}
			else if(n_tower % 2 == 1) {
				DrawTxtr(wnd_rect_build_2_1, wnd_texture_tower_book[n_book, n_tower, 2]);
				DrawTxtr(wnd_rect_plus_center, wnd_txtr_plus);
				DrawTxtr(wnd_rect_build_2_2, wnd_texture_tower_book[n_book, n_tower, 3]);
			}
			else {
				DrawTxtr(wnd_rect_build_3_1, wnd_texture_tower_book[n_book, n_tower, 2]);
				DrawTxtr(wnd_rect_plus_left, wnd_txtr_plus);
				DrawTxtr(wnd_rect_build_3_2, wnd_texture_tower_book[n_book, n_tower, 3]);
				DrawTxtr(wnd_rect_plus_right, wnd_txtr_plus);
				DrawTxtr(wnd_rect_build_3_3, wnd_texture_tower_book[n_book, n_tower, 4]);
			}
			DrawTxtr(wnd_rect_stats_back, wnd_txtr_stats_back);
			DrawTxt(wnd_rect_damage, str_tower_damage, txtset_control);
			DrawTxt(wnd_rect_overcharge, str_tower_overcharge, txtset_control);
			DrawTxt(wnd_rect_accuracy, str_tower_accuracy, txtset_control);
			DrawTxt(wnd_rect_description, str_tower_description, txtset_description_tower);
			// An open tower shows the tick instead of a price; the others show the price only
			// while wnd_length_buy_tower is not 0.
			if(build_tower_state[n_book, n_tower] == "open") {
				DrawTxtr(wnd_rect_goldbars_galka, wnd_txtr_goldbars_galka);
			}
			else if(wnd_length_buy_tower != 0) {
				int n_len = wnd_offset_buy_tower.Length;
				DrawTxtr(wnd_rect_goldcost_back, wnd_txtr_goldcost_back);
				DrawTxtr(wnd_rect_goldbars, wnd_txtr_goldbars);
				// TouchControl.WndLibrarium fills the digits from the last slot leftwards; the top digit's slot is wnd_length_buy_tower - 1.
				for(int i = wnd_length_buy_tower - 1; i < n_len; i++) {
					// Each digit samples a tenth of the font texture's width, starting at
					// wnd_offset_buy_tower[i]; with n_len 5 and wnd_length_buy_tower 3, slots 2, 3
					// and 4 are drawn.
					if(wnd_txtr_font_gold != null) GUI.DrawTextureWithTexCoords(wnd_rect_buy_tower[i], wnd_txtr_font_gold, new Rect(wnd_offset_buy_tower[i], 0f, 0.1f, 1f), true);
				}
			}
		}
		// Only the chosen book's bookmark uses its on texture.
		DrawTxtr(wnd_rect_seal_bkmrk, n_book == 0 ? wnd_txtr_seal_bkmrk_on : wnd_txtr_seal_bkmrk_off);
		DrawTxtr(wnd_rect_slow_bkmrk, n_book == 1 ? wnd_txtr_slow_bkmrk_on : wnd_txtr_slow_bkmrk_off);
		DrawTxtr(wnd_rect_destr_bkmrk, n_book == 2 ? wnd_txtr_destr_bkmrk_on : wnd_txtr_destr_bkmrk_off);
		DrawTxtr(wnd_rect_ballista_bkmrk, n_book == 3 ? wnd_txtr_ballista_bkmrk_on : wnd_txtr_ballista_bkmrk_off);
		DrawTxtr(wnd_rect_cannon_bkmrk, n_book == 4 ? wnd_txtr_cannon_bkmrk_on : wnd_txtr_cannon_bkmrk_off);
		DrawTxtr(wnd_rect_steam_bkmrk, n_book == 5 ? wnd_txtr_steam_bkmrk_on : wnd_txtr_steam_bkmrk_off);
		DrawBtn(wnd_rect_close, wnd_rect_close_min, wnd_txtr_close, flag_perekat_close);
	}

	// "monsters": the bestiary; "notify_monsters": the new monster of this wave.
	void DrawWndMonsters(bool flag_notify) {
		int n_chapter = n_mobs_chapter_select, n_frame = n_mobs_chart_frame_select;
		DrawTxtr(wndRect, wnd_txtr_fon);
		// The big picture is indexed by chapter and frame, so both must stay within the texture
		// array.
		DrawTxtr(wnd_rect_mobs_chart_frame_big_icon, wnd_txtr_mobs_chart_frame_big_icon[n_chapter, n_frame]);
		DrawTxt(wnd_rect_mobs_chart_header, str_monsters_header, txtset_header);
		DrawTxt(wnd_rect_mobs_chart_description, str_monsters_description, txtset_description);
		DrawTxt(wnd_rect_mobs_chart_health, str_monsters_health, txtset_control);
		DrawTxt(wnd_rect_mobs_chart_speed, str_monsters_speed, txtset_control);
		DrawTxt(wnd_rect_mobs_chart_shield, str_monsters_shield, txtset_control);
		// The magic shield value moves to a different rect when flag_monsters_magic_shield_null is
		// set.
		DrawTxt(flag_monsters_magic_shield_null ? wnd_rect_mobs_chart_magic_shield_null : wnd_rect_mobs_chart_magic_shield_percent, str_monsters_magic_shield, txtset_control);
		// The notify view ends here with its own close button, without the chapter tabs or small
		// frames.
		if(flag_notify) {
			DrawBtn(wnd_rect_notify_mobs_close, wnd_rect_notify_mobs_close_min, wnd_txtr_notify_mobs_close, flag_perekat_notify_mobs_close);
			return;
		}
		DrawTxtr(wnd_rect_mobs_chart_p1, wnd_txtr_mobs_chart_p1);
		DrawTxtr(wnd_rect_mobs_chart_p2, wnd_txtr_mobs_chart_p2);
		DrawTxtr(wnd_rect_mobs_chart_p3, wnd_txtr_mobs_chart_p3);
		// Chapter 2 fills small frames 1..12; the other chapters fill 9 and start three rects
		// later, so frame 1 of chapter 0 uses rect 4. The rect array needs index 12.
		int n_count = n_chapter == 2 ? 12 : 9, n_shift = n_chapter == 2 ? 0 : 3;
		for(int i = 1; i <= n_count; i++) {
			Rect rect_frame = wnd_rect_mobs_chart_frame_small[i + n_shift];
			DrawTxtr(rect_frame, flag_mobs_chart_frame_state[n_chapter, i] ? wnd_txtr_mobs_chart_frame_small_icon[n_chapter, i] : wnd_txtr_mobs_chart_lock);
			// The frame is drawn over the icon or lock and is highlighted for the chosen frame.
			DrawTxtr(rect_frame, i == n_frame ? wnd_txtr_mobs_chart_frame_small_select : wnd_txtr_mobs_chart_frame_small);
		}
		DrawBtn(wnd_rect_close, wnd_rect_close_min, wnd_txtr_close, flag_perekat_close);
	}

	// "houses": build with crystals, upgrade, deconstruct; houses 10..15 only show and close.
	void DrawWndHouses() {
		DrawTxtr(wndRect, wnd_txtr_fon);
		// The image and the description switch on flag_house_build_on.
		DrawTxtr(wnd_rect_house_img, flag_house_build_on ? wnd_txtr_house_img_on : wnd_txtr_house_img_off);
		DrawTxt(wnd_rect_house_header, str_house_header, txtset_header);
		DrawTxt(wnd_rect_house_description, flag_house_build_on ? str_house_description_on : str_house_description_off, txtset_description);
		// There are four layouts: super easy shows only OK; unbuilt shows the crystal price and
		// Buy; built shows stats, deconstruct and upgrade; built in easy mode shows no buttons but
		// close.
		if(flag_house_super_easy_interface) {
			DrawBtn(wnd_rect_house_btn_ok, wnd_rect_house_btn_ok_min, wnd_txtr_house_btn_ok, flag_perekat_start);
		}
		else if(!flag_house_build_on) {
			if(flag_house_easy_interface) DrawTxtr(wnd_rect_house_big_crystal, txtr_big_crystal_icon);
			else {
				Rect[] arr_rect = { wnd_rect_house_crystal1, wnd_rect_house_crystal2, wnd_rect_house_crystal3, wnd_rect_house_crystal4 };
				// At most four crystals are drawn: a price of 6 shows 4.
				for(int i = 0; i < n_house_crystal && i < 4; i++) DrawTxtr(arr_rect[i], txtr_crystal_icon);
			}
			DrawBtn(wnd_rect_house_btn_buy, wnd_rect_house_btn_buy_min, wnd_txtr_house_btn_short, flag_perekat_start);
			DrawTxt(wnd_rect_house_btn_buy_text, str_house_btn_buy_text, txtset_control);
		}
		else if(!flag_house_easy_interface) {
			DrawTxt(wnd_rect_house_lvl_up, str_house_lvl_up, txtset_house_lvl_up);
			// Only houses 4 and 5 have the extra row 0.
			if(nWndHouse == 4 || nWndHouse == 5) {
				DrawTxt(wnd_rect_house_param0, str_house_param0, txtset_house_param);
				DrawTxt(wnd_rect_house_value0, str_house_value0, txtset_house_value);
				DrawTxt(wnd_rect_house_val_upgrade0, str_house_val_upgrade0, txtset_house_upgrade);
			}
			DrawTxt(wnd_rect_house_param1, str_house_param1, txtset_house_param);
			DrawTxt(wnd_rect_house_value1, str_house_value1, txtset_house_value);
			DrawTxt(wnd_rect_house_val_upgrade1, str_house_val_upgrade1, txtset_house_upgrade);
			DrawTxt(wnd_rect_house_param2, str_house_param2, txtset_house_param);
			DrawTxt(wnd_rect_house_value2, str_house_value2, txtset_house_value);
			DrawTxt(wnd_rect_house_val_upgrade2, str_house_val_upgrade2, txtset_house_upgrade);
			DrawBtn(wnd_rect_house_btn_destroy, wnd_rect_house_btn_destroy_min, wnd_txtr_house_btn_long, flag_perekat_destroy);
			DrawTxt(wnd_rect_house_btn_destroy_text, str_house_btn_destroy_text, txtset_control);
			// Upgrade and its crystal button go away from level 6 up.
			if(n_house_current_level < 6) {
				DrawBtn(wnd_rect_house_btn_upgrade, wnd_rect_house_btn_upgrade_min, wnd_txtr_house_btn_long, flag_perekat_upgrade);
				DrawTxt(wnd_rect_house_btn_upgrade_text, str_house_btn_upgrade_text, txtset_control);
				DrawBtn(wnd_rect_house_btn_crystal, wnd_rect_house_btn_crystal_min, txtr_crystal_icon, flag_perekat_upgrade_crystal);
			}
		}
		DrawBtn(wnd_rect_close, wnd_rect_close_min, wnd_txtr_close, flag_perekat_close);
	}

	// "market": treasury fill and the three packs; Buy is locked while a purchase runs.
	void DrawWndMarket() {
		DrawTxtr(wnd_rect_market_full, wnd_txtr_market_full);
		DrawTxtr(wnd_rect_market_small, wnd_txtr_market_small);
		DrawTxtr(wnd_rect_market_medium, wnd_txtr_market_medium);
		DrawTxtr(wnd_rect_market_large, wnd_txtr_market_large);
		DrawTxt(wnd_rect_market_header_full, str_market_header_full, txtset_header);
		DrawTxt(wnd_rect_market_header_small, str_market_header_small, txtset_header);
		DrawTxt(wnd_rect_market_header_medium, str_market_header_medium, txtset_header);
		DrawTxt(wnd_rect_market_header_large, str_market_header_large, txtset_header);
		DrawTxtr(wnd_rect_market_full_frame_big, wnd_txtr_market_frame_big);
		DrawTxtr(wnd_rect_market_full_value_slash, txtr_font_slash_white);
		// The fill reads as value / limit, e.g. 120 / 500.
		DrawTxt(wnd_rect_market_full_frame_big, wnd_int_market_full_value + " / " + wnd_int_market_full_limit, txtset_control);
		DrawTxtr(wnd_rect_market_full_gold_bars, wnd_txtr_market_golden_bars);
		DrawTxtr(wnd_rect_market_small_frame_big, wnd_txtr_market_frame_big);
		DrawTxt(wnd_rect_market_small_frame_big, wnd_int_market_small_value.ToString(), txtset_control);
		DrawTxtr(wnd_rect_market_small_gold_bars, wnd_txtr_market_golden_bars);
		DrawTxtr(wnd_rect_market_medium_frame_big, wnd_txtr_market_frame_big);
		DrawTxt(wnd_rect_market_medium_frame_big, wnd_int_market_medium_value.ToString(), txtset_control);
		DrawTxtr(wnd_rect_market_medium_gold_bars, wnd_txtr_market_golden_bars);
		DrawTxt(wnd_rect_market_text_large, str_market_text_large, txtset_description);
		DrawTxt(wnd_rect_market_full_cost, str_market_val_cost_full, txtset_control);
		DrawTxt(wnd_rect_market_small_cost, str_market_val_cost_small, txtset_control);
		DrawTxt(wnd_rect_market_medium_cost, str_market_val_cost_medium, txtset_control);
		DrawTxt(wnd_rect_market_large_cost, str_market_val_cost_large, txtset_control);
		// While a purchase runs, the four buttons draw at half alpha; white is restored before the
		// close.
		GUI.color = new Color(1f, 1f, 1f, flag_process_market_buy ? 0.5f : 1f);
		DrawBtn(wnd_rect_market_ok_full, wnd_rect_market_ok_full_min, wnd_txtr_market_ok, flag_perekat_market_ok_full);
		DrawBtn(wnd_rect_market_ok_small, wnd_rect_market_ok_small_min, wnd_txtr_market_ok, flag_perekat_market_ok_small);
		DrawBtn(wnd_rect_market_ok_medium, wnd_rect_market_ok_medium_min, wnd_txtr_market_ok, flag_perekat_market_ok_medium);
		DrawBtn(wnd_rect_market_ok_large, wnd_rect_market_ok_large_min, wnd_txtr_market_ok, flag_perekat_market_ok_large);
		GUI.color = Color.white;
		// Close uses a plain texture with no pressed state.
		DrawTxtr(wnd_rect_market_close, wnd_txtr_market_close);
	}

	// "help_N": up to three help pages (a page out of use waits at -2000) and the OK of the last one.
	void DrawWndHelp() {
		bool flag_help = false;
		for(int i = 0; i < wndRectHelp.Length; i++) {
			// Page i takes texture i, so wnd_txtr_help needs as many entries as wndRectHelp.
			if(wndRectHelp[i].x <= -2000f || !OnScreen(wndRectHelp[i])) continue;
			DrawTxtr(wndRectHelp[i], wnd_txtr_help[i]);
			flag_help = true;
		}
		// One OK serves all pages and shows while any page is drawn.
		if(flag_help) DrawBtn(wnd_rect_button_help, wnd_rect_button_help_min, wnd_txtr_button_help, flag_perekat_button_help);
	}

	// "screen_start_level": the tip over the loading picture.
	void DrawScreenStartLevel() {
		// txtset_screen_start is the style whose size AppTestAndRestoreState lowers by 9 before
		// each refit.
		DrawTxt(wnd_rect_screen_start_level_hint_text, wnd_str_screen_start_level_hint_text, txtset_screen_start);
		DrawTxt(wnd_rect_screen_start_level_add_text, wnd_str_screen_start_level_add_text, txtset_screen_start);
	}

	// "pause" (also under its librarium, market and query): resume, restart, book, home, sound, music.
	void DrawWndPause() {
		DrawTxtr(wndRectPause, wnd_txtr_fon);
		DrawBtn(wnd_rect_pause_resume, wnd_rect_pause_resume_min, wnd_txtr_pause_resume, flag_perekat_pause_resume);
		DrawBtn(wnd_rect_pause_restart, wnd_rect_pause_restart_min, wnd_txtr_pause_restart, flag_perekat_pause_restart);
		DrawBtn(wnd_rect_pause_book, wnd_rect_pause_book_min, wnd_txtr_pause_book, flag_perekat_pause_book);
		DrawBtn(wnd_rect_pause_home, wnd_rect_pause_home_min, wnd_txtr_pause_home, flag_perekat_pause_home);
		// As on the map, the texture follows the setting and the rect follows the pressed flag.
		DrawBtn(wnd_rect_pause_sound_off, wnd_rect_pause_sound_off_min, flag_sound_enabled ? wnd_txtr_pause_sound_on : wnd_txtr_pause_sound_off, flag_perekat_pause_sound_off);
		DrawBtn(wnd_rect_pause_music_off, wnd_rect_pause_music_off_min, flag_music_enabled ? wnd_txtr_pause_music_on : wnd_txtr_pause_music_off, flag_perekat_pause_music_off);
	}

	// "win_game": stars, crystals won, gold bars from the coins, OK.
	void DrawWndWinGame() {
		DrawTxtr(wndRect, wnd_txtr_fon);
		// Stars fill in order: a count of 2 draws the first two.
		if(wnd_int_win_stars >= 1) DrawTxtr(wnd_rect_win_star1, wnd_txtr_win_star);
		if(wnd_int_win_stars >= 2) DrawTxtr(wnd_rect_win_star2, wnd_txtr_win_star);
		if(wnd_int_win_stars >= 3) DrawTxtr(wnd_rect_win_star3, wnd_txtr_win_star);
		// The crystal count comes from GameControl at each draw.
		int n_crystal = GameControl.GetCurrentLevelCrystalVal();
		// A big crystal replaces the small ones when wnd_flag_win_big_crystal is set.
		if(wnd_flag_win_big_crystal) DrawTxtr(wnd_rect_win_big_cristal, txtr_big_crystal_icon);
		else {
			// A count of 1 shows the middle crystal, 2 shows the two sides, and 3 or more shows
			// all three.
			if(n_crystal == 1 || n_crystal >= 3) DrawTxtr(wnd_rect_win_cristal2, wnd_txtr_win_cristal);
			if(n_crystal >= 2) {
				DrawTxtr(wnd_rect_win_cristal1, wnd_txtr_win_cristal);
				DrawTxtr(wnd_rect_win_cristal3, wnd_txtr_win_cristal);
			}
		}
		DrawTxtr(wnd_rect_win_gold_rush_limit_frame_big, wnd_txtr_win_frame_big);
		DrawTxtr(wnd_rect_win_limit_plus_white, wnd_txtr_win_plus_white);
		DrawTxtr(wnd_rect_win_golden_bars_max, wnd_txtr_win_golden_bars_max);
		DrawTxtr(wnd_rect_win_frame_big, wnd_txtr_win_frame_big);
		// The score rect is kept in raw percents, hence RawRect.
		DrawTxt(RawRect(wndRect, wnd_rect_win_score), wnd_int_win_money.ToString(), txtset_control);
		DrawTxtr(wnd_rect_win_gold_bars, wnd_txtr_win_golden_bars);
		DrawBtn(wnd_rect_close, wnd_rect_close_min, wnd_txtr_win_close, flag_perekat_close);
	}

	// "lost_game": restart, three waves back (dimmed without house 9), home.
	void DrawWndLostGame() {
		DrawTxtr(wndRect, wnd_txtr_fon);
		DrawBtn(wnd_rect_lost_restart, wnd_rect_lost_restart_min, wnd_txtr_lost_restart, flag_perekat_lost_restart);
		// Alpha 0.5 marks the three-waves-back button unavailable when flag_lost_game_house_time
		// is false.
		GUI.color = new Color(1f, 1f, 1f, flag_lost_game_house_time ? 1f : 0.5f);
		// The pressed look needs the house flag too, so an unavailable button never looks pushed.
		DrawBtn(wnd_rect_lost_x3, wnd_rect_lost_x3_min, wnd_txtr_lost_x3, flag_perekat_lost_x3 && flag_lost_game_house_time);
		GUI.color = Color.white;
		DrawBtn(wnd_rect_lost_home, wnd_rect_lost_home_min, wnd_txtr_lost_home, flag_perekat_lost_home);
	}
}
