/*
 * Sets up the touch and camera controller: field defaults, a shared lock on which window is shown,
 * a crystal counter, and the start-up sequence. Awake runs first and resets the help rectangles,
 * the window lock, the audio manager and the market values. Start then clears runtime state, sizes
 * the camera through SetCameraOptions, finds sibling components and scene objects, and restores
 * slot-specific clouds, map points, houses, camera position and pending map comments. The static
 * wndView string is the lock: a window claims it with SetWndNameForStateNone or ReplaceWndName and
 * gives it back with ResetCurrentWndState. Because these fields are static, they keep their values
 * across scene loads.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public partial class TouchControl : MonoBehaviour {
    private List<StructTowerState> tower_state = new List<StructTowerState>();
    /// <summary>
    /// Sized for 25 entries. It is public, so the Inspector assignment replaces this array.
    /// </summary>
    public GameObject[] array_level_points = new GameObject[25];
    private bool flag_start_in_update = true;
    /// <summary>
    /// Only the font size, colour, style and anchor differ between these presets. SetCameraOptions
    /// later fills each font_size_koef from the screen resolution.
    /// </summary>
    private TextSettings txtset_screen_start = new TextSettings(18, 0, Color.white, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);
    private TextSettings txtset_header = new TextSettings(18, 0, Color.black, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);
    private TextSettings txtset_description = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.UpperCenter, false, false, true);
    private TextSettings txtset_control = new TextSettings(18, 0, Color.black, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);
    private TextSettings txtset_header_tower = new TextSettings(26, 0, Color.black, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);
    private TextSettings txtset_description_tower = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);
    private TextSettings txtset_house_lvl_up = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.UpperCenter, false, false, true);
    private TextSettings txtset_house_param = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.UpperRight, false, false, true);
    private TextSettings txtset_house_value = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.UpperRight, false, false, true);
    private TextSettings txtset_house_upgrade = new TextSettings(16, 0, Color.black, FontStyle.Bold, TextAnchor.UpperLeft, false, false, true);
    /// <summary>
    /// Start resets it to "none" on every scene start, as it does with the static wndView.
    /// </summary>
    private string wndViewTrigger = "none";
    private int nWndLevel = -1;
    private int nWndHouse = -1;
    private int n_game_type = 1;
    private bool flag_wnd_level_button_start = true;
    private string[] str_arr_wnd_header = new string[13];
    private string[] str_arr_wnd_text = new string[13];
    public string[,] build_tower_state = new string[6, 7];
    public string[,] build_tower_alchimia = new string[6, 3];
    public Texture2D[,,] wnd_txtr_tower_icons = new Texture2D[6, 7, 2];
    public Texture2D[,,] wnd_texture_tower_book = new Texture2D[6, 7, 5];
    private float[] wnd_offset_buy_tower = new float[5];
    private bool flag_screen_start_level = true;
    private float f_coord_indicator_hide = 300f;
    private float f_coord_indicator = 300f;
    private float f_coord_convert_indicator = 300f;
    private Rect[] wnd_rect_buy_tower = new Rect[5];
    private Rect[] wnd_rect_select_frame = new Rect[7];
    private Texture2D[] wnd_txtr_bookmark_imp = new Texture2D[6];
    private Rect[] wnd_rect_icon_small = new Rect[7];
    private int n_mobs_chapter_select = 1;
    private int n_mobs_chart_frame_select = 1;
    /// <summary>
    /// The 4×13 shape matches the small and big icon arrays below, so one index pair addresses a
    /// flag and both of its textures.
    /// </summary>
    private bool[,] flag_mobs_chart_frame_state = new bool[4, 13];
    private Rect[] wnd_rect_mobs_chart_frame_small = new Rect[13];
    private Texture2D[,] wnd_txtr_mobs_chart_frame_small_icon = new Texture2D[4, 13];
    private Texture2D[,] wnd_txtr_mobs_chart_frame_big_icon = new Texture2D[4, 13];
    private float f_mob_bkmk_y_max = 4f;
    private float[] f_mob_bkmk_y = new float[4];
    private string wndIRNotifyView = "none";
    private float[,] f_house_value = new float[7, 4];
    private float[] f_house_score_lgt_cnn_value = new float[7];
    private float[] f_debug_val1 = new float[7];
    private float[] f_debug_val2 = new float[7];
    private int[] n_debug_cost = new int[7];
    private Rect[] wndRectHelp = new Rect[3];
    private Texture2D[] wnd_txtr_help = new Texture2D[3];
    /// <summary>
    /// These are public, so values set in the Inspector override these defaults.
    /// </summary>
    public float fResistanceFactor = 0.9f;
    public float fStopThreashold = 0.01f;
    public float fStationaryTime = 0.1f;
    /// <summary>
    /// SetCameraOptions overwrites this: z is 5.2 on the main-menu map and 0 elsewhere, with y
    /// always 50.
    /// </summary>
    public Vector3 cam_init_pos = new Vector3(0f, 50f, 0f);
    /// <summary>
    /// Start overwrites this, and SetCameraOptions copies it to the main camera's far clip plane.
    /// </summary>
    public float cam_init_far = 100f;
    /// <summary>
    /// SetCameraOptions replaces this with the zoom maximum computed for the screen, and the
    /// minimum is always half of it.
    /// </summary>
    public float ortho_size_max = 8.15f;

    /// <summary>
    /// The static fields below outlive a scene change, so whatever one scene sets here is still in
    /// place when the next scene's Awake and Start run.
    /// </summary>
    public static bool flag_first_start_not_move_camera = true;
    private static bool flag_init_slot_menu = true;
    private static bool flag_init_librarium_resource = false;
    private static bool flag_init_ribon_point_on_map = false;
    private static bool flag_init_houses_on_map = false;
    private static bool flag_get_golden_bars_anim = false;
    /// <summary>
    /// Holds 30 entries. Start sets each entry's value_get_golden_bars_anim to -1.
    /// </summary>
    private static StructGetGoldenBarsAnim[] array_get_golden_bars_anim = new StructGetGoldenBarsAnim[30];
    /// <summary>
    /// While this is 0, Start skips all slot-specific restoring and delays f_restore_state_time by
    /// 8 seconds.
    /// </summary>
    private static int nSlot = 0;
    /// <summary>
    /// Holds the name of the window that currently owns the screen, or "none" when no window does.
    /// </summary>
    private static string wndView = "none";
    private static string str_game_select_language = "eng";

    /// <summary>
    /// Works only for save slots 1 to 3 and a positive count. It raises the crystal count and the
    /// crystal limit by the same amount, so 5 crystals with a limit of 10 plus 2 gives 7 and 12. In
    /// any other case it returns false and writes nothing. It reads GameControl.gameSlot, not
    /// nSlot.
    /// </summary>
    private bool AddCrystal(int n_count = 1) {
        if (GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 && n_count > 0) {
            int crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_crystal");
            int limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");
            crystal += n_count;
            limit_crystal += n_count;
            PlayerPrefs.SetInt(GameControl.gameSlot + "_game_crystal", crystal);
            PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_crystal", limit_crystal);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Before SetCameraOptions this is "none". Afterwards it holds a fixed label for the four
    /// listed resolutions and an empty string for any other.
    /// </summary>
    public string GetNameDevice() {
        return screen_resolution.str_name_device;
    }

    /// <summary>
    /// Holds the long side divided by the short side, so it is at least 1 for positive sizes, for
    /// example 1.5 for 960×640.
    /// </summary>
    public float GetResolutionDevice() {
        return screen_resolution.device_resolution;
    }

    public bool NotVisibleNotify() {
        return flag_not_visible_notify;
    }

    /// <summary>
    /// True while a drag or pinch is in progress.
    /// </summary>
    public static bool GetTouchStatus() {
        return flagMove || flagZoom;
    }

    public static bool GetWndFreeStatus() {
        return wndView == "none";
    }

    public static string GetWndName() {
        return wndView;
    }

    /// <summary>
    /// Releases the lock only if the caller holds it. A caller with a stale name gets false and
    /// leaves the other window's claim in place.
    /// </summary>
    public static bool ResetCurrentWndState(string str_old_name) {
        if (wndView == str_old_name) {
            wndView = "none";
            return true;
        }
        return false;
    }

    /// <summary>
    /// Claims the lock only when it is free. If two windows try in turn, the second one gets false.
    /// </summary>
    public static bool SetWndNameForStateNone(string str_new_name) {
        if (wndView == "none") {
            wndView = str_new_name;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passes ownership straight from one named window to another, so the lock is never "none" in
    /// between and no other window can take it.
    /// </summary>
    public static bool ReplaceWndName(string str_old_name, string str_new_name) {
        if (wndView == str_old_name) {
            wndView = str_new_name;
            return true;
        }
        return false;
    }

    private void Start() {
        // On a fresh start with no slot chosen, restoring waits 8 seconds. With a slot chosen, it
        // can happen at once.
        if (nSlot == 0) {
            f_restore_state_time = Time.time + 8f;
        } else {
            f_restore_state_time = Time.time;
        }
        for (int n = 0; n < array_get_golden_bars_anim.Length; n++) {
            array_get_golden_bars_anim[n].value_get_golden_bars_anim = -1;
        }
        // Must be set before SetCameraOptions runs, because that method writes
        // camera_transform.position.
        camera_transform = transform;
        // Time.time counts from application start, so the near far plane of 40 applies only to the
        // main-menu map during the first 5 seconds of a run. Every other case uses 100.
        if (!mapMainMenu) {
            cam_init_far = 100f;
        } else if (Time.time < 5f) {
            cam_init_far = 40f;
        } else {
            cam_init_far = 100f;
        }
        // These zeroed values are placeholders until SetCameraOptions writes the real ones a few
        // lines below.
        screen_resolution.str_name_device = "none";
        // Clears every resolution value before SetCameraOptions fills it in.
        screen_resolution.main_menu_resolution = screen_resolution.v2_main_menu_max = screen_resolution.v2_main_menu_min = screen_resolution.v2_game_max = screen_resolution.v2_game_min = Vector2.zero;
        screen_resolution.device_resolution = screen_resolution.main_menu_zoom_max = screen_resolution.main_menu_zoom_min = screen_resolution.game_zoom_max = screen_resolution.game_zoom_min = 0f;
        screen_resolution.f_font_size_ppi = 0f;
        // Clears objects left over from loading. Destroy takes effect at the end of the frame, so
        // the camera's tag is cleared first to keep tag lookups in this frame from still finding
        // it.
        GameObject empty_camera = GameObject.Find("Empty Camera");
        GameObject loading_empty = GameObject.Find("GT_loading_empty");
        if (empty_camera != null) {
            empty_camera.tag = "Untagged";
            Destroy(empty_camera);
        }
        if (loading_empty != null) {
            Destroy(loading_empty);
        }
        // Sizes the camera from the current screen pixels, which also sets the device_resolution
        // used by the button layout further down.
        SetCameraOptions(Screen.width, Screen.height);
        wndView = "none";
        wndViewTrigger = "none";
        flag_librarium_close_pause_view = false;
        flag_start_in_update = true;
        flagMove = false;
        flagZoom = false;
        smoothRoutine = false;
        // Puts time back to normal speed in case the previous scene left the game paused.
        Time.timeScale = 1f;
        init_game_script = GetComponent<InitGame>();
        txt_base = GetComponent<TxtBase>();
        audio_background = GameObject.Find("AudioBackground").GetComponent<AudioBackground>();
        market_buy_script = GameObject.Find("Market").GetComponent<MarketBuy>();
        social_network = GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>();
        // The Hints object may be absent. In that case hints_module is not assigned.
        go_hints = GameObject.Find("Hints");
        if (go_hints != null) {
            hints_module = go_hints.GetComponent<Hints>();
        }
        // Hides both the fade overlay and the loading overlay: each is disabled, made fully
        // transparent, and scaled to zero at the origin.
        flag_fade_routine = false;
        gtFade.enabled = false;
        Color color = gtFade.color;
        color.a = 0f;
        gtFade.color = color;
        gtFade.transform.position = Vector3.zero;
        gtFade.transform.localScale = Vector3.zero;
        loadingLevelRoutine = false;
        gtLoading.enabled = false;
        color = gtLoading.color;
        color.a = 0f;
        gtLoading.color = color;
        gtLoading.transform.position = Vector3.zero;
        gtLoading.transform.localScale = Vector3.zero;
        go_clouds = GameObject.Find("CloudsSystemMain");
        // At exactly 960×640, the main clouds object is destroyed. Its reference stays set, but
        // Unity's overloaded comparison then treats it as null.
        if (go_clouds != null && Screen.width == 960 && Screen.height == 640) {
            Destroy(go_clouds);
        }
        if (mapMainMenu) {
            flag_sound_enabled = AudioManager.GetSoundOnOff();
            flag_music_enabled = audio_background.GetMusicOnOff();
            wnd_txtr_game_start_music_on = (Texture2D)Resources.Load("main_gui/music_on", typeof(Texture2D));
            wnd_txtr_game_start_music_off = (Texture2D)Resources.Load("main_gui/music_off", typeof(Texture2D));
            wnd_txtr_game_start_sound_on = (Texture2D)Resources.Load("main_gui/sound_on", typeof(Texture2D));
            wnd_txtr_game_start_sound_off = (Texture2D)Resources.Load("main_gui/sound_off", typeof(Texture2D));
            // Positions are given as percentages of the full screen, and the y value moves down as
            // the aspect grows. At aspect 1.5, music sits at 88.5 - 1.2 = 87.3 and sound at 81.5 -
            // 2.4 = 79.1.
            wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_music_off, 98.9f, 88.5f - screen_resolution.device_resolution * 0.8f, 4f, true);
            wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_music_off_min, 98.4f, 87.5f - screen_resolution.device_resolution * 0.8f, 3f, true);
            wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_sound_off, 98.9f, 81.5f - screen_resolution.device_resolution * 1.6f, 4f, true);
            wndCoord(new Rect(0f, 0f, Screen.width, Screen.height), out wnd_rect_game_start_sound_off_min, 98.4f, 80.5f - screen_resolution.device_resolution * 1.6f, 3f, true);
            audio_background.SetVolumeAudioCity();
        }
        // Runs only once a save slot has been chosen, since slot-keyed PlayerPrefs make no sense
        // for slot 0.
        if (nSlot != 0) {
            txt_base.Init(PlayerPrefs.GetString("game_language", "eng"));
            flag_jogjojuz_sftpvsdft = false;
            if (mapMainMenu) {
                if (go_clouds != null) {
                    clouds_main_menu = go_clouds.GetComponent<CloudsMainMenu>();
                    if (clouds_main_menu != null) {
                        // PlayerPrefs.GetInt returns 0 for a missing key, so a new slot dissolves
                        // all four clouds without animation. Cloud 3 is not read here.
                        if (PlayerPrefs.GetInt(nSlot + "_cloud_0_enabled") == 0) {
                            clouds_main_menu.AnimationDissolutionCloud(0, false);
                        }
                        if (PlayerPrefs.GetInt(nSlot + "_cloud_1_enabled") == 0) {
                            clouds_main_menu.AnimationDissolutionCloud(1, false);
                        }
                        if (PlayerPrefs.GetInt(nSlot + "_cloud_2_enabled") == 0) {
                            clouds_main_menu.AnimationDissolutionCloud(2, false);
                        }
                        if (PlayerPrefs.GetInt(nSlot + "_cloud_4_enabled") == 0) {
                            clouds_main_menu.AnimationDissolutionCloud(4, false);
                        }
                    }
                }
                // Each init flag is cleared only when its Init call reports success.
                if (InitMapPoint(nSlot)) {
                    flag_init_ribon_point_on_map = false;
                }
                if (InitHousesPoint(nSlot)) {
                    flag_init_houses_on_map = false;
                }
            }
            if (InitLibrarium(nSlot)) {
                flag_init_librarium_resource = false;
            }
        }
        // Only in the first 5 seconds of a run on the main-menu map, the four background animation
        // parts are shown and the music is set to state 1.
        if (mapMainMenu && Time.time < 5f) {
            animation_background_part1.renderer.enabled = true;
            animation_background_part2.renderer.enabled = true;
            animation_background_part3.renderer.enabled = true;
            animation_background_part4.renderer.enabled = true;
            flag_start_game_background = true;
            audio_background.SetCurrentState(1, -1);
        }
        // On the first map visit, the current camera pose is saved. On later visits, the saved
        // pose is restored, falling back to (0, 50, 5.2) with zoom 6.
        if (mapMainMenu && !flag_start_game_background) {
            if (init_game_script.GetFirstMap()) {
                PlayerPrefs.SetFloat(nSlot + "_camera_pos_x", camera_transform.position.x);
                PlayerPrefs.SetFloat(nSlot + "_camera_pos_y", camera_transform.position.y);
                PlayerPrefs.SetFloat(nSlot + "_camera_pos_z", camera_transform.position.z);
                PlayerPrefs.SetFloat(nSlot + "_camera_zoom", Camera.main.orthographicSize);
            } else {
                new_pos.x = PlayerPrefs.GetFloat(nSlot + "_camera_pos_x", 0f);
                new_pos.y = PlayerPrefs.GetFloat(nSlot + "_camera_pos_y", 50f);
                new_pos.z = PlayerPrefs.GetFloat(nSlot + "_camera_pos_z", 5.2f);
                camera_transform.position = new_pos;
                Camera.main.orthographicSize = PlayerPrefs.GetFloat(nSlot + "_camera_zoom", 6f);
            }
            StartCoroutine(VisibleIndicatorRoutine(true));
            audio_background.SetCurrentState(2, -1);
            audio_background.SetFlagMusicStartGame(false);
        }
        // Missing keys default to 0, so both flags are false until something has set them.
        bool flag_comment_three = PlayerPrefs.GetInt(nSlot + "_flag_comment_level_three", 0) == 1;
        bool flag_comment_five = PlayerPrefs.GetInt(nSlot + "_flag_comment_level_five", 0) == 1;
        // A first map visit uses up the first-map flag and skips the comment check for this start.
        // Otherwise, a set flag counts only if one of its level's three stages has a recorded win.
        // The level-five check runs only when the level-three one did not, so at most one query
        // opens.
        if (mapMainMenu && !flag_start_game_background && init_game_script.GetFirstMap()) {
            init_game_script.SetFirstMap(false);
        } else if (flag_comment_three || flag_comment_five) {
            if (flag_comment_three && (PlayerPrefs.GetInt(nSlot + "_level_win_3_1") != 0 || PlayerPrefs.GetInt(nSlot + "_level_win_3_2") != 0 || PlayerPrefs.GetInt(nSlot + "_level_win_3_3") != 0)) {
                PlayerPrefs.SetInt(nSlot + "_flag_comment_level_three", 0);
                StartCoroutine(WndQueryRoutine("IR_query_map_comment", 0.016f));
            } else if (flag_comment_five && (PlayerPrefs.GetInt(nSlot + "_level_win_5_1") != 0 || PlayerPrefs.GetInt(nSlot + "_level_win_5_2") != 0 || PlayerPrefs.GetInt(nSlot + "_level_win_5_3") != 0)) {
                PlayerPrefs.SetInt(nSlot + "_flag_comment_level_five", 0);
                StartCoroutine(WndQueryRoutine("IR_query_map_comment", 0.016f));
            }
        }
        // At exactly 960×640, and only outside the main-menu map, the four named weather and
        // particle objects are removed when they exist.
        if (!mapMainMenu && Screen.width == 960 && Screen.height == 640) {
            GameObject effect = GameObject.Find("Clouds");
            if (effect != null) {
                Destroy(effect);
            }
            effect = GameObject.Find("Particle System global");
            if (effect != null) {
                Destroy(effect);
            }
            effect = GameObject.Find("Particle System small strong");
            if (effect != null) {
                Destroy(effect);
            }
            effect = GameObject.Find("Particle System small weak");
            if (effect != null) {
                Destroy(effect);
            }
        }
    }

    /// <summary>
    /// Awake runs before Start. Here nSlot still holds the previous scene's slot, and 0 reads the
    /// "0_" keys.
    /// </summary>
    private void Awake() {
        flag_screen_start_level = true;
        n_game_big_crystal = PlayerPrefs.GetInt(nSlot + "_game_big_crystal");
        // Moves all three help rectangles far off-screen so they cannot show until they are
        // positioned.
        wndRectHelp[2].y = -2000f;
        wndRectHelp[2].x = -2000f;
        wndRectHelp[1].y = -2000f;
        wndRectHelp[1].x = -2000f;
        wndRectHelp[0].y = -2000f;
        wndRectHelp[0].x = -2000f;
        wndView = "none";
        // Creates the audio manager only when none exists in the scene.
        AudioManager audio_manager = (AudioManager)FindObjectOfType(typeof(AudioManager));
        if (audio_manager == null) {
            AudioManager.Init();
        }
        // Resets the five market counters to -1.
        wnd_int_market_full_value = wnd_int_market_full_limit = wnd_int_market_small_value = wnd_int_market_medium_value = wnd_int_market_large_value = -1;
        // Loads the language-specific hour icon only on the main-menu map, and only after the
        // first-start flag has been cleared.
        if (mapMainMenu && !flag_first_start_not_move_camera) {
            string language = PlayerPrefs.GetString("game_language", "eng");
            txtr_hour_icon = (Texture2D)Resources.Load("Language/" + language + "/hour", typeof(Texture2D));
        }
    }

    /// <summary>
    /// Locks the screen to landscape, then fits zoom limits, map edges and font offsets to the
    /// resolution. Known resolutions use fixed tables. Any other screen gets its values from a
    /// stepped search over long/short ratios from 1 to 2; a longer screen takes those of 2. Always
    /// returns true.
    /// </summary>
    private bool SetCameraOptions(float x_resolution, float y_resolution) {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
        float menu_zoom_max = 0f;
        float menu_top = 0f;
        float menu_min_y = 0f;
        float game_zoom_max = 0f;
        float game_top = 0f;
        float game_min_y = 0f;
        cam_init_pos = mapMainMenu ? new Vector3(0f, 50f, 5.2f) : new Vector3(0f, 50f, 0f);
        // The ratio is long over short, so for positive sizes it is never below 1 and the branch
        // below is always taken.
        float aspect = x_resolution > y_resolution ? x_resolution / y_resolution : y_resolution / x_resolution;
        if (aspect >= 1f) {
            float long_side = x_resolution > y_resolution ? x_resolution : y_resolution;
            // A long side of 1024 gives 1. A long side of 2048 gives 0.5, and 1280 gives 0.8.
            // FontSizeKoef divides by this value.
            screen_resolution.f_font_size_ppi = 1024f / long_side;
            if (x_resolution == 2048f && y_resolution == 1536f) {
                screen_resolution.str_name_device = "iPadA";
                menu_zoom_max = 7.65f;
                menu_top = 15.45f;
                menu_min_y = 5.1f;
                game_zoom_max = 9.8f;
                game_top = 0.4f;
                game_min_y = 7.05f;
                // For this resolution, each koef is set to its own base size, for example 18 for
                // the header. The start-screen koef gets 9 more.
                txtset_screen_start.font_size_koef = txtset_screen_start.font_size + 9;
                txtset_header.font_size_koef = txtset_header.font_size;
                txtset_description.font_size_koef = txtset_description.font_size;
                txtset_control.font_size_koef = txtset_control.font_size;
                txtset_header_tower.font_size_koef = txtset_header_tower.font_size;
                txtset_description_tower.font_size_koef = txtset_description_tower.font_size;
                txtset_house_lvl_up.font_size_koef = txtset_house_lvl_up.font_size;
                txtset_house_param.font_size_koef = txtset_house_param.font_size;
                txtset_house_value.font_size_koef = txtset_house_value.font_size;
                txtset_house_upgrade.font_size_koef = txtset_house_upgrade.font_size;
            } else if (x_resolution == 1024f && y_resolution == 768f) {
                screen_resolution.str_name_device = "iPad/2";
                menu_zoom_max = 7.65f;
                menu_top = 15.45f;
                menu_min_y = 5.1f;
                game_zoom_max = 9.8f;
                game_top = 0.4f;
                game_min_y = 7.05f;
                // Only the start-screen koef is set here. The other presets keep whatever value
                // they already hold.
                txtset_screen_start.font_size_koef = 9;
            } else if (x_resolution == 1136f && y_resolution == 640f) {
                screen_resolution.str_name_device = "iPhone5";
                menu_zoom_max = 5.7f;
                menu_top = 17.4f;
                menu_min_y = 5.22f;
                game_zoom_max = 7.6f;
                game_top = 2.32f;
                game_min_y = 6.62f;
                txtset_screen_start.font_size_koef = 7;
                txtset_header_tower.font_size_koef = -8;
                txtset_description_tower.font_size_koef = -1;
            } else if (x_resolution == 960f && y_resolution == 640f) {
                screen_resolution.str_name_device = "iPhone4";
                menu_zoom_max = 6.8f;
                menu_top = 16.3f;
                menu_min_y = 5.18f;
                game_zoom_max = 8.95f;
                game_top = 1.2f;
                game_min_y = 6.85f;
                txtset_screen_start.font_size_koef = 4;
                txtset_control.font_size_koef = -2;
                txtset_header_tower.font_size_koef = -8;
                txtset_description_tower.font_size_koef = -1;
                // This is the only resolution that sets f_market_button_plus.
                f_market_button_plus = 20f;
            } else {
                screen_resolution.str_name_device = string.Empty;
                // Raises the start-screen base size itself by 9, and every call adds 9 again. Its
                // koef is then computed from the raised size, and it is left out of the
                // wide-screen adjustment below.
                txtset_screen_start.font_size += 9;
                txtset_screen_start.font_size_koef = FontSizeKoef(txtset_screen_start.font_size);
                txtset_header.font_size_koef = FontSizeKoef(txtset_header.font_size);
                txtset_description.font_size_koef = FontSizeKoef(txtset_description.font_size);
                txtset_control.font_size_koef = FontSizeKoef(txtset_control.font_size);
                txtset_header_tower.font_size_koef = FontSizeKoef(txtset_header_tower.font_size);
                txtset_description_tower.font_size_koef = FontSizeKoef(txtset_description_tower.font_size);
                txtset_house_lvl_up.font_size_koef = FontSizeKoef(txtset_house_lvl_up.font_size);
                txtset_house_param.font_size_koef = FontSizeKoef(txtset_house_param.font_size);
                txtset_house_value.font_size_koef = FontSizeKoef(txtset_house_value.font_size);
                txtset_house_upgrade.font_size_koef = FontSizeKoef(txtset_house_upgrade.font_size);
                // Above aspect 1.3, each koef is scaled down further for wide screens. See
                // WideFontSizeKoef for a worked value.
                if (aspect > 1.3f) {
                    txtset_header.font_size_koef = WideFontSizeKoef(txtset_header.font_size, txtset_header.font_size_koef, aspect);
                    txtset_description.font_size_koef = WideFontSizeKoef(txtset_description.font_size, txtset_description.font_size_koef, aspect);
                    txtset_control.font_size_koef = WideFontSizeKoef(txtset_control.font_size, txtset_control.font_size_koef, aspect);
                    txtset_header_tower.font_size_koef = WideFontSizeKoef(txtset_header_tower.font_size, txtset_header_tower.font_size_koef, aspect);
                    txtset_description_tower.font_size_koef = WideFontSizeKoef(txtset_description_tower.font_size, txtset_description_tower.font_size_koef, aspect);
                    txtset_house_lvl_up.font_size_koef = WideFontSizeKoef(txtset_house_lvl_up.font_size, txtset_house_lvl_up.font_size_koef, aspect);
                    txtset_house_param.font_size_koef = WideFontSizeKoef(txtset_house_param.font_size, txtset_house_param.font_size_koef, aspect);
                    txtset_house_value.font_size_koef = WideFontSizeKoef(txtset_house_value.font_size, txtset_house_value.font_size_koef, aspect);
                    txtset_house_upgrade.font_size_koef = WideFontSizeKoef(txtset_house_upgrade.font_size, txtset_house_upgrade.font_size_koef, aspect);
                }
                float ratio_from, zoom_from, top_from, ratio_to, zoom_to, top_to, ratio_step, zoom_step, top_step;
                // The main-menu map picks its zoom step from bands of aspect around 1.5 to 1.7 and
                // starts from zoom 8.9 and top 14.06. The game map uses steeper zoom steps and
                // starts from zoom 11.62 and top -1.05.
                if (mapMainMenu) {
                    if (aspect < 1.4f || aspect > 1.8f) {
                        zoom_step = 0.025f;
                    } else if (aspect < 1.5f || aspect > 1.7f) {
                        zoom_step = 0.02625f;
                    } else {
                        zoom_step = 0.026875f;
                    }
                    top_step = aspect < 1.8f ? 0.026875f : 0.025625f;
                    ratio_step = 0.00625f;
                    ratio_from = 1f;
                    zoom_from = 8.9f;
                    top_from = 14.06f;
                } else {
                    if (aspect < 1.35f) {
                        ratio_step = 0.00625f;
                        zoom_step = 0.0325f;
                        top_step = 0.024375f;
                    } else if (aspect < 1.4f) {
                        ratio_step = 0.00625f;
                        zoom_step = 0.0325f;
                        top_step = 0.025f;
                    } else if (aspect < 1.5f) {
                        ratio_step = 0.00625f;
                        zoom_step = 0.0325f;
                        top_step = 0.02625f;
                    } else if (aspect < 1.6f) {
                        ratio_step = 0.00625f;
                        zoom_step = 0.0325f;
                        top_step = 0.026875f;
                    } else {
                        ratio_step = 0.00625f;
                        zoom_step = 0.033125f;
                        top_step = 0.02875f;
                    }
                    ratio_from = 1f;
                    zoom_from = 11.62f;
                    top_from = -1.05f;
                }
                // Each window covers one 0.00625 slice of ratio, and each step lowers the zoom and
                // raises the top edge. On the main-menu map at aspect 1.5, the first match is the
                // window ending at 1.5, reached after 79 steps. That gives zoom 8.9 + 0.026875 -
                // 79×0.026875 ≈ 6.80 and top 14.06 + 80×0.026875 ≈ 16.21.
                ratio_to = ratio_from + ratio_step;
                zoom_to = zoom_from + zoom_step;
                top_to = top_from + top_step;
                // Stops once ratio_from passes 2; a longer screen takes the window of 2. A ratio in
                // no window keeps zoom and edges at 0. Float accumulation can shift where the
                // window edges fall.
                while (ratio_from <= 2f) {
                    // Windows share their edges, so on a tie the lower window wins. Both the menu
                    // and the game values take the same zoom and top, with fixed bottoms of 5.1
                    // and 6.8.
                    if (Mathf.Min(aspect, 2f) >= ratio_from && Mathf.Min(aspect, 2f) <= ratio_to) {
                        menu_zoom_max = zoom_to;
                        menu_top = top_to;
                        menu_min_y = 5.1f;
                        game_zoom_max = zoom_to;
                        game_top = top_to;
                        game_min_y = 6.8f;
                        break;
                    }
                    ratio_from += ratio_step;
                    zoom_from -= zoom_step;
                    top_from += top_step;
                    ratio_to += ratio_step;
                    zoom_to -= zoom_step;
                    top_to += top_step;
                }
            }
        }
        screen_resolution.main_menu_resolution = new Vector2(x_resolution, y_resolution);
        screen_resolution.device_resolution = aspect;
        screen_resolution.main_menu_zoom_max = menu_zoom_max;
        // Minimum zoom is always half the maximum. For a zero maximum, both stay 0.
        screen_resolution.main_menu_zoom_min = screen_resolution.main_menu_zoom_max / 2f;
        screen_resolution.v2_main_menu_max = new Vector2(menu_top, 0f);
        // The inner limit's x is the top edge plus the minimum zoom. With top 16.21 and zoom 6.80,
        // the minimum zoom is 3.40, so x is 19.61.
        screen_resolution.v2_main_menu_min = new Vector2(screen_resolution.v2_main_menu_max.x + screen_resolution.main_menu_zoom_min, menu_min_y);
        screen_resolution.game_zoom_max = game_zoom_max;
        screen_resolution.game_zoom_min = screen_resolution.game_zoom_max / 2f;
        screen_resolution.v2_game_max = new Vector2(game_top, 0f);
        screen_resolution.v2_game_min = new Vector2(screen_resolution.v2_game_max.x + screen_resolution.game_zoom_min, game_min_y);
        // The active scene decides whether the menu limits or the game limits drive the camera.
        ortho_size_max = mapMainMenu ? screen_resolution.main_menu_zoom_max : screen_resolution.game_zoom_max;
        current_top = mapMainMenu ? screen_resolution.v2_main_menu_max.x : screen_resolution.v2_game_max.x;
        Camera.main.orthographicSize = ortho_size_max;
        ortho_size_min = ortho_size_max / 2f;
        current_right = 0f;
        // On the main-menu map, the bottom edge is -(top - 2 × 5.2), so a top of 16.21 gives -5.81
        // and the camera starts there on z. In the game, the bottom is simply -top.
        current_bottom = mapMainMenu ? -(current_top - cam_init_pos.z * 2f) : -current_top;
        current_left = 0f;
        camera_transform.position = mapMainMenu ? new Vector3(cam_init_pos.x, cam_init_pos.y, current_bottom) : cam_init_pos;
        Camera.main.farClipPlane = cam_init_far;
        Application.targetFrameRate = 60;
        return true;
    }

    /// <summary>
    /// Returns 0 until the scale factor is set. Otherwise it gives the extra points that keep text
    /// the same relative size. At a long side of 1280, 18 / 0.8 - 18 = 4.5 floors to 4. At 960, 18
    /// / 1.0667 - 18 = -1.125 floors to -2.
    /// </summary>
    private int FontSizeKoef(int font_size) {
        if (screen_resolution.f_font_size_ppi == 0f) {
            return 0;
        }
        return (int)Math.Floor(font_size / screen_resolution.f_font_size_ppi - font_size);
    }

    /// <summary>
    /// Scales the adjusted size by 1.3 / aspect, truncates it, adds 2, and subtracts the base size.
    /// At aspect 1.6 with size 18 and koef 4, (22 × 0.8125 = 17.875) gives 17 + 2 - 18 = 1.
    /// </summary>
    private static int WideFontSizeKoef(int font_size, int font_size_koef, float aspect) {
        return (int)((font_size + font_size_koef) * (1.3f / aspect)) + 2 - font_size;
    }
}
