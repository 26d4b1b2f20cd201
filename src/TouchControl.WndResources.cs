/*
 * Checks, before a named game window is drawn, that the textures it needs are assigned on this
 * component. TestWndRes picks one branch by comparing the window-type string, then tests that
 * window's texture fields and texture arrays for null. At the first gap it logs an error with the
 * window's label and a number, and returns false. Some entries are optional depending on state
 * held in other fields: tower lock state, monster chart flags and the insufficient-resources image
 * flag. The method only reads the partial class's shared fields and changes none of them.
 */
using UnityEngine;

public partial class TouchControl : MonoBehaviour {

/// <summary>
/// Returns true when every texture required for wnd_type is present, and false after logging the
/// first missing one. Only the branch matching wnd_type runs. A string that matches no branch falls
/// through to true, so a misspelled type passes silently. The fields are Unity objects, so a
/// texture that has been destroyed also compares equal to null here.
/// </summary>
private bool TestWndRes(string wnd_type) { 
	// START GAME
	if(wnd_type == "start") {
		// The combined condition only decides whether any texture is missing; the else-if chain
		// below then picks which one to report.
		if(wnd_txtr_fon == null || 
		   wnd_txtr_game_start_apple_g_center == null || 
		   wnd_txtr_game_start_eng == null || 
		   wnd_txtr_game_start_rus == null || 
		   wnd_txtr_game_start_slot_button == null || 
		   wnd_txtr_game_start_sound_off == null || 
		   wnd_txtr_game_start_music_off == null) {	
			// The logged number is the value the chain assigns to the first null field in chain
			// order. Here the values jump from 3 to 6, so num = 6 means wnd_txtr_game_start_rus.
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_game_start_apple_g_center == null)
				i = 2;
			else if(wnd_txtr_game_start_eng == null)
				i = 3;
			else if(wnd_txtr_game_start_rus == null)
				i = 6;
			else if(wnd_txtr_game_start_slot_button == null)
				i = 7;
			else if(wnd_txtr_game_start_sound_off == null)
				i = 8;
			else if(wnd_txtr_game_start_music_off == null)
				i = 9;
			Debug.LogError("Assign a Texture in the inspector. Start; num = " + i);
			return false;
		}
	}
	//*************************************
	// START GAME
	else if(wnd_type == "start_slots") {
		// This branch checks the save-slot screen's textures, including the shared white font and
		// close button.
		if(wnd_txtr_slots_fon == null || 
		   wnd_txtr_slots_ribbon_gold == null ||
		   wnd_txtr_slots_ribbon_silvr == null ||
		   wnd_txtr_slots_cristal == null ||
		   wnd_txtr_slots_frame_big == null ||
		   wnd_txtr_slots_frame_long == null ||
		   wnd_txtr_slots_golden_bars == null ||
		   txtr_font_white == null ||
		   wnd_txtr_close == null) {	
			int i = 0;
			// The chain tests golden_bars (6) before frame_long (7), unlike the condition above.
			// If both are null, num = 6 is logged.
			if(wnd_txtr_slots_fon == null)
				i = 1;
			else if(wnd_txtr_slots_ribbon_gold == null)
				i = 2;
			else if(wnd_txtr_slots_ribbon_silvr == null)
				i = 3;
			else if(wnd_txtr_slots_cristal == null)
				i = 4;
			else if(wnd_txtr_slots_frame_big == null)
				i = 5;
			else if(wnd_txtr_slots_golden_bars == null)
				i = 6;
			else if(wnd_txtr_slots_frame_long == null)
				i = 7;
			else if(txtr_font_white == null)
				i = 8;
			else if(wnd_txtr_close == null)
				i = 9;
			Debug.LogError("Assign a Texture in the inspector. Start; num = " + i);
			return false;
		}
	}
	//*************************************
	// LEVELS
	else if(wnd_type == "levels") {
		// The level map needs the shared background and close textures plus both on/off states of
		// the three top buttons.
		if(wnd_txtr_fon == null || 
		   wnd_txtr_level_map == null || 
		   wnd_txtr_level_top_btn1_on == null || 
		   wnd_txtr_level_top_btn1_off == null || 
		   wnd_txtr_level_top_btn2_on == null || 
		   wnd_txtr_level_top_btn2_off == null || 
		   wnd_txtr_level_top_btn3_on == null || 
		   wnd_txtr_level_top_btn3_off == null || 
		   wnd_txtr_level_star == null || 
		   wnd_txtr_level_golden_bars == null || 
		   wnd_txtr_level_start == null || 
		   wnd_txtr_level_monstr_button == null || 
		   wnd_txtr_level_towers_button == null || 
		   wnd_txtr_close == null) {
			int i = 0;
			// Pairs run in on/off order, so num = 5 means button 2's "on" texture and num = 6
			// means its "off" texture.
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_level_map == null)
				i = 2;
			else if(wnd_txtr_level_top_btn1_on == null)
				i = 3;
			else if(wnd_txtr_level_top_btn1_off == null)
				i = 4;
			else if(wnd_txtr_level_top_btn2_on == null)
				i = 5;
			else if(wnd_txtr_level_top_btn2_off == null)
				i = 6;
			else if(wnd_txtr_level_top_btn3_on == null)
				i = 7;
			else if(wnd_txtr_level_top_btn3_off == null)
				i = 8;
			else if(wnd_txtr_level_star == null)
				i = 9;
			else if(wnd_txtr_level_golden_bars == null)
				i = 10;
			else if(wnd_txtr_level_start == null)
				i = 11;
			else if(wnd_txtr_level_monstr_button == null)
				i = 12;
			else if(wnd_txtr_level_towers_button == null)
				i = 13;
			else if(wnd_txtr_close == null)
				i = 14;
			Debug.LogError("Assign a Texture in the inspector. Levels; num = " + i);
			return false;
		}
	}
	//*************************************
	// SELECT LIBRARIUM
	else if(wnd_type ==  "select_librarium") {
		// The library-selection screen uses its own background and close textures rather than the
		// shared ones.
		if(wnd_txtr_select_librarium_fon == null || 
		   wnd_txtr_select_librarium_close == null) {
			int i = 0;
			if(wnd_txtr_select_librarium_fon == null)
				i = 1;
			else if(wnd_txtr_select_librarium_close == null)
				i = 2;
			Debug.LogError("Assign a Texture in the inspector. Select Librarium; num = " + i);
			return false;
		}
	}
	//*************************************
	// LIBRARIUM
	else if(wnd_type == "librarium" || wnd_type == "pause_librarium") {
		// This walks a 6 x 7 x 5 grid. The arrays must be at least that large in each dimension,
		// or the indexing throws instead of returning false.
		for(int i = 0; i < 6; ++i) {
			for(int j = 0; j < 7; ++j) {
				for(int k = 0; k < 5; ++k) {
					// The two icon slots [i,j,0] and [i,j,1] are required for every tower,
					// whatever its lock state. They are re-tested on each k pass, but the result
					// does not change.
					if(wnd_txtr_tower_icons[i, j, 0] == null) {
						Debug.LogError("Assign a Texture in the inspector. Librarium, wnd_txtr_tower_icons[" + i + "]]" + j + "][0] == null");
						return false;
					}
					
					if(wnd_txtr_tower_icons[i, j, 1] == null) {
						Debug.LogError("Assign a Texture in the inspector. Librarium, wnd_txtr_tower_icons[" + i + "]]" + j + "][1] == null");
						return false;
					}
					
					// A missing book texture is an error only when state stays true. Any one of
					// the conditions below makes the gap allowed.
					if(wnd_texture_tower_book[i, j, k] == null) {
						bool state = true;
						// Towers whose build_tower_state entry is exactly "locked" need no book
						// pages at all.
						if(build_tower_state[i, j] == "locked")
							state = false;
						// Column j = 0 uses only pages 0 to 2. For example, a null at [2,0,3] is
						// accepted, while a null at [2,0,2] fails.
						if(j == 0 && k >= 3)
							state = false;
						// Columns 1, 3 and 5 skip page 4. So [i,3,4] may be null, but [i,2,4] may
						// not unless that tower is locked.
						if(j == 1 || j == 3 || j == 5)
							if(k == 4)
								state = false;
						if(state) {
							Debug.LogError("Assign a Texture in the inspector. Librarium, wnd_texture_tower_book[" + i + "]]" + j + "][" + k + "] == null");
							return false;
						}
					}
				}
			}
		}
		
		// All six bookmark images are required. The error message gives no index, so this loop
		// order is the only guide to which one is missing.
		for(int j = 0; j < 6; ++j)
			if(wnd_txtr_bookmark_imp[j] == null) {
				Debug.LogError("Assign a Texture in the inspector. Librarium. imp files");
				return false;
			}
		
		// The groups here are shared page furniture, then the on/off bookmark tabs for six tower
		// kinds, then the two locked-image placeholders and close. The chain numbers them 1 to 25
		// in the same order.
		if(wnd_txtr_font_gold == null || wnd_txtr_page_left == null || wnd_txtr_page_right == null || 
		   wnd_txtr_plus == null || wnd_txtr_select_frame == null || wnd_txtr_stats_back == null || 
		   wnd_txtr_goldbars == null || wnd_txtr_goldbars_galka == null || 
		   wnd_txtr_goldcost_back == null || wnd_txtr_grid == null || 
			
		   wnd_txtr_ballista_bkmrk_on == null || wnd_txtr_ballista_bkmrk_off == null || 
		   wnd_txtr_cannon_bkmrk_on == null || wnd_txtr_cannon_bkmrk_off == null || 
		   wnd_txtr_destr_bkmrk_on == null || wnd_txtr_destr_bkmrk_off == null || 
		   wnd_txtr_seal_bkmrk_on == null || wnd_txtr_seal_bkmrk_off == null || 
		   wnd_txtr_slow_bkmrk_on == null || wnd_txtr_slow_bkmrk_off == null || 
		   wnd_txtr_steam_bkmrk_on == null || wnd_txtr_steam_bkmrk_off == null || 
			
		   wnd_txtr_magic_locked_image == null || wnd_txtr_factory_locked_image == null || 
		   wnd_txtr_close == null) {
			int i = 0;
			if(wnd_txtr_font_gold == null)
				i = 1;
			else if(wnd_txtr_page_left == null)
				i = 2;
			else if(wnd_txtr_page_right == null)
				i = 3;
			else if(wnd_txtr_plus == null)
				i = 4;
			else if(wnd_txtr_select_frame == null)
				i = 5;
			else if(wnd_txtr_stats_back == null)
				i = 6;
			else if(wnd_txtr_goldbars == null)
				i = 7;
			else if(wnd_txtr_goldbars_galka == null)
				i = 8;
			else if(wnd_txtr_goldcost_back == null)
				i = 9;
			else if(wnd_txtr_grid == null)
				i = 10;
			
			else if(wnd_txtr_ballista_bkmrk_on == null)
				i = 11;
			else if(wnd_txtr_ballista_bkmrk_off == null)
				i = 12;
			else if(wnd_txtr_cannon_bkmrk_on == null)
				i = 13;
			else if(wnd_txtr_cannon_bkmrk_off == null)
				i = 14;
			else if(wnd_txtr_destr_bkmrk_on == null)
				i = 15;
			else if(wnd_txtr_destr_bkmrk_off == null)
				i = 16;
			else if(wnd_txtr_seal_bkmrk_on == null)
				i = 17;
			else if(wnd_txtr_seal_bkmrk_off == null)
				i = 18;
			else if(wnd_txtr_slow_bkmrk_on == null)
				i = 19;
			else if(wnd_txtr_slow_bkmrk_off == null)
				i = 20;
			else if(wnd_txtr_steam_bkmrk_on == null)
				i = 21;
			else if(wnd_txtr_steam_bkmrk_off == null)
				i = 22;
			
			else if(wnd_txtr_magic_locked_image == null)
				i = 23;
			else if(wnd_txtr_factory_locked_image == null)
				i = 24;
			else if(wnd_txtr_close == null)
				i = 25;
			Debug.LogError("Assign a Texture in the inspector. Librarium; num = " + i);
			return false;
		}
	}
	//*************************************
	// MONSTERS CHART
	else if(wnd_type == "monsters") {
		// Both chart arrays are indexed from 1, and row and column 0 are not checked here. Each
		// must be at least 4 x 13 to reach [3,12].
		for(int j = 1; j <= 3; ++j) {
			for(int i = 1; i <= 12; ++i) {
				// Only row 2 has twelve entries. For rows 1 and 3, the break ends the inner loop
				// after i = 9, so [1,10] is never read.
				if(j != 2 && i > 9)
					break;
				
				// An icon may be null while its flag_mobs_chart_frame_state entry is false. That
				// allows unset chart slots to stay empty.
				if(wnd_txtr_mobs_chart_frame_small_icon[j, i] == null && flag_mobs_chart_frame_state[j, i]) {
					Debug.LogError("Assign a Texture in the inspector. Monsters. Small icon(" + j + ", " + i + ")");
					return false;
				}
				
				if(wnd_txtr_mobs_chart_frame_big_icon[j, i] == null && flag_mobs_chart_frame_state[j, i]) {
					Debug.LogError("Assign a Texture in the inspector. Monsters. Big icon(" + j + ", " + i + ")");
					return false;
				}				
			}
		}
		
		// The fixed chart textures are checked only after every per-monster icon passes. So a
		// missing icon is reported ahead of a missing background.
		if(wnd_txtr_fon == null || wnd_txtr_close == null || 
		   wnd_txtr_mobs_chart_frame_small == null || wnd_txtr_mobs_chart_frame_small_select == null || 
		   wnd_txtr_mobs_chart_p1 == null || wnd_txtr_mobs_chart_p2 == null || 
		   wnd_txtr_mobs_chart_p3 == null || wnd_txtr_mobs_chart_lock == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_close == null)
				i = 2;
			else if(wnd_txtr_mobs_chart_frame_small == null)
				i = 3;
			else if(wnd_txtr_mobs_chart_frame_small_select == null)
				i = 4;
			else if(wnd_txtr_mobs_chart_p1 == null)
				i = 5;
			else if(wnd_txtr_mobs_chart_p2 == null)
				i = 6;
			else if(wnd_txtr_mobs_chart_p3 == null)
				i = 7;
			else if(wnd_txtr_mobs_chart_lock == null)
				i = 8;
			Debug.LogError("Assign a Texture in the inspector. Monsters1; num = " + i);
			return false;
		}
	}
	//*************************************
	// MONSTERS CHART NOTIFY
	else if(wnd_type == "notify_monsters") {
		// The notify window reads big-icon slot [0,0], the one position the chart loop above never
		// checks.
		if(wnd_txtr_fon == null || wnd_txtr_mobs_chart_frame_big_icon[0,0] == null || 
		   wnd_txtr_notify_mobs_close == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_mobs_chart_frame_big_icon[0,0] == null)
				i = 2;
			else if(wnd_txtr_notify_mobs_close == null)
				i = 3;
			Debug.LogError("Assign a Texture in the inspector. Monsters2; num = " + i);
			return false;
		}
	}
	//*************************************
	// HOUSES
	else if(wnd_type == "houses") {
		// The houses window needs the shared background and close textures plus its three buttons.
		if(wnd_txtr_fon == null || wnd_txtr_close == null || 
		   wnd_txtr_house_btn_long == null || wnd_txtr_house_btn_short == null || 
		   wnd_txtr_house_btn_ok == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_close == null)
				i = 2;
			else if(wnd_txtr_house_btn_long == null)
				i = 3;
			else if(wnd_txtr_house_btn_short == null)
				i = 4;
			else if(wnd_txtr_house_btn_ok == null)
				i = 5;
			Debug.LogError("Assign a Texture in the inspector. Houses; num = " + i);
			return false;
		}
	}
	//*************************************
	// PAUSE
	else if(wnd_type == "pause") {
		// The pause window needs the background plus resume, restart, book, home and the sound and
		// music "off" toggles.
		if(wnd_txtr_fon == null || wnd_txtr_pause_resume == null || 
		   wnd_txtr_pause_restart == null || wnd_txtr_pause_book == null || 
		   wnd_txtr_pause_home == null || wnd_txtr_pause_sound_off == null || 
		   wnd_txtr_pause_music_off == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_pause_resume == null)
				i = 2;
			else if(wnd_txtr_pause_restart == null)
				i = 3;
			else if(wnd_txtr_pause_book == null)
				i = 4;
			else if(wnd_txtr_pause_home == null)
				i = 5;
			else if(wnd_txtr_pause_sound_off == null)
				i = 6;
			else if(wnd_txtr_pause_music_off == null)
				i = 7;
			Debug.LogError("Assign a Texture in the inspector. Pause; num = " + i);
			return false;
		}
	}
	//*************************************
	// WIN GAME
	else if(wnd_type == "win_game") {
		// The condition lists wnd_txtr_win_close first, but the chain checks it last. If it is the
		// only gap, num = 8 is logged.
		if(wnd_txtr_win_close == null || wnd_txtr_fon == null || 
		   wnd_txtr_win_star == null || wnd_txtr_win_cristal == null || 
		   wnd_txtr_win_frame_big == null || wnd_txtr_win_golden_bars == null || 
		   wnd_txtr_win_golden_bars_max == null || txtr_font_white == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_win_star == null)
				i = 2;
			else if(wnd_txtr_win_cristal == null)
				i = 3;
			else if(wnd_txtr_win_frame_big == null)
				i = 4;
			else if(wnd_txtr_win_golden_bars == null)
				i = 5;
			else if(wnd_txtr_win_golden_bars_max == null)
				i = 6;
			else if(txtr_font_white == null)
				i = 7;
			else if(wnd_txtr_win_close == null)
				i = 8;
			Debug.LogError("Assign a Texture in the inspector. WinGame; num = " + i);
			return false;
		}
	}
	//*************************************
	// LOST GAME
	else if(wnd_type == "lost_game") {
		// The lost-game window has no close texture; only its three action buttons and the
		// background are required.
		if(wnd_txtr_fon == null || wnd_txtr_lost_restart == null || 
		   wnd_txtr_lost_x3 == null || wnd_txtr_lost_home == null) {
			int i = 0;
			if(wnd_txtr_fon == null)
				i = 1;
			else if(wnd_txtr_lost_restart == null)
				i = 2;
			else if(wnd_txtr_lost_x3 == null)
				i = 3;
			else if(wnd_txtr_lost_home == null)
				i = 4;
			Debug.LogError("Assign a Texture in the inspector. LostGame; num = " + i);
			return false;
		}
	}
	//*************************************
	// HELP
	else if(wnd_type == "help") {
		// Only the first three entries of wnd_txtr_help are tested, so the array must have at
		// least three elements.
		if(wnd_txtr_help[0] == null || wnd_txtr_help[1] == null || 
		   wnd_txtr_help[2] == null || wnd_txtr_button_help == null) {
			int i = 0;
			if(wnd_txtr_help[0] == null)
				i = 1;
			else if(wnd_txtr_help[1] == null)
				i = 2;
			else if(wnd_txtr_help[2] == null)
				i = 3;
			else if(wnd_txtr_button_help == null)
				i = 4;
			Debug.LogError("Assign a Texture in the inspector. Help; num = " + i);
			return false;
		}
	}
	//*************************************
	// INSUFICIENT RESOURCES
	else if(wnd_type == "insuff_res") {
		// i is shared by both checks below: 1 is the optional image, and 2 or 3 are the fixed
		// textures.
		int i = 0;

		// The image is required only while flag_insuff_res_image is set. With the flag off, a null
		// wnd_txtr_IR_image passes and only the background and OK button are checked.
		if(flag_insuff_res_image && wnd_txtr_IR_image == null) {
			i = 1;

			Debug.LogError("Assign a Texture in the inspector. InsufficientResources; num = " + i);
			return false;
		}

		else if(wnd_txtr_insuff_res_fon == null || wnd_txtr_insuff_res_ok == null) {	

			if(wnd_txtr_insuff_res_fon == null)
				i = 2;
			else if(wnd_txtr_insuff_res_ok == null)
				i = 3;

			Debug.LogError("Assign a Texture in the inspector. InsufficientResources; num = " + i);
			return false;
		}
			
	}
	//*************************************
	// MARKET
	else if(wnd_type == "market") {
		// As in the win window, close appears first in the condition but last in the chain. So num
		// = 8 means only the close texture is missing.
		if(wnd_txtr_market_close == null || 
		    wnd_txtr_market_full == null || wnd_txtr_market_small == null || 
		    wnd_txtr_market_medium == null || wnd_txtr_market_large == null || 
		    wnd_txtr_market_frame_big == null || wnd_txtr_market_golden_bars == null || 
		    wnd_txtr_market_ok == null) {
			int i = 0;
			if(wnd_txtr_market_full == null)
				i = 1;
			else if(wnd_txtr_market_small == null)
				i = 2;
			else if(wnd_txtr_market_medium == null)
				i = 3;
			else if(wnd_txtr_market_large == null)
				i = 4;
			else if(wnd_txtr_market_frame_big == null)
				i = 5;
			else if(wnd_txtr_market_golden_bars == null)
				i = 6;
			else if(wnd_txtr_market_ok == null)
				i = 7;
			else if(wnd_txtr_market_close == null)
				i = 8;
			Debug.LogError("Assign a Texture in the inspector. Market; num = " + i);			
			return false;
		}
	}
	// This is reached when the matched branch found nothing missing, or when wnd_type matched no
	// branch.
	return true;
}

}
