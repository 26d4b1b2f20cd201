using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour {

	// Window layout. Numbers are percent of the parent rect: x of its width, y of its height, from its
	// left/top edges, or from its right/bottom edges when flag_from_right_bottom is set. A corner pair
	// given in the wrong order gives a negative size (a mirrored draw; ClickOnElement accepts it).
	public static void RectInParent(Rect parent, out Rect r, float x1, float y1, float x2, float y2, bool flag_from_right_bottom) {
		if(flag_from_right_bottom) {
			x1 = 100f - x1; y1 = 100f - y1; x2 = 100f - x2; y2 = 100f - y2;
		}
		r = new Rect(parent.x + parent.width * x1 / 100f, parent.y + parent.height * y1 / 100f, parent.width * (x2 - x1) / 100f, parent.height * (y2 - y1) / 100f);
	}

	// Corners (x1, y1) and (x2, y2).
	void wndCoord(Rect parent, out Rect r, float x1, float y1, float x2, float y2, bool flag = false) {
		RectInParent(parent, out r, x1, y1, x2, y2, flag);
	}

	// A square whose side is size percent of the parent's width, its top-left corner at (x, y).
	void wndCoord(Rect parent, out Rect r, float x, float y, float size, bool flag = false) {
		RectInParent(parent, out r, x, y, x, y, flag);
		r.width = r.height = parent.width * size / 100f;
	}

	// As wndCoord, half as high as wide (buttons, ribbons, slot panels).
	public void wndCoordHalfWidth(Rect parent, out Rect r, float x, float y, float size, bool flag) {
		wndCoord(parent, out r, x, y, size, flag);
		r.height = r.width / 2f;
	}

	// The larger touch zone of a small button: the same square, twice the side, around the same centre.
	void wndCoordMax(Rect parent, out Rect r, float x, float y, float size, bool flag) {
		wndCoord(parent, out r, x, y, size, flag);
		r = new Rect(r.x - r.width / 2f, r.y - r.height / 2f, r.width * 2f, r.height * 2f);
	}

	void OnEnable() {
		// The start-game background belongs to the first 5 s after launch (Start); any later entry finds it done.
		if(Time.time >= 5f) flag_start_game_background = false;
	}

	// Level points and paths of the map. Waits for the first Update, when every map script has started.
	bool InitMapPoint(int n_slot) {
		if(flag_start_in_update || path_map_script == null) {
			flag_init_ribon_point_on_map = true;
			return false;
		}
		// A level opened by the last battle gets its path drawn (PathMapAnimation also opens 9 after 7).
		int n_anim_level = PlayerPrefs.GetInt(n_slot + "_animation_map_path", 0);
		for(int i = 1; i <= 12; i++) {
			if(PlayerPrefs.GetInt(n_slot + "_level_open_" + i) != 1 || (i == 9 && n_anim_level == 7)) continue;
			if(i == n_anim_level) {
				path_map_script.VisiblePoint(array_level_points[i], i, true);
			}
			else {
				int n_stars = PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_1");
				path_map_script.VisiblePoint(array_level_points[i], i, false, n_stars == 0, PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_2") != 0, PlayerPrefs.GetInt(n_slot + "_level_win_" + i + "_3") != 0, n_stars);
			}
		}
		PlayerPrefs.SetInt(n_slot + "_animation_map_path", 0);
		return true;
	}

	// Houses 2..9 of the capital: built ones at their level (3 stars + level), the others ruined.
	bool InitHousesPoint(int n_slot) {
		if(flag_start_in_update) {
			flag_init_houses_on_map = true;
			return false;
		}
		map_houses_script = map_houses.GetComponent<MapHousesAnimation>();
		for(int n = 2; n <= 9; n++) {
			string str_key = n_slot + "_house_" + n;
			if(PlayerPrefs.GetInt(str_key + "_button_build") == 1) {
				int n_stars = PlayerPrefs.GetInt(str_key + "_easy_interface") == 1 ? 0 : 3 + PlayerPrefs.GetInt(str_key + "_current_lvl");
				map_houses_script.SetHouseState(n, true, true, n_stars);
			}
			else {
				map_houses_script.ResetHouseState(n);
			}
		}
		return true;
	}

	// Librarium: the 42 towers (state, price, texts) and the window's art.
	bool InitLibrarium(int n_slot) {
		string[] arr_str_name = { "seal", "slow", "destr", "ballista", "cannon", "steam" };
		System.Func<string, Texture2D> load = s => (Texture2D)Resources.Load(s, typeof(Texture2D));
		// Levels 4..7 of the magic books (0..2) need house 3, of the mechanic books (3..5) house 2.
		bool flag_magic = PlayerPrefs.GetInt(n_slot + "_house_3_button_build") == 1;
		bool flag_factory = PlayerPrefs.GetInt(n_slot + "_house_2_button_build") == 1;
		tower_state.Clear();
		for(int i = 1; i <= 42; i++) {
			StructTowerState ts = new StructTowerState();
			ts.n_number = i;
			ts.n_bookmark = PlayerPrefs.GetInt(n_slot + "_tower_bookmark_" + i);
			ts.n_level = PlayerPrefs.GetInt(n_slot + "_tower_level_" + i);
			if(ts.n_bookmark < 1 || ts.n_bookmark > 6 || ts.n_level < 1 || ts.n_level > 7) continue;
			int b = ts.n_bookmark - 1, l = ts.n_level - 1;
			ts.n_cost = PlayerPrefs.GetInt(n_slot + "_tower_cost_" + i);
			ts.str_damage = PlayerPrefs.GetString(n_slot + "_tower_damage_" + i);
			ts.str_overcharge = PlayerPrefs.GetString(n_slot + "_tower_overcharge_" + i);
			ts.str_accuracy = PlayerPrefs.GetString(n_slot + "_tower_accuracy_" + i);
			// Text topic 4 lists name/description pairs: mechanic books first, then magic, each book's
			// levels 1..3, then all books' levels 4..7.
			int n_line = (b < 3 ? 42 : 0) + (l < 3 ? (b % 3) * 6 + l * 2 : 18 + (b % 3) * 8 + (l - 3) * 2);
			ts.str_header = txt_base.GetText(4, n_line);
			ts.str_description = txt_base.GetText(4, n_line + 1);
			if(l >= 3 && !(b < 3 ? flag_magic : flag_factory)) ts.str_state = "locked";
			else ts.str_state = PlayerPrefs.GetInt(n_slot + "_tower_open_" + i) == 1 ? "open" : "close";
			tower_state.Add(ts);
			build_tower_state[b, l] = ts.str_state;
		}
		// Icons [closed, open]; book pages: 0 big picture, 1 icon, 2.. the parts it is built from.
		for(int b = 0; b < 6; b++) {
			for(int l = 0; l < 7; l++) {
				string str_tower = arr_str_name[b] + "_" + (l + 1);
				wnd_txtr_tower_icons[b, l, 0] = load("Librarium/tower_icons/" + str_tower + "_off");
				wnd_txtr_tower_icons[b, l, 1] = load("Librarium/tower_icons/" + str_tower + "_on");
				int n_pages = l == 0 ? 3 : l % 2 == 1 ? 4 : 5;
				for(int k = 0; k < n_pages; k++) {
					wnd_texture_tower_book[b, l, k] = k == 1 ? wnd_txtr_tower_icons[b, l, build_tower_state[b, l] == "open" ? 1 : 0] : load("Librarium/book/" + str_tower + "_" + k);
				}
			}
			wnd_txtr_bookmark_imp[b] = load("Librarium/bookmarks/" + arr_str_name[b] + "_imp");
		}
		wnd_txtr_seal_bkmrk_on = load("Librarium/bookmarks/seal_on"); wnd_txtr_seal_bkmrk_off = load("Librarium/bookmarks/seal_off");
		wnd_txtr_slow_bkmrk_on = load("Librarium/bookmarks/slow_on"); wnd_txtr_slow_bkmrk_off = load("Librarium/bookmarks/slow_off");
		wnd_txtr_destr_bkmrk_on = load("Librarium/bookmarks/destr_on"); wnd_txtr_destr_bkmrk_off = load("Librarium/bookmarks/destr_off");
		wnd_txtr_ballista_bkmrk_on = load("Librarium/bookmarks/ballista_on"); wnd_txtr_ballista_bkmrk_off = load("Librarium/bookmarks/ballista_off");
		wnd_txtr_cannon_bkmrk_on = load("Librarium/bookmarks/cannon_on"); wnd_txtr_cannon_bkmrk_off = load("Librarium/bookmarks/cannon_off");
		wnd_txtr_steam_bkmrk_on = load("Librarium/bookmarks/steam_on"); wnd_txtr_steam_bkmrk_off = load("Librarium/bookmarks/steam_off");
		wnd_txtr_font_gold = load("LevelGUI/font_gold");
		wnd_txtr_goldbars = load("LevelGUI/gold_bars");
		wnd_txtr_close = load("main_gui/button_cross");
		wnd_txtr_page_left = load("Librarium/page_left");
		wnd_txtr_page_right = load("Librarium/page_right");
		wnd_txtr_page_head = load("Librarium/page_head");
		wnd_txtr_plus = load("Librarium/plus");
		wnd_txtr_select_frame = load("Librarium/select_frame");
		wnd_txtr_stats_back = load("Librarium/stats_back");
		wnd_txtr_goldbars_galka = load("Librarium/goldbars_galka");
		wnd_txtr_goldcost_back = load("Librarium/goldcost_back");
		wnd_txtr_grid = load("Librarium/grid");
		wnd_txtr_magic_locked_image = load("Librarium/magic_locked");
		wnd_txtr_factory_locked_image = load("Librarium/factory_locked");
		return true;
	}

	// Dissolves the clouds over the open regions once the level points are up and no window covers the
	// map. Clouds already cleared in this slot were hidden at once by Start/Update.
	IEnumerator OffCloudsRoutine() {
		flag_off_clouds_routine = true;
		while(flag_init_ribon_point_on_map || wndView != "none") yield return null;
		if(clouds_main_menu != null) {
			for(int i = 1; i <= clouds_main_menu.level_num; i++) {
				if(PlayerPrefs.GetInt(nSlot + "_level_open_" + i) == 1) clouds_main_menu.DissolutionCloudPoint(i, true);
			}
		}
		flag_off_clouds_routine = false;
	}

	// Every 2 s: when the screen is no longer the size the camera was fitted to (a resumed app, a
	// rotated or resized screen), fits the camera options again and keeps the view inside the new limits.
	void AppTestAndRestoreState() {
		if(screen_resolution.main_menu_resolution.x == Screen.width && screen_resolution.main_menu_resolution.y == Screen.height) return;
		Vector3 v3_pos = camera_transform.position;
		float f_zoom = Camera.main.orthographicSize;
		// SetCameraOptions adds 9 to this size on every fit by ratio.
		if(screen_resolution.str_name_device == string.Empty) txtset_screen_start.font_size -= 9;
		SetCameraOptions(Screen.width, Screen.height);
		f_zoom = Mathf.Clamp(f_zoom, ortho_size_min, ortho_size_max);
		Camera.main.orthographicSize = f_zoom;
		// The same limits as a pinch to this zoom.
		if(mapMainMenu) {
			current_top = screen_resolution.v2_main_menu_max.x + ortho_size_max - f_zoom;
			current_right = (screen_resolution.v2_main_menu_min.y / screen_resolution.main_menu_zoom_min) * (ortho_size_max - f_zoom);
			current_bottom = -(current_top - cam_init_pos.z * 2f);
		}
		else {
			current_top = screen_resolution.v2_game_max.x + ortho_size_max - f_zoom;
			current_right = (screen_resolution.v2_game_min.y / screen_resolution.game_zoom_min) * (ortho_size_max - f_zoom);
			current_bottom = -current_top;
		}
		current_left = -current_right;
		v3_pos.x = Mathf.Clamp(v3_pos.x, current_left, current_right);
		v3_pos.z = Mathf.Clamp(v3_pos.z, current_bottom, current_top);
		camera_transform.position = v3_pos;
		if(overlay_camera) {
			overlay_camera.transform.position = v3_pos;
			overlay_camera.camera.orthographicSize = f_zoom;
		}
	}
}
