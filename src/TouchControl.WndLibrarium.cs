/*
 * Runs the tower library window as a coroutine for the current save slot. It first loads from
 * PlayerPrefs which advanced tower cells are unlocked, stores them in build_tower_state and picks
 * the matching icons, then selects bookmark 0 and fills the header, stats and price digits from
 * the tower_state list. When TestWndRes allows it, a per-frame loop slides the window in from
 * above with an overshoot and handles swipes, taps, purchases and closing while wndView stays in
 * the librarium family of strings, then slides it back out. The selection, the loaded tower
 * details, the price values and the layout rectangles are TouchControl fields that the hit tests
 * read. On exit the routine resets wndView and nWndHouse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TouchControl : MonoBehaviour
{
    /// <summary>
    /// Библиуарум.
    /// </summary>
    private IEnumerator WndLibrariumRoutine(float f_update_time = 0)
    {
        // The caller's f_update_time is discarded and replaced with a fixed step, so every Lerp
        // fraction below (20 × 0.016 = 0.32 per frame while opening, 10 × 0.016 = 0.16 while
        // settling and closing) and every routine started from here gets the same value, whatever
        // the argument or frame rate.
        f_update_time = 0.016f;
        // Both flags use GetInt's default of 0 for a missing key, so only a stored 1 enables a
        // group, and the nSlot prefix keeps each save slot separate. flag_mgk_schk gates rows 0–2
        // and flag_zavod gates rows 3–5 of the advanced columns below, and both also gate
        // achievements after a purchase.
        int flag_mgk_schk = PlayerPrefs.GetInt(nSlot + "_house_3_button_build");
        int flag_zavod = PlayerPrefs.GetInt(nSlot + "_house_2_button_build");
        if (flag_mgk_schk == 1)
        {
            // Columns 3–6 of rows 0–2 are rebuilt from saved keys, interleaved per row: columns 3
            // and 5 take keys 19–24 and columns 4 and 6 take keys 31–36, so row 1 reads key 21
            // into column 3 and key 33 into column 4. Any stored value other than 1, including a
            // missing key, gives "close", and when flag_mgk_schk is not 1 these cells keep
            // whatever they held before.
            build_tower_state[0, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_19") == 1 ? "open" : "close";
            build_tower_state[0, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_31") == 1 ? "open" : "close";
            build_tower_state[0, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_20") == 1 ? "open" : "close";
            build_tower_state[0, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_32") == 1 ? "open" : "close";
            build_tower_state[1, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_21") == 1 ? "open" : "close";
            build_tower_state[1, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_33") == 1 ? "open" : "close";
            build_tower_state[1, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_22") == 1 ? "open" : "close";
            build_tower_state[1, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_34") == 1 ? "open" : "close";
            build_tower_state[2, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_23") == 1 ? "open" : "close";
            build_tower_state[2, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_35") == 1 ? "open" : "close";
            build_tower_state[2, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_24") == 1 ? "open" : "close";
            build_tower_state[2, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_36") == 1 ? "open" : "close";
        }
        if (flag_zavod == 1)
        {
            // Rows 3–5 follow the same pattern, with keys 25–30 for columns 3 and 5 and keys 37–42
            // for columns 4 and 6; row 4, for example, reads key 40 into column 6.
            build_tower_state[3, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_25") == 1 ? "open" : "close";
            build_tower_state[3, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_37") == 1 ? "open" : "close";
            build_tower_state[3, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_26") == 1 ? "open" : "close";
            build_tower_state[3, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_38") == 1 ? "open" : "close";
            build_tower_state[4, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_27") == 1 ? "open" : "close";
            build_tower_state[4, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_39") == 1 ? "open" : "close";
            build_tower_state[4, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_28") == 1 ? "open" : "close";
            build_tower_state[4, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_40") == 1 ? "open" : "close";
            build_tower_state[5, 3] = PlayerPrefs.GetInt(nSlot + "_tower_open_29") == 1 ? "open" : "close";
            build_tower_state[5, 4] = PlayerPrefs.GetInt(nSlot + "_tower_open_41") == 1 ? "open" : "close";
            build_tower_state[5, 5] = PlayerPrefs.GetInt(nSlot + "_tower_open_30") == 1 ? "open" : "close";
            build_tower_state[5, 6] = PlayerPrefs.GetInt(nSlot + "_tower_open_42") == 1 ? "open" : "close";
        }
        // The icon pass covers all six rows whenever either group is enabled, so a row of a
        // disabled group gets an icon chosen from the state its cell already held. Only slot 1 of
        // the last index of wnd_texture_tower_book is written: it takes the icon's variant 1 for
        // "open" and variant 0 for anything else, including "locked".
        if (flag_mgk_schk == 1 || flag_zavod == 1)
        {
            for (int i = 0; i < 6; i++)
            {
                if (build_tower_state[i, 3] == "open")
                {
                    wnd_texture_tower_book[i, 3, 1] = wnd_txtr_tower_icons[i, 3, 1];
                }
                else
                {
                    wnd_texture_tower_book[i, 3, 1] = wnd_txtr_tower_icons[i, 3, 0];
                }
                if (build_tower_state[i, 4] == "open")
                {
                    wnd_texture_tower_book[i, 4, 1] = wnd_txtr_tower_icons[i, 4, 1];
                }
                else
                {
                    wnd_texture_tower_book[i, 4, 1] = wnd_txtr_tower_icons[i, 4, 0];
                }
                if (build_tower_state[i, 5] == "open")
                {
                    wnd_texture_tower_book[i, 5, 1] = wnd_txtr_tower_icons[i, 5, 1];
                }
                else
                {
                    wnd_texture_tower_book[i, 5, 1] = wnd_txtr_tower_icons[i, 5, 0];
                }
                if (build_tower_state[i, 6] == "open")
                {
                    wnd_texture_tower_book[i, 6, 1] = wnd_txtr_tower_icons[i, 6, 1];
                }
                else
                {
                    wnd_texture_tower_book[i, 6, 1] = wnd_txtr_tower_icons[i, 6, 0];
                }
            }
        }
        // The two event bonuses only replace strings shown for a few cells; they never change
        // tower_state or any saved value.
        bool flag_rocket_bonus = PlayerPrefs.GetInt(nSlot + "_game_rocket_bonus", 0) == 1 ? true : false;
        bool flag_swamp_bonus = PlayerPrefs.GetInt(nSlot + "_game_swamp_bonus", 0) == 1 ? true : false;
        // The chained assignment makes every opening start on bookmark 0 with selection 0,
        // whatever was shown last time.
        wnd_int_current_bookmarks = wnd_int_tower_select = 0;
        // The loop counts down and overwrites on each hit, so the selection ends on the lowest of
        // columns 0–2 that is "close". For example, with column 0 open and columns 1 and 2 closed,
        // it loads column 2 and then column 1, ending on 1. If none of the three is "close", the
        // selection stays 0, nothing is loaded, and the header, stats and price keep their earlier
        // values.
        for (int i = 2; i >= 0; i--)
        {
            if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
            {
                wnd_int_tower_select = i;
                foreach (StructTowerState ts in tower_state)
                {
                    // tower_state entries store 1-based bookmark and level numbers, so an entry
                    // with n_bookmark 1 and n_level 2 matches bookmark 0, column 1. If several
                    // entries match, the last one in the list wins.
                    if (wnd_int_current_bookmarks == ts.n_bookmark - 1 && wnd_int_tower_select == ts.n_level - 1)
                    {
                        // A purchase later looks up tower_state by wnd_int_current_num_tower, and
                        // wnd_int_goldbars_buy_tower is both the price shown and the amount
                        // deducted.
                        wnd_int_current_num_tower = ts.n_number;
                        wnd_int_goldbars_buy_tower = ts.n_cost;
                        str_tower_header = ts.str_header;
                        str_tower_description = ts.str_description;
                        str_tower_damage = ts.str_damage;
                        str_tower_overcharge = ts.str_overcharge;
                        str_tower_accuracy = ts.str_accuracy;
                        // ивент
                        if (flag_swamp_bonus && wnd_int_current_bookmarks == 1 && wnd_int_tower_select == 5)
                        {
                            str_tower_damage = "5";
                            str_tower_overcharge = "1";
                        }
                        else if (flag_swamp_bonus && wnd_int_current_bookmarks == 1 && wnd_int_tower_select == 6)
                        {
                            str_tower_damage = "10";
                            str_tower_overcharge = "1";
                        }
                        // While the rocket bonus is saved as 1, bookmark 4 shows an accuracy of
                        // "10" for columns 3 and 4.
                        if (flag_rocket_bonus)
                        {
                            if ((wnd_int_current_bookmarks == 4 && wnd_int_tower_select == 3) || (wnd_int_current_bookmarks == 4 && wnd_int_tower_select == 4))
                            {
                                str_tower_accuracy = "10";
                            }
                        }
                    }
                }
            }
        }
        // The price is drawn from per-digit values, so the array is cleared and the length reset
        // first; otherwise a shorter price would leave digits of the previous one in place.
        for (int i = 0; i < wnd_offset_buy_tower.Length; i++)
        {
            wnd_offset_buy_tower[i] = 0;
        }
        wnd_length_buy_tower = 0;
        // A price of 0 or less leaves wnd_length_buy_tower at 0, and the purchase tap below needs
        // a nonzero length, so such a tower cannot be bought from this window.
        if (wnd_int_goldbars_buy_tower > 0)
        {
            int n_cost_digits = wnd_int_goldbars_buy_tower;
            // Digits are stored right-aligned, least significant first, each as digit × 0.1 minus
            // 0.005 in the last slot or minus 0.003 elsewhere. With five slots and a price of 250,
            // slot 4 gets -0.005, slot 3 gets 0.497 and slot 2 gets 0.197; the division then
            // leaves 0 and the length becomes 2 + 1 = 3. The length is the leading digit's index
            // plus one, and a price with more digits than slots never reaches the break, so the
            // length stays 0.
            for (int i = wnd_offset_buy_tower.Length - 1; i >= 0; i--)
            {
                if (i == wnd_offset_buy_tower.Length - 1)
                {
                    wnd_offset_buy_tower[i] = (n_cost_digits % 10) * 0.1f - 0.005f;
                }
                else
                {
                    wnd_offset_buy_tower[i] = (n_cost_digits % 10) * 0.1f - 0.003f;
                }
                n_cost_digits /= 10;
                if (n_cost_digits == 0)
                {
                    wnd_length_buy_tower = i + 1;
                    break;
                }
            }
        }
        // The window keeps a 2:1 width-to-height ratio and rests at 12% of the screen height; only
        // the side margin depends on the device.
        float f_wnd_margin_width = 0.0f;
        float f_wnd_margin_top = 0.12f;
        Vector2 v2_aspect = new Vector2(2, 1);		// соотношение
        // When TestWndRes returns false no window is shown, but the cell states, icons, selection
        // and price computed above stay in the fields.
        if (TestWndRes("librarium"))
        {
            // Four named device strings get fixed side margins: the first two add nothing, the
            // third adds 0.1 and the fourth 0.05 of the screen width, applied on both sides.
            if (screen_resolution.str_name_device == "iPadA")
            {
            }
            else if (screen_resolution.str_name_device == "iPad/2")
            {
            }
            else if (screen_resolution.str_name_device == "iPhone5")
            {
                f_wnd_margin_width += 0.1f;
            }
            else if (screen_resolution.str_name_device == "iPhone4")
            {
                f_wnd_margin_width += 0.05f;
            }
            else
            {   // random
                // Any other device is placed by device_resolution in bands one tenth wide. Bands
                // from 1.1 to 1.4999 keep a margin of 0, and from 1.5 upward each band adds 0.01
                // more, from 0.06 up to 0.1 for 1.9–1.9999. Values below 1.1, from 2.0 up, or
                // between one band's upper bound and the next band's lower bound also keep 0.
                if (screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f)
                {
                    f_wnd_margin_width = f_wnd_margin_width;
                }
                else if (screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f)
                {
                    f_wnd_margin_width = f_wnd_margin_width;
                }
                else if (screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f)
                {
                    f_wnd_margin_width = f_wnd_margin_width;
                }
                else if (screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f)
                {
                    f_wnd_margin_width = f_wnd_margin_width;
                }
                else if (screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f)
                {
                    f_wnd_margin_width += 0.06f;
                }
                else if (screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f)
                {
                    f_wnd_margin_width += 0.07f;
                }
                else if (screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f)
                {
                    f_wnd_margin_width += 0.08f;
                }
                else if (screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f)
                {
                    f_wnd_margin_width += 0.09f;
                }
                else if (screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f)
                {
                    f_wnd_margin_width += 0.1f;
                }
            }
            // With Screen.width 1000 and a margin of 0.1, the window spans x 100 to 900, so it is
            // 800 wide and 400 tall. Its starting y is 0.12 × height minus a full screen height;
            // for a height of 600 it starts at -528, one screen above its resting y of 72.
            float f_x_start = Screen.width * f_wnd_margin_width;
            float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
            float f_y = Screen.height * f_wnd_margin_top - Screen.height;
            float f_width = f_x_end - f_x_start;
            float f_height = f_width / (v2_aspect.x / v2_aspect.y);
            wndRect = new Rect(f_x_start, f_y, f_width, f_height);
            // n_smooth_view drives the window's phases: 1–3 slide down toward a point 50 pixels
            // below rest, 4 settles back up, 5 is open and takes input, and 6 slides out. The
            // layout block at the end of the loop runs in every phase except 5.
            int n_smooth_view = 1; float f_new_wnd_y = 0;
            float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
            // The hidden y equals the starting y, so closing slides the window back to where
            // opening began.
            float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;
            // Entering with wndView set to "pause_librarium" keeps that view and shows the extra
            // indicator; any other value is overwritten with "librarium", so the paused variant is
            // chosen only by setting wndView before the routine starts.
            if (wndView == "pause_librarium")
            {
                UI.ShowDopIndicator(true, f_update_time);
            }
            else
            {
                wndView = "librarium";
            }
            // The loop runs as long as wndView is one of the ten librarium strings. Escape and
            // touch handling below act only on the two plain views, so in the help, notify and
            // market variants the window keeps its place and layout but ignores input here.
            // Setting wndView to any other value ends the loop after the current frame.
            while (wndView == "librarium" || wndView == "pause_librarium" || wndView == "librarium_help" || wndView == "pause_librarium_help" || wndView == "librarium_notify" || wndView == "pause_librarium_notify" || wndView == "librarium_market" || wndView == "pause_librarium_market" || wndView == "librarium_market_notify" || wndView == "pause_librarium_market_notify")
            {
                // окно появляется
                if (n_smooth_view == 1)
                {
                    // Each frame moves 0.32 of the remaining distance toward the overshoot point;
                    // if that step would exceed 300 pixels, the phase moves to 2 and the window
                    // stays put that frame. Example: with a screen height of 1200, the slide from
                    // -1056 toward 194 gives a step of 1250 × 0.32 = 400, so phase 1 hands over to
                    // phase 2, which allows steps up to 600 and moves the window on the next
                    // frame.
                    f_new_wnd_y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
                    if (wndRect.y - f_new_wnd_y < -300) { n_smooth_view = 2; }
                    else
                    {
                        wndRect.y = f_new_wnd_y;
                        // The counter flag turns on as soon as the window's y becomes positive,
                        // while it is still sliding.
                        if (flag_librarium_hide_counter_hour == false && wndRect.y > 0)
                        {
                            flag_librarium_hide_counter_hour = true;
                        }
                        // Lerp with a fixed fraction only approaches its target, so the phase ends
                        // within one pixel of the overshoot point instead of waiting for an exact
                        // match.
                        if (wndRect.y >= wnd_rect_normal_y + 49) { n_smooth_view = 4; }
                    }
                }
                else if (n_smooth_view == 2)
                {
                    f_new_wnd_y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
                    // Phase 2 repeats phase 1 with a limit of 600 pixels; a larger step moves on
                    // to phase 3 without moving the window that frame.
                    if (wndRect.y - f_new_wnd_y < -600) { n_smooth_view = 3; }
                    else
                    {
                        wndRect.y = f_new_wnd_y;
                        if (flag_librarium_hide_counter_hour == false && wndRect.y > 0)
                        {
                            flag_librarium_hide_counter_hour = true;
                        }
                        if (wndRect.y >= wnd_rect_normal_y + 49) { n_smooth_view = 4; }
                    }
                }
                else if (n_smooth_view == 3)
                {
                    // Phase 3 applies no step limit, so from here the window always keeps sliding
                    // until the overshoot test passes.
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 50, 20 * f_update_time);
                    if (flag_librarium_hide_counter_hour == false && wndRect.y > 0)
                    {
                        flag_librarium_hide_counter_hour = true;
                    }
                    if (wndRect.y >= wnd_rect_normal_y + 49) { n_smooth_view = 4; }
                }
                else if (n_smooth_view == 4)
                {
                    // The settle back up uses the slower 0.16 fraction and ends within one pixel
                    // of the resting y; phase 5 keeps that last lerped position instead of
                    // snapping to the exact value.
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y, 10 * f_update_time);
                    if (wndRect.y <= wnd_rect_normal_y + 1) { n_smooth_view = 5; }
                }
                // окно открыто нормально
                else if (n_smooth_view == 5)
                {
                    // нажата кнопка "назад"
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        // Escape closes the window only from the two plain views. The fade starts
                        // only outside the paused view and only if no fade routine is flagged as
                        // running.
                        if (wndView == "librarium" || wndView == "pause_librarium")
                        {
                            n_smooth_view = 6;
                            if (wndView != "pause_librarium" && flag_fade_routine == false) { StartCoroutine(fadeRoutine(false, f_update_time)); }
                        }
                    }
                    // показать таймер
                    if (flag_librarium_hide_counter_hour == false) { flag_librarium_hide_counter_hour = true; }
                    // Both flags are written on every open-phase frame, not once, so if another
                    // routine changes either one it is set back on the next frame.
                    flag_librarium_start_menu = false;
                    // ввод с тач-скрина
                    if (Input.touchCount == 1)
                    {
                        // линейная библиа
                        if (wndView == "librarium" || wndView == "pause_librarium")
                        {
                            // Touch input is read only when exactly one touch is present and only
                            // in the two plain views. The swipe uses the touch's own x, while
                            // every hit test uses Input.mousePosition.
                            touch0 = Input.GetTouch(0);
                            if (touch0.phase == TouchPhase.Began)
                            {
                                // The starting x is stored for the swipe test on release.
                                // flag_perekat_close records whether the finger is over the close
                                // button, and for two device names the larger close area is tested
                                // instead.
                                librarium_turn_pages_point = touch0.position.x;
                                if (screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5")
                                {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close_max, Input.mousePosition);
                                }
                                else
                                {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close, Input.mousePosition);
                                }
                            }
                            else if (touch0.phase == TouchPhase.Moved)
                            {
                                // While the finger moves, flag_perekat_close follows whether it is
                                // still over the close area; on release it is cleared.
                                if (screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5")
                                {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close_max, Input.mousePosition);
                                }
                                else
                                {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close, Input.mousePosition);
                                }
                            }
                            else if (touch0.phase == TouchPhase.Ended)
                            {
                                // On release, a swipe, a frame tap, a bookmark tap, a purchase and
                                // a close can all fire in one pass. They run in this order, and
                                // later ones overwrite the selection set by earlier ones.
                                // flag_change makes the details refresh once, at the end.
                                flag_perekat_close = false;
                                bool flag_change = false;
                                // влево
                                if (librarium_turn_pages_point > touch0.position.x)
                                {
                                    // A leftward swipe of at least half a page moves to the next
                                    // bookmark, up to 5. A page is half the window, so in an
                                    // 800-pixel window the finger must travel 200 pixels. After
                                    // the change, the selection is the lowest of columns 0–2 that
                                    // is "close", or 0 if none is.
                                    if (librarium_turn_pages_point - touch0.position.x >= wnd_rect_page_left.width / 2 && wnd_int_current_bookmarks < 5)
                                    {
                                        wnd_int_current_bookmarks++;
                                        wnd_int_tower_select = 0;
                                        for (int i = 2; i >= 0; i--)
                                        {
                                            if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                            {
                                                wnd_int_tower_select = i;
                                            }
                                        }
                                        flag_change = true;
                                    }
                                }
                                // вправо
                                if (librarium_turn_pages_point < touch0.position.x)
                                {
                                    // A rightward swipe of the same length moves to the previous
                                    // bookmark, down to 0, and picks the selection the same way.
                                    if (touch0.position.x - librarium_turn_pages_point >= wnd_rect_page_left.width / 2 && wnd_int_current_bookmarks > 0)
                                    {
                                        wnd_int_current_bookmarks--;
                                        wnd_int_tower_select = 0;
                                        for (int i = 2; i >= 0; i--)
                                        {
                                            if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                            {
                                                wnd_int_tower_select = i;
                                            }
                                        }
                                        flag_change = true;
                                    }
                                }
                                // плюсики
                                for (int i = 6; i >= 0; i--)
                                {
                                    // The seven frames are tested from index 6 down and the first
                                    // hit wins, so where frames overlap the higher index is
                                    // chosen. The tapped column becomes the selection without any
                                    // check of its state.
                                    if (ClickOnElement(wnd_rect_select_frame[i], Input.mousePosition))
                                    {
                                        AudioManager.PlaySound("click");
                                        wnd_int_tower_select = i;
                                        flag_change = true;
                                        break;
                                    }
                                }
                                // выбрать закладки
                                if (ClickOnElement(wnd_rect_seal_mini_bkmrk, Input.mousePosition))
                                {
                                    // The six bookmark tabs each jump straight to their bookmark,
                                    // 0 to 5 in the order tested, and use the same default
                                    // selection rule as the swipes.
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 0;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                if (ClickOnElement(wnd_rect_slow_mini_bkmrk, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 1;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                if (ClickOnElement(wnd_rect_destr_mini_bkmrk, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 2;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                if (ClickOnElement(wnd_rect_ballista_mini_bkmrk, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 3;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                if (ClickOnElement(wnd_rect_cannon_mini_bkmrk, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 4;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                if (ClickOnElement(wnd_rect_steam_mini_bkmrk, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    wnd_int_current_bookmarks = 5;
                                    wnd_int_tower_select = 0;
                                    for (int i = 2; i >= 0; i--)
                                    {
                                        if (build_tower_state[wnd_int_current_bookmarks, i] == "close")
                                        {
                                            wnd_int_tower_select = i;
                                        }
                                    }
                                    flag_change = true;
                                }
                                // купить башню
                                if (wnd_length_buy_tower != 0 && build_tower_state[wnd_int_current_bookmarks, wnd_int_tower_select] != "open" && build_tower_state[wnd_int_current_bookmarks, wnd_int_tower_select] != "locked" && ClickOnElement(wnd_rect_goldcost_back, Input.mousePosition))
                                {
                                    AudioManager.PlaySound("click");
                                    // Column 0 can always be bought, column 5 needs column 2 open,
                                    // and every other column needs the column before it open;
                                    // column 3 needs column 2, for example, and column 6 needs
                                    // column 5. A failed prerequisite shows the out-button notice
                                    // instead.
                                    if ((wnd_int_tower_select != 5 && wnd_int_tower_select != 0 && build_tower_state[wnd_int_current_bookmarks, wnd_int_tower_select - 1] == "open") || (wnd_int_tower_select == 5 && build_tower_state[wnd_int_current_bookmarks, 2] == "open") || wnd_int_tower_select == 0)
                                    {
                                        // The balance is read fresh from PlayerPrefs for this
                                        // slot, and a balance equal to the price is enough to buy.
                                        int n_golden_bar = PlayerPrefs.GetInt(nSlot + "_game_golden_bar");
                                        if (n_golden_bar < wnd_int_goldbars_buy_tower)
                                        {
                                            // Notices are skipped while flag_not_visible_notify is
                                            // set. Only the two plain views reach this block: the
                                            // map view uses the "IR_map_" prefix with false, and
                                            // the paused view uses "IR_notify_" with true.
                                            if (flag_not_visible_notify == false)
                                            {
                                                string str_ir_prefix = string.Empty;
                                                bool flag_game_or_map = true;
                                                if (wndView == "librarium")
                                                {
                                                    str_ir_prefix = "IR_map_";
                                                    flag_game_or_map = false;
                                                }
                                                else if (wndView == "pause_librarium")
                                                {
                                                    str_ir_prefix = "IR_notify_";
                                                    flag_game_or_map = true;
                                                }
                                                StartCoroutine(WndInsufficientResourcesRoutine(str_ir_prefix + "librarium_gold", flag_game_or_map, f_update_time));
                                            }
                                        }
                                        else
                                        {
                                            // The reduced balance is saved before the tower is
                                            // unlocked, both under the current nSlot prefix.
                                            n_golden_bar -= wnd_int_goldbars_buy_tower;
                                            PlayerPrefs.SetInt(nSlot + "_game_golden_bar", n_golden_bar);
                                            // The list is searched by tower number, not by
                                            // position, and the matching entry's own bookmark and
                                            // level decide which grid cell is updated.
                                            for (int i = 0; i < tower_state.Count; i++)
                                            {
                                                if (tower_state[i].n_number == wnd_int_current_num_tower)
                                                {
                                                    // The unlock lasts because of this saved key:
                                                    // columns 3–6 are rebuilt from these keys the next
                                                    // time the window opens.
                                                    PlayerPrefs.SetInt(nSlot + "_tower_open_" + tower_state[i].n_number, 1);
                                                    // The entry is rebuilt field by field from a new
                                                    // value and stored back into the list with str_state
                                                    // "open"; a field added to StructTowerState but not
                                                    // copied here would be reset to its default on
                                                    // purchase.
                                                    StructTowerState new_state;
                                                    new_state = new StructTowerState();
                                                    new_state.n_number = tower_state[i].n_number;
                                                    new_state.n_bookmark = tower_state[i].n_bookmark;
                                                    new_state.n_level = tower_state[i].n_level;
                                                    new_state.n_cost = tower_state[i].n_cost;
                                                    new_state.str_header = tower_state[i].str_header;
                                                    new_state.str_description = tower_state[i].str_description;
                                                    new_state.str_damage = tower_state[i].str_damage;
                                                    new_state.str_overcharge = tower_state[i].str_overcharge;
                                                    new_state.str_accuracy = tower_state[i].str_accuracy;
                                                    new_state.str_state = "open";
                                                    tower_state[i] = new_state;
                                                    // The 1-based n_bookmark and n_level are turned into
                                                    // grid indices, so the cell now reads "open" and a
                                                    // second tap on the price is rejected.
                                                    build_tower_state[tower_state[i].n_bookmark - 1, tower_state[i].n_level - 1] = tower_state[i].str_state;
                                                    // обновить текстуру
                                                    string str_tower_type = "none";
                                                    // For bookmarks 0–5 a type name is set, so the
                                                    // selected cell's icon switches to its open variant;
                                                    // the name itself is only tested against "none".
                                                    if (wnd_int_current_bookmarks == 0)			// PlasmaSeal
                                                    {
                                                        str_tower_type = "seal";
                                                    }
                                                    else if (wnd_int_current_bookmarks == 1)	// SlowMagnet
                                                    {
                                                        str_tower_type = "slow";
                                                    }
                                                    else if (wnd_int_current_bookmarks == 2)	// Destructor
                                                    {
                                                        str_tower_type = "destr";
                                                    }
                                                    else if (wnd_int_current_bookmarks == 3)	// Ballista
                                                    {
                                                        str_tower_type = "ballista";
                                                    }
                                                    else if (wnd_int_current_bookmarks == 4)	// Cannon
                                                    {
                                                        str_tower_type = "cannon";
                                                    }
                                                    else if (wnd_int_current_bookmarks == 5)	// Steam
                                                    {
                                                        str_tower_type = "steam";
                                                    }
                                                    if (str_tower_type != "none")
                                                    {
                                                        wnd_texture_tower_book[wnd_int_current_bookmarks, wnd_int_tower_select, 1] = wnd_txtr_tower_icons[wnd_int_current_bookmarks, wnd_int_tower_select, 1];
                                                    }
                                                    // Buying a level-2 tower counts the open keys 7–12.
                                                    // A count of exactly 1 means this is the first such
                                                    // purchase, so the help counter is saved (1 from the
                                                    // paused view, 2 otherwise), notices are suppressed
                                                    // and the help screen routine starts.
                                                    if (tower_state[i].n_level == 2)
                                                    {
                                                        int n_counter = 0;
                                                        for (int k = 7; k <= 12; k++)
                                                        {
                                                            if (PlayerPrefs.GetInt(nSlot + "_tower_open_" + k) != 0)
                                                            {
                                                                n_counter++;
                                                            }
                                                        }
                                                        if (n_counter == 1)
                                                        {
                                                            int n_second_level_help_counter = wndView == "pause_librarium" ? 1 : 2;
                                                            PlayerPrefs.SetInt(nSlot + "_second_level_help_counter", n_second_level_help_counter);
                                                            flag_not_visible_notify = true;
                                                            StartCoroutine(StartHelpScreenRoutine(2, 3, 0, 0));
                                                        }
                                                    }
                                                    else if (tower_state[i].n_level == 4 || tower_state[i].n_level == 6)
                                                    {
                                                        // For level 4 or 6 the count covers keys 19–30, the
                                                        // same keys loaded into columns 3 and 5 of all six
                                                        // rows above; the first such purchase starts
                                                        // WndHelpRoutine with notices suppressed.
                                                        int n_counter = 0;
                                                        for (int k = 19; k <= 30; k++)
                                                        {
                                                            if (PlayerPrefs.GetInt(nSlot + "_tower_open_" + k) != 0)
                                                            {
                                                                n_counter++;
                                                            }
                                                        }
                                                        if (n_counter == 1)
                                                        {
                                                            flag_not_visible_notify = true;
                                                            StartCoroutine(WndHelpRoutine(9, 1, 0, 0));
                                                        }
                                                    }
                                                }
                                            }
                                            // индустриальное достижение
                                            if (flag_zavod == 1 && !social_network.GetFlagAchivmentID(27))
                                            {
                                                // While flag_zavod is 1 and its flag is not set,
                                                // achievement 27 advances once per purchase on
                                                // bookmarks 3–5 and submits the counter value the
                                                // increment returns. The flag is set once the stored
                                                // counter reaches 21, which stops further
                                                // increments.
                                                if ((wnd_int_current_bookmarks == 3) || (wnd_int_current_bookmarks == 4) || (wnd_int_current_bookmarks == 5))
                                                {
                                                    int n_progress = social_network.IncCounterAchivmentID(27);
                                                    social_network.SubmitAchievement(27, n_progress);
                                                    if (social_network.GetCounterAchivmentID(27) >= 21)
                                                    {
                                                        social_network.SetFlagAchivmentID(27, true);
                                                    }
                                                }
                                            }
                                            // достижение для офф. мага
                                            if (flag_mgk_schk == 1 && !social_network.GetFlagAchivmentID(28))
                                            {
                                                // Achievement 28 works the same way for bookmarks
                                                // 0–2 under flag_mgk_schk, with the same threshold
                                                // of 21.
                                                if ((wnd_int_current_bookmarks == 0) || (wnd_int_current_bookmarks == 1) || (wnd_int_current_bookmarks == 2))
                                                {
                                                    int n_progress = social_network.IncCounterAchivmentID(28);
                                                    social_network.SubmitAchievement(28, n_progress);
                                                    if (social_network.GetCounterAchivmentID(28) >= 21)
                                                    {
                                                        social_network.SetFlagAchivmentID(28, true);
                                                    }
                                                }
                                            }
                                            // достижение для тех.кой
                                            if (!social_network.GetFlagAchivmentID(29) && build_tower_state[0, 2] == "open" && build_tower_state[1, 2] == "open" && build_tower_state[2, 2] == "open" && build_tower_state[3, 2] == "open" && build_tower_state[4, 2] == "open" && build_tower_state[5, 2] == "open")
                                            {
                                                // Once column 2 is open in all six rows, every later
                                                // purchase adds one to achievement 29's counter
                                                // until it reaches 6 and its flag is set. The grid
                                                // is updated before this test, so the purchase that
                                                // opens the last of those cells counts as the first.
                                                int n_progress = social_network.IncCounterAchivmentID(29);
                                                social_network.SubmitAchievement(29, n_progress);
                                                if (social_network.GetCounterAchivmentID(29) >= 6)
                                                {
                                                    social_network.SetFlagAchivmentID(29, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This uses the same notice path as the gold check but
                                        // shows the out-button message, for a selected column
                                        // whose prerequisite is not open.
                                        if (flag_not_visible_notify == false)
                                        {
                                            string str_ir_prefix = string.Empty;
                                            bool flag_game_or_map = true;
                                            if (wndView == "librarium")
                                            {
                                                str_ir_prefix = "IR_map_";
                                                flag_game_or_map = false;
                                            }
                                            else if (wndView == "pause_librarium")
                                            {
                                                str_ir_prefix = "IR_notify_";
                                                flag_game_or_map = true;
                                            }
                                            StartCoroutine(WndInsufficientResourcesRoutine(str_ir_prefix + "librarium_out_button", flag_game_or_map, f_update_time));
                                        }
                                    }
                                }
                                // закрыть библиарум
                                if (((screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") && ClickOnElement(wnd_rect_close_max, Input.mousePosition)) || ClickOnElement(wnd_rect_close, Input.mousePosition))
                                {
                                    // wnd_rect_close is tested on every device, and
                                    // wnd_rect_close_max as well for two device names. Closing
                                    // starts the slide-out, and outside the paused view a fade
                                    // also starts unless one is already flagged as running.
                                    AudioManager.PlaySound("click");
                                    n_smooth_view = 6;
                                    if (wndView != "pause_librarium" && flag_fade_routine == false) { StartCoroutine(fadeRoutine(false, f_update_time)); }
                                }
                                // обновить информацию
                                if (flag_change == true)
                                {
                                    // The refresh repeats the opening lookup for the new
                                    // selection, so the header, stats and price describe the
                                    // selected cell; if no entry matches, they keep the previous
                                    // cell's values.
                                    foreach (StructTowerState ts in tower_state)
                                    {
                                        if (wnd_int_current_bookmarks == ts.n_bookmark - 1 && wnd_int_tower_select == ts.n_level - 1)
                                        {
                                            wnd_int_current_num_tower = ts.n_number;
                                            wnd_int_goldbars_buy_tower = ts.n_cost;
                                            str_tower_header = ts.str_header;
                                            str_tower_description = ts.str_description;
                                            str_tower_damage = ts.str_damage;
                                            str_tower_overcharge = ts.str_overcharge;
                                            str_tower_accuracy = ts.str_accuracy;
                                            // ивент
                                            if (flag_swamp_bonus && wnd_int_current_bookmarks == 1 && wnd_int_tower_select == 5)
                                            {
                                                // While the swamp bonus is saved as 1, bookmark 1
                                                // shows damage "5" for column 5 and "10" for column
                                                // 6, both with overcharge "1"; these only replace
                                                // the strings shown.
                                                str_tower_damage = "5";
                                                str_tower_overcharge = "1";
                                            }
                                            else if (flag_swamp_bonus && wnd_int_current_bookmarks == 1 && wnd_int_tower_select == 6)
                                            {
                                                str_tower_damage = "10";
                                                str_tower_overcharge = "1";
                                            }
                                            if (flag_rocket_bonus)
                                            {
                                                // The rocket bonus rule from the opening lookup is
                                                // applied again here, for bookmark 4 columns 3 and
                                                // 4.
                                                if ((wnd_int_current_bookmarks == 4 && wnd_int_tower_select == 3) || (wnd_int_current_bookmarks == 4 && wnd_int_tower_select == 4))
                                                {
                                                    str_tower_accuracy = "10";

                                                }
                                            }
                                        }
                                    }
                                    // The price digits are rebuilt from the new price with the
                                    // same right-aligned scheme used at opening.
                                    for (int i = 0; i < wnd_offset_buy_tower.Length; i++)
                                    {
                                        wnd_offset_buy_tower[i] = 0;
                                    }
                                    wnd_length_buy_tower = 0;
                                    if (wnd_int_goldbars_buy_tower > 0)
                                    {
                                        int n_cost_digits = wnd_int_goldbars_buy_tower;
                                        for (int i = wnd_offset_buy_tower.Length - 1; i >= 0; i--)
                                        {
                                            if (i == wnd_offset_buy_tower.Length - 1)
                                            {
                                                wnd_offset_buy_tower[i] = (n_cost_digits % 10) * 0.1f - 0.005f;
                                            }
                                            else
                                            {
                                                wnd_offset_buy_tower[i] = (n_cost_digits % 10) * 0.1f - 0.003f;
                                            }
                                            n_cost_digits /= 10;
                                            if (n_cost_digits == 0)
                                            {
                                                wnd_length_buy_tower = i + 1;
                                                break;
                                            }
                                        }
                                    }
                                    // Bookmarks 0–2 get one locked text and bookmarks 3–5 the
                                    // other, matching the two flag groups that unlock rows 0–2 and
                                    // 3–5.
                                    str_tower_locked = wnd_int_current_bookmarks < 3 ? txt_base.GetText(1, 0) : txt_base.GetText(1, 1);
                                }
                            }
                        }
                        // конец
                    }
                }
                // окно закрывается
                else if (n_smooth_view == 6)
                {
                    // The indicator is hidden on every closing frame unless mapMainMenu is set.
                    if (mapMainMenu == false) { UI.ShowDopIndicator(false, f_update_time); }
                    // The window slides back toward its starting y with the 0.16 fraction, and the
                    // counter flag turns off once y becomes negative.
                    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10 * f_update_time);
                    if (flag_librarium_hide_counter_hour == true && wndRect.y < 0)
                    {
                        flag_librarium_hide_counter_hour = false;
                    }
                    // When the window is within one pixel of the hidden y, the paused view returns
                    // to "pause" and sets flag_librarium_close_pause_view, any other view becomes
                    // "close_window", and nWndLevel becomes -1. Neither value is in the loop's
                    // list, so the loop ends after this frame.
                    if (wndRect.y <= wnd_rect_hide_y + 1)
                    {
                        flag_librarium_hide_counter_hour = false;
                        if (wndView == "pause_librarium")
                        {
                            flag_librarium_close_pause_view = true;
                            wndView = "pause";
                        }
                        else
                        {
                            wndView = "close_window";
                        }
                        nWndLevel = -1;
                    }
                }
                // вычисление координат и размеров кнопок
                if (n_smooth_view != 5)
                {
                    // маркер страницы
                    wndCoord(wndRect, out wnd_rect_bookmark_imp, 18.5f, 25, 32f, false);	// 154 x 858
                    // Every rectangle is recomputed from wndRect on each frame outside phase 5 and
                    // left as is while the window rests, so hit tests in phase 5 use the positions
                    // from the last animated frame. The trailing comments give the pixel sizes of
                    // the art pieces.
                    wndCoordHalfWidth(wndRect, out wnd_rect_page_head, 66.7f, 118.5f, 34, true);	// 117 x 290
                    // сетка
                    wndCoord(wndRect, out wnd_rect_grid, 12, 6f, 55.5f, 93.5f, false); // 126 x 567 + 20 x 40
                    // характеристики
                    wndCoord(wndRect, out wnd_rect_stats_back, 54, 49, 79, 62, false);
                    wndCoord(wndRect, out wnd_rect_header, 51, 28, 82, 40, false);
                    wndCoord(wndRect, out wnd_rect_description, 53, 59, 80, 77, false);
                    wndCoord(wndRect, out wnd_rect_damage, 58.5f, 53, 63f, 59, false);
                    wndCoord(wndRect, out wnd_rect_overcharge, 66.5f, 53, 72f, 59, false);
                    wndCoord(wndRect, out wnd_rect_accuracy, 76.5f, 53, 81f, 59, false);
                    // золотой ценник
                    wndCoord(wndRect, out wnd_rect_goldcost_back, 52.5f, 75, 80.5f, 89, false);
                    wndCoord(wndRect, out wnd_rect_goldbars, 53.5f, 77.8f, 4.5f, false);
                    // wnd_rect_goldbars_galka and wnd_rect_goldbars_text are built from identical
                    // arguments, so they always cover the same area.
                    wndCoord(wndRect, out wnd_rect_goldbars_galka, 68, 75.3f, 80.5f, 89.2f, false);
                    wndCoord(wndRect, out wnd_rect_goldbars_text, 68, 75.3f, 80.5f, 89.2f, false);
                    // плазменная тюрьма - PlasmaSeal
                    wndCoord(wndRect, out wnd_rect_seal_bkmrk, 17, 79, 26, 114, false);
                    // замедлитель - SlowMagnet
                    wndCoord(wndRect, out wnd_rect_slow_bkmrk, 28.5f, 79, 37.5f, 114, false);
                    // башня разрушителей - Destructor
                    wndCoord(wndRect, out wnd_rect_destr_bkmrk, 40, 79.5f, 49, 114.5f, false);
                    // башня полигона - Ballista
                    wndCoord(wndRect, out wnd_rect_ballista_bkmrk, 51, 79.5f, 60, 114.5f, false);
                    // фугасная башня - Cannnon
                    wndCoord(wndRect, out wnd_rect_cannon_bkmrk, 62.5f, 79.5f, 71.5f, 114.5f, false);
                    // башня огнеметов - Steam
                    wndCoord(wndRect, out wnd_rect_steam_bkmrk, 73.5f, 79, 82.5f, 114, false);
                    // плазменная тюрьма - PlasmaSeal
                    wndCoord(wndRect, out wnd_rect_seal_mini_bkmrk, 17, 98, 26, 114, false);
                    // замедлитель - SlowMagnet
                    wndCoord(wndRect, out wnd_rect_slow_mini_bkmrk, 28.5f, 98, 37.5f, 114, false);
                    // башня разрушителей - Destructor
                    wndCoord(wndRect, out wnd_rect_destr_mini_bkmrk, 40, 98, 49, 114.5f, false);
                    // башня полигона - Ballista
                    wndCoord(wndRect, out wnd_rect_ballista_mini_bkmrk, 51, 98, 60, 114.5f, false);
                    // фугасная башня - Cannnon
                    wndCoord(wndRect, out wnd_rect_cannon_mini_bkmrk, 62.5f, 98, 71.5f, 114.5f, false);
                    // башня огнеметов - Steam
                    wndCoord(wndRect, out wnd_rect_steam_mini_bkmrk, 73.5f, 98, 82.5f, 114, false);
                    // выбрать башенку 0 на макете
                    wndCoord(wndRect, out wnd_rect_build_center, 63.5f, 38, 6.9f, false);
                    // выбрать башенку 1 на макете
                    wndCoord(wndRect, out wnd_rect_build_2_1, 58.5f, 38, 6.9f, false);
                    // плюсик 0 на макете
                    wndCoord(wndRect, out wnd_rect_plus_center, 65.6f, 42.5f, 2.7f, false);
                    // выбрать башенку 2 на макете
                    wndCoord(wndRect, out wnd_rect_build_2_2, 68.5f, 38, 6.9f, false);
                    // выбрать башенку 3 на макете
                    wndCoord(wndRect, out wnd_rect_build_3_1, 53.5f, 38, 6.9f, false);
                    // плюсик 1 на макете
                    wndCoord(wndRect, out wnd_rect_plus_left, 60.6f, 42.5f, 2.7f, false);
                    // выбрать башенку 4 на макете
                    wndCoord(wndRect, out wnd_rect_build_3_2, 63.5f, 38, 6.9f, false);
                    // плюсик 2 на макете
                    wndCoord(wndRect, out wnd_rect_plus_right, 70.6f, 42.5f, 2.7f, false);
                    // выбрать башенку 5 на макете
                    wndCoord(wndRect, out wnd_rect_build_3_3, 73.5f, 38, 6.9f, false);
                    // выбрать значки большие
                    wndCoord(wndRect, out wnd_rect_icon_big, 60, 4, 13.5f, false);
                    // выбрать значки маленькие
                    wndCoord(wndRect, out wnd_rect_icon_small[0], 30.5f, 8.51f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[1], 30.5f, 26.59f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[2], 30.5f, 43.59f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[3], 21.75f, 61.7f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[4], 21.75f, 78.5f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[5], 38.82f, 61.7f, 6.45f, false);
                    wndCoord(wndRect, out wnd_rect_icon_small[6], 38.82f, 78.5f, 6.45f, false);
                    // выбрать рамку
                    wndCoord(wndRect, out wnd_rect_select_frame[0], 30.05f, 7.6f, 7.35f, false);
                    // Frame i is the tap target for column i. Each frame's arguments start
                    // slightly before its small icon's and use a larger size, 7.35 against 6.45.
                    wndCoord(wndRect, out wnd_rect_select_frame[1], 30.05f, 25.72f, 7.35f, false);
                    wndCoord(wndRect, out wnd_rect_select_frame[2], 30.05f, 42.72f, 7.35f, false);
                    wndCoord(wndRect, out wnd_rect_select_frame[3], 21.3f, 60.8f, 7.35f, false);
                    wndCoord(wndRect, out wnd_rect_select_frame[4], 21.3f, 77.6f, 7.35f, false);
                    wndCoord(wndRect, out wnd_rect_select_frame[5], 38.37f, 60.8f, 7.35f, false);
                    wndCoord(wndRect, out wnd_rect_select_frame[6], 38.37f, 77.6f, 7.35f, false);
                    // выбрать belini
                    wndCoord(wndRect, out wnd_rect_buy_tower[0], 56.4f, 80, 58.4f, 84.5f, false);
                    // The five price-digit slots sit side by side, each starting 1.9 units after
                    // the previous one.
                    wndCoord(wndRect, out wnd_rect_buy_tower[1], 58.3f, 80, 60.3f, 84.5f, false);
                    wndCoord(wndRect, out wnd_rect_buy_tower[2], 60.2f, 80, 62.2f, 84.5f, false);
                    wndCoord(wndRect, out wnd_rect_buy_tower[3], 62.1f, 80, 64.1f, 84.5f, false);
                    wndCoord(wndRect, out wnd_rect_buy_tower[4], 64, 80, 66, 84.5f, false);
                    // locked
                    wndCoord(wndRect, out wnd_rect_locked_image, 51.35f, 3.5f, 30, false);
                    wndCoord(wndRect, out wnd_rect_locked_textblock, 53.85f, 40, 25, false);
                    // выбрать крестик
                    wndCoord(wndRect, out wnd_rect_close, 88, 1, 4, false);
                    // выбрать крестик для закрывания
                    wndCoord(wndRect, out wnd_rect_close_min, 88.5f, 2, 3, false);
                    // wnd_rect_close_max is built by wndCoordMax from the same arguments as
                    // wnd_rect_close_min, and it is the close area tested for two device names.
                    wndCoordMax(wndRect, out wnd_rect_close_max, 88.5f, 2, 3, false);
                    // выбрать область, чтобы листать
                    wnd_rect_page_left.x = wndRect.x;
                    // The page halves are plain halves of the window: for a window at x 100 that
                    // is 800 wide, the left page spans 100–500 and the right 500–900. The swipe
                    // threshold reads the left page's width.
                    wnd_rect_page_left.y = wndRect.y;
                    wnd_rect_page_left.width = wndRect.width / 2;
                    wnd_rect_page_left.height = wndRect.height;
                    wnd_rect_page_right.x = wndRect.x + wnd_rect_page_left.width;
                    wnd_rect_page_right.y = wndRect.y;
                    wnd_rect_page_right.width = wnd_rect_page_left.width;
                    wnd_rect_page_right.height = wndRect.height;
                }
                // The routine yields once per frame; the Lerp steps above are per frame, so
                // opening and closing take the same number of frames at any frame rate.
                yield return null;
            }
        }
        // индикатор паузы
        if (wndView == "pause_librarium" || wndView == "close_window") { wndView = "none"; }
        // After the loop, or straight away when TestWndRes refuses the window, a view left at
        // "pause_librarium" or "close_window" becomes "none", while "pause" from a paused close is
        // kept; nWndHouse is reset to -1 on every exit.
        nWndHouse = -1;
    }
}
