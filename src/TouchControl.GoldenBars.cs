/*
 * Grants golden bars over time for one save slot, kept in PlayerPrefs under keys prefixed with
 * nSlot. The coroutine first pays bars for the real UTC time since the saved clock. It then loops
 * while the map menu is open, adding one bar per wait and reconciling with the wall clock now and
 * then, so live grants are not paid twice. Every grant is capped at the treasury limit. While the
 * player can still earn, a random already-won level point gets a pop-up set up by
 * GetGoldenBarsAnimation, which fills one per-level slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TouchControl : MonoBehaviour
{
    IEnumerator AccumulatedWealthInTimeRoutine()
    {
        // Every exit path clears this flag again, and the loop below runs only while it stays set.
        accumulatedRoutine = true;

        // Seconds needed per bar; a missing key reads as 0 and ends the coroutine at once.
        // Example: 120 gives 3600 / 120 = 30 bars per hour.
        float f_duration = PlayerPrefs.GetFloat(nSlot + "_game_gb_update");
        if (f_duration <= 0) { accumulatedRoutine = false; yield break; }

        f_golden_bars_in_hour = 3600 / f_duration; //  дана  3600  секунд 

        // True only once level 1 has a star record; it gates the pop-up in the loop.
        bool flag_first_level_win = PlayerPrefs.GetInt(nSlot + "_level_win_1_1", 0) >= 1 ? true : false;


        #region Добавление кол-ва GBs прошедшее между последним выходом из игры и запуском игры.
        int nYear = PlayerPrefs.GetInt(nSlot + "_time_utc_year", -1);
        int nMonth = PlayerPrefs.GetInt(nSlot + "_time_utc_month", -1);
        int nDay = PlayerPrefs.GetInt(nSlot + "_time_utc_day", -1);
        int nHour = PlayerPrefs.GetInt(nSlot + "_time_utc_hour", -1);
        int nMinute = PlayerPrefs.GetInt(nSlot + "_time_utc_minute", -1);
        int nSecond = PlayerPrefs.GetInt(nSlot + "_time_utc_second", -1);

        // -1 is the default for an absent key, so any missing part means no saved clock and
        // nothing is paid.
        if (nYear == -1 || nMonth == -1 || nDay == -1 || nHour == -1 || nMinute == -1 || nSecond == -1) 
        {
            Debug.Log("Error save time!!!");
            accumulatedRoutine = false;
            yield break;
        }

        System.DateTime saveUtcNow = new System.DateTime(
            nYear,
            nMonth,
            nDay,
            nHour,
            nMinute,
            nSecond,
            System.DateTimeKind.Utc);

        System.DateTime dt_now_utc = System.DateTime.UtcNow;

        // A saved time in the future grants nothing; clearing the flag here also skips the whole
        // loop below.
        if (saveUtcNow > dt_now_utc)
        {
            Debug.Log("Negativ time!!!");
            accumulatedRoutine = false;
        }
        else
        {
            // Once a whole interval has passed, the saved clock is rewritten before any grant. The
            // next run then measures only from now and does not count the same gap twice; a
            // shorter gap stays counted toward the next interval.
            if (dt_now_utc.Subtract(saveUtcNow).TotalSeconds >= f_duration)
            {
                PlayerPrefs.SetInt(nSlot + "_time_utc_year", dt_now_utc.Year);
                PlayerPrefs.SetInt(nSlot + "_time_utc_month", dt_now_utc.Month);
                PlayerPrefs.SetInt(nSlot + "_time_utc_day", dt_now_utc.Day);
                PlayerPrefs.SetInt(nSlot + "_time_utc_hour", dt_now_utc.Hour);
                PlayerPrefs.SetInt(nSlot + "_time_utc_minute", dt_now_utc.Minute);
                PlayerPrefs.SetInt(nSlot + "_time_utc_second", dt_now_utc.Second);
            }

            System.TimeSpan dt_delta = dt_now_utc.Subtract(saveUtcNow);

            // Rebuilds whole elapsed seconds from the span's parts, dropping milliseconds.
            // Example: 1 day, 2 min, 5 s gives 86400 + 120 + 5 = 86525.
            float f_second = dt_delta.Seconds + dt_delta.Minutes * 60 + dt_delta.Hours * 3600 + dt_delta.Days * 86400;

            if (f_second >= f_duration)
            {
                // Only whole intervals count: with an interval of 60, a gap of 125 s earns 2 bars.
                int n_earned_bars = (int)(f_second / f_duration);
                int limit = PlayerPrefs.GetInt(nSlot + "_game_limit_treasury");
                int golden_bar = PlayerPrefs.GetInt(nSlot + "_game_golden_bar");

                // Grants the full amount if it fits, otherwise fills up to the limit; a balance
                // already at or above the limit is left unchanged.
                if (n_earned_bars + golden_bar <= limit)
                {
                    golden_bar += n_earned_bars;
                    PlayerPrefs.SetInt(nSlot + "_game_golden_bar", golden_bar);
                }
                else if (golden_bar < limit) PlayerPrefs.SetInt(nSlot + "_game_golden_bar", limit);
            }
        }
        #endregion

        int n_add_incriment_golden_bars = 0;
        // Deadline for the next clock reconciliation, in Time.time: the interval itself when it is
        // at least 30 s, otherwise 30 divided by it. Example: an interval of 10 gives a check 3 s
        // later.
        float time_for_test = f_duration >= 30 ? f_duration : 30 / f_duration;
        time_for_test = time_for_test + Time.time; 
        // Stops when the flag is cleared, the map menu closes or flag_jogjojuz_sftpvsdft is set;
        // limit and balance are read again on every pass, so changes made elsewhere are seen.
        while (accumulatedRoutine && mapMainMenu && !flag_jogjojuz_sftpvsdft)
        {
            int limit = PlayerPrefs.GetInt(nSlot + "_game_limit_treasury");
            int golden_bar = PlayerPrefs.GetInt(nSlot + "_game_golden_bar");

            // Reconciliation pass, run once the deadline has passed; on other passes the else
            // branch below grants one live bar instead.
            if (time_for_test <= Time.time)
            {
                if (f_duration <= 0)
                {
                    accumulatedRoutine = false;
                    break;
                }
                f_golden_bars_in_hour = 3600 / f_duration; //  дана  3600  секунд 

                time_for_test = f_duration >= 30 ? f_duration : 30 / f_duration;
                time_for_test = time_for_test + Time.time; 

                #region времени прошедшее между последним выходом из игры и запуском игры.
                nYear = PlayerPrefs.GetInt(nSlot + "_time_utc_year", -1);
                nMonth = PlayerPrefs.GetInt(nSlot + "_time_utc_month", -1);
                nDay = PlayerPrefs.GetInt(nSlot + "_time_utc_day", -1);
                nHour = PlayerPrefs.GetInt(nSlot + "_time_utc_hour", -1);
                nMinute = PlayerPrefs.GetInt(nSlot + "_time_utc_minute", -1);
                nSecond = PlayerPrefs.GetInt(nSlot + "_time_utc_second", -1);

                if (nYear == -1 || nMonth == -1 || nDay == -1 || nHour == -1 || nMinute == -1 || nSecond == -1)
                {
                    Debug.Log("Error save time!!!");
                    accumulatedRoutine = false;
                    break;
                }

                saveUtcNow = new System.DateTime(
                    nYear,
                    nMonth,
                    nDay,
                    nHour,
                    nMinute,
                    nSecond,
                    System.DateTimeKind.Utc);

                dt_now_utc = System.DateTime.UtcNow;

                if (saveUtcNow > dt_now_utc)
                {
                    Debug.Log("Negativ time!!!");
                    accumulatedRoutine = false;
                    break;
                }

                // Unlike the opening payout, the clock is always rewritten here, so each
                // reconciliation measures only the time since the previous one.
                PlayerPrefs.SetInt(nSlot + "_time_utc_year", dt_now_utc.Year);
                PlayerPrefs.SetInt(nSlot + "_time_utc_month", dt_now_utc.Month);
                PlayerPrefs.SetInt(nSlot + "_time_utc_day", dt_now_utc.Day);
                PlayerPrefs.SetInt(nSlot + "_time_utc_hour", dt_now_utc.Hour);
                PlayerPrefs.SetInt(nSlot + "_time_utc_minute", dt_now_utc.Minute);
                PlayerPrefs.SetInt(nSlot + "_time_utc_second", dt_now_utc.Second);

                System.TimeSpan dt_delta = dt_now_utc.Subtract(saveUtcNow);

                float f_second = dt_delta.Seconds + dt_delta.Minutes * 60 + dt_delta.Hours * 3600 + dt_delta.Days * 86400;

                if (f_second >= f_duration && golden_bar < limit)
                {
                    // Bars already granted live since the last reconciliation are subtracted, so
                    // wall-clock time is paid only once. Example: interval 60, one live bar
                    // granted, 65 s elapsed gives 1 - 1 = 0 more.
                    int n_earned_bars = (int)(f_second / f_duration) - n_add_incriment_golden_bars;
                    if (n_earned_bars > 0)
                    {
                        if (n_earned_bars + golden_bar <= limit)
                        {
                            golden_bar += n_earned_bars;
                            PlayerPrefs.SetInt(nSlot + "_game_golden_bar", golden_bar);
                        }
                        else if (golden_bar < limit)
                        {
                            PlayerPrefs.SetInt(nSlot + "_game_golden_bar", limit);
                        }
                    }
                    // The live-grant count is reset only when this branch runs; otherwise it keeps
                    // adding up into the next reconciliation.
                    n_add_incriment_golden_bars = 0;
                }
                #endregion

                // Reading the interval again lets a changed rate apply to the next wait and the
                // next check.
                f_duration = PlayerPrefs.GetFloat(nSlot + "_game_gb_update"); //Время необходимое для прибавления 1 GB
            }
            else
            if ((golden_bar + 1) <= limit)
            {
                golden_bar += 1;
                PlayerPrefs.SetInt(nSlot + "_game_golden_bar", golden_bar);
                n_add_incriment_golden_bars += 1;
            }

            // The pop-up shows only when no window is open (wndView is "none"), there is room
            // below the limit and level 1 is won.
            if (
                 wndView=="none" &&
                 golden_bar < limit &&
                 flag_first_level_win
               )
            {
                // Looks for the first level, up to 29, with no star record; if level 1 has none or
                // all are won, no pop-up plays.
                for (int i = 1; i < 30; i++)
                {
                    int lvl_star = PlayerPrefs.GetInt(nSlot + "_level_win_" + i + "_1");
                    if (i == 1 && lvl_star == 0) break;
                    if (lvl_star == 0)
                    {
                        // Random.Range with ints excludes the upper bound, so this picks among
                        // levels 1 to i-1, all of which have a star record. Example: i = 4 picks
                        // 1, 2 or 3.
                        int n_random = Random.Range(1, i);
                        // Places the effect half a world unit left of the chosen level point.
                        Vector3 v3pos = new Vector3(array_level_points[n_random].transform.position.x - 0.5f, array_level_points[n_random].transform.position.y, array_level_points[n_random].transform.position.z);
                        GetGoldenBarsAnimation(n_random, v3pos);
                        break;
                    }
                }
            }

            // Each pass waits one current interval before the loop condition is checked again.
            yield return new WaitForSeconds(f_duration);
        }
        accumulatedRoutine = false;
    }

    /// <summary>
    /// Arms the golden-bar pop-up in the slot for one level. It converts the world position to
    /// screen space and sets a value of 1 and a font size of 2% of the screen width. It then builds
    /// a square rect shifted right and up, subtracting from Screen.height because screen points
    /// count y from the bottom. Example: a width of 1000 gives font 20 and a 50 by 50 rect.
    /// </summary>
    void GetGoldenBarsAnimation(int location, Vector3 v3_pos)
    {
        flag_get_golden_bars_anim = true;
        Vector3 v3_screen_pos = Camera.main.WorldToScreenPoint(v3_pos);
        array_get_golden_bars_anim[location].v3_screen_position = v3_screen_pos;
        array_get_golden_bars_anim[location].value_get_golden_bars_anim = 1;
        float font_size = Screen.width * 0.02f;
        array_get_golden_bars_anim[location].font_size = font_size;
        array_get_golden_bars_anim[location].rect_golden_bars = new Rect(v3_screen_pos.x+75, Screen.height - (v3_screen_pos.y+100), font_size+30, font_size+30);
        // The starting height sits 75 pixels above the rect's top edge (y + 175 against y + 100).
        array_get_golden_bars_anim[location].animation = Screen.height - (v3_screen_pos.y + 175);
    }
}
