/*
 * Runs the start menu as one coroutine. It fades a full-screen loading texture out, loads the menu
 * textures and sizes a square window from the screen and device resolution. It then credits each
 * saved slot with gold earned while the game was closed. A single loop advances the integer
 * n_smooth_view once per frame through drop-in, button zoom, input, slot-window and hide stages,
 * and recomputes the button rects from the current zoom values on each frame. Touch input is read
 * only in stage 4, and the loop ends once wndView leaves its four start-menu states.
 */
using System.Collections;
using UnityEngine;

public partial class TouchControl : MonoBehaviour
{
    IEnumerator WndStartRoutine(float f_update_time = 0f)
    {
        // The parameter is replaced with a fixed 0.016 step, so every Lerp factor below is a
        // constant per-frame fraction whatever the real frame time, e.g. 10f * 0.016 = 0.16.
        f_update_time = 0.016f;
        // With zero scale and position the GUITexture is sized only by pixelInset, which is set
        // next to cover the whole screen.
        gtLoading.transform.localScale = gtLoading.transform.position = Vector3.zero;
        gtLoading.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
        Color txtr_cl_loading = gtLoading.color;
        txtr_cl_loading.a = 1f;
        gtLoading.color = txtr_cl_loading;
        gtLoading.enabled = true;
        var f_current_fade = txtr_cl_loading.a;
        var f_fade_end = 0f;
        var f_time_fade = 5f * f_update_time;
        // Alpha starts at 1 and loses 8% of what remains each frame (factor 5 * 0.016), so it
        // drops past 0.01 after about 56 frames. The 0.01 margin is needed because Lerp never
        // reaches 0 exactly.
        while (f_current_fade - 0.01f > f_fade_end)
        {
            f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);            
            txtr_cl_loading.a = f_current_fade;
            gtLoading.color = txtr_cl_loading;
            yield return null;
        }
        gtLoading.enabled = false;

        // Textures are loaded only after the fade finishes, into fields this routine does not
        // itself draw from.
        wnd_txtr_fon = (Texture2D)Resources.Load("Map/start_parts/main_logo", typeof(Texture2D));
        wnd_txtr_game_start_apple_g_center = (Texture2D)Resources.Load("main_gui/button_android_achivements", typeof(Texture2D));
        wnd_txtr_game_start_rus = (Texture2D)Resources.Load("Language/rus/start_button", typeof(Texture2D));
        wnd_txtr_game_start_eng = (Texture2D)Resources.Load("Language/eng/start_button", typeof(Texture2D));
        wnd_txtr_game_start_flag_eng_on = (Texture2D)Resources.Load("Flag/eng_on", typeof(Texture2D));
        wnd_txtr_game_start_flag_eng_off = (Texture2D)Resources.Load("Flag/eng_off", typeof(Texture2D));
        wnd_txtr_game_start_flag_rus_on = (Texture2D)Resources.Load("Flag/rus_on", typeof(Texture2D));
        wnd_txtr_game_start_flag_rus_off = (Texture2D)Resources.Load("Flag/rus_off", typeof(Texture2D));
        wnd_txtr_game_start_slot_button = (Texture2D)Resources.Load("slot_gui/slot_button", typeof(Texture2D));
        float f_wnd_margin_width = 0.2f;
        float f_wnd_margin_top = 0.05f;
        //меню Игра (приципиальный размер окна меню Игра)
        Vector2 v2_aspect = new Vector2(1f, 1f);
        // If the map is not on the main menu or TestWndRes rejects "start", the coroutine ends
        // right after the fade, with the textures loaded.
        if (mapMainMenu && TestWndRes("start"))
        {
            wndView = "start";            
            flag_first_start_not_move_camera = false;
            flag_game_start_slots_close = false;            
            #region Init
            // шаг покремента значения в разишение для смещения верхних кнопок
            var incriment_resolution = 0.08f;
            // шаг покремента значения для смещения верхних кнопок
            var incriment_shift = 0.5f;
            // значение разрешения для смещения верхних кнопок
            var temp_resolution = 1.022f;
            // значение смещения верхних кнопок
            var temp_shift = 6.5f;
            // смещение верхних кнопок слотов
            var f_game_start_slot_button_shift_y = temp_shift;
            // Finds the 0.08-wide resolution band that contains device_resolution, and each band
            // past the first lowers the slot-button shift by 0.5. Example: 1.33 falls in the
            // fourth band (1.262 to 1.342), giving 6.5 - 3 * 0.5 = 5.0. A resolution below 1.022
            // or past the last band keeps the initial 6.5.
            while (temp_resolution <= 2f)
            {
                if (screen_resolution.device_resolution >= temp_resolution && screen_resolution.device_resolution < temp_resolution + incriment_resolution)
                {
                    f_game_start_slot_button_shift_y = temp_shift;
                    break;
                }
                temp_resolution += incriment_resolution;
                temp_shift -= incriment_shift;
            }            
            var str_screen_name_device = screen_resolution.str_name_device;
            // Named devices get a fixed side margin: iPadA and iPad/2 keep 0.2, iPhone5 gets 0.3
            // and iPhone4 gets 0.25. Any other name falls through to the resolution table.
            if (str_screen_name_device == "iPadA")
            { }
            else if (str_screen_name_device == "iPad/2")
            { }
            else if (str_screen_name_device == "iPhone5")
            { f_wnd_margin_width += 0.1f; }
            else if (str_screen_name_device == "iPhone4")
            { f_wnd_margin_width += 0.05f; }
            else
            {
                // Each tenth of device_resolution from 1.1 to 1.9999 adds one hundredth to the
                // margin, e.g. 1.78 gives 0.2 + 0.07 = 0.27. Values below 1.1, or 2 and above, add
                // nothing.
                if (screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f)
                { f_wnd_margin_width += 0.01f; }
                else if (screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f)
                { f_wnd_margin_width += 0.02f; }
                else if (screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f)
                { f_wnd_margin_width += 0.03f; }
                else if (screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f)
                { f_wnd_margin_width += 0.04f; }
                else if (screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f)
                { f_wnd_margin_width += 0.05f; }
                else if (screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f)
                { f_wnd_margin_width += 0.06f; }
                else if (screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f)
                { f_wnd_margin_width += 0.07f; }
                else if (screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f)
                { f_wnd_margin_width += 0.08f; }
                else if (screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f)
                { f_wnd_margin_width += 0.09f; }
            }
            // The margin is taken from both sides, so the window width is Screen.width * (1 - 2 *
            // margin). With a 1024-pixel screen and margin 0.27 the window runs from 276.48 to
            // 747.52, a width of 471.04.
            var f_x_start = Screen.width * f_wnd_margin_width;
            var f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
            // The window starts a full screen height above its resting y, the same value that is
            // later used as the hide target.
            var f_y = Screen.height * f_wnd_margin_top - Screen.height;
            var f_width = f_x_end - f_x_start;
            // With the 1:1 aspect the height equals the width, so the window is square.
            var f_height = f_width / (v2_aspect.x / v2_aspect.y);            
            //прямоугольник экрана
            wndRect = new Rect(f_x_start, f_y, f_width, f_height);
            //номер вида анимации
            int n_smooth_view = 1;
            //значение позиции экрана, для основной анимации экрана
            var wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
            //значение позиции экрана, для основной анимации экрана
            var wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;
            //зум кнопки старт
            //минимальное значение кнопки старт
            var f_zoom_game_start_min = 0.1f;
            //максимальнео значение кнопки старт
            var f_zoom_game_start_max = 35f;
            //зум
            var f_zoom_game_start = f_zoom_game_start_min;
            // The slot-button zoom starts equal to the start-button zoom and is kept in step with
            // it in stages 3 and 7, but not in stages 5 and 6.
            f_zoom_game_start_slot_button = f_zoom_game_start;
            //значение смещения кнопок выбора языка, когда открывается выбор слота
            f_language_buttons_koef = 0f;
            // смещение кнопок выбора языка, когда открывается меню сохранения
            f_language_buttons_koef_max = 9.2f;
            // Indices 0 to 2 are the three slot headers and 3 is the new-game label, all in the
            // currently selected language. The same four calls run again whenever a language
            // button is released.
            wnd_str_slot_one_header = txt_base.GetSlotText(str_game_select_language, 0);
            wnd_str_slot_two_header = txt_base.GetSlotText(str_game_select_language, 1);
            wnd_str_slot_three_header = txt_base.GetSlotText(str_game_select_language, 2);
            wnd_str_slot_new_game = txt_base.GetSlotText(str_game_select_language, 3);
            // The gold counts reset to 0, so a slot that was never played, or one that the pass
            // below skips, shows zero.
            wnd_int_game_slot_one = wnd_int_game_slot_two = wnd_int_game_slot_three = 0;
            // If GetFirstPlay(0) is true, slot 1 is selected and stored and the offline-gold pass
            // is skipped. Otherwise each played slot from 1 to 3 is processed in order.
            if (init_game_script.GetFirstPlay(0))
            {
                nSlot = 1;
                PlayerPrefs.SetInt("game_slot", nSlot);
                GameControl.gameSlot = nSlot;
            }
            else
            {
                for (int slot_index = 1; slot_index <= 3; slot_index++)
				{
                    if (!init_game_script.GetFirstPlay(slot_index))
                    {
                        //кол-во ресурса
                        if (slot_index == 1) { wnd_int_game_slot_one = PlayerPrefs.GetInt("1_game_golden_bar", 0); }
                        else if (slot_index == 2) { wnd_int_game_slot_two = PlayerPrefs.GetInt("2_game_golden_bar", 0); }
                        else if (slot_index == 3) { wnd_int_game_slot_three = PlayerPrefs.GetInt("3_game_golden_bar", 0); }
                        // Seconds per earned bar, read from the slot's own keys like the saved UTC
                        // time parts below. A missing time part reads as -1.
                        float f_duration = PlayerPrefs.GetFloat(slot_index + "_game_gb_update");
                        int nYear = PlayerPrefs.GetInt(slot_index + "_time_utc_year", -1);
                        int nMonth = PlayerPrefs.GetInt(slot_index + "_time_utc_month", -1);
                        int nDay = PlayerPrefs.GetInt(slot_index + "_time_utc_day", -1);
                        int nHour = PlayerPrefs.GetInt(slot_index + "_time_utc_hour", -1);
                        int nMinute = PlayerPrefs.GetInt(slot_index + "_time_utc_minute", -1);
                        int nSecond = PlayerPrefs.GetInt(slot_index + "_time_utc_second", -1);
                        // если деняк мало и время сохлось, то начинаем подсчет
                        if (nYear == -1 || nMonth == -1 || nDay == -1 || nHour == -1 || nMinute == -1 || nSecond == -1)
                        {
                            Debug.Log("Error save time!!!");
                            // This break leaves the whole slot loop, so slots after this one get
                            // no offline gold on this start.
                            break;
                        }
                        System.DateTime saveUtcNow = new System.DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond, System.DateTimeKind.Utc);
                        System.DateTime dt_now_utc = System.DateTime.UtcNow;
                        // если вдруг время текущее и сохренннное отрицательное
                        if (saveUtcNow > dt_now_utc)
                        {
                            Debug.Log("Negativ time!!!");
                            // A saved time in the future also leaves the loop, with the same
                            // effect on later slots.
                            break;
                        }
						// записываем текущее время
						// Only once a whole period has passed, so a shorter absence still counts.
						if (dt_now_utc.Subtract(saveUtcNow).TotalSeconds >= f_duration) {
							PlayerPrefs.SetInt(slot_index + "_time_utc_year", dt_now_utc.Year);
							PlayerPrefs.SetInt(slot_index + "_time_utc_month", dt_now_utc.Month);
							PlayerPrefs.SetInt(slot_index + "_time_utc_day", dt_now_utc.Day);
							PlayerPrefs.SetInt(slot_index + "_time_utc_hour", dt_now_utc.Hour);
							PlayerPrefs.SetInt(slot_index + "_time_utc_minute", dt_now_utc.Minute);
							PlayerPrefs.SetInt(slot_index + "_time_utc_second", dt_now_utc.Second);
						}
                        // The delta is measured from the local saveUtcNow, so the stamp that was
                        // just rewritten above does not shorten it.
                        System.TimeSpan dt_delta = dt_now_utc.Subtract(saveUtcNow);
                        float f_second = (float)dt_delta.TotalSeconds;
                        if (f_second >= f_duration)
                        {
                            // Only whole periods count: with f_duration 60 and 150 seconds away,
                            // n_earned_bars is 2. With a limit of 100, gold of 99 becomes 100,
                            // while gold of 120 stays at 120.
                            int n_earned_bars = (int)(f_second / f_duration);
                            int limit = PlayerPrefs.GetInt(slot_index + "_game_limit_treasury");
                            int golden_bar = PlayerPrefs.GetInt(slot_index + "_game_golden_bar");
                            // The treasury limit caps the total. If adding n_earned_bars would pass the
                            // limit, the gold is set to the limit, but only when it is still below
                            // it. A value already over the limit is left as it is.
                            if (n_earned_bars + golden_bar <= limit)
                            {
                                golden_bar += n_earned_bars;
                                PlayerPrefs.SetInt(slot_index + "_game_golden_bar", golden_bar);
                            }
                            else if (golden_bar < limit)
                            {
                                PlayerPrefs.SetInt(slot_index + "_game_golden_bar", limit);
                            }
                            // The slot window shows the amount with the offline gold added.
                            if (slot_index == 1) { wnd_int_game_slot_one = PlayerPrefs.GetInt("1_game_golden_bar", 0); }
                            else if (slot_index == 2) { wnd_int_game_slot_two = PlayerPrefs.GetInt("2_game_golden_bar", 0); }
                            else if (slot_index == 3) { wnd_int_game_slot_three = PlayerPrefs.GetInt("3_game_golden_bar", 0); }
                        }
                    }
                    else
                        continue;
                }
                // The previously chosen slot is restored, defaulting to 1 when none was saved.
                nSlot = PlayerPrefs.GetInt("game_slot", 1);
                GameControl.gameSlot = nSlot;
            }
            // The sound and music states are read once here, and afterwards only the toggle
            // buttons update them.
            flag_sound_enabled = AudioManager.GetSoundOnOff();
            flag_music_enabled = audio_background.GetMusicOnOff();
            #endregion
            // Each iteration is one frame. Any wndView value other than these four, such as "none"
            // set in stage 8, ends the loop after the current frame.
            while (wndView == "start" || wndView == "start_slots" || wndView == "close_window_slots" || wndView == "start_slots_reset_query")
            {
                #region Анимация
                // Lerp is applied to the current value each frame, so every stage moves a fixed
                // fraction of the remaining distance. Each stage therefore switches on a
                // near-target threshold rather than on equality.
                if (n_smooth_view == 1)
                {
                    // Stage 1 aims 50 pixels below the resting y and switches once it is within 1
                    // pixel of that point, which gives an overshoot. On a 768-pixel-high screen
                    // the distance starts at 818 and shrinks by 16% a frame, so this takes about
                    // 39 frames.
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50f, 10f * f_update_time);
                    if (wndRect.y >= wnd_rect_normal_y + 49f)
                    { n_smooth_view = 2; }
                }
                else if (n_smooth_view == 2)
                {
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y, 5f * f_update_time);
					if (wndRect.y <= wnd_rect_normal_y + 1f)
					{
						// Social authentication starts once, as the window settles into place.
						social_network.AuthInit();
						n_smooth_view = 3;
					}
                }
                else if (n_smooth_view == 3)
                {
                    // Stage 3 grows the start and slot buttons toward zoom 35 while the language
                    // buttons slide out toward offset 9.2. Starting from 0.1, the zoom reaches
                    // 34.5 in about 25 frames, and the offset is then snapped to its maximum.
                    f_zoom_game_start = Mathf.Lerp(f_zoom_game_start, f_zoom_game_start_max, 10f * f_update_time);
                    f_zoom_game_start_slot_button = f_zoom_game_start;
                    f_language_buttons_koef = Mathf.Lerp(f_language_buttons_koef, f_language_buttons_koef_max, 10f * f_update_time);
                    if (f_zoom_game_start >= f_zoom_game_start_max - 0.5f)
                    {
                        f_language_buttons_koef = f_language_buttons_koef_max;
                        n_smooth_view = 4;
                    }
                }
				else if (n_smooth_view == 4)
				{
                    // Stage 4 waits for input, and a set flag_game_start_slots_close sends it to
                    // stage 6 and is cleared at once. Touches count only when exactly one finger
                    // is down and wndView is still "start", and positions come from
                    // Input.mousePosition rather than touch0. A Began or Moved touch only marks
                    // the sound and music buttons as pressed.
                    if (flag_game_start_slots_close)
                    {
                        n_smooth_view = 6;
                        flag_game_start_slots_close = false;
                    }
                    //тест ввода касания
                    if (Input.touchCount == 1 && wndView == "start" && !flag_game_start_slots_close)
                    {
                        //сохраняем касание в переменную
                        touch0 = Input.GetTouch(0);
                        //выбор определевшегося касания для перекатывания
                        if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved)
                        {
                            //флаг выключить звук
                            flag_perekat_game_start_sound_off = ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition);
                            //флаг выключить музыку
                            flag_perekat_game_start_music_off = ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition);
                        }
                        //выбор определевшегося касания для отпускания касания
                        else if (touch0.phase == TouchPhase.Ended)
                        {
                            // On release the pressed marks are cleared and every button is
                            // hit-tested on its own, so one release can trigger several actions.
                            flag_perekat_game_start_sound_off = flag_perekat_game_start_music_off = false;
                            //кнопка старт
                            if (ClickOnElement(wnd_rect_game_start_slot_button, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                n_smooth_view = 5;
                            }
                            // A release on the start button or anywhere in the window sets stage
                            // 7. This test follows the slot-button test, so it overrides stage 5
                            // when both rects contain the point.
                            if (ClickOnElement(wnd_rect_game_start, Input.mousePosition) || ClickOnElement(wndRect, Input.mousePosition))
                            {
                                AudioManager.PlaySound("click");
                                n_smooth_view = 7;
                            }
                            //кнопка Поддержка Apple Game Center
                            if (ClickOnElement(wnd_rect_game_start_apple_g_center, Input.mousePosition))
                            {
                                social_network.ShowAchievements();
                            }
                            //кнопка Выключить звук
                            if (ClickOnElement(wnd_rect_game_start_sound_off, Input.mousePosition))
                            {
                                flag_sound_enabled = AudioManager.SetSoundOnOff();
                                AudioManager.PlaySound("click_off_sound");
                            }
                            //кнопка Выключить музыку
                            if (ClickOnElement(wnd_rect_game_start_music_off, Input.mousePosition))
                            {
                                flag_music_enabled = audio_background.SetMusicOnOff();
                                audio_background.SetVolumeAudioCity();
                                AudioManager.PlaySound("click_off_sound");
                            }
                            //кнопки выбора языка
                            if (ClickOnElement(wnd_rect_game_start_slot_language_one_button, Input.mousePosition))
                            {
                                // The first language button selects English and the second selects
                                // Russian. The choice is saved to game_language, which stage 8
                                // reads back, and the slot texts are refreshed at once.
                                AudioManager.PlaySound("click");
                                str_game_select_language = "eng";
                                PlayerPrefs.SetString("game_language", str_game_select_language);
                                wnd_str_slot_one_header = txt_base.GetSlotText(str_game_select_language, 0);
                                wnd_str_slot_two_header = txt_base.GetSlotText(str_game_select_language, 1);
                                wnd_str_slot_three_header = txt_base.GetSlotText(str_game_select_language, 2);
                                wnd_str_slot_new_game = txt_base.GetSlotText(str_game_select_language, 3);
                            }
                            if (ClickOnElement(wnd_rect_game_start_slot_language_two_button, Input.mousePosition))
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
                else if (n_smooth_view == 5)
                {
                    // Stage 5 shrinks only the start button. Once it is near 0.1 the zoom snaps to
                    // the minimum, WndSlotsRoutine opens the slot window, and the stage returns to
                    // 4 with this loop still running alongside.
                    f_zoom_game_start = Mathf.Lerp(f_zoom_game_start, f_zoom_game_start_min, 10f * f_update_time);
                    if (f_zoom_game_start <= f_zoom_game_start_min + 0.5f)
                    {
                        n_smooth_view = 4;
                        f_zoom_game_start = f_zoom_game_start_min;                        
                        StartCoroutine(WndSlotsRoutine(0f));
                    }
				}               
                else if (n_smooth_view == 6)
                {
                    // Stage 6 grows the start button back toward 35 after the close flag was seen,
                    // then returns to stage 4.
                    f_zoom_game_start = Mathf.Lerp(f_zoom_game_start, f_zoom_game_start_max, 10f * f_update_time);
                    if (f_zoom_game_start >= f_zoom_game_start_max - 0.5f)
                        n_smooth_view = 4;
                }
                else if (n_smooth_view == 7)
                {
                    // Stage 7 shrinks both buttons and slides the language buttons back toward
                    // offset 0 together. The offset is snapped to 0 once the zoom is 0.6 or less.
                    f_zoom_game_start = Mathf.Lerp(f_zoom_game_start, f_zoom_game_start_min, 10f * f_update_time);
                    f_zoom_game_start_slot_button = f_zoom_game_start;
                    f_language_buttons_koef = Mathf.Lerp(f_language_buttons_koef, 0f, 10f * f_update_time);
                    if (f_zoom_game_start <= f_zoom_game_start_min + 0.5f)
                    {
                        f_language_buttons_koef = 0f;
                        n_smooth_view = 8;
                    }
                }
                else if (n_smooth_view == 8)
                {
                    // Stage 8 slides the window back up to its hidden y, covering 16% of the
                    // remaining distance per frame.
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10f * f_update_time);
                    if (wndRect.y <= wnd_rect_hide_y + 1f)
                    {
                        // Stage 9 has no branch above and skips the rect updates, so the loop only
                        // yields until wndView changes.
                        n_smooth_view = 9;
                        // A saved slot outside 1 to 3 is replaced by 1 before any slot-keyed data
                        // is read.
                        if (nSlot < 1 || nSlot > 3)
                        {
                            nSlot = 1;
                            PlayerPrefs.SetInt("game_slot", nSlot);
                            GameControl.gameSlot = nSlot;
                        }
                        // The language is read back from storage, defaulting to "eng", so the text
                        // base and the hour icon follow the last language chosen.
                        string str_lng = PlayerPrefs.GetString("game_language", "eng");
                        txt_base.Init(str_lng);
                        txtr_hour_icon = (Texture2D)Resources.Load("Language/" + str_lng + "/hour", typeof(Texture2D));
                        // A slot that has been played before only needs its map flags, crystal
                        // count, indicators, camera distance and background animations, and
                        // setting wndView to "none" ends the loop.
                        if (!init_game_script.GetFirstPlay(nSlot))
                        {
                            flag_init_librarium_resource = true;
                            flag_init_ribon_point_on_map = true;
                            flag_init_houses_on_map = true;
                            //количество золота
                            n_game_big_crystal = PlayerPrefs.GetInt(nSlot + "_game_big_crystal");
                            StartCoroutine(VisibleIndicatorRoutine(true));
                            //far clip distance
                            Camera.main.farClipPlane = cam_init_far = 100f;
                            //enable background anim for card_warden
                            animation_background_part1.animation.enabled = true;
                            animation_background_part2.animation.enabled = true;
                            animation_background_part3.animation.enabled = true;
                            animation_background_part4.animation.enabled = true;
                            animation_background_part1.animation.Play();
                            animation_background_part2.animation.Play();
                            animation_background_part3.animation.Play();
                            animation_background_part4.animation.Play();
                            wndView = "none";
                        }
                        else
                        {
                            // инит место и info tower
                            init_game_script.InitTowerInfo();
                            // инит информации об открытых уровнях
                            init_game_script.InitLevelOpen();
                            // инит глобальных переменных слота, где хранится информация о прогрессе взросления главного героя
                            init_game_script.InitLevelGlobalVar();
                            // инит локальных переменных слота
                            init_game_script.InitLevelLocalVar();
                            // инит домов
                            init_game_script.InitHouse(2);
                            init_game_script.InitHouse(3);
                            init_game_script.InitHouse(4);
                            init_game_script.InitHouse(5);
                            init_game_script.InitHouse(6);
                            init_game_script.InitHouse(7);
                            init_game_script.InitHouse(8);
                            init_game_script.InitHouse(9);
                            // устанавливаем флаг игра первый запуск
                            init_game_script.SetFirstPlay(nSlot, false);
                            // записываем инфо лень время
                            System.DateTime saveUtcNow = System.DateTime.UtcNow;
                            // A brand-new slot is marked as played, and its current UTC time is
                            // stored under the same keys the offline-gold pass reads. On a later
                            // start, gold therefore accrues from this moment.
                            PlayerPrefs.SetInt(nSlot + "_time_utc_year", saveUtcNow.Year);
                            PlayerPrefs.SetInt(nSlot + "_time_utc_month", saveUtcNow.Month);
                            PlayerPrefs.SetInt(nSlot + "_time_utc_day", saveUtcNow.Day);
                            PlayerPrefs.SetInt(nSlot + "_time_utc_hour", saveUtcNow.Hour);
                            PlayerPrefs.SetInt(nSlot + "_time_utc_minute", saveUtcNow.Minute);
                            PlayerPrefs.SetInt(nSlot + "_time_utc_second", saveUtcNow.Second);
                            //загрузка уровня все кроме старта               
                            if (!loadingLevelRoutine)
                            {
                                // LoadingLevelRoutine(1, 1) starts only when loadingLevelRoutine
                                // is false. wndView is not set in this branch, so the loop keeps
                                // running in stage 9 until wndView changes.
                                StartCoroutine(LoadingLevelRoutine(1, 1));
                                // StartCoroutine runs the new coroutine up to its first yield
                                // before it returns, so wndView can already read
                                // "screen_start_level" here. Only in that case is the background
                                // started at this point.
                                if (wndView == "screen_start_level")
                                {
                                    //backgroung anim
                                    //far clip distance
                                    Camera.main.farClipPlane = cam_init_far = 100f;
                                    //enable background anim for card_warden
                                    animation_background_part1.animation.enabled = true;
                                    animation_background_part2.animation.enabled = true;
                                    animation_background_part3.animation.enabled = true;
                                    animation_background_part4.animation.enabled = true;
                                    animation_background_part1.animation.Play();
                                    animation_background_part2.animation.Play();
                                    animation_background_part3.animation.Play();
                                    animation_background_part4.animation.Play();
                                }
                            }
                            else
                            {
                                // If a loading routine is already running, the loop is ended
                                // directly and the background is started.
                                wndView = "none";                             
                                
                                //backgroung anim
                                //far clip distance
                                Camera.main.farClipPlane = cam_init_far = 100f;
                                //enable background anim for card_warden
                                animation_background_part1.animation.enabled = true;
                                animation_background_part2.animation.enabled = true;
                                animation_background_part3.animation.enabled = true;
                                animation_background_part4.animation.enabled = true;
                                animation_background_part1.animation.Play();
                                animation_background_part2.animation.Play();
                                animation_background_part3.animation.Play();
                                animation_background_part4.animation.Play();
                            }
                        }
                    }
                }
                #endregion
                #region WndCoord
                // Rects are recomputed every frame until stage 9 so they follow the current zoom
                // and offset. For the start button the position arguments drop by half the size
                // argument, so position plus half the size stays at 50 and 107 as the button
                // zooms.
                if (n_smooth_view < 9)
                {
                    //кнопка Игра основной окно
                    wndCoordHalfWidth(wndRect, out wnd_rect_game_start, 50f - f_zoom_game_start / 2f, 107f - f_zoom_game_start / 2f, f_zoom_game_start, false);
                    //кнопка слотов
                    wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_slot_button, 1.2f, f_game_start_slot_button_shift_y + 103.9f - f_zoom_game_start_slot_button / 2f, f_zoom_game_start_slot_button * 0.16f, false);
                    //кнопка Поддержка Apple Game Center
                    wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_apple_g_center, 93.5f + f_language_buttons_koef_max  - f_language_buttons_koef, f_game_start_slot_button_shift_y + 103.9f - f_zoom_game_start_slot_button / 2f, f_zoom_game_start_slot_button * 0.16f, false);
					//кнопка выбора языка старт/слоты
					wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_slot_language_one_img, f_language_buttons_koef, 100.5f, 8f, true);
					// The language images move with f_language_buttons_koef from 0 to 9.2, while
					// the Game Center button's x runs the other way, from 102.7 to 93.5. The slot
					// and Game Center button sizes are 0.16 of the slot zoom, which is 5.6 at full
					// zoom.
					wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_slot_language_two_img, f_language_buttons_koef, 90.5f, 8f, true);
					//кнопка выбора языка большая активная старт/слоты
					wndCoordHalfWidth(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_slot_language_one_button, 10f, 98.5f, 11f, true);
					// These language button rects are the ones hit-tested in stage 4. They are
					// fixed, larger than the sliding images, and do not move with the offset.
					wndCoordHalfWidth(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_slot_language_two_button, 10f, 88.5f, 11f, true);
                }
                #endregion
                // Yielding null resumes the loop on the next frame.
                yield return null;
            }
        }
    }
}
