/*
 * Runs frame-by-frame UI animations as Unity coroutines on the partial TouchControl component.
 * These are a fading loading screen that frees the map and switches scenes, a slide-in/out and
 * grow-and-expand animation for the crystal conversion indicator, and a sliding librarium
 * selection window with touch handling. Each coroutine yields once per frame and runs while its
 * own bool field, or for the librarium wndView, stays set. Layout rects are rebuilt every frame
 * through wndCoord from percentages of the screen or of a parent rect, then shifted by a shared
 * vertical offset. The indicator coroutines share f_coord_indicator, f_coord_convert_indicator and
 * flag_menu_convert_crystal, so the state one leaves behind is where the next starts.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour {

	/// <summary>
	/// Fades the loading overlay in. Once it is fully opaque, it frees the current map, records the
	/// requested level and type in PlayerPrefs and loads "empty_scene".
	/// </summary>
	IEnumerator LoadingLevelRoutine(int n_level, int n_type) {
		float f_current_fade = 0.0f;
		float f_fade_end = 1.0f;
		// The Lerp factor is taken once from the first frame's deltaTime, so later changes in
		// frame time do not change the fade speed; at 0.016 s it is 0.08 per frame.
		float f_time_fade = 5.0f * Time.deltaTime;
		Color txtr_cl_loading = gtLoading.color;
		Transform tform_fade = gtFade.transform;
		// Collapses both the fade and loading transforms to zero position and scale before the
		// loading texture is shown.
		tform_fade.localScale = tform_fade.position = gtLoading.transform.localScale = gtLoading.transform.position = tform_fade.localScale = tform_fade.position = Vector3.zero;
		
		// This full alpha is overwritten within the same frame, because the first loop pass runs
		// before the first yield and sets alpha to the first Lerp step.
		txtr_cl_loading.a = 1.0f;
		gtLoading.color = txtr_cl_loading;
		gtLoading.enabled = true;
		
		// The hint and extra text rects take bands of the full screen, given as percentage bounds
		// to wndCoord.
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_screen_start_level_hint_text, 20, 60, 83, 80, false);
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_screen_start_level_add_text, 20, 85, 83, 95, false);
		// Index of the help hint shown on the loading screen, stored per save slot and defaulting
		// to 0.
		int n_current_loading_screen_help = PlayerPrefs.GetInt(nSlot+"_current_loading_screen_help", 0);
		wndView = "screen_start_level";
		
		// Music and sound toggle rects, each with a full-size and a slightly smaller variant.
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_game_start_music_off, 120, 87, 4, true);
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_game_start_music_off_min, 120, 86, 3, true);
		
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_game_start_sound_off, 120, 80, 4, true);
		wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out wnd_rect_game_start_sound_off_min, 120, 79, 3, true);
		
		loadingLevelRoutine = true;
		// Each pass moves alpha a fraction of the remaining distance to 1. With a 0.08 factor it
		// passes 0.5 on about the 9th frame and gets within 0.01 of 1 after about 56 frames, when
		// the else branch takes over.
		while(loadingLevelRoutine) {
			// The 0.01 margin is needed because Lerp only approaches the target, so an exact
			// comparison with 1 could keep the fade running.
			if((f_current_fade + 0.01f) < f_fade_end) {
				f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
				txtr_cl_loading.a = f_current_fade;
				gtLoading.color = txtr_cl_loading;
				// The texts are fetched once the overlay is at least half opaque, and fetched
				// again every frame after that until the fade ends.
				if (f_current_fade >= (f_fade_end / 2)) {
					wnd_str_screen_start_level_hint_text = txt_base.GetText(0, n_current_loading_screen_help, "none");
					wnd_str_screen_start_level_add_text = txt_base.GetText(8, 10, "none");
				}
			}
			else {
				txtr_cl_loading.a = f_fade_end;
				gtLoading.color = txtr_cl_loading;
				// Each map object is destroyed only if present, then unreferenced assets are
				// released before the scene change.
				if (map_houses != null) Destroy(map_houses);
				if (path_map != null) Destroy(path_map);
				if (go_map != null) Destroy(go_map);
				if (go_clouds != null) Destroy(go_clouds);
	            Resources.UnloadUnusedAssets();
				PlayerPrefs.SetInt("game_level", n_level);
				PlayerPrefs.SetInt("game_type", n_type);
				// Builds a two-digit scene name: 7 gives "Level_07", 12 gives "Level_12", and 0 or
				// a negative value falls back to "Level_01".
				string str_load_level = n_level > 9 ? "Level_"+n_level: n_level > 0 ? "Level_0"+n_level: "Level_01";
				// Stores the combined font size so the start screen text can be sized the same way
				// after the scene change.
				PlayerPrefs.SetInt("current_size_screen_start", (txtset_screen_start.font_size+txtset_screen_start.font_size_koef));
				Application.LoadLevel("empty_scene");
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// Slides the conversion indicator in (visible true) or out (visible false) by easing
	/// f_coord_indicator. Each frame it rebuilds either the collapsed button layout or the expanded
	/// indicator layout, depending on flag_menu_convert_crystal.
	/// </summary>
	IEnumerator VisibleIndicatorRoutine(bool visible = false) {
		visibleIndicatorRoutine = true;

		// At triple time scale the step is divided by 3, so the slide keeps the same speed on
		// screen; the step is taken once, before the loop.
		float f_update_time = (Time.timeScale == 3.0f) ? Time.deltaTime/3.0f : Time.deltaTime;
		// A zero delta, as on a paused frame, falls back to the slot's stored frame time or to
		// 0.016.
		if(f_update_time == 0) f_update_time = PlayerPrefs.GetFloat(nSlot+"_default_fps", 0.016f);
		
		// Whether the indicator was left expanded is restored from PlayerPrefs for the current
		// slot.
		flag_menu_convert_crystal = (PlayerPrefs.GetInt(nSlot+"_game_visible_menu_convert_crystal", 0) == 1) ? true : false;
		// The price is the fixed price plus count times the increment: count 3, fixed 100 and
		// increment 20 give 160. A count of zero or less leaves the fixed price.
		if(GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3) {
			nCountCrystal	= PlayerPrefs.GetInt(GameControl.gameSlot+"_game_menu_crystal_count", 0);
			nFixPriceOneCrystal 	= PlayerPrefs.GetInt(GameControl.gameSlot+"_game_menu_crystal_fix_price", 0);
			nKoefCrystal		= PlayerPrefs.GetInt(GameControl.gameSlot+"_game_menu_crystal_koef", 0);
			nPrice	= nFixPriceOneCrystal;
			for(int i = 0; i < nCountCrystal; i++) {
				nPrice = nPrice + nKoefCrystal;
			}
		}
		
		// Finds the 0.00625-wide resolution band that holds device_resolution and uses band index
		// times 0.59375 as the y shift, about 95 × (resolution − 1). For example, 1.5 lands in
		// band 80 and gives a shift of 47.5. A resolution outside roughly 1.0 to 2.0 matches no
		// band, so the shift stays 0.
		float incriment_resolution = 0.00625f;
		float incriment_shift = 0.59375f;
		float temp_resolution = 1.000f;
		float temp_shift = 0.000f;
		float f_convert_indicator_shift_y = temp_shift;
		while(temp_resolution <= 2.000f) {
			if(screen_resolution.device_resolution >= temp_resolution && screen_resolution.device_resolution < temp_resolution + incriment_resolution) {
				f_convert_indicator_shift_y = temp_shift;
				break;
			}
			temp_resolution = temp_resolution + incriment_resolution;
			temp_shift = temp_shift + incriment_shift;
		}
		// Each frame eases the offset toward 0 when showing, or toward f_coord_indicator_hide when
		// hiding. It stops within 0.2 of 0, or within 1 of the hide value.
		while(visibleIndicatorRoutine) {
			if(visible) {
				f_coord_indicator = Mathf.Lerp(f_coord_indicator, 0.0f, 5.0f * f_update_time);
				if(f_coord_indicator <= 0.2f) visibleIndicatorRoutine = false;
			}
			else {

				f_coord_indicator = Mathf.Lerp(f_coord_indicator, f_coord_indicator_hide, 5.0f * f_update_time);
				if(f_coord_indicator >= f_coord_indicator_hide - 1.0f) visibleIndicatorRoutine = false;
			}
			f_coord_convert_indicator = f_coord_indicator;
			// The vertical bounds are percentages scaled by resolution and pulled back by the band
			// shift. At 1.5 the factor is 2.2, giving start1 = 95.5·1.5 − 47.5 = 95.75 and end1 =
			// 90.1·1.5 − 47.5 = 87.65; at 1.0 they are 95.7 and 90.3.
			float f_temp_koef1 = (screen_resolution.device_resolution >= 1.399 && screen_resolution.device_resolution < 1.7) ? 2.2f : 2.0f;
			float f_y_start1 = 97.7f*screen_resolution.device_resolution- f_temp_koef1*screen_resolution.device_resolution-f_convert_indicator_shift_y;
			float f_y_end1 = 97.7f*screen_resolution.device_resolution- (f_temp_koef1+5.4f)*screen_resolution.device_resolution-f_convert_indicator_shift_y;
			float f_temp_koef2 = (screen_resolution.device_resolution > 1.7 || screen_resolution.device_resolution < 1.1) ? 97.1f : 96.8f;
			float f_y_start2 = f_temp_koef2*screen_resolution.device_resolution-f_temp_koef1*screen_resolution.device_resolution-f_convert_indicator_shift_y;
			float f_y_end2 = f_temp_koef2*screen_resolution.device_resolution- (f_temp_koef1+3.95f)*screen_resolution.device_resolution-f_convert_indicator_shift_y;
			// The child rects are laid out inside the frame rect, so the frame must be computed
			// first; all parts then get the same offset so they move together.
			if(!flag_menu_convert_crystal) {
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_button_frame, 81.1f, f_y_start1, 66.0f, f_y_end1, true);
					wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_gold, 94.5f, 108.0f, 35.0f, true);
					wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_arrow, 54.2f, 76.4f, 16.7f, true);
					wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_icon, 35.8f, 123.0f, 32, true);	
				rect_convert_crystal_button_frame.y = rect_convert_crystal_button_frame.y - f_coord_convert_indicator;
					rect_convert_crystal_button_gold.y = rect_convert_crystal_button_gold.y - f_coord_convert_indicator;
					rect_convert_crystal_button_arrow.y = rect_convert_crystal_button_arrow.y - f_coord_convert_indicator;
					rect_convert_crystal_button_icon.y = rect_convert_crystal_button_icon.y - f_coord_convert_indicator;
			}
			else {
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_frame, 94.85f, f_y_start2, 59.3f, f_y_end2, true);
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_frame_click, 80.0f, f_y_start2, 58.0f, f_y_end2, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_crst_plus, 58.0f, 80.0f, 6.8f, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_crst_one, 53.5f, 80.0f, 6.8f, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_gb_counter, 57.4f, 80.0f, 6.8f, true);
					// The gold bars and buy rects are placed on the full screen rather than inside
					// the frame, but still get the same offset below.
					wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_gold_bars, 67.3f, 95.9f, 5.3f, true);
					wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_button_buy, 61.3f, 94.8f, 3.35f, true);
				rect_convert_crystal_indicator_frame.y = rect_convert_crystal_indicator_frame.y - f_coord_convert_indicator;
				rect_convert_crystal_indicator_frame_click.y = rect_convert_crystal_indicator_frame_click.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_crst_plus.y = rect_convert_crystal_indicator_crst_plus.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_crst_one.y = rect_convert_crystal_indicator_crst_one.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_gb_counter.y = rect_convert_crystal_indicator_gb_counter.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_gold_bars.y = rect_convert_crystal_indicator_gold_bars.y - f_coord_convert_indicator;
					rect_convert_crystal_button_buy.y = rect_convert_crystal_button_buy.y - f_coord_convert_indicator;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Turns the collapsed conversion button into the full indicator. The frame grows over several
	/// frames, then the indicator eases in from 300 units away from its resting position.
	/// </summary>
	IEnumerator TransformConvertIndicatorRoutine() {
		transformConvertIndicatorRoutine = true;
		// The time step and band shift are worked out as in VisibleIndicatorRoutine, once, before
		// the loop.
		float f_update_time = (Time.timeScale == 3.0f) ? Time.deltaTime/3.0f : Time.deltaTime;
		if(f_update_time == 0) f_update_time = PlayerPrefs.GetFloat(nSlot+"_default_fps", 0.016f);
		
		float incriment_resolution = 0.00625f;
		float incriment_shift = 0.59375f;
		float temp_resolution = 1.000f;
		float temp_shift = 0.000f;
		float f_convert_indicator_shift_y = temp_shift;
		while(temp_resolution <= 2.000f) {
			if(screen_resolution.device_resolution >= temp_resolution && screen_resolution.device_resolution < temp_resolution + incriment_resolution) {
				f_convert_indicator_shift_y = temp_shift;
				break;
			}
			temp_resolution = temp_resolution + incriment_resolution;
			temp_shift = temp_shift + incriment_shift;
		}
		// These bounds stay fixed for the whole animation, since device_resolution is read only
		// here.
		float f_temp_koef1 = (screen_resolution.device_resolution >= 1.399 && screen_resolution.device_resolution < 1.7) ? 2.2f : 2.0f;
		float f_y_start1 = 97.7f*screen_resolution.device_resolution- f_temp_koef1*screen_resolution.device_resolution-f_convert_indicator_shift_y;
		float f_y_end1 = 97.7f*screen_resolution.device_resolution- (f_temp_koef1+5.4f)*screen_resolution.device_resolution-f_convert_indicator_shift_y;
		float f_temp_koef2 = (screen_resolution.device_resolution > 1.7 || screen_resolution.device_resolution < 1.1) ? 97.1f : 96.8f;
		float f_y_start2 = f_temp_koef2*screen_resolution.device_resolution-f_temp_koef1*screen_resolution.device_resolution-f_convert_indicator_shift_y;
		float f_y_end2 = f_temp_koef2*screen_resolution.device_resolution- (f_temp_koef1+3.95f)*screen_resolution.device_resolution-f_convert_indicator_shift_y;
		// Moves the expanded rects and the offset 300 units along y, so the expanded parts stay
		// displaced while the button grows. The expanded branch later rebuilds these rects and
		// lets the offset ease back to 0.
		rect_convert_crystal_indicator_frame_click.y += 300;
		rect_convert_crystal_indicator_frame.y += 300;
		rect_convert_crystal_indicator_crst_plus.y += 300;
		rect_convert_crystal_indicator_crst_one.y += 300;
		rect_convert_crystal_indicator_gb_counter.y += 300;
		rect_convert_crystal_indicator_gold_bars.y += 300;
		rect_convert_crystal_button_buy.y += 300;
		f_coord_convert_indicator += 300;
		
		// The frame gains 0.5 horizontally and 0.25 vertically per frame, reaching 8.0 after 16
		// frames and 3.75 after 15. On frame 16 both exceed their limits and the flag flips, so
		// the expanded branch starts the next frame.
		float f_koef_convert_frame_horizontal = 0.0f;
		float f_koef_convert_frame_vertical = 0.0f;
		float f_koef_zoom = 1.0f;
		while(transformConvertIndicatorRoutine) {
			// Zoom is subtracted from each child's size, and a child is skipped once its size
			// would go negative. At most 16 growth frames run, leaving zoom at 13.8, so every
			// child is still recomputed; the arrow, for example, ends at 16.7 − 13.8 = 2.9.
			f_koef_zoom = f_koef_zoom + 0.80f;
			if(f_koef_convert_frame_horizontal < 7.55f) f_koef_convert_frame_horizontal = f_koef_convert_frame_horizontal + 0.5f;
			if(f_koef_convert_frame_vertical < 3.525f) f_koef_convert_frame_vertical = f_koef_convert_frame_vertical + 0.25f;
			if(!flag_menu_convert_crystal) {
				if(f_koef_convert_frame_horizontal > 7.55f && f_koef_convert_frame_vertical > 3.525f) flag_menu_convert_crystal = true;
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_button_frame, 81.1f-f_koef_convert_frame_horizontal, f_y_start1-f_koef_convert_frame_vertical, 66.0f+f_koef_convert_frame_horizontal, f_y_end1+f_koef_convert_frame_vertical, true);
					if(35.0f-f_koef_zoom >= 0.0f) wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_gold, 94.5f, 108.0f, 35.0f-f_koef_zoom, true);
					if(16.7f-f_koef_zoom >= 0.0f) wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_arrow, 54.2f, 76.4f, 16.7f-f_koef_zoom, true);
					if(32.0f-f_koef_zoom >= 0.0f) wndCoord(rect_convert_crystal_button_frame, out rect_convert_crystal_button_icon, 35.8f, 123.0f, 32.0f-f_koef_zoom, true);
			}
			else {
				// Starting from exactly 300, a 0.08 factor needs about 88 frames to fall to 0.2
				// and end the routine.
				f_coord_convert_indicator = Mathf.Lerp(f_coord_convert_indicator, 0.0f, 5.0f * f_update_time);
				if(f_coord_convert_indicator <= 0.2f) transformConvertIndicatorRoutine = false;
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_frame, 94.85f, f_y_start2, 59.3f, f_y_end2, true);
				wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_frame_click, 80.0f, f_y_start2, 58.0f, f_y_end2, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_crst_plus, 58.0f, 80.0f, 6.8f, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_crst_one, 53.5f, 80.0f, 6.8f, true);
					wndCoord(rect_convert_crystal_indicator_frame, out rect_convert_crystal_indicator_gb_counter, 57.4f, 80.0f, 6.8f, true);
					wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_indicator_gold_bars, 67.3f, 95.9f, 5.3f, true);
					wndCoord(new Rect(0.0f, 0.0f, Screen.width, Screen.height), out rect_convert_crystal_button_buy, 61.3f, 94.8f, 3.35f, true);
				rect_convert_crystal_indicator_frame.y = rect_convert_crystal_indicator_frame.y - f_coord_convert_indicator;
				rect_convert_crystal_indicator_frame_click.y = rect_convert_crystal_indicator_frame_click.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_crst_plus.y = rect_convert_crystal_indicator_crst_plus.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_crst_one.y = rect_convert_crystal_indicator_crst_one.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_gb_counter.y = rect_convert_crystal_indicator_gb_counter.y - f_coord_convert_indicator;
					rect_convert_crystal_indicator_gold_bars.y = rect_convert_crystal_indicator_gold_bars.y - f_coord_convert_indicator;
					rect_convert_crystal_button_buy.y = rect_convert_crystal_button_buy.y - f_coord_convert_indicator;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Public entry point that starts WndLibrariumRoutine on this component with the given step.
	/// </summary>
	public void ViewLibrarium(float f_update_time = 0) {
		StartCoroutine(WndLibrariumRoutine(f_update_time));
	}
	
	/// <summary>
	/// Shows the librarium selection window. It drops in from above with an overshoot and waits for
	/// a tap on one of two sections or a close. It then either hands over to the chosen section's
	/// coroutine or slides back out.
	/// </summary>
	IEnumerator WndMapLibrariumRoutine(float f_update_time = 0) {
		// The argument is replaced by a fixed 0.016 step, so the per-frame animation speed does
		// not depend on the caller.
		f_update_time = 0.016f;
		
		// Both section flags are cleared here and set by the tap handlers; state 5 waits for them
		// to clear again.
		flag_monster_start_menu = flag_librarium_start_menu = false;
		
		wnd_txtr_select_librarium_fon = (Texture2D)Resources.Load("Librarium/librarium_select", typeof(Texture2D));
		wnd_txtr_select_librarium_close = (Texture2D)Resources.Load("main_gui/button_cross", typeof(Texture2D));
		str_select_librarium_header_window = txt_base.GetText(8, 11, "none");
		str_select_librarium_header_first = txt_base.GetText(8, 12, "none");
		str_select_librarium_header_second = txt_base.GetText(8, 13, "none");
		str_select_librarium_description_first = txt_base.GetText(8, 14, "none");
		str_select_librarium_description_second = txt_base.GetText(8, 15, "none");
		float f_wnd_margin_width = 0.2f;
		float f_wnd_margin_top = 0.15f;
		Vector2 v2_aspect = new Vector2(4.0f, 3.0f);
		// The window opens only if TestWndRes accepts "select_librarium"; otherwise the routine
		// goes straight to the final wndView check.
		if(f_update_time != 0 && TestWndRes("select_librarium")) {
			wndView = "select_librarium";
			// A new fade is started only if none is running, so fades are not stacked.
			if(!flag_fade_routine) StartCoroutine(fadeRoutine(true, f_update_time));
			// Named devices get fixed margin changes, and the empty branches keep the defaults.
			// Other devices widen the side margin by 0.01 per 0.1 of resolution from 1.1, so 1.45
			// gives 0.24.
			if(screen_resolution.str_name_device == "iPadA") {
			
			}
			else if(screen_resolution.str_name_device == "iPad/2") {
			
			}
			else if(screen_resolution.str_name_device == "iPhone5") {
				f_wnd_margin_top = f_wnd_margin_top - 0.1f;
			}
			else if(screen_resolution.str_name_device == "iPhone4") {
				f_wnd_margin_width = f_wnd_margin_width + 0.05f;
			}
			else if(screen_resolution.device_resolution >= 1.10f && screen_resolution.device_resolution <= 1.1999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.01f;
			}
			else if(screen_resolution.device_resolution >= 1.20f && screen_resolution.device_resolution <= 1.2999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.02f;
			}
			else if(screen_resolution.device_resolution >= 1.30f && screen_resolution.device_resolution <= 1.3999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.03f;
			}
			else if(screen_resolution.device_resolution >= 1.40f && screen_resolution.device_resolution <= 1.4999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.04f;
			}
			else if(screen_resolution.device_resolution >= 1.50f && screen_resolution.device_resolution <= 1.5999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.05f;
			}
			else if(screen_resolution.device_resolution >= 1.60f && screen_resolution.device_resolution <= 1.6999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.06f;
			}
			else if(screen_resolution.device_resolution >= 1.70f && screen_resolution.device_resolution <= 1.7999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.07f;
			}
			else if(screen_resolution.device_resolution >= 1.80f && screen_resolution.device_resolution <= 1.8999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.08f;
			}
			else if(screen_resolution.device_resolution >= 1.90f && screen_resolution.device_resolution <= 1.9999f) {
				f_wnd_margin_width = f_wnd_margin_width + 0.09f;
			}
			
			// With a width of 1024 and a margin of 0.2, x is 204.8, width is 614.4 and height is
			// 460.8 from the 4:3 ratio. y starts one screen height less than the resting y, so the
			// window begins off screen.
			float f_x_start = Screen.width*f_wnd_margin_width;
			float f_x_end = Screen.width-Screen.width*f_wnd_margin_width;
			float f_y = Screen.height*f_wnd_margin_top-Screen.height;
			float f_width = f_x_end-f_x_start;
			float f_height = f_width/(v2_aspect.x/v2_aspect.y);
			wndRectSL = new Rect(f_x_start, f_y, f_width, f_height);
			
			// State machine: 1 drops past rest by 25, 2 settles back, 3 handles input, 4 slides
			// out, and 5 waits for the opened section to finish.
			int n_smooth_view = 1;
			float wnd_rect_normal_y = Screen.height*f_wnd_margin_top;
			float wnd_rect_hide_y = Screen.height*f_wnd_margin_top-Screen.height;
			while(wndView == "select_librarium" || wndView == "librarium") {
				if(n_smooth_view == 1) {
					// Aims 25 units past the resting y with a 0.32 factor and switches to state 2
					// once within 1 of that target, which produces the overshoot.
					wndRectSL.y = Mathf.Lerp(wndRectSL.y, wnd_rect_normal_y+25.0f, 20.0f*f_update_time);
					if(wndRectSL.y >= wnd_rect_normal_y+24.0f) n_smooth_view=2;
				}
				else if(n_smooth_view == 2) {
					wndRectSL.y = Mathf.Lerp(wndRectSL.y, wnd_rect_normal_y, 10.0f*f_update_time);
					if(wndRectSL.y <= wnd_rect_normal_y+1.0f) n_smooth_view=3;
				}
				else if(n_smooth_view == 3) {
					if(Input.GetKeyDown(KeyCode.Escape) && wndView == "select_librarium") {
						n_smooth_view = 4;
						if(!flag_fade_routine) StartCoroutine(fadeRoutine(false, f_update_time));
					}
					// Only single-touch input is handled. While the finger is down or moving, the
					// close button's pressed flag follows whether it is over the button, using the
					// larger close rect on iPhone4 and iPhone5.
					if(Input.touchCount == 1 && wndView == "select_librarium") {
       					touch0 = Input.GetTouch(0);
						if(touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
							if(screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") {
								flag_perekat_select_librarium_close = ClickOnElement(wnd_rect_select_librarium_close_max, Input.mousePosition);
							}
							else {
								flag_perekat_select_librarium_close = ClickOnElement(wnd_rect_select_librarium_close, Input.mousePosition);
							}
						}
						else if(touch0.phase == TouchPhase.Ended) {
							// On release each target is tested separately, and a tap on the
							// monsters or towers area starts that section and moves to state 5.
							flag_perekat_select_librarium_close = flag_perekat_select_librarium_close = false;
						    if(ClickOnElement(wnd_rect_select_librarium_monsters, Input.mousePosition)) {
								AudioManager.PlaySound("click");
								flag_monster_start_menu = true;
								StartCoroutine(WndMonstersRoutine(false, f_update_time));
								n_smooth_view = 5;
							}
							if(ClickOnElement(wnd_rect_select_librarium_towers, Input.mousePosition)) {
								AudioManager.PlaySound("click");
								flag_librarium_start_menu = true;
								StartCoroutine(WndLibrariumRoutine(f_update_time));
								n_smooth_view = 5;
							}
							// Because && binds tighter than ||, the normal close rect and any tap
							// outside wndRectSL close the window on every device. The larger rect
							// adds to these only on iPhone4 and iPhone5.
							if((screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") && ClickOnElement(wnd_rect_select_librarium_close_max, Input.mousePosition)
							|| (ClickOnElement(wnd_rect_select_librarium_close, Input.mousePosition) || !ClickOnElement(wndRectSL, Input.mousePosition))) {
								AudioManager.PlaySound("click");						
								n_smooth_view = 4;
								if(!flag_fade_routine) StartCoroutine(fadeRoutine(false, f_update_time));
							}
						}
					}
				}
				else if(n_smooth_view == 4) {
					// Once within 1 of the hidden y, wndView becomes "close_window", which ends
					// the loop.
					wndRectSL.y = Mathf.Lerp(wndRectSL.y, wnd_rect_hide_y, 10.0f*f_update_time);
					if(wndRectSL.y <= wnd_rect_hide_y+1.0f) wndView = "close_window";
				}
				else if(n_smooth_view == 5 && !flag_monster_start_menu && !flag_librarium_start_menu) {
					// Leaves the routine without resetting wndView, so the opened section keeps
					// control of it.
					yield break;
				}
				
				// The child rects are recomputed from wndRectSL after every state step, so they
				// follow the window as it slides.
				wndCoord(wndRectSL, out wnd_rect_select_librarium_header_window, 30.0f, 17f, 67.0f, 25.0f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_header_first, 16.0f, 22.0f, 26.6f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_monsters, 16.0f, 44.0f, 26.6f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_description_first, 8.0f, 80.0f, 50.0f, 95.0f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_header_second, 57.4f, 22.0f, 26.6f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_towers, 57.4f, 44.0f, 26.6f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_description_second, 50.0f, 80.0f, 90.0f, 95.0f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_close, 92.0f, 23.0f, 5.5f, false);
				wndCoord(wndRectSL, out wnd_rect_select_librarium_close_min, 93.0f, 24.0f, 4.5f, false);
				wndCoordMax(wndRectSL, out wnd_rect_select_librarium_close_max, 93.0f, 24.0f, 4.5f, false);
				yield return null;
			}
		}
		// Resets the view only when the window closed itself; an exit from state 5 never reaches
		// this line.
		if(wndView == "close_window") wndView = "none";
	}
	
	
}
