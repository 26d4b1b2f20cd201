/*
 * Runs the per-frame logic of a Unity scene that is either the map main menu or a game level,
 * chosen by mapMainMenu. Update first does one-shot setup behind flags that are cleared only once
 * their work succeeds. It then sends single-touch input to camera panning, to taps on map points
 * and houses, and to the market and crystal buttons, and sends two-touch input to a pinch zoom
 * that recomputes the camera bounds. Every camera move or zoom is copied to the overlay camera
 * when one was found. A released pan hands its speed through v3Delta, smoothRoutine and the
 * current_* bounds to SmoothScrollRoutine, and fadeRoutine animates the alpha of gtFade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TouchControl : MonoBehaviour {

	void Update()
	{
		// AppTestAndRestoreState runs about every two seconds of game time. The next deadline is
		// set after the call, so the first call happens on the first frame where
		// f_restore_state_time has already passed.
		if(f_restore_state_time <= Time.time){
			AppTestAndRestoreState();
			f_restore_state_time = Time.time + 2f;
		}

		if(!mapMainMenu){
			// The flag is cleared before the coroutine starts, so the start-level screen is
			// launched once and not again on each frame.
			if(flag_screen_start_level){
				flag_screen_start_level = false;
				StartCoroutine(ScreenStartLevel());
			}
		}
		
		if(flag_start_in_update){
			flag_start_in_update = false;

			// The fade and loading textures get a full-screen pixel inset and zeroed transforms,
			// so only the pixel inset decides where they draw.
			gtFade.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
			gtLoading.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);

			gtFade.transform.position = Vector3.zero;
			gtFade.transform.localScale = Vector3.zero;

			gtLoading.transform.position = Vector3.zero;
			gtLoading.transform.localScale = Vector3.zero;

			if(mapMainMenu){
				path_map_script = path_map.GetComponent<PathMapAnimation>();
			}

			// If no object named OverlayCamera is found, every later null check skips copying to
			// it.
			overlay_camera = GameObject.Find("OverlayCamera");

			if(overlay_camera){
				overlay_camera.transform.position = cam_init_pos;
				overlay_camera.camera.orthographicSize = ortho_size_max;
				overlay_camera.camera.farClipPlane = cam_init_far;
			}
		}

		if(flag_init_slot_menu){

			// On first play of slot 0, language and audio defaults are set up before the saved
			// language is read, which falls back to "eng".
			if(init_game_script.GetFirstPlay(0)){
				init_game_script.InitGameLanguage();
				init_game_script.InitGameMusicAndSound();
			}

			str_game_select_language = PlayerPrefs.GetString("game_language", "eng");

			StartCoroutine(WndStartRoutine(0f));

			flag_init_slot_menu = false;
		}

		// InitLibrarium is tried again each frame until it returns true. The map point and house
		// setup below follow the same retry rule.
		if(nSlot != 0 && flag_init_librarium_resource){
			if(InitLibrarium(nSlot)){
				flag_init_librarium_resource = false;
			}
		}
		
		if(mapMainMenu && (nSlot != 0)){
			if(flag_init_ribon_point_on_map || flag_init_houses_on_map){

				// Clearing this flag allows the accumulated wealth routine near the end of Update
				// to start.
				flag_jogjojuz_sftpvsdft = false;

				go_clouds = GameObject.Find("CloudsSystemMain");

				// At exactly 960x640 the cloud system is destroyed. Otherwise clouds 0, 1, 2 and 4
				// are dissolved when their saved "_cloud_N_enabled" value for the slot is 0, which
				// is also what PlayerPrefs.GetInt returns for a missing key.
				if(go_clouds != null && Screen.width == 960 && Screen.height == 640){
					Destroy(go_clouds);
				}	
				else if(go_clouds != null){
					clouds_main_menu = go_clouds.GetComponent<CloudsMainMenu>();
					if(clouds_main_menu != null){
						
						if(PlayerPrefs.GetInt(nSlot + "_cloud_0_enabled")==0)
							clouds_main_menu.AnimationDissolutionCloud(0, false);
						
						if(PlayerPrefs.GetInt(nSlot + "_cloud_1_enabled")==0)
							clouds_main_menu.AnimationDissolutionCloud(1, false);

						if(PlayerPrefs.GetInt(nSlot + "_cloud_2_enabled")==0)
							clouds_main_menu.AnimationDissolutionCloud(2, false);

						if(PlayerPrefs.GetInt(nSlot + "_cloud_4_enabled")==0)
							clouds_main_menu.AnimationDissolutionCloud(4, false);
					}
				}


				if(flag_init_ribon_point_on_map){
					if(InitMapPoint(nSlot)){
						flag_init_ribon_point_on_map = false;
					}
				}

				if(flag_init_houses_on_map){
					if(InitHousesPoint(nSlot)){
						flag_init_houses_on_map = false;
					}
				}
			
				// This block repeats each frame while either setup flag is still set, so the guard
				// keeps OffCloudsRoutine from being started more than once.
				if(!flag_off_clouds_routine) StartCoroutine(OffCloudsRoutine());
			}	
		}

		// Escape with no window open asks the map escape query on the map and opens the pause menu
		// in a level.
		if(mapMainMenu && wndView == "none"){
			if(Input.GetKeyDown(KeyCode.Escape)){
				StartCoroutine(WndQueryRoutine("IR_query_map_escape", 0.016f));
			}
		}
		
		if(!mapMainMenu && wndView == "none"){
			if(Input.GetKeyDown(KeyCode.Escape)){
				MenuPause(true, true);
			}
		}

		// With a market or librarium window open, lifting one finger inside the button rect closes
		// the market views through flag_market_off, or opens the market from the librarium. The
		// rect comes from the screen size, widened by f_market_button_plus on each side. The same
		// rect is used for the map market button further down.
		if(Input.touchCount == 1){
			if(wndView == "market" || wndView == "librarium" || wndView == "librarium_market"){
				touch0 = Input.GetTouch(0);
				if(touch0.phase == TouchPhase.Ended){
					if(wndView == "market" || wndView == "librarium_market"){
						if(ClickOnElement(new Rect((float)(Screen.width - Screen.width*0.072*4.65f - f_market_button_plus), (float)(Screen.height - Screen.height*0.0959f*9.88 - f_market_button_plus - f_coord_indicator), (float)(Screen.width*0.033 + f_market_button_plus*2f), (float)(Screen.width*0.033 + f_market_button_plus*2f)), Input.mousePosition)){
							AudioManager.PlaySound("click");
							flag_market_off = true;
						}
					}
					else if(wndView == "librarium"){
						if(ClickOnElement(new Rect((float)(Screen.width - Screen.width*0.072*4.65f - f_market_button_plus), (float)(Screen.height - Screen.height*0.0959f*9.88 - f_market_button_plus - f_coord_indicator), (float)(Screen.width*0.033 + f_market_button_plus*2f), (float)(Screen.width*0.033 + f_market_button_plus*2f)), Input.mousePosition)){
							AudioManager.PlaySound("click");
							StartCoroutine(WndMarketRoutine(0f));
						}
					}
				}
			}
		}

		if(mapMainMenu){
			if(flag_menu_convert_crystal){
				if(Input.touchCount == 1){
					if(wndView != "librarium"){ // Прерывание обработки нижней части меню
						touch0 = Input.GetTouch(0);
						if(touch0.phase == TouchPhase.Ended){

							// Each tap on the convert indicator buys one crystal when the guards
							// pass. The visible-menu flag for the slot is saved whether or not the
							// purchase happened.
							if(ClickOnElement(rect_convert_crystal_indicator_frame_click, Input.mousePosition)){

								AudioManager.PlaySound("click");

								int game_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");

								// A purchase needs slot 1 to 3, a non-negative price, a saved
								// crystal limit below 999, and enough golden bars to cover nPrice.
								if(GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 && nPrice >= 0 && game_limit_crystal < 999){
									int gold_bar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar", 0);
									if(gold_bar-nPrice >= 0){
										gold_bar = gold_bar-nPrice;
										PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", gold_bar);
										AddCrystal(1);
										nCountCrystal++;
										nPrice = nFixPriceOneCrystal;
										// The loop gives nFixPriceOneCrystal + nCountCrystal *
										// nKoefCrystal. For example, with a fixed price of 10, a
										// step of 5 and a count of 3, the price becomes 25.
										for(int i = 0 ; i < nCountCrystal ; i++){
											nPrice+= nKoefCrystal;
										}
										PlayerPrefs.SetInt(GameControl.gameSlot + "_game_menu_crystal_count", nCountCrystal);
									}
								}

								PlayerPrefs.SetInt(nSlot + "_game_visible_menu_convert_crystal", 1);
							}
						}
					}
				}
			}
		}

		// Single-finger camera gestures apply only with no window open and when
		// flag_first_start_not_move_camera is false.
		if(Input.touchCount == 1 && wndView == "none" && !flag_first_start_not_move_camera)
			{
			touch0 = Input.GetTouch(0);
			switch(touch0.phase){
				
				// Began records the start time, the touch point and the camera position. Each
				// Moved frame pans from these values, not from the previous frame.
				case TouchPhase.Began:

					if(mapMainMenu){
						// These flags track whether the finger is over the sound and music
						// buttons. They are updated on Began and Moved and cleared on Ended.
						flag_perekat_game_start_sound_off = ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition);
						flag_perekat_game_start_music_off = ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition);
					}
					
					flagMove = false;
					flagZoom = false;
					smoothRoutine = false;
					initial_touch_time = Time.time;
					initial_touch_position = touch0.position;
					initial_camera_position = camera_transform.position;
					break;
					
				case TouchPhase.Moved:

					if(mapMainMenu){
						flag_perekat_game_start_sound_off = ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition);
						flag_perekat_game_start_music_off = ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition);
					}

					// The map always pans. A level pans only while BuildManager.numberCrystal is 0
					// and UI.GetSOStatus() is false.
					if(mapMainMenu || (BuildManager.numberCrystal == 0  && !UI.GetSOStatus())){
						
						flagMove = true;
						flagZoom = false;
						smoothRoutine = false;
						
						// delta is the world-space gap between the start touch and the current
						// touch. The camera moves the opposite way, y stays at 50, and x and z are
						// clamped to the current_* bounds.
						delta = this.camera.ScreenToWorldPoint(touch0.position) - this.camera.ScreenToWorldPoint(initial_touch_position);
						
						new_pos = initial_camera_position;
						new_pos.x -= delta.x;
						new_pos.y = 50f;
						new_pos.z -= delta.z;
						
						if(new_pos.x <= current_left)
							new_pos.x = current_left;
						
						if(new_pos.x >= current_right)
							new_pos.x = current_right;
						
						if(new_pos.z >= current_top)
							new_pos.z = current_top;
						
						if(new_pos.z <= current_bottom)
							new_pos.z = current_bottom;
						
						camera_transform.position = new_pos;
						if(overlay_camera){
							overlay_camera.transform.position = new_pos;
						}
					}
					
					// end_touch_time holds the time of the last Moved frame. At Ended, the gap
					// since then shows whether the finger rested before it lifted.
					end_touch_time = Time.time;
					break;
					
				case TouchPhase.Ended:
					
					flagZoom = false;

					if(mapMainMenu){
						flag_perekat_game_start_sound_off = flag_perekat_game_start_music_off = false;
					}
					
					if(mapMainMenu)
					{
						// On the map, a touch is a tap if it never moved or if its total delta
						// stayed within 0.15 world units on both x and z.
						if(!flagMove || (delta.x > -0.15f && delta.x < 0.15f && delta.z > -0.15f && delta.z < 0.15f))
						{
							smoothRoutine = false;
							if((mapMainMenu) && (wndView == "none"))
							{ 

								// Hits are tested in order: first the market button, then the
								// convert-crystal button (only when its menu is closed and no
								// indicator routine is running), then a physics raycast from
								// Camera.main.
								if(ClickOnElement(new Rect((float)(Screen.width - Screen.width*0.072*4.65f - f_market_button_plus), (float)(Screen.height - Screen.height*0.0959f*9.88 - f_market_button_plus - f_coord_indicator), (float)(Screen.width*0.033 + f_market_button_plus*2f), (float)(Screen.width*0.033 + f_market_button_plus*2f)), Input.mousePosition)){
									AudioManager.PlaySound("click");
									StartCoroutine(WndMarketRoutine(0f));
								}
								else if(!flag_menu_convert_crystal && !transformConvertIndicatorRoutine && !visibleIndicatorRoutine && ClickOnElement(rect_convert_crystal_button_frame, Input.mousePosition)){
									StartCoroutine(TransformConvertIndicatorRoutine());
								}
								else{

									Ray ray = Camera.main.ScreenPointToRay(touch0.position);
									RaycastHit hit;
								
									if(Physics.Raycast(ray, out hit))
									{
										GameObject hit_collider = hit.collider.gameObject;
										// A collider whose name contains "point_" opens the level
										// window for rbp.nIndex, but only when that level's saved
										// open flag is 1.
										if(hit_collider.name.IndexOf("point_") != -1){
											// Окно выбора уровня
											rbp_script rbp = hit_collider.GetComponent<rbp_script>();
											nWndLevel = rbp.nIndex;
											if((nWndLevel != -1) && (wndView == "none"))
											{
												if(PlayerPrefs.GetInt(nSlot + "_level_open_"+nWndLevel) == 1){
													AudioManager.PlaySound("click");
													StartCoroutine(WndLevelRoutine(nWndLevel, 0f));
												}
											}
										}
								
										if(hit_collider.name.IndexOf("house_") != -1){

											// house_1 to house_9 map to 1 to 9, house_ext_1 to
											// house_ext_6 map to 10 to 15, and any other name maps
											// to -1, which opens nothing.
											switch(hit_collider.name){

												case "house_1":
													nWndHouse = 1;
													break;
												case "house_2":
													nWndHouse = 2;
													break;
												case "house_3":
													nWndHouse = 3;
													break;
												case "house_4":
													nWndHouse = 4;
													break;
												case "house_5":
													nWndHouse = 5;
													break;
												case "house_6":
													nWndHouse = 6;
													break;
												case "house_7":
													nWndHouse = 7;
													break;
												case "house_8":
													nWndHouse = 8;
													break;
												case "house_9":
													nWndHouse = 9;
													break;
												case "house_ext_1":
													nWndHouse = 10;
													break;
												case "house_ext_2":
													nWndHouse = 11;
													break;
												case "house_ext_3":
													nWndHouse = 12;
													break;
												case "house_ext_4":
													nWndHouse = 13;
													break;
												case "house_ext_5":
													nWndHouse = 14;
													break;
												case "house_ext_6":
													nWndHouse = 15;
													break;
												default:
													nWndHouse = -1;
													break;
											}

											if(wndView == "none"){

												// House 1 opens the librarium. Houses 2 to 9 open
												// with no condition. Houses 10 to 15 need levels 3,
												// 5, 6, 8, 10 and 11 to be open, in that order.
												if(nWndHouse == 1){
													AudioManager.PlaySound("click");
													StartCoroutine(WndMapLibrariumRoutine(0f));
												}
												else if(nWndHouse >= 1 && nWndHouse <= 9){
													AudioManager.PlaySound("click");
													StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
												}
												else if(nWndHouse >= 10 && nWndHouse <= 15){
													if((nWndHouse==10) && (PlayerPrefs.GetInt(nSlot + "_level_open_3") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
													else if(nWndHouse==11 && (PlayerPrefs.GetInt(nSlot + "_level_open_5") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
													else if(nWndHouse==12 && (PlayerPrefs.GetInt(nSlot + "_level_open_6") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
													else if(nWndHouse==13 && (PlayerPrefs.GetInt(nSlot + "_level_open_8") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
													else if(nWndHouse==14 && (PlayerPrefs.GetInt(nSlot + "_level_open_10") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
													else if(nWndHouse==15 && (PlayerPrefs.GetInt(nSlot + "_level_open_11") == 1)){
														AudioManager.PlaySound("click");
														StartCoroutine(WndHouseRoutine(nWndHouse, 0f));
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// A release within fStationaryTime of the last move becomes a glide.
							// v3Delta is the average world speed times this frame's deltaTime, so
							// 3 units over 0.5 s at a deltaTime of 0.02 gives 0.12 units per
							// frame. The zero check avoids dividing by zero.
							if(Time.time - end_touch_time < fStationaryTime)
							{
								if(Time.time - initial_touch_time != 0.0f)
								{
									v3Delta = (delta / (Time.time - initial_touch_time)) * Time.deltaTime;
									if(!smoothRoutine)
										StartCoroutine(SmoothScrollRoutine());	
								}						
							}
							else
							{
								smoothRoutine = false;
							}
						}
					}
					else
					{
						// In a level every release goes straight to the glide logic, and taps are
						// not handled here.
						if(Time.time - end_touch_time < fStationaryTime) {
							if(Time.time - initial_touch_time != 0.0f)
							{
								v3Delta = (delta / (Time.time - initial_touch_time)) * Time.deltaTime;
								if(!smoothRoutine)
									StartCoroutine(SmoothScrollRoutine());	
							}						
						}
						else
						{
							smoothRoutine = false;
						}
					}

					flagMove = false;
					break;
			}
		}
		
		if(Input.touchCount == 2 && wndView == "none")
		{
			
			touch0 = Input.GetTouch(0);
			touch1 = Input.GetTouch(1);
			
			// When either finger begins, the finger positions, camera position, orthographic size
			// and screen midpoint are all saved as the baseline for the pinch.
			if(touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
			{
				flagZoom = false;
				flagMove = false;
				smoothRoutine = false;
				initial_touch_first_position = touch0.position;
				initial_touch_second_position = touch1.position;
				initial_camera_position = camera_transform.position;
				initial_orthographic_size = Camera.main.orthographicSize;
				initial_middle_point_screen = (touch0.position + touch1.position) / 2;
			}
			else if(touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
			{
				flagZoom = true;
				flagMove = true;
				
				// Each Moved frame resets the camera to the baseline first. Zoom and pan are then
				// worked out from the gesture start, so they do not add up frame after frame, and
				// the world-point conversions below use the reset camera.
				camera_transform.position = initial_camera_position;
				if(overlay_camera){
					overlay_camera.transform.position = initial_camera_position;
				}
				this.camera.orthographicSize = initial_orthographic_size;
				if(overlay_camera){
					overlay_camera.camera.orthographicSize = initial_orthographic_size;
				}
				distance = Vector2.Distance(touch0.position, touch1.position);
				start_distance = Vector2.Distance(initial_touch_first_position, initial_touch_second_position);
				
				// The zero check avoids dividing by zero. If the fingers spread from 200 px to 400
				// px the factor is 2, so a size of 10 becomes 5 before it is clamped to the size
				// range.
				if(start_distance == 0f || distance == 0f){
					scaleFactor = 1f;
				}
				else{
					scaleFactor = distance / start_distance;
				}
				
				
				current_mid_point = (touch0.position + touch1.position) / 2;
				// The midpoint's world position is taken before and after the size change. Their
				// difference keeps the spot under the original midpoint fixed, and delta adds the
				// midpoint's own drag as a pan.
				initial_point_world_before_zoom = this.camera.ScreenToWorldPoint(initial_middle_point_screen);
				
				float new_size = initial_orthographic_size/scaleFactor;
				
				if(new_size >= ortho_size_max)
				{
					Camera.main.orthographicSize = ortho_size_max;
					if(overlay_camera){
						overlay_camera.camera.orthographicSize = ortho_size_max;
					}
				}
				else if(new_size <= ortho_size_min)
				{
					Camera.main.orthographicSize = ortho_size_min;
					if(overlay_camera){
						overlay_camera.camera.orthographicSize = ortho_size_min;
					}
				}
				else
				{
					Camera.main.orthographicSize = new_size;
					if(overlay_camera){
						overlay_camera.camera.orthographicSize = new_size;
					}
				}
				
				initial_point_world_after_zoom = this.camera.ScreenToWorldPoint(initial_middle_point_screen);
				initial_point_delta = initial_point_world_before_zoom - initial_point_world_after_zoom;
				delta = this.camera.ScreenToWorldPoint(current_mid_point) - this.camera.ScreenToWorldPoint(initial_middle_point_screen);
				
				new_pos = initial_camera_position;
				new_pos.x -= delta.x - initial_point_delta.x;
				new_pos.y = 50f;
				new_pos.z -= delta.z - initial_point_delta.z; 
				
				// определение новых границ передвижения камеры 
				if(mapMainMenu)
				{
					// The bounds narrow as the view zooms out. At ortho_size_max, current_right is
					// 0, which locks x, and current_top is v2_*_max.x. On the map the bottom bound
					// is shifted by twice cam_init_pos.z, and the left bound always mirrors the
					// right.
					current_top = screen_resolution.v2_main_menu_max.x + ortho_size_max - Camera.main.orthographicSize;
					current_right = (screen_resolution.v2_main_menu_min.y / screen_resolution.main_menu_zoom_min) * (ortho_size_max - Camera.main.orthographicSize);
				}
				else
				{
					current_top = screen_resolution.v2_game_max.x + ortho_size_max - Camera.main.orthographicSize;
					current_right = (screen_resolution.v2_game_min.y / screen_resolution.game_zoom_min) * (ortho_size_max - Camera.main.orthographicSize); 	
				}
				
				if(mapMainMenu)
					current_bottom = -(current_top - (cam_init_pos.z * 2));
				else
					current_bottom = -current_top ;
				
				current_left = -1 * current_right;
				
				if(new_pos.x <= current_left)
					new_pos.x = current_left;
				
				if(new_pos.x >= current_right)
					new_pos.x = current_right;
				
				if(new_pos.z >= current_top)
					new_pos.z = current_top;
				
				if(new_pos.z <= current_bottom)
					new_pos.z = current_bottom;
				
				camera_transform.position = new_pos;
				if(overlay_camera){
					overlay_camera.transform.position = new_pos;
				}
			}
			else if(touch0.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Ended)
			{
				flagZoom = false;
				flagMove = false;
			}
		}

		// The wealth routine starts only when accumulatedRoutine shows it is not already running.
		if(mapMainMenu && wndView == "none" && !flag_jogjojuz_sftpvsdft){
			if(!accumulatedRoutine){
				StartCoroutine(AccumulatedWealthInTimeRoutine());
			}
		}

		// In a level, once the game state is Ended and no window is open, the win or lose menu
		// coroutine starts, unless flag_menu_win_lost_routine is set.
		if(!flag_menu_win_lost_routine){
			if(!mapMainMenu){
				if(GameControl.gameState == _GameState.Ended){
					if(wndView == "none"){
						StartCoroutine(MenuWinOrLostRoutine(1f));
					}
				}
			}
		}

		// Получить значение включения или выключения звука с игры
		if(Input.GetMouseButtonUp(0)){
			// On the map, outside the start and slot windows, a release over a button toggles
			// sound or music. The new states are stored in flag_sound_enabled and
			// flag_music_enabled, and the music toggle also refreshes the city volume.
			if(!flag_first_start_not_move_camera){
				if(mapMainMenu){
					if(wndView != "start" && wndView != "start_slots" && wndView != "close_window_slots" && wndView != "start_slots_reset_query"){
						if(ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition)){
							flag_sound_enabled = AudioManager.SetSoundOnOff();
							AudioManager.PlaySound("click_off_sound");
						}

						if(ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition)){
							flag_music_enabled = audio_background.SetMusicOnOff();
							
							audio_background.SetVolumeAudioCity();
							
							AudioManager.PlaySound("click_off_sound");
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Moves the camera by v3Delta each frame and multiplies v3Delta by fResistanceFactor, so with
	/// a factor of 0.9 a step of 0.12 becomes 0.108 and then 0.0972. It stops when the step is at
	/// or below fStopThreashold, when smoothRoutine is cleared by a new touch or by hitting a
	/// bound, or when a window opens.
	/// </summary>
	private IEnumerator SmoothScrollRoutine()
	{
		smoothRoutine = true;
		
		while((v3Delta.magnitude > fStopThreashold) && smoothRoutine && wndView == "none")
		{
					
			new_pos = camera_transform.position - v3Delta;
					
			// At full zoom-out x is held at its current value and only z is clamped. The pinch
			// sets ortho_size_max exactly, so this equality test can match.
			if(Camera.main.orthographicSize == ortho_size_max)
			{	
				new_pos.x = camera_transform.position.x;					
			
				if(new_pos.z >= current_top)
				{
					new_pos.z = current_top;
					smoothRoutine = false;
				}
						
				if(new_pos.z <= current_bottom)
				{
					new_pos.z = current_bottom;
					smoothRoutine = false;
				}
			}
			else
			{			
				if(new_pos.x <= current_left)
				{
					new_pos.x = current_left;
					smoothRoutine = false;
				}
						
				if(new_pos.x >= current_right)
				{
					new_pos.x = current_right;
					smoothRoutine = false;
				}
								
				if(new_pos.z >= current_top)
				{
					new_pos.z = current_top;
					smoothRoutine = false;
				}
						
				if(new_pos.z <= current_bottom)
				{
					new_pos.z = current_bottom;
					smoothRoutine = false;
				}
			}
					
			camera_transform.position = new_pos;
			if(overlay_camera){
				overlay_camera.transform.position = new_pos;
			}
					
			v3Delta = v3Delta * fResistanceFactor;
			yield return null;
				
		}
			
		smoothRoutine = false;
			
		yield break;
	}

	/// <summary>
	/// Fades gtFade toward an alpha of 0.28 when flag_fade is true and toward 0 when it is false.
	/// f_update_time defaults to the frame time, divided by 3 when the time scale is 3, and falls
	/// back to the slot's saved "_default_fps" value or 0.016 when the frame time is 0.
	/// </summary>
	private IEnumerator fadeRoutine(bool flag_fade, float f_update_time = 0){

		flag_fade_routine = true;

		if(f_update_time == 0){
			f_update_time = (Time.timeScale == 3f) ? Time.deltaTime/3f : Time.deltaTime;
			
			if(f_update_time == 0){
				f_update_time = PlayerPrefs.GetFloat(nSlot + "_default_fps", 0.016f);
			}
		}

		Color textureColor = gtFade.color;

		// The Lerp factor is fixed for the whole fade. At 0.016 it is 0.16, so each frame covers
		// 16% of the remaining gap, and at 0.1 or more Mathf.Lerp clamps it to 1 and jumps
		// straight to the target.
		float f_time_fade = 10f * f_update_time;

		float f_current_fade;
		float f_fade_end;

		if(flag_fade){
			// Fade Out
			f_current_fade = textureColor.a;
			f_fade_end = 0.28f;
			// Fade out runs only when alpha starts below the target. It stops within 0.01 of the
			// target, and alpha is then set to exactly 0.27.
			if(f_current_fade < f_fade_end){
				gtFade.enabled = true;
				while(flag_fade_routine){
					if(f_current_fade+0.01f < f_fade_end){
						f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
						textureColor.a = f_current_fade;
						gtFade.color = textureColor;						
					}
					else{
						flag_fade_routine = false;
					}
					yield return null;
				}
				textureColor.a = f_fade_end - 0.01f;
				gtFade.color = textureColor;
			}
		}
		else{
			// Fade In
			f_current_fade = gtFade.color.a;
			f_fade_end = 0f;
			// Fade in stops once alpha is below 0.01, or earlier if flag_fade_routine is cleared.
			// gtFade is then disabled whatever alpha it has reached.
			while(flag_fade_routine){
				if(f_current_fade >= f_fade_end+0.01f){
					f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
					textureColor.a = f_current_fade;
					gtFade.color = textureColor;		
				}
				else{
					flag_fade_routine = false;
				}
				yield return null;
			}
			gtFade.enabled = false;
		}

		flag_fade_routine = false;

		yield break;

	}
}
