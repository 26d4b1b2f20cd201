/*
 * Shows a monster info window as a coroutine, in one of two modes. In bestiary mode it fills three
 * chapters of monster stats and text, unlocks portrait slots from the saved level progress, and
 * lets the player switch chapter tabs and pick portraits. In notification mode it reads the saved
 * level, type and wave, and shows one monster's card only when they match a fixed table; otherwise
 * it closes at once. Both modes slide the window in from above, run a per-frame loop that handles
 * touches and rebuilds the displayed strings and layout rects, and slide it back out. The loop
 * ends when `wndView` leaves its three monster views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TouchControl : MonoBehaviour
{
    /// <summary>
    /// `flag_notify` chooses notification mode (single card at index [0,0]) or bestiary mode
    /// (chapters 1..3, frames 1..12). The coroutine runs one loop pass per frame through `yield
    /// return null`. It writes many `TouchControl` fields that other code reads: the
    /// `str_monsters_*` strings, the `wnd_rect_*` layout rects, the loaded textures and `wndView`.
    /// </summary>
    private IEnumerator WndMonstersRoutine(bool flag_notify = false, float f_update_time = 0) {
        // Fixes the lerp step at 0.016. Every rate below is multiplied by it. For example, 10 ×
        // 0.016 = 0.16 moves the window 16% of the remaining distance each frame, and 20 × 0.016 =
        // 0.32 moves it 32%. Because it is non-zero, the `f_update_time != 0f` test further down
        // depends only on `flag_notify`'s outcome and `flag_break_wnd`.
        f_update_time = 0.016f;
        wnd_txtr_fon = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart", typeof(Texture2D));
        
        // Notification mode needs only the background and an OK button. The close cross, portrait
        // frames, the three chapter tab images and the lock image are loaded only for the
        // bestiary.
        if (flag_notify) {
            wnd_txtr_notify_mobs_close = (Texture2D)Resources.Load("main_gui/button_ok", typeof(Texture2D));
        }
        else {
            wnd_txtr_close = (Texture2D)Resources.Load("main_gui/button_cross", typeof(Texture2D));
            wnd_txtr_mobs_chart_frame_small = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_frame_small", typeof(Texture2D));
            wnd_txtr_mobs_chart_frame_small_select = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_frame_small_select", typeof(Texture2D));
            wnd_txtr_mobs_chart_p1 = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_p1", typeof(Texture2D));
            wnd_txtr_mobs_chart_p2 = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_p2", typeof(Texture2D));
            wnd_txtr_mobs_chart_p3 = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_p3", typeof(Texture2D));
            wnd_txtr_mobs_chart_lock = (Texture2D)Resources.Load("Librarium/mobs/mobs_chart_lock", typeof(Texture2D));
        }
        // Set to true when notification mode finds no matching monster or no saved game values. It
        // skips the whole display loop, so the coroutine ends in its first frame with `wndView`
        // set to "none".
        bool flag_break_wnd = false;
        // Each table is indexed [chapter, frame] and sized 4×13, so chapters 1..3 and frames 1..12
        // index directly. Row 0 / column 0 is used only by notification mode at [0,0]. Cells never
        // filled keep null strings and zero numbers. In both shield tables, -1 means the monster
        // has none.
        string[,] str_mobs_monster = new string[4, 13];
        string[,] str_mobs_description1 = new string[4, 13];
        string[,] str_mobs_description2 = new string[4, 13];
        int[,] n_mobs_health = new int[4, 13];
        float[,] f_mobs_speed = new float[4, 13];
        int[,] n_mobs_shield = new int[4, 13];
        int[,] n_mobs_magic_shield = new int[4, 13];
        
        if (flag_notify) {
            // Missing keys give the defaults 0, 0 and -1. The next check treats any of them as "no
            // game in progress" and aborts the window.
            int n_level = PlayerPrefs.GetInt("game_level", 0);
            int n_type = PlayerPrefs.GetInt("game_type", 0);
            int n_wave = PlayerPrefs.GetInt("game_wave", -1);
            
            if (n_level == 0 || n_type == 0 || n_wave == -1) {
                flag_break_wnd = true;
            }
            else {
                flag_break_wnd = false;
                // The stored wave is incremented before matching. For example, a saved `game_wave`
                // of 2 on level 2 with type 1 becomes 3 and selects the Beetle card.
                n_wave++;
                
                // Only type 1 ever matches. Each branch fills slot [0,0] with the same text keys
                // and mostly the same stats as the monster's bestiary entry. For example, keys
                // 3..5, health 20, speed 1.5 and shield 40 also appear at bestiary slot [1,5].
                // Level 6 has two entries told apart only by wave, 6 and 5.
                if (n_level == 2 && n_type == 1 && n_wave == 3) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter1/Beetle", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 3, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 4, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 5, "none");
                    n_mobs_health[0, 0] = 20;
                    f_mobs_speed[0, 0] = 1.5f;
                    n_mobs_shield[0, 0] = 40;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 3 && n_type == 1 && n_wave == 4) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter1/Shaman", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 21, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 22, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 23, "none");
                    // Stats are stored as numbers here and turned into display strings every frame
                    // in the loop. A shield value of -1 later becomes "-".
                    n_mobs_health[0, 0] = 80;
                    f_mobs_speed[0, 0] = 2f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 4 && n_type == 1 && n_wave == 6) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter1/Troll", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 24, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 25, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 26, "none");
                    n_mobs_health[0, 0] = 650;
                    f_mobs_speed[0, 0] = 1.5f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 5 && n_type == 1 && n_wave == 6) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter2/Warlock", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 36, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 37, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 38, "none");
                    n_mobs_health[0, 0] = 500;
                    f_mobs_speed[0, 0] = 2f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 6 && n_type == 1 && n_wave == 6) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter2/Iron-Golem", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 48, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 49, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 50, "none");
                    n_mobs_health[0, 0] = 1200;
                    f_mobs_speed[0, 0] = 1.2f;
                    n_mobs_shield[0, 0] = 50;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 6 && n_type == 1 && n_wave == 5) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter2/Obsidian-Golem", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 51, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 52, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 53, "none");
                    n_mobs_health[0, 0] = 1200;
                    f_mobs_speed[0, 0] = 1.2f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = 50;
                }
                else if (n_level == 7 && n_type == 1 && n_wave == 10) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter2/airship", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 60, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 61, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 62, "none");
                    n_mobs_health[0, 0] = 2000;
                    f_mobs_speed[0, 0] = 2f;
                    n_mobs_shield[0, 0] = 60;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 9 && n_type == 1 && n_wave == 5) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter3/Shadowmage", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 81, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 82, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 83, "none");
                    n_mobs_health[0, 0] = 1600;
                    f_mobs_speed[0, 0] = 1.2f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = 70;
                }
                else if (n_level == 9 && n_type == 1 && n_wave == 10) {
                    // The same text keys 78..80 as the bestiary's Steam-Knight slot [3, 4].
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter3/Steam-Knight", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 78, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 79, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 80, "none");
                    n_mobs_health[0, 0] = 1400;
                    f_mobs_speed[0, 0] = 1.6f;
                    n_mobs_shield[0, 0] = 100;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 10 && n_type == 1 && n_wave == 7) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter3/Mob-Evil-tree", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 84, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 85, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 86, "none");
                    n_mobs_health[0, 0] = 3500;
                    f_mobs_speed[0, 0] = 1.2f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else if (n_level == 12 && n_type == 1 && n_wave == 15) {
                    this.wnd_txtr_mobs_chart_frame_big_icon[0, 0] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter3/BoneDragon", typeof(Texture2D));
                    str_mobs_monster[0, 0] = txt_base.GetText(5, 87, "none");
                    str_mobs_description1[0, 0] = txt_base.GetText(5, 88, "none");
                    str_mobs_description2[0, 0] = txt_base.GetText(5, 89, "none");
                    n_mobs_health[0, 0] = 45000;
                    f_mobs_speed[0, 0] = 1f;
                    n_mobs_shield[0, 0] = -1;
                    n_mobs_magic_shield[0, 0] = -1;
                }
                else {
                    // Any level/type/wave combination not listed above leaves the tables empty. It
                    // closes the window without showing anything.
                    flag_break_wnd = true;
                }
            }
        }
        else {
            // Bestiary data are laid out as chapter 1 with frames 1..9, chapter 2 with frames
            // 1..12 and chapter 3 with frames 1..9. Text keys are not in slot order; for example,
            // slot [1,5] uses keys 3..5 while [1,4] uses 12..14.
            str_mobs_monster[1, 1] = txt_base.GetText(5, 0, "none");
            str_mobs_description1[1, 1] = txt_base.GetText(5, 1, "none");
            str_mobs_description2[1, 1] = txt_base.GetText(5, 2, "none");
            n_mobs_health[1, 1] = 8;
            f_mobs_speed[1, 1] = 3.5f;
            n_mobs_shield[1, 1] = -1;
            n_mobs_magic_shield[1, 1] = -1;
            str_mobs_monster[1, 2] = txt_base.GetText(5, 6, "none");
            str_mobs_description1[1, 2] = txt_base.GetText(5, 7, "none");
            str_mobs_description2[1, 2] = txt_base.GetText(5, 8, "none");
            n_mobs_health[1, 2] = 18;
            f_mobs_speed[1, 2] = 2f;
            n_mobs_shield[1, 2] = -1;
            n_mobs_magic_shield[1, 2] = -1;
            str_mobs_monster[1, 3] = txt_base.GetText(5, 9, "none");
            str_mobs_description1[1, 3] = txt_base.GetText(5, 10, "none");
            str_mobs_description2[1, 3] = txt_base.GetText(5, 11, "none");
            n_mobs_health[1, 3] = 60;
            f_mobs_speed[1, 3] = 1.8f;
            n_mobs_shield[1, 3] = -1;
            n_mobs_magic_shield[1, 3] = -1;
            str_mobs_monster[1, 4] = txt_base.GetText(5, 12, "none");
            str_mobs_description1[1, 4] = txt_base.GetText(5, 13, "none");
            str_mobs_description2[1, 4] = txt_base.GetText(5, 14, "none");
            n_mobs_health[1, 4] = 300;
            f_mobs_speed[1, 4] = 1.8f;
            n_mobs_shield[1, 4] = -1;
            n_mobs_magic_shield[1, 4] = -1;
            str_mobs_monster[1, 5] = txt_base.GetText(5, 3, "none");
            str_mobs_description1[1, 5] = txt_base.GetText(5, 4, "none");
            str_mobs_description2[1, 5] = txt_base.GetText(5, 5, "none");
            n_mobs_health[1, 5] = 20;
            f_mobs_speed[1, 5] = 1.5f;
            n_mobs_shield[1, 5] = 40;
            n_mobs_magic_shield[1, 5] = -1;
            str_mobs_monster[1, 6] = txt_base.GetText(5, 15, "none");
            str_mobs_description1[1, 6] = txt_base.GetText(5, 16, "none");
            str_mobs_description2[1, 6] = txt_base.GetText(5, 17, "none");
            n_mobs_health[1, 6] = 28;
            f_mobs_speed[1, 6] = 3f;
            n_mobs_shield[1, 6] = -1;
            n_mobs_magic_shield[1, 6] = -1;
            str_mobs_monster[1, 7] = txt_base.GetText(5, 21, "none");
            str_mobs_description1[1, 7] = txt_base.GetText(5, 22, "none");
            str_mobs_description2[1, 7] = txt_base.GetText(5, 23, "none");
            n_mobs_health[1, 7] = 80;
            f_mobs_speed[1, 7] = 2f;
            n_mobs_shield[1, 7] = -1;
            n_mobs_magic_shield[1, 7] = -1;
            str_mobs_monster[1, 8] = txt_base.GetText(5, 18, "none");
            str_mobs_description1[1, 8] = txt_base.GetText(5, 19, "none");
            str_mobs_description2[1, 8] = txt_base.GetText(5, 20, "none");
            n_mobs_health[1, 8] = 5;
            f_mobs_speed[1, 8] = 3.5f;
            n_mobs_shield[1, 8] = -1;
            n_mobs_magic_shield[1, 8] = -1;
            str_mobs_monster[1, 9] = txt_base.GetText(5, 24, "none");
            str_mobs_description1[1, 9] = txt_base.GetText(5, 25, "none");
            str_mobs_description2[1, 9] = txt_base.GetText(5, 26, "none");
            n_mobs_health[1, 9] = 650;
            f_mobs_speed[1, 9] = 1.5f;
            n_mobs_shield[1, 9] = -1;
            n_mobs_magic_shield[1, 9] = -1;
            str_mobs_monster[2, 1] = txt_base.GetText(5, 27, "none");
            str_mobs_description1[2, 1] = txt_base.GetText(5, 28, "none");
            str_mobs_description2[2, 1] = txt_base.GetText(5, 29, "none");
            n_mobs_health[2, 1] = 200;
            f_mobs_speed[2, 1] = 1.8f;
            n_mobs_shield[2, 1] = -1;
            n_mobs_magic_shield[2, 1] = -1;
            str_mobs_monster[2, 2] = txt_base.GetText(5, 36, "none");
            str_mobs_description1[2, 2] = txt_base.GetText(5, 37, "none");
            str_mobs_description2[2, 2] = txt_base.GetText(5, 38, "none");
            n_mobs_health[2, 2] = 500;
            f_mobs_speed[2, 2] = 2f;
            n_mobs_shield[2, 2] = -1;
            n_mobs_magic_shield[2, 2] = -1;
            str_mobs_monster[2, 3] = txt_base.GetText(5, 33, "none");
            str_mobs_description1[2, 3] = txt_base.GetText(5, 34, "none");
            str_mobs_description2[2, 3] = txt_base.GetText(5, 35, "none");
            n_mobs_health[2, 3] = 22;
            f_mobs_speed[2, 3] = 3.5f;
            n_mobs_shield[2, 3] = -1;
            n_mobs_magic_shield[2, 3] = -1;
            str_mobs_monster[2, 4] = txt_base.GetText(5, 39, "none");
            str_mobs_description1[2, 4] = txt_base.GetText(5, 40, "none");
            str_mobs_description2[2, 4] = txt_base.GetText(5, 41, "none");
            n_mobs_health[2, 4] = 110;
            f_mobs_speed[2, 4] = 3f;
            n_mobs_shield[2, 4] = -1;
            n_mobs_magic_shield[2, 4] = -1;
            str_mobs_monster[2, 5] = txt_base.GetText(5, 42, "none");
            str_mobs_description1[2, 5] = txt_base.GetText(5, 43, "none");
            str_mobs_description2[2, 5] = txt_base.GetText(5, 44, "none");
            n_mobs_health[2, 5] = 100;
            f_mobs_speed[2, 5] = 1.5f;
            n_mobs_shield[2, 5] = -1;
            n_mobs_magic_shield[2, 5] = -1;
            str_mobs_monster[2, 6] = txt_base.GetText(5, 30, "none");
            str_mobs_description1[2, 6] = txt_base.GetText(5, 31, "none");
            str_mobs_description2[2, 6] = txt_base.GetText(5, 32, "none");
            n_mobs_health[2, 6] = 450;
            f_mobs_speed[2, 6] = 2f;
            n_mobs_shield[2, 6] = -1;
            n_mobs_magic_shield[2, 6] = -1;
            str_mobs_monster[2, 7] = txt_base.GetText(5, 45, "none");
            str_mobs_description1[2, 7] = txt_base.GetText(5, 46, "none");
            str_mobs_description2[2, 7] = txt_base.GetText(5, 47, "none");
            n_mobs_health[2, 7] = 800;
            f_mobs_speed[2, 7] = 1.2f;
            n_mobs_shield[2, 7] = -1;
            n_mobs_magic_shield[2, 7] = -1;
            str_mobs_monster[2, 8] = txt_base.GetText(5, 51, "none");
            str_mobs_description1[2, 8] = txt_base.GetText(5, 52, "none");
            str_mobs_description2[2, 8] = txt_base.GetText(5, 53, "none");
            n_mobs_health[2, 8] = 1200;
            f_mobs_speed[2, 8] = 1.2f;
            n_mobs_shield[2, 8] = -1;
            // This is the only bestiary slot with a magic shield other than the one at [3,3]. It
            // is shown later as "90%".
            n_mobs_magic_shield[2, 8] = 90;
            str_mobs_monster[2, 9] = txt_base.GetText(5, 48, "none");
            str_mobs_description1[2, 9] = txt_base.GetText(5, 49, "none");
            str_mobs_description2[2, 9] = txt_base.GetText(5, 50, "none");
            n_mobs_health[2, 9] = 1200;
            f_mobs_speed[2, 9] = 1.2f;
            n_mobs_shield[2, 9] = 50;
            n_mobs_magic_shield[2, 9] = -1;
            str_mobs_monster[2, 10] = txt_base.GetText(5, 60, "none");
            str_mobs_description1[2, 10] = txt_base.GetText(5, 61, "none");
            str_mobs_description2[2, 10] = txt_base.GetText(5, 62, "none");
            n_mobs_health[2, 10] = 2000;
            f_mobs_speed[2, 10] = 2f;
            n_mobs_shield[2, 10] = 60;
            n_mobs_magic_shield[2, 10] = -1;
            str_mobs_monster[2, 11] = txt_base.GetText(5, 57, "none");
            str_mobs_description1[2, 11] = txt_base.GetText(5, 58, "none");
            str_mobs_description2[2, 11] = txt_base.GetText(5, 59, "none");
            n_mobs_health[2, 11] = 200;
            f_mobs_speed[2, 11] = 3.2f;
            n_mobs_shield[2, 11] = -1;
            n_mobs_magic_shield[2, 11] = -1;
            str_mobs_monster[2, 12] = txt_base.GetText(5, 54, "none");
            str_mobs_description1[2, 12] = txt_base.GetText(5, 55, "none");
            str_mobs_description2[2, 12] = txt_base.GetText(5, 56, "none");
            n_mobs_health[2, 12] = 50;
            f_mobs_speed[2, 12] = 3.2f;
            n_mobs_shield[2, 12] = -1;
            n_mobs_magic_shield[2, 12] = -1;
            str_mobs_monster[3, 1] = txt_base.GetText(5, 72, "none");
            str_mobs_description1[3, 1] = txt_base.GetText(5, 73, "none");
            str_mobs_description2[3, 1] = txt_base.GetText(5, 74, "none");
            n_mobs_health[3, 1] = 150;
            f_mobs_speed[3, 1] = 2f;
            n_mobs_shield[3, 1] = -1;
            n_mobs_magic_shield[3, 1] = -1;
            str_mobs_monster[3, 2] = txt_base.GetText(5, 75, "none");
            str_mobs_description1[3, 2] = txt_base.GetText(5, 76, "none");
            str_mobs_description2[3, 2] = txt_base.GetText(5, 77, "none");
            n_mobs_health[3, 2] = 650;
            f_mobs_speed[3, 2] = 1.8f;
            n_mobs_shield[3, 2] = -1;
            n_mobs_magic_shield[3, 2] = -1;
            str_mobs_monster[3, 3] = txt_base.GetText(5, 81, "none");
            str_mobs_description1[3, 3] = txt_base.GetText(5, 82, "none");
            str_mobs_description2[3, 3] = txt_base.GetText(5, 83, "none");
            n_mobs_health[3, 3] = 1600;
            f_mobs_speed[3, 3] = 1.2f;
            n_mobs_shield[3, 3] = -1;
            n_mobs_magic_shield[3, 3] = 70;
            str_mobs_monster[3, 4] = txt_base.GetText(5, 78, "none");
            str_mobs_description1[3, 4] = txt_base.GetText(5, 79, "none");
            str_mobs_description2[3, 4] = txt_base.GetText(5, 80, "none");
            n_mobs_health[3, 4] = 1400;
            f_mobs_speed[3, 4] = 1.6f;
            n_mobs_shield[3, 4] = 100;
            n_mobs_magic_shield[3, 4] = -1;
            str_mobs_monster[3, 5] = txt_base.GetText(5, 84, "none");
            str_mobs_description1[3, 5] = txt_base.GetText(5, 85, "none");
            str_mobs_description2[3, 5] = txt_base.GetText(5, 86, "none");
            n_mobs_health[3, 5] = 3500;
            f_mobs_speed[3, 5] = 1.2f;
            n_mobs_shield[3, 5] = -1;
            n_mobs_magic_shield[3, 5] = -1;
            str_mobs_monster[3, 6] = txt_base.GetText(5, 63, "none");
            str_mobs_description1[3, 6] = txt_base.GetText(5, 64, "none");
            str_mobs_description2[3, 6] = txt_base.GetText(5, 65, "none");
            n_mobs_health[3, 6] = 70;
            f_mobs_speed[3, 6] = 3.5f;
            n_mobs_shield[3, 6] = -1;
            n_mobs_magic_shield[3, 6] = -1;
            str_mobs_monster[3, 7] = txt_base.GetText(5, 66, "none");
            str_mobs_description1[3, 7] = txt_base.GetText(5, 67, "none");
            str_mobs_description2[3, 7] = txt_base.GetText(5, 68, "none");
            n_mobs_health[3, 7] = 350;
            f_mobs_speed[3, 7] = 3f;
            n_mobs_shield[3, 7] = -1;
            n_mobs_magic_shield[3, 7] = -1;
            str_mobs_monster[3, 8] = txt_base.GetText(5, 69, "none");
            str_mobs_description1[3, 8] = txt_base.GetText(5, 70, "none");
            str_mobs_description2[3, 8] = txt_base.GetText(5, 71, "none");
            n_mobs_health[3, 8] = 300;
            f_mobs_speed[3, 8] = 2.9f;
            n_mobs_shield[3, 8] = -1;
            n_mobs_magic_shield[3, 8] = -1;
            str_mobs_monster[3, 9] = txt_base.GetText(5, 87, "none");
            str_mobs_description1[3, 9] = txt_base.GetText(5, 88, "none");
            str_mobs_description2[3, 9] = txt_base.GetText(5, 89, "none");
            n_mobs_health[3, 9] = 45000;
            f_mobs_speed[3, 9] = 1f;
            n_mobs_shield[3, 9] = -1;
            n_mobs_magic_shield[3, 9] = -1;
            // Holds the asset file name for each unlocked portrait slot, indexed like the stat
            // tables. An empty string marks a locked slot. Only rows 1..3 and columns 1..12 are
            // initialised, which is exactly the range the later loop reads.
            string[,] str_frame = new string[4, 13];
            
            for (int i = 1; i <= 3; i++) {
                for (int j = 1; j <= 12; j++) {
                    str_frame[i, j] = string.Empty;
                }
            }
            
            // The first three chapter 1 monsters are always available, with no saved level check.
            str_frame[1, 1] = "Bat";
            str_frame[1, 2] = "Goblin";
            str_frame[1, 3] = "Orc";
            
            for (int i = 2; i <= 12; i++) {
                // The key combines the save slot `nSlot` with the level number, e.g.
                // "<slot>_level_open_5". `GetInt` without a default returns 0 for a missing key,
                // so an unset level counts as locked. Each opened level unlocks its own fixed
                // group of slots, and the groups add up. For example, with levels 2 and 3 open,
                // chapter 1 frames 1..8 are filled and frame 9 stays locked.
                bool level_open = (PlayerPrefs.GetInt(nSlot + "_level_open_" + i) == 1) ? true : false;
                if (level_open) {
                    if (i == 2) {
                        str_frame[1, 4] = "Berserk";
                        str_frame[1, 5] = "Beetle";
                    }
                    else if (i == 3) {
                        str_frame[1, 6] = "Woolf";
                        str_frame[1, 7] = "Shaman";
                        str_frame[1, 8] = "Rat";
                    }
                    else if (i == 4) {
                        str_frame[1, 9] = "Troll";
                    }
                    else if (i == 5) {
                        str_frame[2, 1] = "Lizard";
                        str_frame[2, 2] = "Warlock";
                        str_frame[2, 3] = "Bat Red";
                        str_frame[2, 4] = "Worg";
                    }
                    else if (i == 6) {
                        str_frame[2, 5] = "Spider";
                        str_frame[2, 6] = "LizardWarrior";
                        str_frame[2, 7] = "Golem";
                        str_frame[2, 8] = "Obsidian-Golem";
                        str_frame[2, 9] = "Iron-Golem";
                    }
                    else if (i == 7) {
                        str_frame[2, 10] = "airship";
                        str_frame[2, 11] = "Pterodaktil";
                    }
                    else if (i == 8) {
                        str_frame[2, 12] = "Pterodaktil_Small";
                    }
                    else if (i == 9) {
                        str_frame[3, 1] = "Skeleton";
                        str_frame[3, 2] = "Skeleton-warrior";
                        str_frame[3, 3] = "Shadowmage";
                        str_frame[3, 4] = "Steam-Knight";
                    }
                    else if (i == 10) {
                        str_frame[3, 5] = "Mob-Evil-tree";
                        str_frame[3, 6] = "Bat-Black";
                        str_frame[3, 7] = "Bloodhound";
                    }
                    else if (i == 11) {
                        str_frame[3, 8] = "sPtero-skelel";
                    }
                    else if (i == 12) {
                        str_frame[3, 9] = "BoneDragon";
                    }
                }
            }
            
            // Turns the names into per-slot state. Unlocked slots get
            // `flag_mobs_chart_frame_state` set to true and their big and small portraits loaded
            // from a chapter folder. Locked slots are marked false, which later blocks clicks on
            // them.
            for (int i = 1; i <= 3; i++) {
                for (int j = 1; j <= 12; j++) {
                    if (str_frame[i, j] != string.Empty) {
                        this.flag_mobs_chart_frame_state[i, j] = true;
                        // The path is built from the chapter number and name. For example, [2,7] =
                        // "Golem" loads "Librarium/mobs/mob_icons_big/Chapter2/Golem", with the
                        // small icon taken from the parallel mob_icons_small folder.
                        this.wnd_txtr_mobs_chart_frame_big_icon[i, j] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_big/Chapter" + i + "/" + str_frame[i, j], typeof(Texture2D));
                        this.wnd_txtr_mobs_chart_frame_small_icon[i, j] = (Texture2D)Resources.Load("Librarium/mobs/mob_icons_small/Chapter" + i + "/" + str_frame[i, j], typeof(Texture2D));
                    }
                    else {
                        this.flag_mobs_chart_frame_state[i, j] = false;
                    }
                }
            }
        }
        
        // The selection decides which table cell the loop displays. Notification mode points at
        // [0,0] where its single card was stored. The bestiary starts on chapter 1, frame 1, which
        // is always unlocked.
        if (flag_notify) {
            n_mobs_chapter_select = 0;
            n_mobs_chart_frame_select = 0;
            flag_monster_bkmk_replace = false;
        }
        else {
            n_mobs_chapter_select = 1;
            n_mobs_chart_frame_select = 1;
            flag_monster_bkmk_replace = false;
        }
        
        // Puts the chapter 1 bookmark tab at its raised position and the other two at their
        // lowered one. This matches the starting chapter, so the tab animation begins from a
        // consistent state.
        f_mob_bkmk_y[1] = f_mob_bkmk_y_max;
        f_mob_bkmk_y[2] = f_mob_bkmk_y_min;
        f_mob_bkmk_y[3] = f_mob_bkmk_y_min;
        // Defaults are a 10% side margin and 15% top margin of the screen. The window keeps a 4:3
        // shape whatever the margins are.
        float f_wnd_margin_width = 0.1f;
        float f_wnd_margin_top = 0.15f;
        Vector2 v2_aspect = new Vector2(4f, 3f);
        
        if (f_update_time != 0f && !flag_break_wnd) {
            // The window opens only when `TestWndRes` accepts the matching view name. Otherwise
            // the coroutine skips straight to resetting `wndView`.
            if ((!flag_notify && TestWndRes("monsters")) || (flag_notify && TestWndRes("notify_monsters"))) {
                if (!flag_notify) {
                    // No fade is started when the view is already "levels_monsters" or a fade is
                    // running. `flag_fade_routine` stops a second `fadeRoutine` from being
                    // stacked.
                    if (wndView != "levels_monsters" && !flag_fade_routine) {
                        StartCoroutine(fadeRoutine(true, f_update_time));
                    }
                    wndView = "monsters";
                }
                else {
                    wndView = "notify_monsters";
                }
                
                // iPadA and iPad/2 keep the default margins. iPhone5 and iPhone4 widen the side
                // margin to 0.2 and 0.15.
                if (screen_resolution.str_name_device == "iPadA") {
                }
                else if (screen_resolution.str_name_device == "iPad/2") {
                }
                else if (screen_resolution.str_name_device == "iPhone5") {
                    f_wnd_margin_width += 0.1f;
                }
                else if (screen_resolution.str_name_device == "iPhone4") {
                    f_wnd_margin_width += 0.05f;
                }
                else {
                    // Other devices widen the side margin by 0.01 for each tenth of
                    // `device_resolution` above 1.0. For example, 1.55 falls in the 1.5 band and
                    // gives 0.1 + 0.05 = 0.15. Values below 1.1 add nothing.
                    if (screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f) {
                        f_wnd_margin_width += 0.01f;
                    }
                    else if (screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f) {
                        f_wnd_margin_width += 0.02f;
                    }
                    else if (screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f) {
                        f_wnd_margin_width += 0.03f;
                    }
                    else if (screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f) {
                        f_wnd_margin_width += 0.04f;
                    }
                    else if (screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f) {
                        f_wnd_margin_width += 0.05f;
                    }
                    else if (screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f) {
                        f_wnd_margin_width += 0.06f;
                    }
                    else if (screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f) {
                        f_wnd_margin_width += 0.07f;
                    }
                    else if (screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f) {
                        f_wnd_margin_width += 0.08f;
                    }
                    else if (screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f) {
                        f_wnd_margin_width += 0.09f;
                    }
                    // Every device outside the four named ones also gets a top margin of 0.17
                    // instead of 0.15, whatever its resolution band.
                    f_wnd_margin_top += 0.02f;
                }
                // Example: `Screen.width` 1024 with margin 0.1 gives x from 102.4 to 921.6 and
                // width 819.2. The 4:3 aspect then gives height 819.2 / 1.333… = 614.4.
                float f_x_start = Screen.width * f_wnd_margin_width;
                float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
                // The window starts exactly one screen height above its resting position. For
                // example, a 768-high screen with top margin 0.15 rests at y 115.2 and starts at
                // 115.2 − 768 = −652.8.
                float f_y = Screen.height * f_wnd_margin_top - Screen.height;
                float f_width = f_x_end - f_x_start;
                float f_height = f_width / (v2_aspect.x / v2_aspect.y);
                this.wndRect = new Rect(f_x_start, f_y, f_width, f_height);
                // `n_smooth_view` is the window's phase. 1 slides down past the target, 2 settles
                // back, 3 accepts input, and 4 slides out and closes.
                int n_smooth_view = 1;
                float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
                float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;
                flag_close_levels_window_view = true;
                // One pass runs per frame until phase 4 sets `wndView` to "close_window", or other
                // code changes `wndView` to anything outside these three values.
                while (wndView == "monsters" || wndView == "notify_monsters" || wndView == "levels_monsters") {
                    if (n_smooth_view == 1) {
                        // The target is 25 px below rest, so the window overshoots. It moves 32%
                        // of the remaining gap per frame and switches to phase 2 once within 1 px
                        // of that target, since lerp approaches but never quite reaches it.
                        this.wndRect.y = Mathf.Lerp(this.wndRect.y, wnd_rect_normal_y + 25f, 20f * f_update_time);
                        if (this.wndRect.y >= wnd_rect_normal_y + 24f) {
                            n_smooth_view = 2;
                        }
                    }
                    else if (n_smooth_view == 2) {
                        // Phase 2 eases back up to the resting y at 16% of the gap per frame. It
                        // counts as done within 1 px, and only then is input accepted.
                        this.wndRect.y = Mathf.Lerp(this.wndRect.y, wnd_rect_normal_y, 10f * f_update_time);
                        if (this.wndRect.y <= wnd_rect_normal_y + 1f) {
                            n_smooth_view = 3;
                        }
                    }
                    else if (n_smooth_view == 3) {
                        // The Escape key closes only the bestiary view. The notification card has
                        // to be dismissed with its own button.
                        if (Input.GetKeyDown(KeyCode.Escape) && wndView == "monsters") {
                            n_smooth_view = 4;
                            if (!flag_fade_routine) {
                                StartCoroutine(fadeRoutine(false, f_update_time));
                            }
                        }
                        flag_monster_start_menu = false;
                        // Touch handling in this block runs only for a single touch and only in
                        // the "monsters" view. A second finger or any other view leaves this
                        // frame's input unhandled.
                        if (Input.touchCount == 1 && wndView == "monsters") {
                            this.touch0 = Input.GetTouch(0);
                            // While the finger is down or moving, `flag_perekat_close` records
                            // whether it is over the close button. iPhone4 and iPhone5 test the
                            // larger rect built by `wndCoordMax`. The flag is cleared on release.
                            if (this.touch0.phase == TouchPhase.Began || this.touch0.phase == TouchPhase.Moved) {
                                if (screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close_max, (Vector2)Input.mousePosition);
                                }
                                else {
                                    flag_perekat_close = ClickOnElement(wnd_rect_close, (Vector2)Input.mousePosition);
                                }
                            }
                            else if (this.touch0.phase == TouchPhase.Ended) {
                                flag_perekat_close = false;
                                // Actions fire on release. A chapter tab switches only when it is
                                // not already selected and no tab animation is running. It records
                                // the old and new tab for the animation and resets the frame to 1.
                                // Setting `flag_monster_bkmk_replace` here also stops the other
                                // two tab checks from firing on the same touch.
                                if (ClickOnElement(wnd_rect_mobs_chart_p1_click, (Vector2)Input.mousePosition) && n_mobs_chapter_select != 1 && !flag_monster_bkmk_replace) {
                                    AudioManager.PlaySound("click");
                                    flag_monster_bkmk_replace = true;
                                    n_monster_bkmk_replace_old = n_mobs_chapter_select;
                                    n_monster_bkmk_replace_new = 1;
                                    n_mobs_chapter_select = 1;
                                    n_mobs_chart_frame_select = 1;
                                }
                                if (ClickOnElement(wnd_rect_mobs_chart_p2_click, (Vector2)Input.mousePosition) && n_mobs_chapter_select != 2 && !flag_monster_bkmk_replace) {
                                    AudioManager.PlaySound("click");
                                    // The tab hit rects (`*_click`) are fixed while the drawn tab
                                    // rects move with the animation, so the tappable area does not
                                    // shift mid-animation.
                                    flag_monster_bkmk_replace = true;
                                    n_monster_bkmk_replace_old = n_mobs_chapter_select;
                                    n_monster_bkmk_replace_new = 2;
                                    n_mobs_chapter_select = 2;
                                    n_mobs_chart_frame_select = 1;
                                }
                                if (ClickOnElement(wnd_rect_mobs_chart_p3_click, (Vector2)Input.mousePosition) && n_mobs_chapter_select != 3 && !flag_monster_bkmk_replace) {
                                    AudioManager.PlaySound("click");
                                    flag_monster_bkmk_replace = true;
                                    n_monster_bkmk_replace_old = n_mobs_chapter_select;
                                    n_monster_bkmk_replace_new = 3;
                                    n_mobs_chapter_select = 3;
                                    n_mobs_chart_frame_select = 1;
                                }
                                // Chapter 2 uses all twelve portrait rects, with three in the top
                                // row and nine in the second. Clicks on locked slots are ignored
                                // through `flag_mobs_chart_frame_state`.
                                if (n_mobs_chapter_select == 2) {
                                    for (int j = 1; j <= 12; j++) {
                                        if (ClickOnElement(wnd_rect_mobs_chart_frame_small[j], (Vector2)Input.mousePosition) && flag_mobs_chart_frame_state[n_mobs_chapter_select, j]) {
                                            AudioManager.PlaySound("click");
                                            n_mobs_chart_frame_select = j;
                                        }
                                    }
                                }
                                else {
                                    // Chapters 1 and 3 have nine monsters that sit only in the
                                    // second row. Frame j is hit-tested against rect j + 3, so
                                    // frame 1 uses rect 4 and frame 9 uses rect 12. The top-row
                                    // rects 1..3 are not tested for these chapters.
                                    for (int j = 1; j <= 9; j++) {
                                        if (ClickOnElement(wnd_rect_mobs_chart_frame_small[j + 3], (Vector2)Input.mousePosition) && flag_mobs_chart_frame_state[n_mobs_chapter_select, j]) {
                                            AudioManager.PlaySound("click");
                                            n_mobs_chart_frame_select = j;
                                        }
                                    }
                                }
                                // On iPhone4/iPhone5 the enlarged close rect is tried first. If it
                                // misses, the normal close rect is still tested through the else
                                // branch. Closing starts the slide-out phase and a fade-out unless
                                // one is already running.
                                if ((screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") && ClickOnElement(wnd_rect_close_max, (Vector2)Input.mousePosition)) {
                                    AudioManager.PlaySound("click");
                                    n_smooth_view = 4;
                                    if (!flag_fade_routine) {
                                        StartCoroutine(fadeRoutine(false, f_update_time));
                                    }
                                }
                                else if (ClickOnElement(wnd_rect_close, (Vector2)Input.mousePosition)) {
                                    AudioManager.PlaySound("click");
                                    n_smooth_view = 4;
                                    if (!flag_fade_routine) {
                                        StartCoroutine(fadeRoutine(false, f_update_time));
                                    }
                                }
                            }
                        }
                        // The notification card has only an OK button, with the same
                        // press-highlight/release pattern as the bestiary close button. Dismissing
                        // it starts the slide-out but no fade.
                        if (Input.touchCount == 1 && wndView == "notify_monsters") {
                            this.touch0 = Input.GetTouch(0);
                            if (this.touch0.phase == TouchPhase.Began || this.touch0.phase == TouchPhase.Moved) {
                                flag_perekat_notify_mobs_close = ClickOnElement(wnd_rect_notify_mobs_close, (Vector2)Input.mousePosition);
                            }
                            else if (this.touch0.phase == TouchPhase.Ended) {
                                flag_perekat_notify_mobs_close = false;
                                if (ClickOnElement(wnd_rect_notify_mobs_close, (Vector2)Input.mousePosition)) {
                                    AudioManager.PlaySound("click");
                                    n_smooth_view = 4;
                                }
                            }
                        }
                    }
                    else if (n_smooth_view == 4) {
                        // The window slides back up to its starting y at 16% of the gap per frame.
                        // Within 1 px it sets `wndView` to "close_window", which ends the loop
                        // after this pass, and clears `flag_not_visible_notify`.
                        this.wndRect.y = Mathf.Lerp(this.wndRect.y, wnd_rect_hide_y, 10f * f_update_time);
                        if (this.wndRect.y <= wnd_rect_hide_y + 1f) {
                            wndView = "close_window";
                            flag_not_visible_notify = false;
                        }
                    }
                    // The display strings are rebuilt every frame from the selected [chapter,
                    // frame] cell, so a tab or portrait change shows up on the next frame. The
                    // description joins its two text parts with a newline.
                    str_monsters_header = str_mobs_monster[n_mobs_chapter_select, n_mobs_chart_frame_select];
                    str_monsters_description = str_mobs_description1[n_mobs_chapter_select, n_mobs_chart_frame_select] + "\n" + str_mobs_description2[n_mobs_chapter_select, n_mobs_chart_frame_select];
                    str_monsters_health = Convert.ToString(n_mobs_health[n_mobs_chapter_select, n_mobs_chart_frame_select]);
                    str_monsters_speed = Convert.ToString(f_mobs_speed[n_mobs_chapter_select, n_mobs_chart_frame_select]);
                    // The -1 sentinel is shown as "-". Bestiary slot [2,8], for example, shows
                    // health "1200", shield "-" and magic shield "90%".
                    if (n_mobs_shield[n_mobs_chapter_select, n_mobs_chart_frame_select] != -1) {
                        str_monsters_shield = Convert.ToString(n_mobs_shield[n_mobs_chapter_select, n_mobs_chart_frame_select]);
                    }
                    else {
                        str_monsters_shield = "-";
                    }
                    // Only the magic shield gets a "%" suffix. `flag_monsters_magic_shield_null`
                    // tells other code which of the two magic-shield rects below to use.
                    if (n_mobs_magic_shield[n_mobs_chapter_select, n_mobs_chart_frame_select] != -1) {
                        str_monsters_magic_shield = Convert.ToString(n_mobs_magic_shield[n_mobs_chapter_select, n_mobs_chart_frame_select]) + "%";
                        flag_monsters_magic_shield_null = false;
                    }
                    else {
                        str_monsters_magic_shield = "-";
                        flag_monsters_magic_shield_null = true;
                    }
                    if (!flag_notify && flag_monster_bkmk_replace) {
                        // Each frame the previously selected tab lowers toward `f_mob_bkmk_y_min`
                        // and the new one rises toward `f_mob_bkmk_y_max`, both at 16% of the gap.
                        // Tab switching unlocks again once both are within 0.15 of their targets.
                        f_mob_bkmk_y[n_monster_bkmk_replace_old] = Mathf.Lerp(f_mob_bkmk_y[n_monster_bkmk_replace_old], f_mob_bkmk_y_min, 10f * f_update_time);
                        f_mob_bkmk_y[n_monster_bkmk_replace_new] = Mathf.Lerp(f_mob_bkmk_y[n_monster_bkmk_replace_new], f_mob_bkmk_y_max, 10f * f_update_time);
                        if (f_mob_bkmk_y[n_monster_bkmk_replace_old] <= f_mob_bkmk_y_min + 0.15f && f_mob_bkmk_y[n_monster_bkmk_replace_new] >= f_mob_bkmk_y_max - 0.15f) {
                            flag_monster_bkmk_replace = false;
                        }
                    }
                    // Layout rects are recomputed every frame from `wndRect` because the window's
                    // y keeps changing while it slides. This keeps buttons and text aligned with
                    // the moving window.
                    if (flag_notify) {
                        wndCoord(this.wndRect, out this.wnd_rect_notify_mobs_close, 48f, 68f, 6.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_notify_mobs_close_min, 48.5f, 69f, 5.5f, false);
                    }
                    else {
                        // The drawn tab rects add the tab's current `f_mob_bkmk_y` offset to both
                        // vertical edges. The selected tab therefore shifts by the difference
                        // between max and min.
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p1, 5f, 68f + f_mob_bkmk_y[1], 14f, 88f + f_mob_bkmk_y[1], false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p2, 16.5f, 68f + f_mob_bkmk_y[2], 25.5f, 88f + f_mob_bkmk_y[2], false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p3, 28f, 68f + f_mob_bkmk_y[3], 37f, 88f + f_mob_bkmk_y[3], false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p1_click, 5f, 75f, 14f, 88f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p2_click, 16.5f, 75f, 25.5f, 88f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_p3_click, 28f, 75f, 37f, 88f, false);
                        // Portrait slots sit in two rows with a horizontal step of 9.55 (6.7,
                        // 16.25, 25.8, …). Row one, at 45, holds slots 1..3 and row two, at 58,
                        // holds slots 4..12. The slot index is the one the touch code above
                        // hit-tests.
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[1], 6.7f, 45f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[2], 16.25f, 45f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[3], 25.8f, 45f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[4], 6.7f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[5], 16.25f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[6], 25.8f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[7], 35.35f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[8], 44.9f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[9], 54.45f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[10], 64f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[11], 73.55f, 58f, 8.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_small[12], 83.1f, 58f, 8.5f, false);
                        // The close button has three rects. `wnd_rect_close` is used for hit
                        // testing, `wnd_rect_close_min` is a smaller variant, and
                        // `wnd_rect_close_max` comes from `wndCoordMax` for the iPhone hit tests.
                        wndCoord(this.wndRect, out this.wnd_rect_close, 92f, 3f, 5.5f, false);
                        wndCoord(this.wndRect, out this.wnd_rect_close_min, 92.5f, 4f, 4.5f, false);
                        wndCoordMax(this.wndRect, out this.wnd_rect_close_max, 92.5f, 4f, 4.5f, false);
                    }
                    // The big portrait, header, description and stat rects are shared by both
                    // modes, so the notification card uses the same layout as the bestiary's
                    // detail panel.
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_frame_big_icon, 8.5f, 10f, 23.5f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_header, 35f, 8f, 93f, 15f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_description, 36f, 15f, 92f, 42f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_health, 37f, 50f, 49f, 55f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_speed, 51f, 50f, 61f, 55f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_shield, 63.5f, 50f, 73.5f, 55f, false);
                    // Two magic-shield rects are kept at slightly different x positions.
                    // `flag_monsters_magic_shield_null` says which one applies to the current
                    // monster.
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_magic_shield_null, 78f, 50f, 88f, 55f, false);
                    wndCoord(this.wndRect, out this.wnd_rect_mobs_chart_magic_shield_percent, 78.5f, 50f, 88.5f, 55f, false);
                    // Yields once per frame, so all movement and input above advance one step per
                    // rendered frame.
                    yield return null;
                }
            }
        }
        // Reached after the window has closed, or at once when the window was aborted or its view
        // was rejected. It leaves `wndView` as "none" in every case.
        wndView = "none";
    }
}
