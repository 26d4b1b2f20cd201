/*
 * Shows a notification window that slides in from above the screen. It picks the text for a
 * requested key, switches the current window state into a matching notify mode, and animates the
 * panel as a frame-by-frame coroutine. The coroutine waits for a tap on OK, then slides the panel
 * back out. After that it restores the window that was open before, or clears the window state.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour
{
	/// <summary>
	/// Runs as a coroutine, one loop pass per frame. It keeps running while wndIRNotifyView stays
	/// "insuff_res", so other code can also end it by changing that field. The f_update_time
	/// argument is ignored: it is replaced with a fixed step.
	/// </summary>
	private IEnumerator WndInsufficientResourcesRoutine (string str_wnd, bool flag_game_process = false, float f_update_time = 0)
	{
		// With this fixed step, the Lerp factors below become 20*0.016=0.32 per frame for the
		// overshoot and 10*0.016=0.16 for settling and hiding.
		f_update_time = 0.016f;
		wnd_txtr_insuff_res_fon = (Texture2D) Resources.Load("main_gui/note_screen_01", typeof(Texture2D));
		wnd_txtr_insuff_res_ok = (Texture2D) Resources.Load("main_gui/button_ok", typeof(Texture2D));
		bool flag_break_wnd = false;
		// Cleared first so a previous call's icon is not shown; only the four house/fast-button
		// keys set it again along with their icon.
		flag_insuff_res_image = false;

		if (str_wnd == "IR_notify_lightning")		    wnd_str_IR_text = txt_base.GetText(1,18,"none"); 					        
		else if (str_wnd == "IR_notify_cannon") 	    wnd_str_IR_text = txt_base.GetText(1,19,"none");

		else if (str_wnd == "IR_notify_gold") 		    wnd_str_IR_text = txt_base.GetText(1,6,"none");
		else if (str_wnd == "IR_notify_coin") 		    wnd_str_IR_text = txt_base.GetText(1,5,"none");

		else if (str_wnd == "IR_notify_house_treasury") 
		{
			wnd_str_IR_text = txt_base.GetText(1,13,"none");
			wnd_txtr_IR_image = (Texture2D) Resources.Load("buildings_gui/buildings_icons/trade_build", typeof(Texture2D));
			flag_insuff_res_image = true;
		}
		else if (str_wnd == "IR_notify_house_lightning") 
		{
			wnd_str_IR_text = txt_base.GetText(1,14,"none");
			wnd_txtr_IR_image = (Texture2D) Resources.Load("buildings_gui/buildings_icons/lightning_build", typeof(Texture2D));
			flag_insuff_res_image = true;
		}
		else if (str_wnd == "IR_notify_house_cannon") 
		{
			wnd_str_IR_text = txt_base.GetText(1,15,"none");
			wnd_txtr_IR_image = (Texture2D) Resources.Load("buildings_gui/buildings_icons/artillery_build", typeof(Texture2D));
			flag_insuff_res_image = true;
		}
		else if (str_wnd == "IR_notify_fast_button") 
		{
			wnd_str_IR_text = txt_base.GetText(1,16,"none");
			wnd_txtr_IR_image = (Texture2D) Resources.Load("buildings_gui/buildings_icons/time_build", typeof(Texture2D));
			flag_insuff_res_image = true;
		}
		else if (str_wnd == "IR_notify_librarium_magick")   wnd_str_IR_text = txt_base.GetText(1,0,"none");
		else if (str_wnd == "IR_notify_librarium_factory")  wnd_str_IR_text = txt_base.GetText(1,1,"none");
		else if (str_wnd == "IR_notify_librarium_gold")     wnd_str_IR_text = txt_base.GetText(1,3,"none");
		else if (str_wnd == "IR_notify_librarium_out_button") wnd_str_IR_text = txt_base.GetText(1,2,"none");
		else if (str_wnd == "IR_notify_market_full_treasury") wnd_str_IR_text = txt_base.GetText(1,10,"none");
		else if (str_wnd == "IR_notify_market_infinity") 	  wnd_str_IR_text = txt_base.GetText(1,11,"none");	               
		else if (str_wnd == "IR_map_crystal") 		         wnd_str_IR_text = txt_base.GetText(1,4,"none");
		else if (str_wnd == "IR_map_big_crystal") 		     wnd_str_IR_text = txt_base.GetText(1,9,"none");      

		else if (str_wnd == "IR_map_librarium_magick") 	     wnd_str_IR_text = txt_base.GetText(1,0,"none");
		else if (str_wnd == "IR_map_librarium_factory") 	 wnd_str_IR_text = txt_base.GetText(1,1,"none");
		else if (str_wnd == "IR_map_librarium_gold") 	     wnd_str_IR_text = txt_base.GetText(1,3,"none");
		else if (str_wnd == "IR_map_librarium_out_button")   wnd_str_IR_text = txt_base.GetText(1,2,"none");
		else if (str_wnd == "IR_map_market_full_treasury")   wnd_str_IR_text = txt_base.GetText(1,10,"none");
		else if (str_wnd == "IR_map_market_infinity") 		 wnd_str_IR_text = txt_base.GetText(1,11,"none");  
		else if (str_wnd == "IR_map_level_start_button") 	 wnd_str_IR_text = txt_base.GetText(1,17,"none");
		else
		{
			// An unknown key skips the whole show block below and falls through to the final reset
			// of both window fields to "none".
			flag_break_wnd = true;
			wndView = "close_window";
		}

		// Смещения окна
		float f_wnd_margin_width = 0.3f;
		// Top position as a fraction of screen height; the hidden position is this minus a full
		// screen height.
		float f_wnd_margin_top = 0.37f;
		Vector2 v2_aspect = new Vector2(2, 1);

		// Since f_update_time is fixed, the show block depends only on flag_not_visible_notify, a
		// known key and TestWndRes accepting "insuff_res".
		if (f_update_time != 0
		    && !flag_not_visible_notify
		    && !flag_break_wnd
		    && TestWndRes("insuff_res"))
		{
			// Открытое окно общего пользования переводим в режим показа уведомления
			if (wndView == "houses")
				wndView = "houses_notify";
			else if (wndView == "librarium")
				wndView = "librarium_notify";
			else if (wndView == "pause_librarium")
				wndView = "pause_librarium_notify";
			else if (wndView == "librarium_market")
				wndView = "librarium_market_notify";
			else if (wndView == "pause_librarium_market")
				wndView = "pause_librarium_market_notify";
			else if (wndView == "market")
				wndView = "market_notify";
			else if (wndView == "levels")
				wndView = "levels_notify";
			else if (wndView != "houses_notify"
				      && wndView != "librarium_notify"
				      && wndView != "pause_librarium_notify"
				      && wndView != "librarium_market_notify"
				      && wndView != "pause_librarium_market_notify"
				      && wndView != "market_notify"
				      && wndView != "levels_notify")
				wndView = "notify";

			
			// Сигнал к показу окна
			wndIRNotifyView = "insuff_res";
			// Диммер
			if (!flag_game_process && !flag_fade_routine)
			{
				// The fade-in runs only outside gameplay and only if no fade is already in
				// progress.
				StartCoroutine(fadeRoutine(true, f_update_time));
			}

			// Задаем размеры окна
			float f_x_start = Screen.width * f_wnd_margin_width;
			float f_x_end 	= Screen.width - Screen.width * f_wnd_margin_width;
            // Starts off-screen: on a 1000x500 screen, y = 185 - 500 = -315, so the panel's top is
            // above the screen.
            float f_y 		= Screen.height * f_wnd_margin_top - Screen.height;
            float f_width 	= f_x_end - f_x_start;
            // The 2:1 aspect makes height half of width; for 1000 px width the margins give x
            // 300..700, width 400 and height 200.
            float f_height 	= f_width / (v2_aspect.x/v2_aspect.y); 
            wndIRNotifyRect = new Rect(f_x_start, f_y , f_width, f_height);  
			
			// Stage counter: 1 slides past the resting spot, 2 settles back, 3 waits for OK, 4
			// slides out.
			int n_smooth_view = 1;
			float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
			float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;

			while (wndIRNotifyView == "insuff_res")
			{
			    if (n_smooth_view == 1)
			    {
					// The target is 25 px below resting, and the stage ends at 24 px, so the panel
					// can reach the threshold even though Lerp never gets all the way there.
					wndIRNotifyRect.y = Mathf.Lerp(wndIRNotifyRect.y, wnd_rect_normal_y + 25, 20 * f_update_time);
					if (wndIRNotifyRect.y >= wnd_rect_normal_y + 24)
						n_smooth_view = 2;
			    }
				else if (n_smooth_view == 2)
				{
					wndIRNotifyRect.y = Mathf.Lerp(wndIRNotifyRect.y, wnd_rect_normal_y, 10f * f_update_time);
					// A 1 px tolerance for the same reason; with a 0.16 factor an exact match
					// could take many frames.
					if (wndIRNotifyRect.y <= wnd_rect_normal_y + 1)
						n_smooth_view = 3;
				}
				else if (n_smooth_view == 3)
				{
					// Only a single-finger touch is handled; multi-touch frames are ignored.
					if (Input.touchCount == 1 && wndIRNotifyView == "insuff_res")
	            	{ 
					    touch0 = Input.GetTouch(0);
					    if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) 
					    {
							// During the press this records whether the pointer is over OK; it is
							// reset on release.
							flag_perekat_button_help = ClickOnElement(wnd_rect_insuff_res_ok, Input.mousePosition);
			            }
					    else if (touch0.phase == TouchPhase.Ended) 
					    { 
					        flag_perekat_button_help = false;
					        if (ClickOnElement(wnd_rect_insuff_res_ok, Input.mousePosition)) 
					        {
								AudioManager.PlaySound("click");
								// The slide-out starts on release over OK, not on press, so
								// sliding a finger off the button cancels the tap.
								n_smooth_view = 4;

								// Диммер
								if (!flag_fade_routine 
								    && !flag_game_process
								    && wndView != "levels_notify"
								    && wndView != "librarium_notify"
								    && wndView != "houses_notify"
								    && wndView != "market_notify"
								    && wndView != "librarium_market_notify")
								{
									// The fade-out is skipped for non-pause notify modes, whose
									// base window stays open; it also waits if another fade is
									// running.
									StartCoroutine(fadeRoutine(false, f_update_time));
								}
					        }						       
					    } 
					}
				}
				else if (n_smooth_view == 4)
				{
					wndIRNotifyRect.y = Mathf.Lerp(wndIRNotifyRect.y, wnd_rect_hide_y, 10f * f_update_time);
					// Same 1 px tolerance as stage 2: on a 500 px screen the panel is treated as
					// hidden once y <= -314.
					if (wndIRNotifyRect.y <= wnd_rect_hide_y + 1)
			        {
						if (wndView != "librarium_notify" 
						    && wndView != "pause_librarium_notify"
						    && wndView != "librarium_market_notify"
						    && wndView != "pause_librarium_market_notify"
						    && wndView != "houses_notify"
						    && wndView != "market_notify"
						    && wndView != "levels_notify")
			            {
			                // Generic "notify" and any other state close completely. Each branch
			                // below also sets wndIRNotifyView to "none", which ends the loop.
			                wndView = "close_window";
		                    wndIRNotifyView = "none";
			            }
						else if (wndView == "houses_notify")
						{
							wndView = "houses";
							wndIRNotifyView = "none";
						}
						else if (wndView == "librarium_notify")
						{
							wndView = "librarium";
							wndIRNotifyView = "none";
						}
						else if (wndView == "pause_librarium_notify")
						{
							wndView = "pause_librarium";
							wndIRNotifyView = "none";
						}
						else if (wndView == "librarium_market_notify")
						{
							wndView = "librarium_market";
							wndIRNotifyView = "none";
						}
						else if (wndView == "pause_librarium_market_notify")
						{
							wndView = "pause_librarium_market";
							wndIRNotifyView = "none";
						}
						else if (wndView == "market_notify")
						{
							wndView = "market";
							wndIRNotifyView = "none";
						}
						else if (wndView == "levels_notify")
						{
							wndView = "levels";
							wndIRNotifyView = "none";
						}
					}
				}
				
				if (!flag_insuff_res_image)
				{
					// Child rects are recalculated every frame from the moving panel rect, so the
					// text, icon and OK button move with it. Without an icon, the text takes
					// nearly the full width.
					wndCoord(wndIRNotifyRect, out wnd_rect_insuff_res_text, 5.0f, 18.0f, 95f, 75f, false);				
				}
				else
				{
					// When an icon is shown, the text starts further right to make room for the
					// image on the left.
					wndCoord(wndIRNotifyRect, out wnd_rect_insuff_res_text, 43.0f, 18.0f, 92f, 75f, false);			
					wndCoord(wndIRNotifyRect, out wnd_rect_insuff_res_image, 0.65f, 11.6f, 50f, 83f, false);	
				}
				// The OK hit area used for touch tests lags one frame behind, since it is set
				// after the input check.
				wndCoord(wndIRNotifyRect, out wnd_rect_insuff_res_ok, 44.0f, 70.0f, 15.5f, false);	
				wndCoord(wndIRNotifyRect, out wnd_rect_insuff_res_ok_min, 44.5f, 71.0f, 14.5f, false);	
			    // Yield for one frame so the GUI can draw the updated rects.
			    yield return null;
			}
		}
		// Reached after a full close or an unknown key. It turns the temporary "close_window"
		// marker into "none" for both window fields.
		if (wndView == "close_window")
		{
			wndView = "none";
			wndIRNotifyView = "none";
		}	
	}
}
