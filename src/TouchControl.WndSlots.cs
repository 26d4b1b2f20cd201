/*
 * Runs three screens of the game's window flow: the save-slot picker, the loading screen with its
 * hints and first-time help, and the pause and notice windows that stop the game. The string field
 * wndView tells which window is open. Each coroutine polls it once per frame and ends or moves on
 * when it changes, so a child window is started and then waited on until it sets wndView back to
 * "none". Frame time is taken from Time.deltaTime, divided by 3 when Time.timeScale is 3. When the
 * game is paused it falls back to a saved per-slot default or 0.016, since deltaTime then reads 0.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour
{
    #region W_S_MAIN_FUNCTION
    // W_S_START_SLOTS
    private IEnumerator WndSlotsRoutine(float f_update_time = 0)
    {
        // The parameter is overwritten here, so the routine always animates with a fixed 0.016
        // step per frame whatever the caller passes, and the f_update_time != 0 test below always
        // passes.
        f_update_time = 0.016f;
        // The textures are assigned before the nSlot check, so they are set even when the window
        // below is skipped.
        wnd_txtr_slots_fon = (Texture2D)Resources.Load("slot_gui/slot_01", typeof(Texture2D));
        wnd_txtr_slots_ribbon_gold = (Texture2D)Resources.Load("slot_gui/slot_ribbon_gold", typeof(Texture2D));
        wnd_txtr_slots_ribbon_silvr = (Texture2D)Resources.Load("slot_gui/slot_ribbon_silvr", typeof(Texture2D));
        wnd_txtr_slots_cristal = (Texture2D)Resources.Load("LevelGUI/crystal_icon", typeof(Texture2D));
        wnd_txtr_slots_frame_big = (Texture2D)Resources.Load("LevelGUI/frame_big", typeof(Texture2D));
		wnd_txtr_slots_frame_long = (Texture2D)Resources.Load("LevelGUI/frame_big_long", typeof(Texture2D));		
        wnd_txtr_slots_golden_bars = (Texture2D)Resources.Load("LevelGUI/gold_bars", typeof(Texture2D));

        txtr_font_white = (Texture2D)Resources.Load("LevelGUI/font_white", typeof(Texture2D));
        wnd_txtr_close = (Texture2D)Resources.Load("main_gui/button_cross", typeof(Texture2D));
        float f_wnd_margin_top = 0.8f;
        // The window opens only when the stored slot is 1 to 3 and TestWndRes accepts
        // "start_slots". Otherwise control drops straight to the end, which sets wndView to
        // "start" and raises the close flag.
        if(nSlot > 0 && nSlot < 4 && f_update_time != 0 && TestWndRes("start_slots"))
        {
            wndView = "start_slots";
            // Each 0.1 band of device_resolution moves the resting top by 0.01 of the screen
            // height: the 1.1 band adds 0.03 and the 1.9 band subtracts 0.06. For example, 1.78
            // gives 0.8 − 0.04 = 0.76. Values outside 1.1–1.9999, or in the gap between one band's
            // upper bound and the next (such as 1.19995), keep 0.8.
            if(screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f)
            {
                f_wnd_margin_top += 0.03f;
            }
            else if(screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f)
            {
                f_wnd_margin_top += 0.02f;
            }
            else if(screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f)
            {
                f_wnd_margin_top += 0.01f;
            }
            else if(screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f)
            {
                f_wnd_margin_top -= 0.01f;
            }
            else if(screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f)
            {
                f_wnd_margin_top -= 0.02f;
            }
            else if(screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f)
            {
                f_wnd_margin_top -= 0.03f;
            }
            else if(screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f)
            {
                f_wnd_margin_top -= 0.04f;
            }
            else if(screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f)
            {
                f_wnd_margin_top -= 0.05f;
            }
            else if(screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f)
            {
                f_wnd_margin_top -= 0.06f;
            }
            
            // The panels start one full screen height below their resting y, off the bottom of the
            // screen. With Screen.height 1000 and margin 0.8, they start at 1800 and rest at 800.
            float f_y = Screen.height * f_wnd_margin_top + Screen.height;
            // The three panels share y and width 27 and differ only in their x argument: 10, 37.5
            // and 65.
            wndCoordHalfWidth(new Rect(0, 0, Screen.width, Screen.height), out wndRectSlots1, 10.0f, f_y, 27.0f, false);
            wndCoordHalfWidth(new Rect(0, 0, Screen.width, Screen.height), out wndRectSlots2, 37.5f, f_y, 27.0f, false);
            wndCoordHalfWidth(new Rect(0, 0, Screen.width, Screen.height), out wndRectSlots3, 65.0f, f_y, 27.0f, false);
            // This value runs a three-phase state: 1 slides the panels in, 2 reads input, 3 slides
            // them out.
            int n_smooth_view = 1;
            float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
            float wnd_rect_hide_y = Screen.height * f_wnd_margin_top + Screen.height;
            // The loop also keeps running while wndView is "start_slots_reset_query", so the
            // panels stay laid out. Input in phase 2 is only read while wndView is exactly
            // "start_slots".
            while(wndView == "start_slots" || wndView == "start_slots_reset_query") // wnd up if 1
            {
                if(n_smooth_view == 1)
                {
                    // Lerp covers 16% of the remaining distance per frame (10 × 0.016). From 1800
                    // toward 800, the first frame gives 1640, and the gap drops under one pixel
                    // after about 40 frames, which switches to phase 2. All three panels take the
                    // first panel's value, so they move as one.
                    wndRectSlots1.y = wndRectSlots2.y = wndRectSlots3.y = Mathf.Lerp(wndRectSlots1.y, wnd_rect_normal_y, 10.0f * f_update_time);
                    if(wndRectSlots1.y <= wnd_rect_normal_y + 1)
                    {
                        n_smooth_view = 2;
                    }
                }
                else if(n_smooth_view == 2)
                {
                    // Escape starts the slide-out without changing the slot. Unity reports the
                    // Android back button as KeyCode.Escape.
                    if(Input.GetKeyDown(KeyCode.Escape) && wndView == "start_slots") // if android
                    {
                        n_smooth_view = 3;
                    }
                    // Only a single-finger touch is handled, and every hit test uses
                    // Input.mousePosition rather than the touch's own position.
                    if(Input.touchCount == 1 && wndView == "start_slots")
                    {
                        touch0 = Input.GetTouch(0);
                        if(touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved)
                        {
                            // While the finger is down or moving, these flags record which button
                            // lies under it. They are all cleared when the finger lifts.
                            flag_perekat_game_start_sound_off = ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition);
                            flag_perekat_game_start_music_off = ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition);
                            flag_perekat_slot_one_close = ClickOnElement(wnd_rect_game_slot_one_wnd_reset_button, Input.mousePosition);
                            flag_perekat_slot_two_close = ClickOnElement(wnd_rect_game_slot_two_wnd_reset_button, Input.mousePosition);
                            flag_perekat_slot_three_close = ClickOnElement(wnd_rect_game_slot_three_wnd_reset_button, Input.mousePosition);
                        }
                        else if(touch0.phase == TouchPhase.Ended)
                        {
                            // On release, the pressed flags are cleared first and then each button
                            // is tested on its own. If rects overlap, one release can fire more
                            // than one action.
                            flag_perekat_game_start_sound_off = flag_perekat_game_start_music_off = flag_perekat_slot_one_close = flag_perekat_slot_two_close = flag_perekat_slot_three_close = false;
                            if(ClickOnElement(wnd_rect_game_start_apple_g_center, Input.mousePosition))
                            {
                                social_network.ShowAchievements();
                            }
                            // Choosing a slot saves it under "game_slot", copies it into
                            // GameControl.gameSlot and starts the slide-out. The three slot
                            // branches differ only in the number stored.
                            if(ClickOnElement(wnd_rect_game_slot_one_wnd_select, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                nSlot = 1;
                                PlayerPrefs.SetInt("game_slot", nSlot);
                                GameControl.gameSlot = nSlot;
                                n_smooth_view = 3;
                            }
                            if(ClickOnElement(wnd_rect_game_slot_two_wnd_select, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                nSlot = 2;
                                PlayerPrefs.SetInt("game_slot", nSlot);
                                GameControl.gameSlot = nSlot;
                                n_smooth_view = 3;
                            }
                            if(ClickOnElement(wnd_rect_game_slot_three_wnd_select, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                nSlot = 3;
                                PlayerPrefs.SetInt("game_slot", nSlot);
                                GameControl.gameSlot = nSlot;
                                n_smooth_view = 3;
                            }
                            
                            // Reset buttons leave the window open and start a confirmation routine
                            // with the same fixed step.
                            if(ClickOnElement(wnd_rect_game_slot_one_wnd_reset_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                StartCoroutine(WndQueryRoutine("IR_query_slot_one_reset", f_update_time));
                            }
                            if(ClickOnElement(wnd_rect_game_slot_two_wnd_reset_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                StartCoroutine(WndQueryRoutine("IR_query_slot_two_reset", f_update_time));
                            }
                            if(ClickOnElement(wnd_rect_game_slot_three_wnd_reset_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                StartCoroutine(WndQueryRoutine("IR_query_slot_three_reset", f_update_time));
                            }
                            
                            // This button starts the slide-out and keeps the nSlot already stored.
                            if(ClickOnElement(wnd_rect_game_start_slot_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                n_smooth_view = 3;
                            }
                            // The language buttons save the choice and refetch slot texts 0–3
                            // (three headers and the new-game label), so the open panels redraw in
                            // the new language.
                            if(ClickOnElement(wnd_rect_game_start_slot_language_one_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                str_game_select_language = "eng";
                                PlayerPrefs.SetString("game_language", str_game_select_language);
                                wnd_str_slot_one_header = txt_base.GetSlotText(str_game_select_language, 0);
                                wnd_str_slot_two_header = txt_base.GetSlotText(str_game_select_language, 1);
                                wnd_str_slot_three_header = txt_base.GetSlotText(str_game_select_language, 2);
                                wnd_str_slot_new_game = txt_base.GetSlotText(str_game_select_language, 3);
                            }
                            if(ClickOnElement(wnd_rect_game_start_slot_language_two_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                str_game_select_language = "rus";
                                PlayerPrefs.SetString("game_language", str_game_select_language);
                                wnd_str_slot_one_header = txt_base.GetSlotText(str_game_select_language, 0);
                                wnd_str_slot_two_header = txt_base.GetSlotText(str_game_select_language, 1);
                                wnd_str_slot_three_header = txt_base.GetSlotText(str_game_select_language, 2);
                                wnd_str_slot_new_game = txt_base.GetSlotText(str_game_select_language, 3);
                            }
                        }
                    }
                }
                else if(n_smooth_view == 3)
                {
                    // The slide-out runs at half speed: 8% of the remaining distance per frame,
                    // about 83 frames to get within a pixel of the hidden y. Setting
                    // "close_window_slots" then ends the loop.
                    wndRectSlots1.y = wndRectSlots2.y = wndRectSlots3.y = Mathf.Lerp(wndRectSlots1.y, wnd_rect_hide_y, 5.0f * f_update_time);
                    if(wndRectSlots1.y >= wnd_rect_hide_y - 1)
                    {
                        wndView = "close_window_slots";
                    }
                }
                // Child rects are recomputed from the panel rects every frame in every phase.
                // Buttons, scores and icons therefore follow the sliding panels, and phase 2 hit
                // tests always use current positions. All three panels use the same offsets.
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_select, 87.0f, 132.0f, 0.0f, 0.0f, true);
                wndCoordHalfWidth(wndRectSlots1, out wnd_rect_game_slot_one_wnd_header, 92.0f, 132.0f, 84.0f, true);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_reset_button, 0.0f, 72.0f, 12.0f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_reset_button_min, 1.0f, 73.0f, 11.0f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_cristal_score, 18.0f, 31.0f, 24.0f, 43.5f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_cristal_score2, 36.0f, 31.0f, 42.0f, 43.5f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_cristal_frame_big, 10.0f, 27.0f, 60.0f, 47.0f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_cristal_icon, 10.0f, 20.0f, 15.0f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_gold_bars_score, 10.0f, 55.5f, 16.0f, 68.5f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_gold_bars_score2, 44.0f, 55.5f, 50.0f, 68.5f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_gold_bars_frame_big, 2.0f, 50.0f, 95.0f, 72.0f, false);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_gold_bars_icon, 72.0f, 45.0f, 17.0f, false);
                wndCoordHalfWidth(wndRectSlots1, out wnd_rect_game_slot_one_wnd_header_text, 87.0f, 132.0f, 75.0f, true);
                wndCoord(wndRectSlots1, out wnd_rect_game_slot_one_wnd_txt_new_game, 92.0f, 132.0f, 84.0f, true);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_select, 87.0f, 132.0f, 0.0f, 0.0f, true);
                wndCoordHalfWidth(wndRectSlots2, out wnd_rect_game_slot_two_wnd_header, 92.0f, 132.0f, 84.0f, true);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_reset_button, 0.0f, 72.0f, 12.0f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_reset_button_min, 1.0f, 73.0f, 11.0f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_cristal_score, 18.0f, 31.0f, 24.0f, 43.5f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_cristal_score2, 36.0f, 31.0f, 42.0f, 43.5f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_cristal_frame_big, 10.0f, 27.0f, 60.0f, 47.0f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_cristal_icon, 10.0f, 20.0f, 15.0f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_gold_bars_score, 10.0f, 55.5f, 16.0f, 68.5f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_gold_bars_score2, 44.0f, 55.5f, 50.0f, 68.5f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_gold_bars_frame_big, 2.0f, 50.0f, 95.0f, 72.0f, false);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_gold_bars_icon, 72.0f, 45.0f, 17.0f, false);
                wndCoordHalfWidth(wndRectSlots2, out wnd_rect_game_slot_two_wnd_header_text, 87.0f, 132.0f, 75.0f, true);
                wndCoord(wndRectSlots2, out wnd_rect_game_slot_two_wnd_txt_new_game, 92.0f, 132.0f, 84.0f, true);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_select, 87.0f, 132.0f, 0.0f, 0.0f, true);
                wndCoordHalfWidth(wndRectSlots3, out wnd_rect_game_slot_three_wnd_header, 92.0f, 132.0f, 84.0f, true);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_reset_button, 0.0f, 72.0f, 12.0f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_reset_button_min, 1.0f, 73.0f, 11.0f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_cristal_score, 18.0f, 31.0f, 24.0f, 43.5f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_cristal_score2, 36.0f, 31.0f, 42.0f, 43.5f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_cristal_frame_big, 10.0f, 27.0f, 60.0f, 47.0f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_cristal_icon, 10.0f, 20.0f, 15.0f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_gold_bars_score, 10.0f, 55.5f, 16.0f, 68.5f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_gold_bars_score2, 44.0f, 55.5f, 50.0f, 68.5f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_gold_bars_frame_big, 2.0f, 50.0f, 95.0f, 72.0f, false);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_gold_bars_icon, 72.0f, 45.0f, 17.0f, false);
                wndCoordHalfWidth(wndRectSlots3, out wnd_rect_game_slot_three_wnd_header_text, 87.0f, 132.0f, 75.0f, true);
                wndCoord(wndRectSlots3, out wnd_rect_game_slot_three_wnd_txt_new_game, 92.0f, 132.0f, 84.0f, true);
                yield return null;
            }
        }
        // This line is reached both after the window closes and when it never opened.
        wndView = "start";
        flag_game_start_slots_close = true;
    }
    
    // W_S_SCREEN_START_LEVEL
    private IEnumerator ScreenStartLevel()
    {
        // At Time.timeScale 3, deltaTime is scaled up threefold, so dividing by 3 recovers the
        // real frame time. When paused, deltaTime is 0 and the slot's saved "_default_fps"
        // (default 0.016) is used instead.
        float f_update_time = Time.timeScale == 3.0f ? Time.deltaTime / 3.0f : Time.deltaTime;
        if(f_update_time == 0)
        {
            f_update_time = PlayerPrefs.GetFloat(nSlot + "_default_fps", 0.016f);
        }
        // Zeroing scale and position hides the fade and loading objects before anything is shown.
        gtFade.transform.localScale = gtLoading.transform.localScale = gtLoading.transform.position = gtFade.transform.position = Vector3.zero; // hide gui
        // A restarted level skips the hint screen and fade and goes straight to the start-of-level
        // steps.
        if(PlayerPrefs.GetInt(nSlot + "_restart_level", 0) == 0)
        {
            wndView = "screen_start_level";
            wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_screen_start_level_hint_text, 20.0f, 60.0f, 83.0f, 80.0f, false);
            wndCoord(new Rect(0, 0, Screen.width, Screen.height), out wnd_rect_screen_start_level_add_text, 20.0f, 85.0f, 83.0f, 95.0f, false);
            
            // The loading overlay is made fully opaque, and this colour copy is reused by the fade
            // below.
            Color txtr_cl_loading = gtLoading.color;
            txtr_cl_loading.a = 1.0f;
            gtLoading.color = txtr_cl_loading;
            gtLoading.enabled = true;
            // The hint for this visit is read, then the stored index is advanced for the next
            // load. It wraps to 0 once it reaches GetMaxIndex(0, "none"): with a maximum of 5, a
            // stored 5 shows hint 5 and saves 0.
            int n_current_loading_screen_help = PlayerPrefs.GetInt(nSlot + "_current_loading_screen_help", 0);
            wnd_str_screen_start_level_hint_text = txt_base.GetText(0, n_current_loading_screen_help, "none");
            wnd_str_screen_start_level_add_text = txt_base.GetText(8, 10, "none");
            
            if(n_current_loading_screen_help >= txt_base.GetMaxIndex(0, "none"))
            {
                PlayerPrefs.SetInt(nSlot + "_current_loading_screen_help", 0);
            }
            else
            {
                PlayerPrefs.SetInt(nSlot + "_current_loading_screen_help", ++n_current_loading_screen_help);
            }
            wnd_str_screen_start_level_add_text = txt_base.GetText(8, 9, "none");
            // The loop waits for the player: lifting a single finger plays a click and leaves the
            // loop.
            while(true)
            {
                if(Input.touchCount == 1)
                {
                    touch0 = Input.GetTouch(0);
                    if(touch0.phase == TouchPhase.Ended)
                    {
                        AudioManager.PlaySound("click");
                        break;
                    }
                }
                else if(Input.touchCount == 2) // Next Tip :)
                {
                    // Lifting the first of two fingers shows the next hint, with the same wrap to
                    // 0. This change is local and is not saved.
                    touch0 = Input.GetTouch(0);
                    if(touch0.phase == TouchPhase.Ended)
                    {
                        AudioManager.PlaySound("click");
                        if(n_current_loading_screen_help >= txt_base.GetMaxIndex(0, "none"))
                        {
                            n_current_loading_screen_help = 0;
                        }
                        else
                        {
                            n_current_loading_screen_help++;
                        }
                        wnd_str_screen_start_level_hint_text = txt_base.GetText(0, n_current_loading_screen_help, "none");
                    }
                }
                yield return null;
            }

            // The fade starts at opacity 1 with a Lerp fraction of 5 × the step captured at the
            // start. At 0.016 that is 8% per frame: alpha reaches 0.47 after 9 frames, and the
            // loop ends after about 56 frames, once alpha is within 0.01 of 0.
            float f_current_fade = txtr_cl_loading.a;
            const float f_fade_end = 0.0f;
            float f_time_fade = 5.0f * f_update_time;
            while(f_current_fade - 0.01f > f_fade_end) // fade timer - 0.01f
            {
                f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);
                txtr_cl_loading.a = f_current_fade;
                gtLoading.color = txtr_cl_loading;
                // The hint texts are blanked once the overlay is half transparent, so they vanish
                // before it does.
                if(f_current_fade <= 0.5f)
                {
                    wnd_str_screen_start_level_hint_text = wnd_str_screen_start_level_add_text = string.Empty;
                }
                yield return null;
            }
        }
        // start level
        wndView = "none"; // wndView close
        gtLoading.enabled = false;
        GameControl.VisibleAllUI(true, f_update_time);
        PlayerPrefs.SetInt(nSlot + "_restart_level", 0);
        // Level and type are read from keys without the slot prefix, while every progress key
        // below is prefixed with nSlot.
        int n_level = PlayerPrefs.GetInt("game_level", 0);
        int n_type = PlayerPrefs.GetInt("game_type", 0);
        // The level-2 help shows only if none of towers 7 to 12 is marked open in this slot. The
        // search stops at the first open tower.
        if(n_level == 2) // MGC
        {
            bool flag_tower_level_two = false;
            for(int i = 7; i <= 12; ++i)
            {
                if(PlayerPrefs.GetInt(nSlot + "_tower_open_" + i.ToString(), 0) == 1)
                {
                    flag_tower_level_two = true;
                    break;
                }
            }
            if(!flag_tower_level_two)
            {
                yield return new WaitForSeconds(0.8f); // wait while gui up
                flag_not_visible_notify = true;
                StartCoroutine(WndHelpRoutine(6, 1, 0, 0)); // help screen
                // The help routine is started and then polled each frame until wndView is back to
                // "none", so the help screens run one after another.
                while(wndView != "none")
                {
                    yield return null;
                }
            }
        }
        // The type-3 help shows only if no level from 1 to 14 has a nonzero "_level_win_<i>_3" in
        // this slot.
        bool flag_gold_rush_complete = false;
        for(int i = 1; i < 15; ++i)
        {
            if(PlayerPrefs.GetInt(nSlot + "_level_win_" + i + "_3") != 0)
            {
                flag_gold_rush_complete = true;
                break;
            }
        }
        if(n_type == 3 && !flag_gold_rush_complete) // MGR
        {
            yield return new WaitForSeconds(0.8f); // wait while gui up
            flag_not_visible_notify = true;
            StartCoroutine(WndHelpRoutine(7, 1, 0, 0)); // help screen
            while(wndView != "none")
            {
                yield return null;
            }
        }
        // The counter is decremented locally and saved only after the help window closes, so this
        // help shows once per level start for that many starts. A stored 2 shows the help and
        // saves 1.
        int n_second_level_help_counter = PlayerPrefs.GetInt(nSlot + "_second_level_help_counter", 0);
        if(n_second_level_help_counter > 0)
        {
            flag_not_visible_notify = true;
            StartCoroutine(StartHelpScreenRoutine(2, 3, 0, 0)); // help screen
            --n_second_level_help_counter;
            while(wndView != "none")
            {
                yield return null;
            }
            PlayerPrefs.SetInt(nSlot + "_second_level_help_counter", n_second_level_help_counter);
        }
        // help screen "How To Play" // hints
        if(PlayerPrefs.GetInt(nSlot + "_level_win_1_1", 0) == 0)
        {
            // The first-time help repeats until level 1 type 1 is won in this slot. After it
            // closes, the hint module is shown if go_hints exists.
            yield return new WaitForSeconds(0.8f); // wait while gui up
            flag_not_visible_notify = true;
            StartCoroutine(StartHelpScreenRoutine(0, 1, 0, 0)); // help screen
            while(wndView != "none")
            {
                yield return null;
            }
            if(go_hints != null)
            {
                hints_module.ShowOrHideHint(true);
            }
        }
    }
    #endregion
    
    /// <summary>
    /// This check acts only when no window is open. The stored wave is incremented before the table
    /// test, so the notice is keyed to the wave number after the stored one. A stored 2 on level 2,
    /// type 1 gives 3 and opens the notice. A missing wave key reads −1, becomes 0 and matches no
    /// entry.
    /// </summary>
    public void StartWndMonsters()
    {
        if(wndView == "none")
        {
            int n_level = PlayerPrefs.GetInt("game_level", 0);
            int n_type = PlayerPrefs.GetInt("game_type", 0);
            int n_wave = PlayerPrefs.GetInt("game_wave", -1);
            ++n_wave; // show after wave up
            if(n_level != 0 && n_type != 0 && n_wave != -1)
            {
                // Only type 1 has entries. Levels 6 and 9 each list two waves (5 and 6; 5 and 10).
                if(
                    (n_level == 2 && n_type == 1 && n_wave == 3) ||
                    (n_level == 3 && n_type == 1 && n_wave == 4) ||
                    (n_level == 4 && n_type == 1 && n_wave == 6) ||
                    (n_level == 5 && n_type == 1 && n_wave == 6) ||
                    (n_level == 6 && n_type == 1 && n_wave == 6) ||
                    (n_level == 6 && n_type == 1 && n_wave == 5) ||
                    (n_level == 7 && n_type == 1 && n_wave == 10) ||
                    (n_level == 9 && n_type == 1 && n_wave == 5) ||
                    (n_level == 9 && n_type == 1 && n_wave == 10) ||
                    (n_level == 10 && n_type == 1 && n_wave == 7) ||
                    (n_level == 12 && n_type == 1 && n_wave == 15)
                )
                {
                    flag_not_visible_notify = true; // menu show
                    StartCoroutine(WndNotifyRoutine("Monsters"));
                }
            }
        }
    }
    /// <summary>
    /// This public wrapper lets code outside a coroutine start a notice by name.
    /// </summary>
    public void StartWndNotifyInsuffRes(string str_wnd)
    {
        StartCoroutine(WndNotifyRoutine(str_wnd));
    }
    // W_S_NOTIFY
    public IEnumerator WndNotifyRoutine(string str_wnd)
    {
        // Pausing first sets f_paused_delta_time, which the child routines receive below. Passing
        // false skips the pause window and the UI hiding.
        MenuPause(true, false);
        wndView = "notify";
        if(str_wnd == "Monsters")
        {
            StartCoroutine(WndMonstersRoutine(true, f_paused_delta_time));
        }
        else if(str_wnd == "IR_notify_gold" ||
                str_wnd == "IR_notify_coin" ||
                str_wnd == "IR_notify_lightning" ||
                str_wnd == "IR_notify_cannon" ||
                str_wnd == "IR_notify_house_treasury" ||
                str_wnd == "IR_notify_house_lightning" ||
                str_wnd == "IR_notify_house_cannon" ||
                str_wnd == "IR_notify_fast_button"
               )
        {
            StartCoroutine(WndInsufficientResourcesRoutine(str_wnd, true, f_paused_delta_time));
        }
        else
        {
            // An unknown name clears wndView, so the wait loop below exits without yielding and
            // the game unpauses at once.
            wndView = "none";
        }
        // The loop waits for the child window to set wndView to "none".
        while(wndView != "none")
        {
            yield return null;
        }
        MenuPause(false, false);
        UI.fastButtonOff();
    }
    public void MenuPause(bool flag_pause, bool flag_use_ui = true)
    {
        // The frame time is measured before Time.timeScale changes, because after pausing
        // deltaTime reads 0.
        float f_update_time = Time.timeScale == 3.0f ? Time.deltaTime / 3.0f : Time.deltaTime;
        if(f_update_time == 0)
        {
            f_update_time = PlayerPrefs.GetFloat(nSlot + "_default_fps", 0.016f);
        }
        // The scale is set to exactly 0 or 1.
        Time.timeScale = flag_pause ? 0 : 1; // stop game if 0
        UI.SetPaused(flag_pause); // stop particle
        // The last nonzero step is kept in f_paused_delta_time, which WndNotifyRoutine hands to
        // its windows while the game is stopped.
        if(f_update_time != 0)
        {
            f_paused_delta_time = f_update_time;
        }
        // With flag_use_ui set, pausing hides all UI, opens the pause window unless wndView is
        // already "pause", and starts the fade unless flag_fade_routine is set. Resuming clears
        // the pause elements and turns the fast button off.
        if(flag_use_ui)
        {
            GameControl.VisibleAllUI(!flag_pause, f_paused_delta_time);
            if(flag_pause)
            {
                if(wndView != "pause") // pause open (ESC on PC, Button Pause)
                {
                    StartCoroutine(WndPauseRoutine(f_update_time));
                }
                if(!flag_fade_routine)
                {
                    StartCoroutine(fadeRoutine(true, f_update_time));
                }
            }
            else
            {
                UI.PauseClearElem();
                UI.fastButtonOff();
            }
        }
    }
}
