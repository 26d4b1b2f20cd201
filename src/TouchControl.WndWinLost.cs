/*
 * Two coroutines drive the end-of-level victory and defeat windows. Each loads its textures,
 * places a square window one screen height above its resting spot, then runs a per-frame state
 * machine in n_smooth_view. That machine slides the window in, overshoots slightly, settles, waits
 * for Escape or a touch, and slides it out again. Each frame the element rects are recomputed from
 * the moved wndRect through wndCoord. The loop runs while wndView holds the routine's own name;
 * the closing branches change wndView, write PlayerPrefs and either load empty_scene or, for the
 * defeat rewind, call GameControl.ThreeWavesBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TouchControl : MonoBehaviour
{
	#region Methods

	/// <summary>
	/// Loads the victory textures into shared fields on each start, reads the result values from
	/// GameControl once, then animates until wndView leaves "win_game".
	/// </summary>
	public IEnumerator WndWinRoutine(float f_update_time = 0)
	{
		wnd_txtr_fon			= (Texture2D) Resources.Load("victory", typeof(Texture2D));
		wnd_txtr_win_star		= (Texture2D) Resources.Load("Map/ribon_star", typeof(Texture2D));
		wnd_txtr_win_cristal	= (Texture2D) Resources.Load("LevelGUI/crystal_icon", typeof(Texture2D));
		wnd_txtr_win_plus_white = (Texture2D) Resources.Load("main_gui/plus_white", typeof(Texture2D));
		wnd_txtr_win_frame_big	= (Texture2D) Resources.Load("LevelGUI/frame_big", typeof(Texture2D));
		wnd_txtr_win_golden_bars = (Texture2D) Resources.Load("LevelGUI/gold_bars", typeof(Texture2D));
		wnd_txtr_win_golden_bars_max = (Texture2D)Resources.Load("main_gui/gold_bars_max", typeof(Texture2D));
		txtr_font_white			= (Texture2D) Resources.Load("LevelGUI/font_white", typeof(Texture2D));
		wnd_txtr_win_close		= (Texture2D) Resources.Load("main_gui/button_ok", typeof(Texture2D));

		// The argument is overwritten with a fixed 0.016 step, so the `!= 0` test below always
		// passes and TestWndRes alone decides whether the window opens; the lerp factors below
		// scale with this step, not with real frame time.
		f_update_time = 0.016f;

		float f_wnd_margin_width	= 0.2f, f_wnd_margin_top = 0.0f;

		Vector2 v2_aspect			= new Vector2 (1, 1);

		if (f_update_time != 0 && TestWndRes ("win_game")) {
			// Setting wndView to this window's name keeps the loop below running. The iPad device
			// names then lower the window by 5% of screen height, and iPhone5 narrows it by 5% of
			// width per side.
			wndView = "win_game";

			// Check device resolution
			if (screen_resolution.str_name_device == "iPadA") {
				f_wnd_margin_top += 0.05f;
			} else if (screen_resolution.str_name_device == "iPad/2") {
				f_wnd_margin_top += 0.05f;
			} else if (screen_resolution.str_name_device == "iPhone5") {
				f_wnd_margin_width += 0.05f;
			} else if (screen_resolution.str_name_device == "iPhone4") {
			}

			// With aspect 1:1 the window is square and centred horizontally; for example a
			// 1000x800 screen with margins 0.2 and 0 gives x 200, width 600, height 600 and y
			// -800, fully above the visible area.
			float f_x_start					 = Screen.width * f_wnd_margin_width;
			float f_x_end					 = Screen.width - Screen.width * f_wnd_margin_width;
			float f_y						 = Screen.height * f_wnd_margin_top - Screen.height;
			float f_width					 = f_x_end - f_x_start;
			float f_height					 = f_width / (v2_aspect.x / v2_aspect.y);
			wndRect							 = new Rect (f_x_start, f_y, f_width, f_height);

			// Animation phase: 1 slide in past the rest point, 2 settle back, 3 wait for input, 4
			// slide out and close.
			int n_smooth_view				 = 1;

			// Resting and hidden y are one Screen.height apart, so the slide-out in phase 4
			// returns the window to where it started.
			float wnd_rect_normal_y			 = Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y			 = Screen.height * f_wnd_margin_top - Screen.height;

			// Get the star count
			wnd_int_win_stars				 = GameControl.GetResultStarsVal();

			// We see if this level is 2 sockets
			wnd_flag_win_big_crystal		 = GameControl.GetCurrentLevelFlagBigCrystal();

			// We recalculate the amount of resources in the gold bars
			wnd_int_win_money				 = GameControl.ConvertCoinsToGoldenBars(GameControl.GetResourceVal());

			// Game mode
			wnd_int_win_game_type			 = GameControl.GetGameTypeVal();

			// Bonus for Gold Rush
			wnd_int_win_gold_rush_bonus		 = GameControl.GetGameBonusVal();

			// If the game mode Gold Rush, then add a bonus from 
			// not spent ice cubes
			if(wnd_int_win_game_type == 3)
			{
				// Only in game type 3 is the bonus added to the bar count shown in the window.
				wnd_int_win_money			+= wnd_int_win_gold_rush_bonus;
			}

			audio_background.SetCurrentState(8, -1);

			while (wndView == "win_game")
			{
				// Open the window
				if (n_smooth_view == 1) {
					// Each frame closes 32% (20 × 0.016) of the gap to a target 25 pixels below
					// rest; from y -800 toward 25 the first frame gives -536. Lerp only approaches
					// its target, so the switch tests for 24, one pixel short, to end the phase.
					wndRect.y = Mathf.Lerp (wndRect.y, wnd_rect_normal_y + 25, 20 * f_update_time);
					if (wndRect.y >= wnd_rect_normal_y + 24) {
						n_smooth_view = 2;
					}
				}
				// Displaying
				else if (n_smooth_view == 2) {
					wndRect.y = Mathf.Lerp (wndRect.y, wnd_rect_normal_y, 10 * f_update_time);
					// Phase 2 moves 16% of the gap per frame back up to rest and likewise stops
					// within one pixel.
					if (wndRect.y <= wnd_rect_normal_y + 1) {
						n_smooth_view = 3;
					}
				}
				// Closing
				else if (n_smooth_view == 3) {
					if (Input.GetKeyDown (KeyCode.Escape) && wndView == "win_game") {
						n_smooth_view = 4;
						// The fade starts only when none is already running; the phase change to 4
						// happens either way.
						if (!flag_fade_routine) {
							StartCoroutine(fadeRoutine(false, f_update_time));
						}
					}

					if (Input.touchCount == 1 && wndView == "win_game") {
						touch0 = Input.GetTouch (0);

						// By depressing
						if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
							// While the finger is down, flag_perekat_close records whether it is
							// over the close button, using wnd_rect_close_max on the two iPhone
							// device names and wnd_rect_close elsewhere.
							if (screen_resolution.str_name_device == "iPhone4"
							    || screen_resolution.str_name_device == "iPhone5") {
								flag_perekat_close = ClickOnElement (wnd_rect_close_max, Input.mousePosition);
							} else {
								flag_perekat_close = ClickOnElement (wnd_rect_close, Input.mousePosition);
							}
						}
						// By pressing
						else if (touch0.phase == TouchPhase.Ended) {
							// On lift the press flag is cleared, and the close only fires if the
							// finger is released over wnd_rect_close.
							flag_perekat_close = false;
							if (ClickOnElement(wnd_rect_close, Input.mousePosition))
							{
								AudioManager.PlaySound ("click");
								n_smooth_view = 4;
								if (!flag_fade_routine) {
									StartCoroutine(fadeRoutine(false, f_update_time));
								}
							}
						}
					}
				}

				// Close
				else if (n_smooth_view == 4) {
					// Phase 4 slides the window back up at 16% of the gap per frame; once within a
					// pixel of the hidden y the level is left.
					wndRect.y = Mathf.Lerp (wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					if (wndRect.y <= wnd_rect_hide_y + 1) {
						// Achievements 23 and 24 each need a nonzero saved win for level 5_1, the
						// achievement not yet flagged in social_network, and the matching
						// per-level flag equal to 1; each then sets a game-wide flag before
						// submitting.
						wndView = "close_window";

						// The first level - if you managed to win without making mistakes
						if (PlayerPrefs.GetInt(nSlot + "_level_win_5_1") != 0 
						    && !social_network.GetFlagAchivmentID(23)
						    && PlayerPrefs.GetInt(nSlot + "_flag_level_only_mechanic",0) == 1) {

							PlayerPrefs.SetInt(nSlot + "_flag_game_only_mechanic", 1);
							social_network.SetFlagAchivmentID (23, true);
							social_network.SubmitAchievement (23, -1);
						}

						// The value of only magic
						if (PlayerPrefs.GetInt(nSlot + "_level_win_5_1") != 0 
						    && !social_network.GetFlagAchivmentID(24)
						    && PlayerPrefs.GetInt(nSlot + "_flag_level_only_magic",0) == 1) {
							
							PlayerPrefs.SetInt(nSlot + "_flag_game_only_magic", 1);
							social_network.SetFlagAchivmentID (24, true);
							social_network.SubmitAchievement (24, -1);
						}

						audio_background.SetCurrentState(10, -1);

						// Time scale is restored to 1, level and game type are reset to 0 and the
						// screen-start font size is saved before empty_scene is loaded.
						Time.timeScale = 1;
						PlayerPrefs.SetInt("current_size_screen_start",  txtset_screen_start.font_size + txtset_screen_start.font_size_koef);
						PlayerPrefs.SetInt("game_level", 0);
						PlayerPrefs.SetInt("game_type", 0);
						Application.LoadLevel("empty_scene");
					}
				}

				// Recomputed every frame after wndRect.y changes, so each element rect keeps its
				// place inside the moving window.
				wndCoord (wndRect, out wnd_rect_win_star1, 34, 44, 9.2f);
				wndCoord (wndRect, out wnd_rect_win_star2, 45.25f, 41.2f, 9.2f);
				wndCoord (wndRect, out wnd_rect_win_star3, 56.5f, 44, 9.2f);

				wndCoord (wndRect, out wnd_rect_win_big_cristal, 42.65f, 55, 14);
				wndCoord (wndRect, out wnd_rect_win_cristal1, 34.85f, 59, 9.2f);
				wndCoord (wndRect, out wnd_rect_win_cristal2, 42.65f, 55, 14);
				wndCoord (wndRect, out wnd_rect_win_cristal3, 55.25f, 59, 9.2f);

				wndCoord (wndRect, out wnd_rect_win_limit_plus_white, 41.5f, 70.8f, 3);

				if (wnd_int_win_game_type == 3)
				{
					wndCoord (wndRect, out wnd_rect_win_limit_plus_white, 41.5f, 70.8f, 3);
					wndCoord (wndRect, out wnd_rect_win_gold_rush_limit_inf, 17.5f, 70.7f, 20.5f, 74.2f);
				}
				else
				{
					wndCoord (wndRect, out wnd_rect_win_limit_plus_white, 45.2f, 70.8f, 3);
					wndCoord (wndRect, out wnd_rect_win_gold_rush_limit_inf, 24, 70.7f, 27.5f, 74.2f);
				}

				wndCoord (wndRect, out wnd_rect_win_gold_rush_limit_frame_big, 39.5f, 70, 61.5f, 74.8f);
				wndCoord (wndRect, out wnd_rect_win_golden_bars_max, 55, 68, 9);

				// Set to fixed values rather than through wndCoord, so this rect does not follow
				// the window.
				wnd_rect_win_score = new Rect(40, 76.8f, 52, 81);

				wndCoord (wndRect, out wnd_rect_win_frame_big, 39.5f, 76, 61.5f, 80.8f);
				wndCoord (wndRect, out wnd_rect_win_gold_bars, 55, 74, 9);

				wndCoord (wndRect, out wnd_rect_close, 46, 80.5f, 9);
				wndCoord (wndRect, out wnd_rect_close_min, 46.5f, 81, 8);


				// Yields one frame; the loop condition is rechecked on resume, so a close that set
				// wndView to "close_window" ends the loop here.
				yield return null;
			}
		}
		// Reached after the loop ends, or at once when TestWndRes refuses the window.
		wndView = "none";
	}

	/// <summary>
	/// Mirrors the victory routine for the defeat window, with three buttons and extra phases: 4
	/// restarts the level, 5 rewinds three waves, 6 returns to the menu.
	/// </summary>
	public IEnumerator WndLostRoutine(float f_update_time = 0)
	{
		// As in the victory routine, the fixed step replaces the argument, so only TestWndRes
		// gates the window; here the top margin starts at 0.05 instead of 0.
		f_update_time = 0.016f;

		wnd_txtr_fon			= (Texture2D) Resources.Load("defeat", typeof(Texture2D));
		wnd_txtr_lost_restart	= (Texture2D) Resources.Load("main_gui/restart", typeof(Texture2D));
		wnd_txtr_lost_x3		= (Texture2D) Resources.Load("main_gui/rewind", typeof(Texture2D));
		wnd_txtr_lost_home		= (Texture2D) Resources.Load("main_gui/home", typeof(Texture2D));

		float f_wnd_margin_width	= 0.2f, f_wnd_margin_top = 0.05f;

		Vector2 v2_aspect			= new Vector2(1, 1);

		if (f_update_time != 0 && TestWndRes ("lost_game"))
		{
			wndView = "lost_game";

			if (screen_resolution.str_name_device == "iPadA")
			{
				f_wnd_margin_top		+= 0.05f;
			}
			else if(screen_resolution.str_name_device == "iPad/2")
			{
				f_wnd_margin_top		+= 0.05f;
			}
			else if(screen_resolution.str_name_device == "iPhone5")
			{
				f_wnd_margin_width		+= 0.05f;
			}
			else if(screen_resolution.str_name_device == "iPhone4")
			{
			}

			float f_x_start					 = Screen.width * f_wnd_margin_width;
			float f_x_end					 = Screen.width - Screen.width * f_wnd_margin_width;
			float f_y						 = Screen.height * f_wnd_margin_top - Screen.height;
			float f_width					 = f_x_end - f_x_start;
			float f_height					 = f_width / (v2_aspect.x / v2_aspect.y);
			wndRect							 = new Rect(f_x_start, f_y, f_width, f_height);

			int n_smooth_view				 = 1;

			float wnd_rect_normal_y			 = Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y			 = Screen.height * f_wnd_margin_top - Screen.height;
			 
			// The rewind button is enabled only outside game type 3 and when this slot's house_9
			// build flag is 1; the flag is fixed for the life of this window.
			if(PlayerPrefs.GetInt("game_type") != 3 
			   && PlayerPrefs.GetInt(nSlot + "_house_9_button_build") == 1)
			{
				flag_lost_game_house_time	 = true;
			}
			else
			{
				flag_lost_game_house_time	 = false;
			}

			audio_background.SetCurrentState(9, -1);

			while (wndView == "lost_game")
			{
				// Open the window
				if(n_smooth_view == 1)
				{
					wndRect.y				 = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 25, 20 * f_update_time);
					if(wndRect.y >= wnd_rect_normal_y + 24)
					{
						n_smooth_view		 = 2;
					}
				}
				// Displaying
				else if(n_smooth_view == 2)
				{
					wndRect.y				 = Mathf.Lerp(wndRect.y, wnd_rect_normal_y, 10 * f_update_time);
					if(wndRect.y <= wnd_rect_normal_y + 1)
					{
						n_smooth_view		 = 3;
					}
				}
				// Closing
				else if(n_smooth_view == 3)
				{
					if (Input.GetKeyDown (KeyCode.Escape) && wndView == "lost_game") {
						// Escape skips the fade and goes straight to the menu-return phase.
						n_smooth_view = 6;
					}
					
					if (Input.touchCount == 1 && wndView == "lost_game") {
						touch0 = Input.GetTouch (0);
						
						// By depressing
						if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
							// Each button's press flag is set independently while the finger is
							// down, so a button counts as pressed only while the touch is over it.
							flag_perekat_lost_restart = ClickOnElement(wnd_rect_lost_restart, Input.mousePosition);
							flag_perekat_lost_x3 = ClickOnElement(wnd_rect_lost_x3, Input.mousePosition);
							flag_perekat_lost_home = ClickOnElement(wnd_rect_lost_home, Input.mousePosition);
						}
						// By pressing
						else if (touch0.phase == TouchPhase.Ended) {
							// All press flags are cleared on lift. The three hit tests are
							// separate ifs, so if rects overlapped, the last match would decide
							// n_smooth_view.
							flag_perekat_lost_restart = 
								flag_perekat_lost_x3 = 
									flag_perekat_lost_home = false;
							
							// Replay
							if(ClickOnElement(wnd_rect_lost_restart, Input.mousePosition))
							{
								AudioManager.PlaySound ("click");
								n_smooth_view = 4;
								
								if (!flag_fade_routine)
								{
									StartCoroutine (fadeRoutine(false, f_update_time));
								}
							}
							
							// 3 waves back
							if(flag_lost_game_house_time &&
							   (ClickOnElement(wnd_rect_lost_x3, Input.mousePosition)))
							{
								AudioManager.PlaySound ("click");
								n_smooth_view = 5;
								// MenuPause is called at once on the click, before the window has
								// slid out; ThreeWavesBack follows only at the end of phase 5.
								MenuPause(false, true);
								
								if (!flag_fade_routine)
								{
									StartCoroutine (fadeRoutine(false, f_update_time));
								}
							}
							
							// Home
							if(ClickOnElement(wnd_rect_lost_home, Input.mousePosition))
							{
								AudioManager.PlaySound ("click");
								n_smooth_view = 6;
							}
						}
					}
				}
				
				// Restart
				else if(n_smooth_view == 4)
				{
					// The audio state is set on every frame of the slide-out, not once.
					audio_background.SetCurrentState(7, -1);
					wndRect.y				 = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					if(wndRect.y <= wnd_rect_hide_y + 1)
					{
						wndView				 = "none";
						
						// Marks a restart for this slot and stores the fixed 0.016 step as the
						// default fps before reloading through empty_scene; wndView becomes "none"
						// here rather than "close_window".
						PlayerPrefs.SetInt(nSlot + "_restart_level", 1);
						PlayerPrefs.SetFloat(nSlot + "_default_fps",f_update_time);
						PlayerPrefs.SetInt("current_size_screen_start",  txtset_screen_start.font_size + txtset_screen_start.font_size_koef);
						Application.LoadLevel("empty_scene");
					}
				}
				
				// 3x time
				else if(n_smooth_view == 5)
				{
					audio_background.SetCurrentState(7, -1);
					wndRect.y				 = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					if(wndRect.y <= wnd_rect_hide_y + 1)
					{
						wndView				 = "close_window";
						
						// Unlike the other exits, no scene is loaded; the window closes and play
						// continues through ThreeWavesBack.
						GameControl.ThreeWavesBack(false);
					}
				}
				
				// Close
				else if(n_smooth_view == 6)
				{
					// Same exit as the victory window: restore time scale, clear level and game
					// type, save the screen-start size and load empty_scene.
					wndRect.y				 = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
					if(wndRect.y <= wnd_rect_hide_y + 1)
					{
						wndView				 = "close_window";

						// Возвращение музыки меню
						audio_background.SetCurrentState(10, -1);
						
						Time.timeScale		 = 1;
						PlayerPrefs.SetInt("current_size_screen_start",  txtset_screen_start.font_size + txtset_screen_start.font_size_koef);
						PlayerPrefs.SetInt("game_level", 0);
						PlayerPrefs.SetInt("game_type", 0);
						Application.LoadLevel("empty_scene");
					}
				}
				
				// Each button has a normal rect and a slightly smaller, shifted _min rect, both
				// recomputed every frame to follow the window.
				wndCoord(wndRect, out wnd_rect_lost_restart, 21, 73, 16.2f);
				wndCoord(wndRect, out wnd_rect_lost_restart_min, 21.5f, 74, 15.2f);
				wndCoord(wndRect, out wnd_rect_lost_x3, 41.5f, 73, 16.2f);
				wndCoord(wndRect, out wnd_rect_lost_x3_min, 42, 74, 15.2f);
				wndCoord(wndRect, out wnd_rect_lost_home, 61.5f, 73, 16.2f);
				wndCoord(wndRect, out wnd_rect_lost_home_min, 62, 74, 15.2f);
				
				yield return null;
			}
		}
		// Reached after the loop ends, or at once when TestWndRes refuses the window.
		wndView = "none";
	}
	#endregion
}
