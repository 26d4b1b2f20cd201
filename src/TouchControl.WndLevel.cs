/*
 * Drives the level-start window on the map as a coroutine that runs one pass per frame until the
 * window closes. It loads the window's textures and localized text, reads the slot's saved win and
 * bonus records, then computes an off-screen rectangle with a 4:3 shape and slides it in. A state
 * number (n_smooth_view) steps through slide-in, bounce, interaction, sub-window, close and
 * level-load phases, while a dimming overlay fades in beside it. The same pass recomputes every
 * element rectangle from the current window rectangle so hit-tests follow the slide. Shared fields
 * such as wndView and nWndLevel are read and written here to hand control to other routines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TouchControl : MonoBehaviour
{
	/// <summary>
	/// Runs only if nLevel is not -1, mapMainMenu is set and TestWndRes("levels") passes; otherwise
	/// it loads resources and goes straight to the reset at the end.
	/// </summary>
	IEnumerator WndLevelRoutine(int nLevel, float f_update_time = 0)
	{
		#region Initialization
		
		// The argument is replaced by a fixed step of 0.016, so every Lerp rate below (20x, 10x)
		// is computed from this constant rather than from measured frame time.
		f_update_time = 0.016f;
		
		// Builds a two-digit resource name, for example 12 gives "Level_12", 3 gives "Level_03",
		// and 0 or any negative value gives "Level_01".
		string str_level =  nLevel > 9? "Level_" + nLevel : (nLevel > 0? "Level_0" + nLevel : "Level_01");
		
		// load window`s resources
		wnd_txtr_fon				= Resources.Load("Language/" + str_game_select_language + "/level_menu_start", typeof(Texture2D)) as Texture2D;		
		
		// Victory textures 00 to 03 are loaded together so the window can show any of them without
		// further loads.
		wnd_txtr_level_victory_00	= Resources.Load("start_level_gui/Levels_minimap/victory_mini_00", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_victory_01	= Resources.Load("start_level_gui/Levels_minimap/victory_mini_01", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_victory_02	= Resources.Load("start_level_gui/Levels_minimap/victory_mini_02", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_victory_03	= Resources.Load("start_level_gui/Levels_minimap/victory_mini_03", typeof(Texture2D)) as Texture2D;
		
		// The minimap path depends on str_level, so an out-of-range level falls back to the
		// Level_01 minimap.
		wnd_txtr_level_map			= Resources.Load("start_level_gui/Levels_minimap/" + str_level + "_minimap", typeof(Texture2D)) as Texture2D;
		
		// On and off ribbon textures come from the selected language folder, so switching language
		// changes these images on the next opening.
		wnd_txtr_level_top_btn1_on	= Resources.Load("Language/" + str_game_select_language + "/rib_con_on", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_top_btn1_off	= Resources.Load("Language/" + str_game_select_language + "/rib_con_off", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_top_btn2_on	= Resources.Load("Language/" + str_game_select_language + "/rib_king_on", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_top_btn2_off	= Resources.Load("Language/" + str_game_select_language + "/rib_king_off", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_top_btn3_on	= Resources.Load("Language/" + str_game_select_language + "/rib_gold_on", typeof(Texture2D)) as Texture2D;		
		wnd_txtr_level_top_btn3_off	= Resources.Load("Language/" + str_game_select_language + "/rib_gold_off", typeof(Texture2D)) as Texture2D;
		
		wnd_txtr_level_star			= Resources.Load("start_level_gui/star_black", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_golden_bars  = Resources.Load("LevelGUI/gold_bars", typeof(Texture2D)) as Texture2D;
		
		wnd_txtr_level_start		= Resources.Load("main_gui/button_main", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_monstr_button= Resources.Load("main_gui/monstr_button", typeof(Texture2D)) as Texture2D;
		wnd_txtr_level_towers_button= Resources.Load("main_gui/towers_button", typeof(Texture2D)) as Texture2D;
		txtr_font_plus_white		= Resources.Load("main_gui/plus_white", typeof(Texture2D)) as Texture2D;
		
		wnd_txtr_level_frame_big	= Resources.Load("LevelGUI/frame_big", typeof(Texture2D)) as Texture2D;
		
		wnd_txtr_level_gold_bars_max= Resources.Load("main_gui/gold_bars_max", typeof(Texture2D)) as Texture2D;
		
		txtr_font_white				= Resources.Load("LevelGUI/font_white", typeof(Texture2D)) as Texture2D;
		
		wnd_txtr_close				= Resources.Load("main_gui/button_cross", typeof(Texture2D)) as Texture2D;		
				
		// load language text
		str_level_start_text			= txt_base.GetText(8,	5,	"none");
		
		string str_level_type_two_three	= string.Empty;
		
		// Maps levels 1 to 12 to a Roman numeral padded with spaces; any other level leaves the
		// string empty, so headers are built without a numeral.
		if(nLevel == 1)	{ str_level_type_two_three	= " I ";	}else
		if(nLevel == 2) { str_level_type_two_three	= " II ";	}else
		if(nLevel == 3) { str_level_type_two_three	= " III ";	}else
		if(nLevel == 4) { str_level_type_two_three	= " IV ";	}else
		if(nLevel == 5) { str_level_type_two_three	= " V ";	}else
		if(nLevel == 6) { str_level_type_two_three	= " VI ";	}else
		if(nLevel == 7) { str_level_type_two_three	= " VII ";	}else
		if(nLevel == 8) { str_level_type_two_three	= " VIII ";	}else
		if(nLevel == 9) { str_level_type_two_three	= " IX ";	}else
		if(nLevel == 10) { str_level_type_two_three	= " X ";}	else
		if(nLevel == 11) { str_level_type_two_three	= " XI ";}	else
		if(nLevel == 12) { str_level_type_two_three	= " XII ";}	
		
		// Each header joins a shared prefix, the numeral and a mode-specific suffix, for example
		// level 4 gives prefix + " IV " + entry 7.
		str_level_gold_rush_header		= txt_base.GetText(8,	6,	"none") + str_level_type_two_three + txt_base.GetText(8,	7,	"none");
		str_level_king_defense_header	= txt_base.GetText(8,	6,	"none") + str_level_type_two_three + txt_base.GetText(8,	8,	"none");
		
		str_level_gold_rush_text		= txt_base.GetText(8,	0,	"none");
		str_level_king_defense_text		= txt_base.GetText(8,	1,	"none");
		
		// Header and text slots 1 to 12 take consecutive pairs from section 2: slot i gets entries
		// 2i-2 and 2i-1, for example slot 5 reads entries 8 and 9; slot 0 is not filled here.
		str_arr_wnd_header[1] = txt_base.GetText(2,	0,	"none");	str_arr_wnd_text[1] = txt_base.GetText(2,	1,	"none");
		str_arr_wnd_header[2] = txt_base.GetText(2,	2,	"none");	str_arr_wnd_text[2] = txt_base.GetText(2,	3,	"none");
		str_arr_wnd_header[3] = txt_base.GetText(2,	4,	"none");	str_arr_wnd_text[3] = txt_base.GetText(2,	5,	"none");
		str_arr_wnd_header[4] = txt_base.GetText(2,	6,	"none");	str_arr_wnd_text[4] = txt_base.GetText(2,	7,	"none");	
		str_arr_wnd_header[5] = txt_base.GetText(2,	8,	"none");	str_arr_wnd_text[5] = txt_base.GetText(2,	9,	"none");
		str_arr_wnd_header[6] = txt_base.GetText(2,	10,	"none");	str_arr_wnd_text[6] = txt_base.GetText(2,	11,	"none");
		str_arr_wnd_header[7] = txt_base.GetText(2,	12,	"none");	str_arr_wnd_text[7] = txt_base.GetText(2,	13,	"none");
		str_arr_wnd_header[8] = txt_base.GetText(2,	14,	"none");	str_arr_wnd_text[8] = txt_base.GetText(2,	15,	"none");	
		str_arr_wnd_header[9] = txt_base.GetText(2,	16,	"none");	str_arr_wnd_text[9] = txt_base.GetText(2,	17,	"none");	
		str_arr_wnd_header[10]= txt_base.GetText(2,	18,	"none");	str_arr_wnd_text[10]= txt_base.GetText(2,	19,	"none");	
		str_arr_wnd_header[11]= txt_base.GetText(2,	20,	"none");	str_arr_wnd_text[11]= txt_base.GetText(2,	21,	"none");	
		str_arr_wnd_header[12]= txt_base.GetText(2,	22,	"none");	str_arr_wnd_text[12]= txt_base.GetText(2,	23,	"none");		
		
		// предустанавливаем тип игры
		n_game_type = 1;
		
		// Starts on game type 1 with the start button enabled, matching what the first tab sets
		// when tapped.
		flag_wnd_level_button_start = true;
		
		// получаем бонус для золотого хапуна
		wnd_int_level_bonus_gold_rush = PlayerPrefs.GetInt(nSlot + "_player_gold_rush_bonus_" + nLevel);
		
		// кол-во побед на уровне
		n_wnd_level_victory_conquest_count	= PlayerPrefs.GetInt(nSlot + "_level_win_" + nWndLevel + "_1"); 
		
		// проверяем, побеждали ли на уровне защита принцессы
		flag_wnd_level_victory_king_defense = PlayerPrefs.GetInt(nSlot + "_level_win_" + nWndLevel + "_2") == 1? true : false;
		
		// проверяем, побеждали ли на уровне золотой хапун
		flag_wnd_level_victory_gold_rush	= PlayerPrefs.GetInt(nSlot + "_level_win_" + nWndLevel + "_3") == 1? true : false;		
		
		//________________________________________________________________________________________
		// вычисление координат и площади для окна уровней
		
		float f_wnd_margin_width = 0.2f;
		// Margins are fractions of the screen: 0.2 of the width on each side and 0.1 of the height
		// above the window.
		float f_wnd_margin_top  = 0.1f;
		
		// The window keeps a 4:3 shape, so its height is derived from its width rather than from
		// the screen height.
		Vector2 v2_aspect = new Vector2(4, 3);
		
		#endregion Initialization
		if (nLevel != -1 && mapMainMenu && TestWndRes("levels")) {	
			#region Divice Analize
			// Named devices keep the default margins, except iPhone5, which raises the window by
			// 0.05 of the height.
			if(screen_resolution.str_name_device == "iPadA") {
				
			} else {
				if(screen_resolution.str_name_device == "iPad/2"){
					
				} else if(screen_resolution.str_name_device == "iPhone5") {
					f_wnd_margin_top	-= 0.05f;
				}else	
				if(screen_resolution.str_name_device == "iPhone4"){
					
				} else {
					// Any other device widens its side margins by 0.01 for each tenth of
					// device_resolution above 1.0, for example 1.33 adds 0.03 to give 0.23; values
					// outside 1.1 to 1.9999 keep 0.2.
					if(screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f) {	
						
						f_wnd_margin_width	+= 0.01f;
						
					} else if(screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f) {
						
						f_wnd_margin_width	+= 0.02f;
						
					} else if(screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f) {
						
						f_wnd_margin_width	+= 0.03f;
						
					} else if(screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f) {
						
						f_wnd_margin_width	+= 0.04f;
						
					} else if(screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f) {
						
						f_wnd_margin_width	+= 0.05f;
						
					} else if(screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f) {
						
						f_wnd_margin_width	+= 0.06f;
						
					} else if(screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f) {
						
						f_wnd_margin_width	+= 0.07f;
						
					} else if(screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f) {
						
						f_wnd_margin_width	+= 0.08f;
					
					} else if(screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f) {
						
						f_wnd_margin_width	+= 0.09f;	
					}
					
					// This top offset is added for every unnamed device, whatever its resolution
					// band.
					f_wnd_margin_top += 0.08f;
				}
			}
			#endregion Divice Analize
			
			// Example at 1024x768 with default margins: x runs from 204.8 to 819.2, giving width
			// 614.4 and height 614.4 / (4/3) = 460.8.
			float f_x_start = Screen.width * f_wnd_margin_width;
			float f_x_end	= Screen.width - Screen.width * f_wnd_margin_width;
			
			// Subtracting the full screen height puts the window above the visible area, for
			// example 76.8 - 768 = -691.2, so it can slide down into view.
			float f_y		= Screen.height * f_wnd_margin_top - Screen.height;
			
			
			float f_width	= f_x_end - f_x_start;
			float f_height	= f_width / (v2_aspect.x/v2_aspect.y);
					
			wndRect = new Rect(f_x_start, f_y, f_width, f_height);
			
			#region Calculation Local Variable
			
			
			// State 1 is the first slide-in phase; the chain is 1 to 3 for sliding in, 4 for the
			// bounce back, 5 for interaction, 6 and 7 for sub-windows, 8 for closing, and 9 and 10
			// for starting the level.
			int n_smooth_view			= 1;
			float f_new_wnd_y			= 0;			
				
			// The resting y and the hidden y are one screen height apart; the slide-in and
			// slide-out phases move the window between these two values.
			float wnd_rect_normal_y		= Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y		= Screen.height * f_wnd_margin_top - Screen.height;
			
			// The overlay is enabled at alpha 0 and faded toward 0.28 at 10 x 0.016 = 0.16 of the
			// remaining gap per frame.
			gtFade.enabled				= true;
			Color textureColor			= gtFade.color;
			float f_current_fade		= 0f;
			float f_fade_end			= 0.28f;
			float f_time_fade			= 10f * f_update_time;
			
			textureColor.a	= 0f;
			gtFade.color	= textureColor;
			
			
			// Switches the background audio to state 3 for this level; the close path switches it
			// to state 4 on the way out.
			audio_background.SetCurrentState(3, nLevel);
			
			// Cleared here so that states 6 and 7 wait for a new signal instead of reacting to one
			// left over from an earlier window.
			flag_close_levels_window_view = false;
			
			
			// Defaults are 1 for the visible flag and 2 for the counter, so the help window opens
			// only after a save has stored 0 and a count below 2.
			bool flag_levels_gr_and_cd_visible		= PlayerPrefs.GetInt(GameControl.gameSlot + "_levels_gr_and_cd_visible", 1) == 0 ? false : true;
			
			int n_levels_gr_and_cd_counter			= PlayerPrefs.GetInt(GameControl.gameSlot + "_levels_gr_and_cd_counter", 2);
			
			bool flag_view_headers	= false;
				
			// The ribbons start at these small or offset values; the growth steps move them to
			// 28.5, 35.5, 68 and 100, which are the values the final equality check at the later
			// step expects.
			float f_lenta_all_zoom_y			= 4.5f;
			float f_lenta_1_zoom_x				= 0.5f;
			float f_lenta_2_zoom_x				= 31.5f;
			float f_lenta_3_zoom_x				= 63.5f;
			
			#endregion Calculation Local Variable
			
			// Set before the loop because the loop condition tests wndView; sub-windows change it
			// to levels_monsters or levels_librarium and the loop keeps running.
			wndView = "levels";
			
			while((wndView == "levels" || wndView == "levels_notify" || wndView == "levels_help" || wndView == "levels_librarium" || wndView == "levels_monsters") && wndView != "close_window")
			{
				#region SmoothRoutines
				
				#region view smooth window
				if(n_smooth_view == 1)
				{
					// The target is 50 above the resting y, so the window overshoots and state 4
					// pulls it back; with factor 0.32 a gap of 818 moves 261.8 in one frame.
					f_new_wnd_y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
					
					
					// A step of more than 300 down is not applied; the state moves to 2 instead,
					// which accepts steps up to 600, and state 3 applies any size. A tall screen
					// therefore waits one or two frames before the first visible move.
					if(wndRect.y - f_new_wnd_y < -300)
					{
						n_smooth_view = 2;
					}
					else
					{
						wndRect.y = f_new_wnd_y;
						
						// Within one unit of the overshoot target the bounce-back phase begins,
						// because a Lerp never reaches its target exactly.
						if(wndRect.y >= wnd_rect_normal_y + 49)
						{
							n_smooth_view = 4;
						}	
					}
					
				
					// The fade stops once it is within 0.01 of 0.28; for example the first step
					// from 0 gives 0.0448.
					if(f_current_fade + 0.01f < f_fade_end)
					{
						f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
						
						textureColor.a	= f_current_fade;
						gtFade.color	= textureColor;
					}
				}
				else if(n_smooth_view == 2)
				{
					f_new_wnd_y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
					
					
					if(wndRect.y - f_new_wnd_y < -600)
					{
						n_smooth_view = 3;
					}
					else
					{
						wndRect.y = f_new_wnd_y;
						
						if(wndRect.y >= wnd_rect_normal_y + 49)
						{
							n_smooth_view = 4;
						}						
					}				
					
					if(f_current_fade + 0.01f < f_fade_end)
					{
						f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
						
						textureColor.a	= f_current_fade;
						gtFade.color	= textureColor;
					}					
				}
				else if(n_smooth_view == 3)
				{
					wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
					
					if(wndRect.y >= wnd_rect_normal_y + 49)
					{
						n_smooth_view = 4;
					}	
					
					if(f_current_fade + 0.01f < f_fade_end)
					{
						f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
						
						textureColor.a	= f_current_fade;
						gtFade.color	= textureColor;
					}					
				}
				else if(n_smooth_view == 4)
				{					
					// Eases from the overshoot back to the resting y at 0.16 per frame and
					// finishes once the window is within one unit of it.
					wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y, 10 * f_update_time);
					
					if(wndRect.y <= wnd_rect_normal_y + 1)
					{
						// The help window opens at most until the saved counter reaches 2; each
						// showing increments the counter and saves it, so the count survives
						// restarts.
						if(flag_levels_gr_and_cd_visible == false && n_levels_gr_and_cd_counter < 2)
						{
							StartCoroutine(WndHelpRoutine(8, 1, 0));
							n_levels_gr_and_cd_counter++;
							
							PlayerPrefs.SetInt(GameControl.gameSlot + "_levels_gr_and_cd_counter", n_levels_gr_and_cd_counter);
						}
						n_smooth_view = 5;
					}	
					
					if(f_current_fade + 0.01f < f_fade_end)
					{
						f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
						
						textureColor.a	= f_current_fade;
						gtFade.color	= textureColor;
					}	
					
					// Ribbons grow in this phase only if no help window is pending; otherwise they
					// grow in state 5 after the help view closes.
					if(flag_levels_gr_and_cd_visible == true || n_levels_gr_and_cd_counter >= 2)
					{
						if(f_lenta_all_zoom_y <= 28 || f_lenta_1_zoom_x <= 35 || f_lenta_2_zoom_x <= 67.5f || f_lenta_3_zoom_x <= 99.5f)
						{
							// Each ribbon value eases toward a target half a unit past its
							// threshold and is set to the exact target once it crosses it, so it
							// settles on a known final number.
							if(f_lenta_all_zoom_y <= 28)
							{
								f_lenta_all_zoom_y		= Mathf.Lerp(f_lenta_all_zoom_y, 28.5f, 10 * f_update_time);
							}
							else
							{
								f_lenta_all_zoom_y		= 28.5f;
							}
							
							if(f_lenta_1_zoom_x <= 35)
							{
								f_lenta_1_zoom_x		= Mathf.Lerp(f_lenta_1_zoom_x, 35.5f, 10 * f_update_time);
							}
							else
							{
								f_lenta_1_zoom_x		= 35.5f;
							}
							
							if(f_lenta_2_zoom_x <= 67.5f)
							{
								f_lenta_2_zoom_x		= Mathf.Lerp(f_lenta_2_zoom_x, 68, 10 * f_update_time);
							}
							else
							{
								f_lenta_2_zoom_x		= 68;
							}
							
							if(f_lenta_3_zoom_x <= 99.5f)
							{
								f_lenta_3_zoom_x		= Mathf.Lerp(f_lenta_3_zoom_x, 100, 10 * f_update_time);
							}
							else
							{
								f_lenta_3_zoom_x		= 100;
							}
						}
					}
				}
				else if(n_smooth_view == 5)
				{
					
					
					// Escape acts only when no sub-window owns wndView; the fade routine is
					// started only if flag_fade_routine shows it is not already running.
					if(Input.GetKeyDown(KeyCode.Escape) && wndView == "levels")
					{
						n_smooth_view = 8;
						
						if(flag_fade_routine == false)
						{
							StartCoroutine(fadeRoutine(false, f_update_time));
						}
					}
					
					// Holds the overlay at 0.27, just under the fade limit, for the whole
					// interactive phase.
					textureColor.a	= f_fade_end - 0.01f;
					gtFade.color	= textureColor;
					
					
					
				
					
			
					
					// While help is showing, the header flag is raised; once wndView returns, the
					// ribbons finish growing and the flag is cleared.
					if(wndView == "levels_help")
					{
						flag_view_headers = true;
					}
					else
					{
						if(flag_view_headers == true)
						{
							// The exact comparison works because each growth step ends by setting
							// these exact literals.
							if(f_lenta_all_zoom_y == 28.5f && f_lenta_1_zoom_x == 35.5f && f_lenta_2_zoom_x == 68 && f_lenta_3_zoom_x == 100)
							{
								flag_view_headers = false;
							}
							else
							{
								if(f_lenta_all_zoom_y <= 28)
								{
									f_lenta_all_zoom_y		= Mathf.Lerp(f_lenta_all_zoom_y, 28.5f, 10 * f_update_time);
								}
								else
								{
									f_lenta_all_zoom_y		= 28.5f;
								}
								
								if(f_lenta_1_zoom_x <= 35)
								{
									f_lenta_1_zoom_x		= Mathf.Lerp(f_lenta_1_zoom_x, 35.5f, 10 * f_update_time);
								}
								else
								{
									f_lenta_1_zoom_x		= 35.5f;
								}
								
								if(f_lenta_2_zoom_x <= 67.5f)
								{
									f_lenta_2_zoom_x		= Mathf.Lerp(f_lenta_2_zoom_x, 68, 10 * f_update_time);
								}
								else
								{
									f_lenta_2_zoom_x		= 68;
								}
								
								if(f_lenta_3_zoom_x <= 99.5f)
								{
									f_lenta_3_zoom_x		= Mathf.Lerp(f_lenta_3_zoom_x, 100, 10 * f_update_time);
								}
								else
								{
									f_lenta_3_zoom_x		= 100;
								}
							}
							
							
						}
					}
				
			
					
					
					
					// Touches are handled only with one finger and only while the main view is
					// active, so an open sub-window does not also receive taps here.
					if(Input.touchCount == 1 && wndView == "levels")
					{
						touch0 = Input.GetTouch(0);	
						
						// Press and drag only update the highlight flags; actions run on release,
						// so moving off a button before lifting does not trigger it.
						if(touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved)
						{
							if(screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device=="iPhone5")
							{
								// iPhone4 and iPhone5 test the larger close rectangle built by
								// wndCoordMax.
								flag_perekat_close = ClickOnElement(wnd_rect_close_levels_max,	Input.mousePosition);
							}
							else
							{
								flag_perekat_close = ClickOnElement(wnd_rect_close_levels,			Input.mousePosition);
							}
							
							flag_perekat_start_button	= ClickOnElement(wnd_rect_level_start,			Input.mousePosition);	
							
							flag_perekat_start_monstr 	= ClickOnElement(wnd_rect_level_monstr_button,	Input.mousePosition);	
							flag_perekat_start_towers	= ClickOnElement(wnd_rect_level_towers_button,	Input.mousePosition);	
						}
						else if(touch0.phase == TouchPhase.Ended)
						{	
							// All highlight flags are cleared on release before the buttons are
							// tested.
							flag_perekat_close = flag_perekat_start_button = flag_perekat_start_monstr = flag_perekat_start_towers = false;
							
							// The first tab always enables start, while tabs 2 and 3 enable it
							// only after at least one win is counted in the _1 record.
							if(ClickOnElement(wnd_rect_level_top_btn1_click, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								n_game_type				= 1;
								
								flag_wnd_level_button_start = true;
							}
							
							if(ClickOnElement(wnd_rect_level_top_btn2_click, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								n_game_type			= 2;
								
							
								// Choosing tab 2 or 3 saves the visible flag as 1, so the help
								// window is not offered on later openings.
								PlayerPrefs.SetInt(GameControl.gameSlot + "_levels_gr_and_cd_visible", 1);
								
								if(n_wnd_level_victory_conquest_count >= 1)
								{
									flag_wnd_level_button_start = true;
								}
								else
								{
									flag_wnd_level_button_start = false;
								}
							}
							
							if(ClickOnElement(wnd_rect_level_top_btn3_click, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								n_game_type			= 3;
						
								PlayerPrefs.SetInt(GameControl.gameSlot + "_levels_gr_and_cd_visible", 1);
								
								if(n_wnd_level_victory_conquest_count >= 1)
								{
									flag_wnd_level_button_start = true;
								}
								else
								{
									flag_wnd_level_button_start = false;
								}
							}
														
							// A disabled start button opens the insufficient-resources notice
							// instead, unless flag_not_visible_notify is set.
							if(ClickOnElement(wnd_rect_level_start, Input.mousePosition))
							{
								if(flag_wnd_level_button_start == true)
								{
									AudioManager.PlaySound("click");
									
									n_smooth_view = 9;
								}
								else
								{
									if(flag_not_visible_notify == false)
									{
										StartCoroutine(WndInsufficientResourcesRoutine("IR_map_level_start_button", false, f_update_time));										
									}
								}
							}
							
							if(ClickOnElement(wnd_rect_level_monstr_button, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								// States 6 and 7 hand the screen to the monsters or librarium
								// routine, and this loop then waits for the close flag.
								n_smooth_view 	= 6;
								wndView 		= "levels_monsters";
								
								StartCoroutine(WndMonstersRoutine(false, f_update_time));
							}
							
							if(ClickOnElement(wnd_rect_level_towers_button, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								n_smooth_view 	= 7;
								wndView 		= "levels_librarium";
								
								StartCoroutine(WndLibrariumRoutine(f_update_time));
							}
							
							// Because && binds tighter than ||, this reads as (iPhone4 or iPhone5
							// and the large close rectangle) or the normal close rectangle or a
							// release outside the window area, and any one of these starts the
							// slide-out.
							if((screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") && ClickOnElement(wnd_rect_close_levels_max, Input.mousePosition) ||
								ClickOnElement(wnd_rect_close_levels, Input.mousePosition) || !ClickOnElement(wnd_rect_close_levels_wnd_space, Input.mousePosition))
							{
								AudioManager.PlaySound("click");
								
								n_smooth_view	= 8;// fase out
								
								if(flag_fade_routine == false)
								{
									StartCoroutine(fadeRoutine(false, f_update_time));
								}
							}
						}
					}
				}
				else if(n_smooth_view == 6)
				{
					// Waits until flag_close_levels_window_view becomes true, then ends the loop
					// through close_window and clears the selected level.
					if(flag_close_levels_window_view == true)
					{
						wndView 		= "close_window";
						nWndLevel		= -1;
					}
				}
				else if(n_smooth_view == 7)
				{
					if(flag_close_levels_window_view == true)
					{
						wndView 		= "close_window";
						nWndLevel		= -1;
					}
				}
				else if(n_smooth_view == 8) //В случае закрытия окна
				{
					// Slides up toward the hidden y; within one unit of it, the audio state is
					// switched to 4 and the loop ends.
					wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if(wndRect.y <= wnd_rect_hide_y + 1)
					{						
						audio_background.SetCurrentState(4, -1);
						
						wndView = "close_window";
						nWndLevel = -1;
					
					}
				} 
				else if(n_smooth_view == 9)
				{					
					// Slides the window up before loading; the indicator routine is started only
					// if visibleIndicatorRoutine shows it is not running.
					wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if(wndRect.y <= wnd_rect_hide_y + 1)
					{
						n_smooth_view = 10;
					}
					
					if(visibleIndicatorRoutine == false)
					{
						StartCoroutine(VisibleIndicatorRoutine(false));
					}
				}
				else if(n_smooth_view == 10)
				{						
					// Saves the camera position and orthographic zoom for this slot; this repeats
					// every frame while the state stays at 10.
					PlayerPrefs.SetFloat(nSlot+"_camera_pos_x", camera_transform.position.x);
					PlayerPrefs.SetFloat(nSlot+"_camera_pos_y", camera_transform.position.y);
					PlayerPrefs.SetFloat(nSlot+"_camera_pos_z", camera_transform.position.z);
					
					PlayerPrefs.SetFloat(nSlot+"_camera_zoom", Camera.main.orthographicSize);
					
					// The loadingLevelRoutine flag keeps LoadingLevelRoutine from starting again
					// on later frames in this state.
					if(loadingLevelRoutine == false)
					{
						StartCoroutine(LoadingLevelRoutine(nWndLevel, n_game_type));
					}
				}
				else if(n_smooth_view == 11)
				{
				} 
				#endregion view smooth window
				#endregion SmoothRoutines
				
				#region Кординаты и размеры объектов окна уровней 
				// A ribbon rectangle is recomputed only while its first coordinate is below its
				// second on either axis; at the final values ribbon 1 spans 0 to 35.5 and 4.5 to
				// 28.5, ribbon 2 spans 31 to 68, and ribbon 3 spans 63 to 100.
				if(35.5f - f_lenta_1_zoom_x < f_lenta_1_zoom_x || 28.5f - f_lenta_all_zoom_y + 4.5f < f_lenta_all_zoom_y)
				{
					wndCoord(wndRect, out wnd_rect_level_top_btn1,					35.5f - f_lenta_1_zoom_x, 	28.5f - f_lenta_all_zoom_y + 4.5f, 	f_lenta_1_zoom_x, 	f_lenta_all_zoom_y,	false);
				}
				
				if(68 - f_lenta_2_zoom_x + 31 < f_lenta_2_zoom_x || 28.5f - f_lenta_all_zoom_y + 4.5f < f_lenta_all_zoom_y)
				{
					wndCoord(wndRect, out wnd_rect_level_top_btn2,					68 - f_lenta_2_zoom_x + 31, 	28.5f - f_lenta_all_zoom_y + 4.5f, 	f_lenta_2_zoom_x, 	f_lenta_all_zoom_y,	false);
				}				
				
				if(100 - f_lenta_3_zoom_x + 63 < f_lenta_3_zoom_x || 28.5f - f_lenta_all_zoom_y + 4.5f < f_lenta_all_zoom_y)
				{				
					wndCoord(wndRect, out wnd_rect_level_top_btn3,					100 - f_lenta_3_zoom_x + 63, 	28.5f - f_lenta_all_zoom_y + 4.5f, 	f_lenta_3_zoom_x, 	f_lenta_all_zoom_y, false);
				}
				
				// The tap areas of the tabs are fixed, so tabs respond at full size even while
				// their ribbons are still growing.
				wndCoord(wndRect, out wnd_rect_level_top_btn1_click,			5, 				0, 								28, 				28.5f,				false);
				
				wndCoord(wndRect, out wnd_rect_level_top_btn2_click,			35, 			0, 								62, 				28.5f,				false);	
				
				wndCoord(wndRect, out wnd_rect_level_top_btn3_click,			68, 			0, 								90, 				28.5f,				false);		
				
				//________________________________________________________________________________________
							
				wndCoord(wndRect, out wnd_rect_level_map, 						6.8f, 			30.3f, 		39.8f, 	63.3f, 	false);
			
				wndCoord(wndRect, out wnd_rect_level_header,					42, 			29, 		92, 	42, 	false);
				wndCoord(wndRect, out wnd_rect_level_description,				42, 			40, 		92, 	74, 	false);
				
				//________________________________________________________________________________________
				
				wndCoord(wndRect, out wnd_rect_level_star_left,					18, 			72, 		4, 		false);
				wndCoord(wndRect, out wnd_rect_level_star1_center,				47, 			72, 		4, 		false);
				wndCoord(wndRect, out wnd_rect_level_star2_center,				51, 			72, 		4, 		false);
				wndCoord(wndRect, out wnd_rect_level_star1_right,				75, 			72, 		4, 		false);
				wndCoord(wndRect, out wnd_rect_level_star2_right,				79, 			72, 		4, 		false);
				wndCoord(wndRect, out wnd_rect_level_star3_right,				83, 			72, 		4, 		false);
				
				//________________________________________________________________________________________
				
				wndCoord(wndRect, out wnd_rect_level_big_crystal,				15.5f, 			78, 		10, 	false);
				wndCoord(wndRect, out wnd_rect_level_crystal,					77, 			78.5f, 		8, 		false);
				
				//________________________________________________________________________________________
				
				wndCoord(wndRect, out wnd_rect_level_conquest_counter_plus_white,	12.5f, 				80.55f,		2.1f, 			false);
				// This and the other _inf rectangles are assigned directly rather than through
				// wndCoord, so they keep these raw values.
				wnd_rect_level_conquest_counter_inf	= new Rect(5,												80.5f, 		17, 			85.4f);
				wndCoord(wndRect, out wnd_rect_level_conquest_counter_frame_big, 	10.5f, 				79, 		30, 			84.9f, 			false);
				wndCoord(wndRect, out wnd_rect_level_conquest_counter_slash, 		19.5f, 				80.2f, 		2.8f, 			false);
				wndCoordHalfWidth(wndRect, out wnd_rect_level_conquest_counter_hour, 	22, 				80.2f, 		5.8f, 			false);
				wndCoord(wndRect, out wnd_rect_level_crystal_def2,					42.65f, 			71, 		14, 			false);
				
				wndCoord(wndRect, out wnd_rect_level_conquest_limit_plus_white,	43, 				80.55f,		2.1f, 			false);
				wnd_rect_level_conquest_limit_inf	= new Rect(35.5f, 												80.5f, 		47.5f, 			85.4f);
				wndCoord(wndRect, out wnd_rect_level_conquest_limit_frame_big, 	40.5f, 				79, 		59, 			84.9f, 			false);
				wndCoord(wndRect, out wnd_rect_level_conquest_gold_bars_max,	52.9f, 				77.5f, 		6.8f, 			false);
									
				// With no saved bonus, the limit block sits at 39.5 to 61.5; with a bonus, it
				// moves 17 units left and a golden-bars block fills 56.5 to 78.5.
				if(wnd_int_level_bonus_gold_rush == 0)
				{
					wndCoord(wndRect, out wnd_rect_level_limit_plus_white,				41.5f, 					78.5f, 		3, 				false);
					wnd_rect_level_gold_rush_limit_inf	= new Rect(38.5f, 												78.8f, 		50.5f, 			83.7f);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_limit_frame_big, 	39.5f, 					77, 		61.5f, 			84.4f, 			false);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_gold_bars_max,		54.8f, 					75, 		9, 				false);				
				}
				else
				{
					wndCoord(wndRect, out wnd_rect_level_limit_plus_white,				24.5f, 					78.5f, 		3, 				false);
					wnd_rect_level_gold_rush_limit_inf	= new Rect(21.5f, 												78.8f, 		33.5f, 			83.7f);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_limit_frame_big, 	22.5f, 					77, 		44.5f, 			84.4f, 			false);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_gold_bars_max,		37.8f, 					75, 		9, 				false);				
					
					wnd_rect_level_gold_rush_golden_bars_inf	= new Rect(56.5f, 												78.8f, 		68.5f, 			83.7f);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_golden_bars_frame_big,	56.5f, 				77, 		78.5f, 			84.4f, 			false);
					wndCoord(wndRect, out wnd_rect_level_gold_rush_golden_bars,				71.8f, 				75, 		9, 			false);
				}
				
				//________________________________________________________________________________________
				
				wndCoord(wndRect, out wnd_rect_close_levels,					95, 			20, 		5.5f, 	false);
				wndCoord(wndRect, out wnd_rect_close_levels_min,				96, 			21, 		4.5f, 	false);
				// Three close-button variants share one spot; the touch code uses the _max one on
				// iPhone4 and iPhone5 and the plain one elsewhere.
				wndCoordMax(wndRect, out wnd_rect_close_levels_max,				96, 			21, 		4.5f, 	false);
				
				wndCoord(wndRect, out wnd_rect_level_start,						38, 			88, 		62, 	103.5f, false);
				// The _min variants sit one unit inside their full rectangle on each side, for
				// example 39 to 61 inside 38 to 62.
				wndCoord(wndRect, out wnd_rect_level_start_min,					39, 			89, 		61, 	102.5f, false);
				wndCoord(wndRect, out wnd_rect_level_start_text,				38, 			92.5f, 		62, 	99, 	false);
				
				wndCoord(wndRect, out wnd_rect_level_monstr_button,				12, 			90.5f, 		8, 		false);
				wndCoord(wndRect, out wnd_rect_level_monstr_button_min,			12.5f, 				91, 		7, 		false);
				
				wndCoord(wndRect, out wnd_rect_level_towers_button,				77, 			90.5f, 		8, 		false);
				wndCoord(wndRect, out wnd_rect_level_towers_button_min,			77.5f, 				91, 		7, 		false);
				
				// Window-space area; a release outside it is one of the conditions that close the
				// window.
				wndCoord(wndRect, out wnd_rect_close_levels_wnd_space, 			0, 				0, 			115, 	false);
				#endregion Кординаты и размеры объектов окна уровней 
				// Yields once per pass, so each state step and each layout recalculation happens
				// once per frame, and rectangles follow wndRect while it moves.
				yield return null;
			}//while
		}

		// wndView keeps its value if control passed to a start screen or a sub-window; any other
		// value, including close_window, becomes none.
		if(wndView != "screen_start_level" && wndView != "monsters" && wndView != "librarium" && wndView != "levels_monsters" && wndView != "levels_librarium")
		{
			wndView = "none";
		}
		
		nWndLevel 	= -1;
		
		// These rectangles are given zero size so they cover no area after the window closes.
		wnd_rect_level_top_btn1 				= wnd_rect_level_top_btn2	= wnd_rect_level_top_btn3 = wnd_rect_level_map = wnd_rect_level_description  = wnd_rect_close_levels = wnd_rect_level_start = new Rect(0, 0, 0, 0);
		
		// Drops the reference to the level minimap; the next opening loads the minimap for its own
		// level again.
		wnd_txtr_level_map = null;
	}
}
