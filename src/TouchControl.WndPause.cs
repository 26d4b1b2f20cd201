/*
 * Runs the pause menu, a yes/no confirmation window and the end-of-level sequence as Unity
 * coroutines that loop once per frame until the shared wndView string leaves the values they
 * watch. Each window slides in from above the screen with a small overshoot, then takes
 * single-touch input, then slides back out, all driven by a numbered n_smooth_view state. The
 * pause routine hands home and restart to WndQueryRoutine. That routine takes over wndView, and on
 * OK it raises flag_pause_trigger_home_button or flag_pause_trigger_restart_button for the pause
 * loop to act on. MenuWinOrLostRoutine fades to the result, starts the win or lose window and
 * updates per-slot values in PlayerPrefs.
 */
using UnityEngine;

// Основной класс видимых элементов. Отвечает в большей части за взаимодействие с элементами сцены и системными элементами(papi)
public partial class TouchControl : MonoBehaviour
{
	/// <summary>
	/// Shows a two-button confirmation for the action named by str_wnd and applies that action on
	/// OK. The time step is pinned to 0.016 whatever the caller passes, so every animation moves by
	/// fixed fractions per frame.
	/// </summary>
	System.Collections.IEnumerator WndQueryRoutine(string str_wnd, float f_update_time = 0.016f)
	{
		f_update_time = 0.016f;

		wnd_txtr_query_pause_fon = (Texture2D)Resources.Load("main_gui/note_screen_01", typeof(Texture2D));
		wnd_txtr_query_pause_ok = (Texture2D)Resources.Load("main_gui/button_ok", typeof(Texture2D));
		wnd_txtr_query_pause_back = (Texture2D)Resources.Load("main_gui/button_back", typeof(Texture2D));
		
		// Picks the message for the query. An unrecognised str_wnd keeps whatever wnd_str_IR_text
		// already held, and all three slot resets share the same slot text.
		if (str_wnd == "IR_query_pause_home")
		{
			wnd_str_IR_text = txt_base.GetText(1, 7);
		}
		else if (str_wnd == "IR_query_pause_restart")
		{
			wnd_str_IR_text = txt_base.GetText(1, 8);
		}
		else if (str_wnd == "IR_query_slot_one_reset")
		{
			wnd_str_IR_text = txt_base.GetSlotText(str_game_select_language, 4);
		}
		else if (str_wnd == "IR_query_slot_two_reset")
		{
			wnd_str_IR_text = txt_base.GetSlotText(str_game_select_language, 4);
		}
		else if (str_wnd == "IR_query_slot_three_reset")
		{
			wnd_str_IR_text = txt_base.GetSlotText(str_game_select_language, 4);
		}
		else if (str_wnd == "IR_query_map_comment")
		{
			wnd_str_IR_text = txt_base.GetText(1, 12);
		}
		else if (str_wnd == "IR_query_map_escape")
		{
			wnd_str_IR_text = txt_base.GetText(1, 20);
		}

		float f_wnd_margin_width = 0.3f;
		float f_wnd_margin_top = 0.37f;

		Vector2 v2_aspect = new Vector2(2.0f, 1.0f);
		
		if (f_update_time != 0 && TestWndRes("pause_query"))
		{
			// Remembered so that an unrecognised str_wnd can return to the view that was active
			// before the query.
			string str_backup_id_wnd = wndView;

			// Switching wndView here keeps the pause loop alive, because it accepts "pause_query",
			// but stops that loop handling touches, because its input code only runs while wndView
			// is exactly "pause". Any other caller gets the slot-style view instead.
			if (wndView == "pause")
			{
				wndView = "pause_query";
			}
			else
			{
				wndView = "start_slots_reset_query";
			}

			if (screen_resolution.str_name_device == "iPadA")
			{

			}
			else if (screen_resolution.str_name_device == "iPad/2")
			{

			}
			else if (screen_resolution.str_name_device == "iPhone5")
			{
				
			}
			else if (screen_resolution.str_name_device == "iPhone4")
			{ 
				
			}

			// On a 1000x600 screen the window spans x 300..700. That makes it 400 wide and, at the
			// 2:1 aspect, 200 high. It starts at y = 222 - 600 = -378, fully above the screen.
			float f_x_start = Screen.width * f_wnd_margin_width;
			float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
			
			float f_y = Screen.height * f_wnd_margin_top - Screen.height;
			
			float f_width = f_x_end - f_x_start;
			float f_height = f_width / (v2_aspect.x / v2_aspect.y);
			
			wndRectQueryPause = new Rect(f_x_start, f_y, f_width, f_height);

			int n_smooth_view = 1;

			float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;

			// The loop ends once state 4 or 5 writes a final view, which happens in the frame the
			// hide animation completes.
			while (wndView == "pause_query" || wndView == "start_slots_reset_query")
			{
				if (n_smooth_view == 1)
				{
					// State 1 eases the window toward 25 pixels below its resting y with a factor
					// of 20*0.016 = 0.32 per frame. From -378 toward 247, the first frame lands
					// near -178. The switch happens at 24 rather than 25 because a Lerp only
					// approaches its target and never quite reaches it.
					wndRectQueryPause.y = Mathf.Lerp(wndRectQueryPause.y, wnd_rect_normal_y + 25, 20 * f_update_time);
					
					if (wndRectQueryPause.y >= wnd_rect_normal_y + 24)
					{
						n_smooth_view = 2;
					}
				}
				else if (n_smooth_view == 2)
				{
					// State 2 settles back up to the resting y and stops within one pixel of it.
					// Touches only start to count from that point.
					wndRectQueryPause.y = Mathf.Lerp(wndRectQueryPause.y, wnd_rect_normal_y, 20 * f_update_time);

					if (wndRectQueryPause.y <= wnd_rect_normal_y + 1)
					{
						n_smooth_view = 3;
					}
				}
				else if (n_smooth_view == 3)
				{
					if (Input.touchCount == 1)
					{
						if (wndView == "pause_query" || wndView == "start_slots_reset_query")
						{
							// Получаем информацию о касании
							touch0 = Input.GetTouch (0);

							// Просмотрим, какое событие привадило к вызову
							if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Stationary)
							{
								if (wndView == "start_slots_reset_query")
								{
									// These flags are true while the touch rests over the matching
									// element. In the slot view the sound and music toggles are
									// tracked as well.
									flag_perekat_game_start_sound_off = ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition);
									flag_perekat_game_start_music_off = ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition);
								}

								flag_perekat_query_pause_back = ClickOnElement(wnd_rect_query_pause_back, Input.mousePosition);
								flag_perekat_query_pause_ok = ClickOnElement(wnd_rect_query_pause_ok, Input.mousePosition);
							}
							else if(touch0.phase == TouchPhase.Ended)
							{
								// On release all pressed flags clear, then the release position
								// decides the result. If the OK and back areas overlapped, back is
								// tested last and wins.
								flag_perekat_query_pause_back = flag_perekat_query_pause_ok = flag_perekat_game_start_sound_off = flag_perekat_game_start_music_off = false;

								if (ClickOnElement(wnd_rect_query_pause_ok, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									n_smooth_view = 4;
								}
								if (ClickOnElement(wnd_rect_query_pause_back, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									n_smooth_view = 5;
								}
							}
						}
					}
				}
				else if (n_smooth_view == 4)
				{
					// Slides out at half the opening speed, with a factor of 0.16, toward the
					// hidden y. The choice is applied only once the window is within a pixel of
					// that position.
					wndRectQueryPause.y = Mathf.Lerp(wndRectQueryPause.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if (wndRectQueryPause.y <= wnd_rect_hide_y + 1)
					{
						// Тут выбирается окончательный результат
						if (str_wnd == "IR_query_pause_home")
						{
							wndView = "pause";
							// The pause loop polls this flag at the top of every frame and
							// switches to its home exit.
							flag_pause_trigger_home_button = true;
						}
						else if (str_wnd == "IR_query_pause_restart")
						{
							wndView = "pause";
							flag_pause_trigger_restart_button = true;
						}
						else if (str_wnd == "IR_query_slot_one_reset")
						{
							// The slot number is passed to SetFirstPlay, then the view returns to
							// the slot list.
							init_game_script.SetFirstPlay(1, true);
							wndView = "start_slots";
						}
						else if (str_wnd == "IR_query_slot_two_reset")
						{
							init_game_script.SetFirstPlay(2, true);
							wndView = "start_slots";
						}
						else if (str_wnd == "IR_query_slot_three_reset")
						{
							init_game_script.SetFirstPlay(3, true);
							wndView = "start_slots";
						}
						else if (str_wnd == "IR_query_map_comment")
						{
							// Opens the external page, then sets both per-slot comment flags to 0
							// under keys prefixed with nSlot.
							Application.OpenURL("http://itunes.apple.com/app/idAPP_ID_PLACEHOLDER");

							PlayerPrefs.SetInt(nSlot + "_flag_comment_level_three", 0);
							PlayerPrefs.SetInt(nSlot + "_flag_comment_level_five", 0);

							wndView = "none";
						}
						else if (str_wnd == "IR_query_map_escape")
						{
							Application.Quit();
							wndView = "none";
						}
						else
						{
							wndView = str_backup_id_wnd;
						}
					}
				}
				else if (n_smooth_view == 5)
				{
					wndRectQueryPause.y = Mathf.Lerp(wndRectQueryPause.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if (wndRectQueryPause.y <= wnd_rect_hide_y + 1)
					{
						// Cancel returns to the screen family that opened the query and clears
						// both trigger flags, so a cancelled query never makes the pause loop
						// exit.
						if (str_wnd == "IR_query_pause_home" || str_wnd == "IR_query_pause_restart")
						{
							wndView = "pause";
						}
						else if (str_wnd == "IR_query_slot_one_reset" || str_wnd == "IR_query_slot_two_reset" || str_wnd == "IR_query_slot_three_reset")
						{
							wndView = "start_slots";
						}
						else if (str_wnd == "IR_query_map_comment" || str_wnd == "IR_query_map_escape")
						{
							wndView = "none";
						}
						else
						{
							wndView = str_backup_id_wnd;
						}

						flag_pause_trigger_home_button = flag_pause_trigger_restart_button = false;
					}
				}

				// The text and button rects are rebuilt from the moving window every frame, so hit
				// tests follow the slide. Each _min rect is a slightly smaller copy, offset by
				// half a unit and one unit narrower.
				wndCoord(wndRectQueryPause, out wnd_rect_query_pause_text, 5, 18, 95, 75);
				
				wndCoord(wndRectQueryPause, out wnd_rect_query_pause_back, 29, 70, 15.5f);
				wndCoord(wndRectQueryPause, out wnd_rect_query_pause_back_min, 29.5f, 71, 14.5f);
				
				wndCoord(wndRectQueryPause, out wnd_rect_query_pause_ok, 57, 70, 15.5f);
				wndCoord(wndRectQueryPause, out wnd_rect_query_pause_ok_min, 57.5f, 71, 14.5f);

				yield return null;
			}
		}
	}

	/// <summary>
	/// Drives the pause window. It loads the window textures and switches background audio to state
	/// 0. It caches the current sound and music switches, then loops while wndView is the pause
	/// view or any of its librarium and query subviews.
	/// </summary>
	System.Collections.IEnumerator WndPauseRoutine(float f_update_time)
	{
		f_update_time = 0.016f;
		
		wnd_txtr_fon = (Texture2D)Resources.Load("Language/" + str_game_select_language + "/pause_screen", typeof(Texture2D));
		
		wnd_txtr_pause_resume = (Texture2D)Resources.Load("main_gui/resume", typeof(Texture2D));
		wnd_txtr_pause_restart = (Texture2D)Resources.Load("main_gui/restart", typeof(Texture2D));
		wnd_txtr_pause_book = (Texture2D)Resources.Load("main_gui/book", typeof(Texture2D));
		wnd_txtr_pause_home = (Texture2D)Resources.Load("main_gui/home", typeof(Texture2D));
		
		wnd_txtr_pause_music_on = (Texture2D)Resources.Load("main_gui/music_on", typeof(Texture2D));
		wnd_txtr_pause_music_off = (Texture2D)Resources.Load("main_gui/music_off", typeof(Texture2D));
		
		wnd_txtr_pause_sound_on = (Texture2D)Resources.Load("main_gui/sound_on", typeof(Texture2D));
		wnd_txtr_pause_sound_off = (Texture2D)Resources.Load("main_gui/sound_off", typeof(Texture2D));

		// Cleared before the loop, because a flag left set by an earlier query would send the
		// first frame straight into an exit state.
		flag_pause_trigger_home_button = flag_pause_trigger_restart_button = false;
		
		float f_wnd_margin_width = 0.3f;
		float f_wnd_margin_top = 0.37f;
		
		Vector2 v2_aspect = new Vector2(2.0f, 1.0f);

		// f_update_time is always 0.016 here, so only TestWndRes decides whether the window opens.
		// If it refuses, the routine just sets wndView to "none".
		if (f_update_time != 0 && TestWndRes("pause"))
		{
			wndView = "pause";

			if (screen_resolution.str_name_device == "iPadA")
			{
				
			}
			else if (screen_resolution.str_name_device == "iPad/2")
			{
				
			}
			else if (screen_resolution.str_name_device == "iPhone5")
			{
				
			}
			else if (screen_resolution.str_name_device == "iPhone4")
			{ 
				
			}

			float f_x_start = Screen.width * f_wnd_margin_width;
			float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
			
			float f_y = Screen.height * f_wnd_margin_top - Screen.height;
			
			float f_width = f_x_end - f_x_start;
			float f_height = f_width / (v2_aspect.x / v2_aspect.y);
			
			wndRectPause = new Rect(f_x_start, f_y, f_width, f_height);

			int n_smooth_view = 1;
			
			float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;

			audio_background.SetCurrentState(0);
			
			// These values are read once so the toggle icons match the audio managers from the
			// first frame. Later taps replace them with whatever the setters return.
			flag_sound_enabled = AudioManager.GetSoundOnOff();
			flag_music_enabled = audio_background.GetMusicOnOff();
			
			// Определяем условия выполнения основного цикла
			while(wndView == "pause" || wndView == "pause_librarium" || wndView == "pause_librarium_help" || wndView == "pause_librarium_notify" || wndView == "pause_librarium_market" || wndView == "pause_librarium_market_notify" || wndView == "pause_query")
			{
				// Checked before the state switch each frame, so a confirmed query overrides
				// whatever state the pause is in. Home goes to state 6 and restart to state 5.
				if (flag_pause_trigger_home_button)
				{
					n_smooth_view = 6;
				}
				else if (flag_pause_trigger_restart_button)
				{
					n_smooth_view = 5;
				}

				// Состояние анимации открытия ПАУЗЫ
				if (n_smooth_view == 1)
				{
					// Применяем плавность
					wndRectPause.y = Mathf.Lerp(wndRectPause.y, wnd_rect_normal_y + 25, 20 * f_update_time);
					
					if (wndRectPause.y >= wnd_rect_normal_y + 24)
					{
						n_smooth_view = 2;
					}
				}
				// Состояние окончательного открытия ПАУЗЫ
				else if (n_smooth_view == 2)
				{
					// Применяем плавность
					wndRectPause.y = Mathf.Lerp(wndRectPause.y, wnd_rect_normal_y, 20 * f_update_time);
					
					if (wndRectPause.y <= wnd_rect_normal_y + 1)
					{
						n_smooth_view = 3;
					}
				}
				// Равномерное состояние ПАУЗЫ
				else if (n_smooth_view == 3)
				{
					// Escape asks the same question as the home button. It only does so while the
					// pause view itself is showing and flag_not_visible_notify is false.
					if(Input.GetKeyDown(KeyCode.Escape) && wndView == "pause" && !flag_not_visible_notify)
					{
						StartCoroutine(WndQueryRoutine("IR_query_pause_home", f_update_time));
					}

					// Определяем наличие тачей на экране
					if(Input.touchCount == 1)
					{
						if (wndView == "pause")
						{
							// Получаем информацию о касании
							touch0 = Input.GetTouch(0);
							
							// Просмотрим, какое событие привадило к вызову
							if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Stationary)
							{
								if (wndView == "pause")
								{
									flag_perekat_pause_resume = ClickOnElement(wnd_rect_pause_resume, Input.mousePosition);
									flag_perekat_pause_restart = ClickOnElement(wnd_rect_pause_restart, Input.mousePosition);
									flag_perekat_pause_book = ClickOnElement(wnd_rect_pause_book, Input.mousePosition);
									flag_perekat_pause_home = ClickOnElement(wnd_rect_pause_home, Input.mousePosition);

									flag_perekat_pause_sound_off = ClickOnElement(wnd_rect_pause_sound_off, Input.mousePosition);
									flag_perekat_pause_music_off = ClickOnElement(wnd_rect_pause_music_off, Input.mousePosition);
								}
								else
								{
									flag_perekat_pause_resume = flag_perekat_pause_restart = flag_perekat_pause_book = flag_perekat_pause_home = flag_perekat_pause_sound_off = flag_perekat_pause_music_off = false;
									flag_perekat_pause_sound_off = flag_perekat_pause_music_off = false;
								}
							}
							else if(touch0.phase == TouchPhase.Ended) 
							{
								flag_perekat_pause_resume = flag_perekat_pause_restart = flag_perekat_pause_book = flag_perekat_pause_home = false;
								flag_perekat_pause_sound_off = flag_perekat_pause_music_off = false;

								// Resume sets state 7 to slide the window out. MenuPause(false,
								// true) runs at once, and a fade with false starts only if none is
								// running.
								if (ClickOnElement(wnd_rect_pause_resume, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									
									n_smooth_view = 7;

									MenuPause(false, true);

									if (!flag_fade_routine)
									{
										StartCoroutine(fadeRoutine(false, f_update_time));
									}
								}
								// Restart and home do not act directly. Each opens a query whose
								// OK sets the trigger flag read at the top of this loop.
								if (ClickOnElement(wnd_rect_pause_restart, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									
									if (!flag_not_visible_notify)
									{
										StartCoroutine(WndQueryRoutine("IR_query_pause_restart", f_update_time));
									}
								}
								if (ClickOnElement(wnd_rect_pause_book, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									
									// State 4 idles while ViewLibrarium runs under the
									// "pause_librarium" view. The loop keeps going because that
									// view is in the loop condition.
									n_smooth_view = 4;
									
									wndView = "pause_librarium";
									
									ViewLibrarium(f_update_time);
								}
								if (ClickOnElement(wnd_rect_pause_home, Input.mousePosition))
								{
									AudioManager.PlaySound("click");
									
									if (!flag_not_visible_notify)
									{
										StartCoroutine(WndQueryRoutine("IR_query_pause_home", f_update_time));
									}
								}
								
								// The value each setter returns replaces the cached switch used
								// for the on/off icons.
								if (ClickOnElement(wnd_rect_pause_sound_off, Input.mousePosition))
								{
									flag_sound_enabled = AudioManager.SetSoundOnOff();
									
									AudioManager.PlaySound("click_off_sound");
								}
								if (ClickOnElement( wnd_rect_pause_music_off, Input.mousePosition))
								{
									flag_music_enabled = audio_background.SetMusicOnOff();
									
									AudioManager.PlaySound("click_off_sound");
								}
							}
						}
					}
				}
				else if (n_smooth_view == 4)
				{
					// The flag is consumed so that the next trip into the librarium waits again.
					if (flag_librarium_close_pause_view)
					{
						n_smooth_view = 3;
						flag_librarium_close_pause_view = false;
					}
				}
				else if (n_smooth_view == 5)
				{
					// Sets background audio state 7 and keeps requesting a fade on every frame of
					// the slide. The fade is guarded by flag_fade_routine, so only one runs.
					audio_background.SetCurrentState(7);
					
					if (!flag_fade_routine)
					{
						StartCoroutine(fadeRoutine(false, f_update_time));
					}
					
					wndRectPause.y = Mathf.Lerp(wndRectPause.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if (wndRectPause.y <= wnd_rect_hide_y + 1)
					{
						// Setting "close_window" ends the loop. Before empty_scene loads, the
						// restart flag, the 0.016 step as _default_fps and the start-screen font
						// size are saved. MenuWinOrLostRoutine reads _default_fps back as its
						// fallback step.
						wndView = "close_window";

						PlayerPrefs.SetInt(nSlot + "_restart_level", 1);
						PlayerPrefs.SetFloat(nSlot + "_default_fps", f_update_time);

						PlayerPrefs.SetInt("current_size_screen_start", txtset_screen_start.font_size + txtset_screen_start.font_size_koef);

						// И производим загрузку уровня с новыми параметрами
						Application.LoadLevel("empty_scene");
					}
				}
				else if (n_smooth_view == 6)
				{
					// Clears GameControl.flag_wave_back. Once the window reaches the top, it
					// resets game_level and game_type to 0 before loading empty_scene.
					GameControl.flag_wave_back = false;

					wndRectPause.y = Mathf.Lerp(wndRectPause.y, wnd_rect_hide_y, 10 * f_update_time);

					if (wndRectPause.y <= wnd_rect_hide_y + 1)
					{
						wndView = "close_window";

						PlayerPrefs.SetInt("current_size_screen_start", txtset_screen_start.font_size + txtset_screen_start.font_size_koef);

						PlayerPrefs.SetInt("game_level", 0);
						PlayerPrefs.SetInt("game_type", 0);

						// И производим загрузку уровня с новыми параметрами
						Application.LoadLevel("empty_scene");
					}
				}
				// Состояние закрытия Окна
				else if (n_smooth_view == 7)
				{
					// Resume exit: sets background audio state 6 and slides the window away. No
					// scene is loaded, so play continues under the view "close_window".
					audio_background.SetCurrentState(6);

					wndRectPause.y = Mathf.Lerp(wndRectPause.y, wnd_rect_hide_y, 10 * f_update_time);
					
					if (wndRectPause.y <= wnd_rect_hide_y + 1)
					{
						wndView = "close_window";
					}
				}

				// The four pause buttons sit in one row at the same height, spaced about 21.5
				// units apart. The music and sound toggles are placed against the full screen
				// rect, so they stay put while the window slides.
				wndCoord(wndRectPause, out wnd_rect_pause_resume, 7.8f, 25.8f, 19.2f);
				wndCoord(wndRectPause, out wnd_rect_pause_resume_min, 8.3f, 26.8f, 18.2f);
				
				wndCoord(wndRectPause, out wnd_rect_pause_restart, 29.5f, 25.8f, 19.2f);
				wndCoord(wndRectPause, out wnd_rect_pause_restart_min, 30f, 26.8f, 18.2f);
				
				wndCoord(wndRectPause, out wnd_rect_pause_book, 51, 25.8f, 19.2f);
				wndCoord(wndRectPause, out wnd_rect_pause_book_min, 51.5f, 26.8f, 18.2f);
				
				wndCoord(wndRectPause, out wnd_rect_pause_home, 72.8f, 25.8f, 19.2f);
				wndCoord(wndRectPause, out wnd_rect_pause_home_min, 73.3f, 26.8f, 18.2f);
				
				wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_pause_music_off, 10.0f, 8.0f, 5.0f);
				wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_pause_music_off_min, 9.5f, 7.0f, 4.0f);
				
				wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_pause_sound_off, 10.0f, 20.0f, 5.0f);
				wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_pause_sound_off_min, 9.5f, 19.0f, 4.0f);
				
				yield return null;
			}
		}
		
		// Whatever ended the loop, or if TestWndRes refused, the routine leaves wndView as "none".
		wndView = "none";
	}

	// Процесс отображения на экране результата действий игрока - Подбор Пар одинаковых картинок
	//// ВЫЗОВ >> GameControl
	//// ВЫЗОВ >> BugHouse
	//// ВЫЗОВ >> BugHouseSlot
	//// ВЫЗОВ >> BugHouseExtra
	//// ВЫЗОВ >> BugHouseMultiply

	public System.Collections.IEnumerator MenuWinOrLostRoutine(float f_wait = 1)
	{
		// Marks the sequence as running. The flag clears as soon as the win or lose window is
		// started, not when that window finishes.
		flag_menu_win_lost_routine = true;

		// Time.deltaTime is scaled, so at timeScale 3 dividing by 3 recovers the real frame time:
		// 0.048 becomes 0.016. At timeScale 0 the step is 0, so it falls back to the value saved
		// by a restart, or to 0.016.
		float f_update_time = Time.timeScale == 3 ? Time.deltaTime / 3 : Time.deltaTime;
		
		if (f_update_time == 0)
		{
			f_update_time = PlayerPrefs.GetFloat(nSlot + "_default_fps", 0.016f);
		}
		
		// Normal speed is restored before waiting, because WaitForSeconds counts scaled time and
		// would never finish at timeScale 0.
		Time.timeScale  = 1;

		yield return new WaitForSeconds(f_wait);

		// The game UI is hidden after the first wait. A fade with true follows, then a second wait
		// before the pause menu state is set and the result window opens.
		GameControl.VisibleAllUI(false, f_update_time);

		if (!flag_fade_routine)
		{
			StartCoroutine(fadeRoutine(true, f_update_time));
		}

		yield return new WaitForSeconds(f_wait);

		MenuPause(true, false);

		if (GameControl.GetWinOrLost())
		{
			// The win window runs as its own coroutine while the per-slot rates below are
			// recalculated.
			StartCoroutine(WndWinRoutine(f_update_time));

			float f_accum_gb_hour = PlayerPrefs.GetFloat(nSlot + "_game_accum_gb_hour", 30f);

			//General Calc
			int n_counter_star = 0;
			// Counts i from 1 to 29. Each level that is open and has a nonzero _level_win_i_1
			// value adds 3, so four such levels give 12.
			for (int i = 1; i < 30; i++)
			{
				int level_open = PlayerPrefs.GetInt(nSlot + "_level_open_" + i);
				int level_star = PlayerPrefs.GetInt(nSlot + "_level_win_" + i + "_1");
				
				if (level_open != 0 && level_star != 0)
				{
					n_counter_star += 3;
				}
			}

			// Skipped when nothing was counted or the accumulator is zero. In that case the stored
			// _game_gb_update keeps its previous value.
			if (n_counter_star != 0 && f_accum_gb_hour != 0)
			{
				//Получаем базу увеличения
				float base_gb_hour = 3600 / PlayerPrefs.GetFloat(nSlot + "_game_gb_update_base", 40);
				//Получаем скорость увеличения золотых слитков в час
				float f_gb_update = 3600 / ((f_accum_gb_hour * n_counter_star) + base_gb_hour);

				f_golden_bars_in_hour = (f_accum_gb_hour * n_counter_star) + base_gb_hour;

				PlayerPrefs.SetFloat(nSlot + "_game_gb_update", f_gb_update);
			}
		}
		else
		{
			StartCoroutine(WndLostRoutine(f_update_time));
		}

		flag_menu_win_lost_routine = false;
	}
}
