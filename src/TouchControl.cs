/*
 * Holds the whole state of the TouchControl MonoBehaviour: links to other components and scene
 * objects, Inspector textures, IMGUI layout Rects, window strings, counters and on/off flags for
 * the menu, level, pause, win/lost, librarium, house, market and save-slot windows, plus the
 * touch, pan and zoom values for the camera. The class body here has field declarations only, so
 * each value comes from its initializer, from the C# default, or, for public fields, from Unity
 * serialization. Private fields are not serialized: object references and strings start null,
 * Rects start as Rect(0,0,0,0), and numbers start at zero unless an initializer says otherwise.
 * The two static flags are shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TouchControl : MonoBehaviour 
{
	//variables
	private InitGame init_game_script;
	/// <summary>
	/// Private references to other components. Unity does not serialize private fields, so each one
	/// is null until code assigns it, and dereferencing it before then throws a
	/// NullReferenceException.
	/// </summary>
	private TxtBase txt_base;
	private AudioBackground audio_background;
	private SocialNetwork social_network;
	/// <summary>
	/// The clouds and hints components are each kept twice, once as a GameObject and once as a
	/// typed script reference. The two fields are independent, so setting one does not fill in the
	/// other.
	/// </summary>
	private GameObject go_clouds;
	private CloudsMainMenu clouds_main_menu;
	private GameObject go_hints;
	private Hints hints_module;
	/// <summary>
	/// Four separate public slots rather than an array. Unity serializes them, so their objects are
	/// dragged in through the Inspector, and a missing assignment shows up as null at runtime.
	/// </summary>
	public GameObject animation_background_part1;
	public GameObject animation_background_part2;
	public GameObject animation_background_part3;
	public GameObject animation_background_part4;
	/// <summary>
	/// One of only three private flags in the class that start true; the other two are
	/// flag_insuff_res_image and flag_house_build_on. Every other private flag starts false, either
	/// from its initializer or from the bool default.
	/// </summary>
	private bool flag_start_game_background = true;
	private bool accumulatedRoutine = false;
	/// <summary>
	/// Float counter that starts at 0. Being a field, it keeps its value from one call to the next
	/// instead of resetting.
	/// </summary>
	private float f_golden_bars_in_hour = 0;
	private bool flag_jogjojuz_sftpvsdft = false;
	private StructScreen screen_resolution;
	/// <summary>
	/// UnityEngine.Touch is a struct, so these fields hold copies taken at the moment of
	/// assignment. They do not follow the finger afterwards, and reading fresh touch data needs a
	/// new assignment.
	/// </summary>
	private Touch touch0;
	private Touch touch1;
	private Transform camera_transform;
	/// <summary>
	/// Public GameObject paired with a private script field; map_houses and map_houses_script
	/// follow the same pattern. Only the GameObject is serialized, so the script field stays null
	/// until code assigns it.
	/// </summary>
	public GameObject path_map;
	private PathMapAnimation path_map_script;
    public GameObject map_houses;
    public GameObject go_map;
    private MapHousesAnimation map_houses_script;
	//variables for buildings
	private GameObject overlay_camera;
	//variables of GUI of main menu and game
	//images
	public Texture2D txtr_frame_big;
	/// <summary>
	/// Public textures, serialized and set in the Inspector. If one is left unassigned it stays
	/// null, and drawing it through the GUI calls then has nothing to show.
	/// </summary>
	public Texture2D txtr_frame_big_long;
	public Texture2D txtr_frame_big_medium;
	public Texture2D txtr_gold_bars;
	public Texture2D txtr_crystal_icon;
	public Texture2D txtr_big_crystal_icon;
	public Texture2D txtr_gold_bars_max;
	public Texture2D txtr_font_gold;
	public Texture2D txtr_font_white;
	public Texture2D txtr_font_red;
	public Texture2D txtr_font_slash_white;
	public Texture2D txtr_font_plus_white;
	/// <summary>
	/// Unlike the public textures around it, this icon is private. The Inspector cannot set it, so
	/// it stays null until code assigns it.
	/// </summary>
	private Texture2D txtr_hour_icon;
	/// <summary>
	/// Eleven Rects for the crystal-to-gold conversion button and indicator. Each starts as
	/// Rect(0,0,0,0), so any hit test against one before layout values are written finds nothing at
	/// any touch position.
	/// </summary>
	private Rect rect_convert_crystal_button_gold;
	private Rect rect_convert_crystal_button_arrow;
	private Rect rect_convert_crystal_button_icon;
	private Rect rect_convert_crystal_button_frame;
	private Rect rect_convert_crystal_indicator_frame;
	private Rect rect_convert_crystal_indicator_crst_plus;
	private Rect rect_convert_crystal_indicator_gold_bars;   
	private Rect rect_convert_crystal_button_buy;
	private Rect rect_convert_crystal_indicator_crst_one;
	private Rect rect_convert_crystal_indicator_gb_counter; 
	private Rect rect_convert_crystal_indicator_frame_click;
	public Texture2D txtr_button_convert_long_button;
	public Texture2D txtr_button_convert_arrow;
	/// <summary>
	/// Starts false. The conversion Rects above only describe layout, while this flag is the
	/// separate on/off state for that conversion menu.
	/// </summary>
	private bool flag_menu_convert_crystal = false;
	/// <summary>
	/// Public, so Unity serializes it. The value saved in the scene or prefab replaces this true
	/// initializer when the component loads, which means changing the initializer alone does not
	/// change objects that were already saved.
	/// </summary>
	public bool mapMainMenu = true;
	//end of GUI variables
	//perekat variables
	private bool flag_off_clouds_routine = false;
	/// <summary>
	/// Integer counter that starts at 0, declared next to the perekat flags but not one of them.
	/// </summary>
	private int n_game_big_crystal = 0;
	/// <summary>
	/// Thirty-one flag_perekat_ flags, all starting false. Most share a suffix with a button Rect
	/// declared further down, for example flag_perekat_pause_home with wnd_rect_pause_home, or
	/// flag_perekat_market_ok_small with wnd_rect_market_ok_small. Adding a button that follows
	/// this naming means adding both fields.
	/// </summary>
	private bool flag_perekat_close = false;
	private bool flag_perekat_start = false;
	private bool flag_perekat_upgrade = false;
	private bool flag_perekat_destroy = false;
	private bool flag_perekat_upgrade_crystal = false;
	private bool flag_perekat_pause_resume = false;
	private bool flag_perekat_pause_restart = false;
	private bool flag_perekat_pause_book = false;
	private bool flag_perekat_pause_home = false;
	private bool flag_perekat_game_start_sound_off = false;
	private bool flag_perekat_game_start_music_off = false;
	private bool flag_perekat_lost_restart = false;
	private bool flag_perekat_lost_x3 = false;
	private bool flag_perekat_lost_home = false;
	private bool flag_perekat_query_pause_ok = false;
	private bool flag_perekat_query_pause_back = false;
	private bool flag_perekat_pause_sound_off = false;
	private bool flag_perekat_pause_music_off = false;
	private bool flag_perekat_select_librarium_close = false;
	private bool flag_perekat_notify_mobs_close = false;
	private bool flag_perekat_button_help = false;
	private bool flag_perekat_market_ok_full = false;
	private bool flag_perekat_market_ok_small = false;
	private bool flag_perekat_market_ok_medium = false;
	private bool flag_perekat_market_ok_large = false;
	private bool flag_perekat_slot_one_close = false;
	private bool flag_perekat_slot_two_close = false;
	private bool flag_perekat_slot_three_close = false;
	private bool flag_perekat_start_button = false;
	private bool flag_perekat_start_monstr = false;
	private bool flag_perekat_start_towers = false;
	//end of perekat variables
	//variables for windows
	public GUISkin customSkin;
	//variables for level and win window
	private int wnd_int_level_bonus_gold_rush = 0;
	/// <summary>
	/// Level-window counter starting at 0. The two victory flags below have no initializer and so
	/// start false.
	/// </summary>
	private int n_wnd_level_victory_conquest_count = 0;
	private bool flag_wnd_level_victory_king_defense;
	private bool flag_wnd_level_victory_gold_rush;
	/// <summary>
	/// Level window strings with no initializer. They start null rather than empty, so code that
	/// reads their Length or calls a method on them before assignment throws.
	/// </summary>
	private string str_level_king_defense_text;
	private string str_level_gold_rush_text;
	private string str_level_gold_rush_header;
	private string str_level_king_defense_header;
	private string str_level_header;
	private string str_level_description;
	private string str_level_text_bottom1;
	private string str_level_text_bottom2;
	private string str_level_text_bottom3;
	private string str_level_start_text;
	//end of level and win window variables
	private bool flag_close_levels_window_view = false;
	//librarium
	private bool flag_librarium_close_pause_view = false;
	private float librarium_turn_pages_point = 0.18f;
	/// <summary>
	/// Starts at 1 while most counters in the class start at 0. Code that depends on this initial
	/// value must keep it, or the first tower index shown changes.
	/// </summary>
	private int wnd_int_current_num_tower = 1;
	/// <summary>
	/// Public int and bool fields, serialized without initializers. Their starting values come from
	/// the Inspector, or are 0 and false on a fresh component.
	/// </summary>
	public int wnd_int_current_bookmarks;
	public int wnd_int_tower_select;
	public bool flag_librarium_hide_counter_hour;
	public int wnd_int_goldbars_buy_tower;
	/// <summary>
	/// Private companion to the public gold-bar tower fields above. It is not serialized and starts
	/// at 0.
	/// </summary>
	private int wnd_length_buy_tower;    
	private string str_tower_header;
	private string str_tower_damage;
	private string str_tower_overcharge;
	private string str_tower_accuracy;
	private string str_tower_description;
	//end of librarium
	public Rect wndRect;
	public Rect wnd_rect_close;
	public Rect wnd_rect_close_min;
	public Rect wnd_rect_close_max;
	public Texture2D wnd_txtr_fon;
	public Texture2D wnd_txtr_close;
	//game wnd
	private Rect wndRectSlots1;
	private Rect wndRectSlots2;
	private Rect wndRectSlots3;
	private bool flag_game_start_slots_close = false;  
	/// <summary>
	/// No initializer, so it starts at 0f.
	/// </summary>
	private float f_zoom_game_start_slot_button;
	private string wnd_str_slot_one_header;
	private string wnd_str_slot_two_header;
	private string wnd_str_slot_three_header;
	private string wnd_str_slot_new_game;
	//language buttons variables
	private float f_language_buttons_koef = 1.0f;
	private float f_language_buttons_koef_max = 1.0f;
	private Texture2D wnd_txtr_game_start_eng;
	private Texture2D wnd_txtr_game_start_rus; 
	private Texture2D wnd_txtr_game_start_slot_button;      
	private Rect wnd_rect_game_start;
	private Rect wnd_rect_game_start_slot_button;
	//variables for slots
	private int wnd_int_game_slot_one = 0;
	private int wnd_int_game_slot_two = 0;
	private int wnd_int_game_slot_three = 0;
	//apple game center
	private Texture2D wnd_txtr_game_start_apple_g_center;
	private Rect wnd_rect_game_start_apple_g_center;
	//rects for flags
	private Texture2D wnd_txtr_game_start_flag_rus_on;
	private Texture2D wnd_txtr_game_start_flag_rus_off;
	private Texture2D wnd_txtr_game_start_flag_eng_on;
	private Texture2D wnd_txtr_game_start_flag_eng_off;    
	private Rect wnd_rect_game_start_slot_language_one_img;
	private Rect wnd_rect_game_start_slot_language_two_img;
	private Rect wnd_rect_game_start_slot_language_one_button;
	private Rect wnd_rect_game_start_slot_language_two_button;
	//slot one
	private Texture2D wnd_txtr_slots_fon;
	private Texture2D wnd_txtr_slots_ribbon_gold;
	private Texture2D wnd_txtr_slots_ribbon_silvr;
	private Texture2D wnd_txtr_slots_cristal;
	private Texture2D wnd_txtr_slots_frame_big;
	private Texture2D wnd_txtr_slots_frame_long;
	private Texture2D wnd_txtr_slots_golden_bars;
	//rects for slot 1
	private Rect wnd_rect_game_slot_one_wnd_select;
	private Rect wnd_rect_game_slot_one_wnd_reset_button_min;
	private Rect wnd_rect_game_slot_one_wnd_header;
	private Rect wnd_rect_game_slot_one_wnd_reset_button;
	private Rect wnd_rect_game_slot_one_wnd_header_text;
	private Rect wnd_rect_game_slot_one_wnd_txt_new_game;
	private Rect wnd_rect_game_slot_one_wnd_cristal_score;
	private Rect wnd_rect_game_slot_one_wnd_cristal_score2;
	private Rect wnd_rect_game_slot_one_wnd_cristal_frame_big;
	private Rect wnd_rect_game_slot_one_wnd_cristal_icon;
	private Rect wnd_rect_game_slot_one_wnd_gold_bars_score;
	private Rect wnd_rect_game_slot_one_wnd_gold_bars_score2;
	private Rect wnd_rect_game_slot_one_wnd_gold_bars_frame_big;
	private Rect wnd_rect_game_slot_one_wnd_gold_bars_icon;
	//rects for slot 2
	private Rect wnd_rect_game_slot_two_wnd_select;
	private Rect wnd_rect_game_slot_two_wnd_reset_button_min;
	private Rect wnd_rect_game_slot_two_wnd_header;
	private Rect wnd_rect_game_slot_two_wnd_reset_button;
	private Rect wnd_rect_game_slot_two_wnd_header_text;
	private Rect wnd_rect_game_slot_two_wnd_txt_new_game;
	private Rect wnd_rect_game_slot_two_wnd_cristal_score;
	private Rect wnd_rect_game_slot_two_wnd_cristal_score2;
	private Rect wnd_rect_game_slot_two_wnd_cristal_frame_big;
	private Rect wnd_rect_game_slot_two_wnd_cristal_icon;
	private Rect wnd_rect_game_slot_two_wnd_gold_bars_score;
	private Rect wnd_rect_game_slot_two_wnd_gold_bars_score2;
	private Rect wnd_rect_game_slot_two_wnd_gold_bars_frame_big;
	private Rect wnd_rect_game_slot_two_wnd_gold_bars_icon;
	//rects for slot 3
	private Rect wnd_rect_game_slot_three_wnd_select;
	private Rect wnd_rect_game_slot_three_wnd_reset_button_min;
	private Rect wnd_rect_game_slot_three_wnd_header;
	private Rect wnd_rect_game_slot_three_wnd_reset_button;
	private Rect wnd_rect_game_slot_three_wnd_header_text;
	private Rect wnd_rect_game_slot_three_wnd_txt_new_game;
	private Rect wnd_rect_game_slot_three_wnd_cristal_score;
	private Rect wnd_rect_game_slot_three_wnd_cristal_score2;
	private Rect wnd_rect_game_slot_three_wnd_cristal_frame_big;
	private Rect wnd_rect_game_slot_three_wnd_cristal_icon;
	private Rect wnd_rect_game_slot_three_wnd_gold_bars_score;
	private Rect wnd_rect_game_slot_three_wnd_gold_bars_score2;
	private Rect wnd_rect_game_slot_three_wnd_gold_bars_frame_big;
	private Rect wnd_rect_game_slot_three_wnd_gold_bars_icon;
	//language buttons
	private Texture2D wnd_txtr_game_start_music_on;
	private Texture2D wnd_txtr_game_start_music_off;
	private Texture2D wnd_txtr_game_start_sound_on;
	private Texture2D wnd_txtr_game_start_sound_off;
	//playstate buttons rects
	private Rect wnd_rect_game_start_music_off;
	private Rect wnd_rect_game_start_music_off_min;
	private Rect wnd_rect_game_start_sound_off;
	private Rect wnd_rect_game_start_sound_off_min;
	//end of game wnd
	//variables for win or lost game level window
	private bool flag_menu_win_lost_routine = false;
	private bool flag_lost_game_house_time = false;
	private int wnd_int_win_stars = 0;
	private bool wnd_flag_win_big_crystal = false;
	private int wnd_int_win_game_type = 0;
	private int wnd_int_win_money = 0;
	private int wnd_int_win_gold_rush_bonus = 0;
	private Rect wnd_rect_win_star1;
	private Rect wnd_rect_win_star2;
	private Rect wnd_rect_win_star3;
	private Rect wnd_rect_win_big_cristal;
	private Rect wnd_rect_win_cristal1;
	private Rect wnd_rect_win_cristal2;
	private Rect wnd_rect_win_cristal3;
	private Rect wnd_rect_win_frame_big;
	private Rect wnd_rect_win_gold_bars;
	private Rect wnd_rect_win_score;
	private Rect wnd_rect_win_gold_rush_limit_frame_big;
	private Rect wnd_rect_win_golden_bars_max;
	private Rect wnd_rect_win_gold_rush_limit_inf;
	private Rect wnd_rect_win_limit_plus_white;
	private Texture2D wnd_txtr_win_star;
	private Texture2D wnd_txtr_win_cristal;
	private Texture2D wnd_txtr_win_frame_big;
	private Texture2D wnd_txtr_win_golden_bars;
	private Texture2D wnd_txtr_win_golden_bars_max;
	private Texture2D wnd_txtr_win_plus_white;
	//universal
	private Texture2D wnd_txtr_win_close;
	//lose
	private Rect wnd_rect_lost_restart;
	private Rect wnd_rect_lost_restart_min;
	private Rect wnd_rect_lost_x3;
	private Rect wnd_rect_lost_x3_min;
	private Rect wnd_rect_lost_home;
	private Rect wnd_rect_lost_home_min;
	private Texture2D wnd_txtr_lost_restart;
	private Texture2D wnd_txtr_lost_x3;
	private Texture2D wnd_txtr_lost_home;
	//end of win and lost game menu
	//variables for query pause window
	private bool flag_pause_trigger_home_button = false;
	private bool flag_pause_trigger_restart_button = false;  
	private Rect wndRectQueryPause;
	private Rect wnd_rect_query_pause_text;
	private Rect wnd_rect_query_pause_ok;
	private Rect wnd_rect_query_pause_ok_min;
	private Rect wnd_rect_query_pause_back;
	private Rect wnd_rect_query_pause_back_min;
	private Texture2D wnd_txtr_query_pause_fon;
	private Texture2D wnd_txtr_query_pause_ok;
	private Texture2D wnd_txtr_query_pause_back;
	//end of query pause window
	//variables for pause game
	private bool flag_sound_enabled = false;
	private bool flag_music_enabled = false;
	private float f_paused_delta_time = 0.0f;
	private Rect wndRectPause;
	/// <summary>
	/// Four pause buttons (resume, restart, book, home), each with a normal and a _min Rect. Sound
	/// and music also use normal and _min pairs but have on and off textures instead of a single
	/// one.
	/// </summary>
	private Rect wnd_rect_pause_resume;
	private Rect wnd_rect_pause_restart;
	private Rect wnd_rect_pause_book;
	private Rect wnd_rect_pause_home;
	private Rect wnd_rect_pause_resume_min;
	private Rect wnd_rect_pause_restart_min;
	private Rect wnd_rect_pause_book_min;
	private Rect wnd_rect_pause_home_min;
	private Rect wnd_rect_pause_sound_off;
	private Rect wnd_rect_pause_sound_off_min;
	private Rect wnd_rect_pause_music_off;
	private Rect wnd_rect_pause_music_off_min;
	private Texture2D wnd_txtr_pause_resume;
	private Texture2D wnd_txtr_pause_restart;
	private Texture2D wnd_txtr_pause_book;
	private Texture2D wnd_txtr_pause_home;
	private Texture2D wnd_txtr_pause_music_on;
	private Texture2D wnd_txtr_pause_music_off;
	private Texture2D wnd_txtr_pause_sound_on;
	private Texture2D wnd_txtr_pause_sound_off;
	//end of pause game variables  
	//variable about levels
	private Rect wnd_rect_level_star_left;
	private Rect wnd_rect_level_star1_center;
	private Rect wnd_rect_level_star2_center;
	private Rect wnd_rect_level_star1_right;
	private Rect wnd_rect_level_star2_right;
	private Rect wnd_rect_level_star3_right;
	private Rect wnd_rect_level_conquest_counter_inf;
	private Rect wnd_rect_level_conquest_counter_frame_big;
	private Rect wnd_rect_level_conquest_counter_slash;
	private Rect wnd_rect_level_conquest_counter_hour;
	private Rect wnd_rect_level_conquest_counter_plus_white;
	/// <summary>
	/// Three top buttons, each with a draw Rect and a separate _click Rect, plus on and off
	/// textures. The Rect used for drawing and the Rect used for the tap area can therefore differ.
	/// </summary>
	private Rect wnd_rect_level_top_btn1;
	private Rect wnd_rect_level_top_btn2;
	private Rect wnd_rect_level_top_btn3;
	private Rect wnd_rect_level_description;
	private Rect wnd_rect_level_header;
	private Rect wnd_rect_level_map;
	private Rect wnd_rect_level_top_btn1_click;
	private Rect wnd_rect_level_top_btn2_click;
	private Rect wnd_rect_level_top_btn3_click;
	private Rect wnd_rect_level_big_crystal;
	private Rect wnd_rect_level_crystal;
	private Rect wnd_rect_level_start;
	private Rect wnd_rect_level_start_min;
	private Rect wnd_rect_level_start_text;
	private Rect wnd_rect_level_crystal_def2;
	private Rect wnd_rect_level_gold_rush_limit_frame_big;
	private Rect wnd_rect_level_gold_rush_gold_bars_max;
	private Rect wnd_rect_level_limit_plus_white;
	private Rect wnd_rect_level_gold_rush_limit_inf;
	private Rect wnd_rect_level_gold_rush_golden_bars_inf;
	private Rect wnd_rect_level_gold_rush_golden_bars_frame_big;
	private Rect wnd_rect_level_gold_rush_golden_bars;
	private Rect wnd_rect_level_conquest_limit_plus_white;
	private Rect wnd_rect_level_conquest_limit_inf;
	private Rect wnd_rect_level_conquest_limit_frame_big;
	private Rect wnd_rect_level_conquest_gold_bars_max;
	/// <summary>
	/// Four victory textures numbered 00 to 03, declared as separate fields rather than an array.
	/// </summary>
	private Texture2D wnd_txtr_level_victory_00;
	private Texture2D wnd_txtr_level_victory_01;
	private Texture2D wnd_txtr_level_victory_02;
	private Texture2D wnd_txtr_level_victory_03;
	private Texture2D wnd_txtr_level_frame_big;
	private Texture2D wnd_txtr_level_gold_bars_max;
	private Texture2D wnd_txtr_level_golden_bars;
	private Texture2D wnd_txtr_level_top_btn1_on;
	private Texture2D wnd_txtr_level_top_btn2_on;
	private Texture2D wnd_txtr_level_top_btn3_on;
	private Texture2D wnd_txtr_level_top_btn1_off;
	private Texture2D wnd_txtr_level_top_btn2_off;
	private Texture2D wnd_txtr_level_top_btn3_off;
	private Texture2D wnd_txtr_level_map;
	/// <summary>
	/// Public among private level textures, so only these two can be set in the Inspector. The rest
	/// stay null until code assigns them.
	/// </summary>
	public Texture2D wnd_txtr_level_start;
	public Texture2D wnd_txtr_level_star;
	//end of level window variables
	//variables for game monstr and towers
	private Rect wnd_rect_level_monstr_button;
	private Rect wnd_rect_level_monstr_button_min;
	private Rect wnd_rect_level_towers_button;
	private Rect wnd_rect_level_towers_button_min;
	private Rect wnd_rect_close_levels_wnd_space;
	private Texture2D wnd_txtr_level_monstr_button;
	private Texture2D wnd_txtr_level_towers_button;
	private Rect wnd_rect_close_levels;
	private Rect wnd_rect_close_levels_min;
	private Rect wnd_rect_close_levels_max;
	//end of game monstr and towers variables
	//screen start game variables. variables for loading level
	private Texture2D wnd_txtr_loading_screen;
	/// <summary>
	/// Public GUITexture references, serialized and set in the Inspector.
	/// </summary>
	public GUITexture gtFade;
	public GUITexture gtLoading;
	private Rect wnd_rect_screen_start_level_hint_text;
	private Rect wnd_rect_screen_start_level_add_text;
	/// <summary>
	/// Loading-screen strings with no initializer, so they are null until assigned.
	/// </summary>
	private string wnd_str_screen_start_level_hint_text;
	private string wnd_str_screen_start_level_add_text;
	/// <summary>
	/// Routine flags that all start false. Together with accumulatedRoutine, smoothRoutine and
	/// flag_off_clouds_routine, none of the routine flags in this class starts true.
	/// </summary>
	private bool flag_fade_routine = false;
	private bool loadingLevelRoutine = false;
	private bool visibleIndicatorRoutine = false;
	private bool transformConvertIndicatorRoutine;
	//end of screen start level and variables for loading level
	//select librarium (choose birds or towers)
	private Texture2D wnd_txtr_select_librarium_fon;
	private Texture2D wnd_txtr_select_librarium_close;
	/// <summary>
	/// Rects and strings for the window that chooses between the monster and tower librarium. Its
	/// close button uses the normal, _min and _max Rect pattern.
	/// </summary>
	private Rect wndRectSL;    
	private Rect wnd_rect_select_librarium_header_window;
	private Rect wnd_rect_select_librarium_close;
	private Rect wnd_rect_select_librarium_close_min;
	private Rect wnd_rect_select_librarium_close_max;
	private Rect wnd_rect_select_librarium_header_first;
	private Rect wnd_rect_select_librarium_monsters;
	private Rect wnd_rect_select_librarium_description_first;
	private Rect wnd_rect_select_librarium_header_second;
	private Rect wnd_rect_select_librarium_towers;
	private Rect wnd_rect_select_librarium_description_second;
	private string str_select_librarium_header_window;
	private string str_select_librarium_header_first;
	private string str_select_librarium_header_second;
	private string str_select_librarium_description_first;
	private string str_select_librarium_description_second;
	//end of select librarium variables
	private bool flag_monster_start_menu = false;
	private bool flag_librarium_start_menu = false;
	//window librarium
	private Texture2D wnd_txtr_font_gold;
	/// <summary>
	/// Librarium layout. Three plus Rects (center, left, right) sit beside six build Rects grouped
	/// as one center, two in the 2_ row and three in the 3_ row.
	/// </summary>
	private Rect wnd_rect_plus_center;
	private Rect wnd_rect_plus_left;
	private Rect wnd_rect_plus_right;
	private Rect wnd_rect_build_center;
	private Rect wnd_rect_build_2_1;
	private Rect wnd_rect_build_2_2;
	private Rect wnd_rect_build_3_1;
	private Rect wnd_rect_build_3_2;
	private Rect wnd_rect_build_3_3;
	private Rect wnd_rect_page_left;
	private Rect wnd_rect_page_right;
	private Rect wnd_rect_page_head;
	private Rect wnd_rect_stats_back;
	private Rect wnd_rect_goldbars;
	private Rect wnd_rect_goldbars_galka;
	private Rect wnd_rect_goldbars_text;
	private Rect wnd_rect_goldcost_back;
	private Rect wnd_rect_grid;
	private Rect wnd_rect_librarium_close;
	private Rect wnd_rect_header;
	private Rect wnd_rect_damage;
	private Rect wnd_rect_overcharge;
	private Rect wnd_rect_accuracy;
	private Rect wnd_rect_description;
	private Texture2D wnd_txtr_page_left;
	private Texture2D wnd_txtr_page_right;
	private Texture2D wnd_txtr_page_head;
	private Texture2D wnd_txtr_plus;
	private Texture2D wnd_txtr_select_frame;
	private Texture2D wnd_txtr_stats_back;
	private Texture2D wnd_txtr_goldbars;
	private Texture2D wnd_txtr_goldbars_galka;
	private Texture2D wnd_txtr_goldcost_back;
	private Texture2D wnd_txtr_grid;
	/// <summary>
	/// Six towers (seal, slow, steam, ballista, cannon, destr), each with a mini bookmark Rect, a
	/// bookmark Rect and on and off textures. The build Rects below use the same six names, so
	/// adding a tower means adding a field in each group.
	/// </summary>
	private Rect wnd_rect_seal_mini_bkmrk;
	private Rect wnd_rect_slow_mini_bkmrk;
	private Rect wnd_rect_steam_mini_bkmrk;
	private Rect wnd_rect_ballista_mini_bkmrk;
	private Rect wnd_rect_cannon_mini_bkmrk;
	private Rect wnd_rect_destr_mini_bkmrk;  
	private Rect wnd_rect_ballista_bkmrk;
	private Rect wnd_rect_cannon_bkmrk;
	private Rect wnd_rect_destr_bkmrk;
	private Rect wnd_rect_seal_bkmrk;
	private Rect wnd_rect_slow_bkmrk;
	private Rect wnd_rect_steam_bkmrk;
	private Texture2D wnd_txtr_ballista_bkmrk_on;
	private Texture2D wnd_txtr_ballista_bkmrk_off;
	private Texture2D wnd_txtr_cannon_bkmrk_on;
	private Texture2D wnd_txtr_cannon_bkmrk_off;
	private Texture2D wnd_txtr_destr_bkmrk_on;
	private Texture2D wnd_txtr_destr_bkmrk_off;
	private Texture2D wnd_txtr_seal_bkmrk_on;
	private Texture2D wnd_txtr_seal_bkmrk_off;
	private Texture2D wnd_txtr_slow_bkmrk_on;
	private Texture2D wnd_txtr_slow_bkmrk_off;
	private Texture2D wnd_txtr_steam_bkmrk_on;
	private Texture2D wnd_txtr_steam_bkmrk_off;
	//librairuim towers desc
	private Rect wnd_rect_build_ballista;
	private Rect wnd_rect_build_cannon;
	private Rect wnd_rect_build_destr;
	private Rect wnd_rect_build_seal;
	private Rect wnd_rect_build_slow;
	private Rect wnd_rect_build_steam;
	private Rect wnd_rect_bookmark_imp;
	/// <summary>
	/// Two locked images share one image Rect and one text Rect.
	/// </summary>
	private Texture2D wnd_txtr_magic_locked_image;
	private Texture2D wnd_txtr_factory_locked_image;
	private Rect wnd_rect_locked_image;
	private Rect wnd_rect_locked_textblock;
	private Rect wnd_rect_icon_big;
	private string str_tower_locked;
	private string wnd_str_goldbars_text;
	/// <summary>
	/// No initializer, so it starts false.
	/// </summary>
	private bool flag_monsters_magic_shield_null;
	//librarium monstrs desc
	private Rect wnd_rect_mobs_chart_p1;
	private Rect wnd_rect_mobs_chart_p1_select;
	private Rect wnd_rect_mobs_chart_p2;
	private Rect wnd_rect_mobs_chart_p2_select;
	private Rect wnd_rect_mobs_chart_p3;
	private Rect wnd_rect_mobs_chart_p3_select;
	private Rect wnd_rect_mobs_chart_p1_click;
	private Rect wnd_rect_mobs_chart_p2_click;
	private Rect wnd_rect_mobs_chart_p3_click;
	private Texture2D wnd_txtr_mobs_chart_p1;
	private Texture2D wnd_txtr_mobs_chart_p2;
	private Texture2D wnd_txtr_mobs_chart_p3;
	private Texture2D wnd_txtr_mobs_chart_frame_small;
	private Texture2D wnd_txtr_mobs_chart_frame_small_select;
	private Texture2D wnd_txtr_mobs_chart_lock;
	private Rect wnd_rect_mobs_chart_frame_big_icon;
	private Rect wnd_rect_mobs_chart_header;
	private Rect wnd_rect_mobs_chart_description;
	private Rect wnd_rect_mobs_chart_health;
	private Rect wnd_rect_mobs_chart_speed;
	private Rect wnd_rect_mobs_chart_shield;
	/// <summary>
	/// Magic shield has two Rects, a _null one and a _percent one, next to the
	/// flag_monsters_magic_shield_null bool declared above.
	/// </summary>
	private Rect wnd_rect_mobs_chart_magic_shield_null;
	private Rect wnd_rect_mobs_chart_magic_shield_percent;
	/// <summary>
	/// Monster description strings with no initializer, so they are null until assigned.
	/// </summary>
	private string str_monsters_header;
	private string str_monsters_description;
	private string str_monsters_health;
	private string str_monsters_speed;
	private string str_monsters_shield;
	private string str_monsters_magic_shield;
	private Texture2D wnd_txtr_notify_mobs_close;
	private Rect wnd_rect_notify_mobs_close;
	private Rect wnd_rect_notify_mobs_close_min;
	/// <summary>
	/// The replace flag starts false, with old and new bookmark indexes starting different (0 and
	/// 1).
	/// </summary>
	private bool flag_monster_bkmk_replace = false;
	private int n_monster_bkmk_replace_old = 0;
	private int n_monster_bkmk_replace_new = 1;
	private float f_mob_bkmk_y_min = -16.5f;
	//end of info about monsters
	//bad or insufficient res message.
	private bool flag_not_visible_notify = false;
	private Texture2D wnd_txtr_insuff_res_fon;
	private Texture2D wnd_txtr_insuff_res_ok;
	private Rect wndIRNotifyRect;
	private Rect wnd_rect_insuff_res_text;
	private Rect wnd_rect_insuff_res_ok;
	private Rect wnd_rect_insuff_res_ok_min;
	private string wnd_str_IR_text;
	private Rect wnd_rect_insuff_res_image;
	private Texture2D wnd_txtr_IR_image;
	private bool flag_insuff_res_image = true;//if false - no image in window "notification"
	//end of insufficient res message 
	//house variables and window variables text size
	private int n_wnd_house_header_text_size = 36;
	private int n_wnd_house_description_text_size = 21;
	private int n_wnd_house_lvl_up_text_size = 37;
	private int n_wnd_house_btn_text_size = 15;
	private int n_wnd_house_param_text_size = 20;
	private int n_wnd_house_value_text_size = 41;
	private int n_wnd_house_val_upgrade_text_size = 20;
	private int n_wnd_house_value_select_text_size = 35;
	private int n_wnd_house_val_upgrade_select_text_size = 17;
	//house main wnd variables
	private string str_house_header;
	private string str_house_description_on;
	private string str_house_description_off;
	private string str_house_lvl_up;
	private string str_house_param1;
	private string str_house_param2;
	private string str_house_value1;
	private string str_house_value2;
	private string str_house_val_upgrade1;
	private string str_house_val_upgrade2;
	private string str_house_btn_upgrade_text;
	private string str_house_btn_destroy_text;
	private string str_house_btn_buy_text;
	/// <summary>
	/// The crystal, destroy, buy, upgrade and OK buttons each have a normal and a _min Rect.
	/// Destroy, buy and upgrade also have a _text Rect for their label.
	/// </summary>
	private Rect wnd_rect_house_img;
	private Rect wnd_rect_house_header;
	private Rect wnd_rect_house_description;
	private Rect wnd_rect_house_lvl_up;
	private Rect wnd_rect_house_param1;
	private Rect wnd_rect_house_param2;
	private Rect wnd_rect_house_value1;
	private Rect wnd_rect_house_value2;
	private Rect wnd_rect_house_val_upgrade1;
	private Rect wnd_rect_house_val_upgrade2;
	private Rect wnd_rect_house_big_crystal;
	private Rect wnd_rect_house_crystal1;
	private Rect wnd_rect_house_crystal2;
	private Rect wnd_rect_house_crystal3;
	private Rect wnd_rect_house_crystal4;
	private Rect wnd_rect_house_btn_crystal;
	private Rect wnd_rect_house_btn_crystal_min;
	private Rect wnd_rect_house_btn_destroy;
	private Rect wnd_rect_house_btn_destroy_min;
	private Rect wnd_rect_house_btn_destroy_text;
	private Rect wnd_rect_house_btn_buy;
	private Rect wnd_rect_house_btn_buy_min;
	private Rect wnd_rect_house_btn_buy_text;
	private Rect wnd_rect_house_btn_upgrade;
	private Rect wnd_rect_house_btn_upgrade_min;
	private Rect wnd_rect_house_btn_upgrade_text;
	private Rect wnd_rect_house_btn_ok;
	private Rect wnd_rect_house_btn_ok_min;
	private Texture2D wnd_txtr_house_img_on;
	private Texture2D wnd_txtr_house_img_off;
	private Texture2D wnd_txtr_house_btn_long;
	private Texture2D wnd_txtr_house_btn_short;
	private Texture2D wnd_txtr_house_btn_ok;
	/// <summary>
	/// House flags and counts. flag_house_build_on starts true and both interface flags start
	/// false; crystal, level, cost and ballast all start at 0.
	/// </summary>
	private bool flag_house_build_on = true;
	private bool flag_house_easy_interface = false;
	private bool flag_house_super_easy_interface = false;
	private int n_house_crystal = 0;
	private int n_house_current_level = 0;
	private int n_house_cost = 0;
	private int n_house_ballast = 0;
	/// <summary>
	/// A third parameter row numbered 0, laid out like rows 1 and 2 with a param, a value and an
	/// upgrade-value Rect, and matched by the three strings that follow.
	/// </summary>
	private Rect wnd_rect_house_param0;
	private Rect wnd_rect_house_value0;
	private Rect wnd_rect_house_val_upgrade0;
	//additional information for unlock towers
	private string str_house_param0;
	private string str_house_value0;
	private string str_house_val_upgrade0; 
	
	//button help rect
	private Rect wnd_rect_button_help;
	private Rect wnd_rect_button_help_min;
	private Texture2D wnd_txtr_button_help;
	
	//main menu market
	private float f_market_button_plus;
	private bool flag_market_off = false;
	public Texture2D txtr_market_plus;
	/// <summary>
	/// Private script reference, not serialized, so it stays null until code assigns it.
	/// </summary>
	private MarketBuy market_buy_script;
	private bool flag_process_market_buy = false;
	//making menu in market
	private Texture2D wnd_txtr_market_full;
	private Texture2D wnd_txtr_market_small;
	private Texture2D wnd_txtr_market_medium;
	private Texture2D wnd_txtr_market_large;
	private Rect wnd_rect_market_full;
	private Rect wnd_rect_market_small;
	private Rect wnd_rect_market_medium;
	private Rect wnd_rect_market_large;
	private string str_market_header_full;
	private string str_market_header_small;
	private string str_market_header_medium;
	private string str_market_header_large;
	private string str_market_text_large;
	private Rect wnd_rect_market_header_full;
	private Rect wnd_rect_market_header_small;
	private Rect wnd_rect_market_header_medium;
	private Rect wnd_rect_market_header_large;
	private Rect wnd_rect_market_text_large;
	//market variables
	private int wnd_int_market_full_value;
	private int wnd_int_market_full_limit;
	private int wnd_int_market_small_value;
	private int wnd_int_market_small_max;
	private int wnd_int_market_small_crystal;
	private int wnd_int_market_medium_value; 
	private int wnd_int_market_medium_max;
	private int wnd_int_market_medium_crystal;
	private int wnd_int_market_large_value;     
	private int wnd_int_market_large_max;
	private int wnd_int_market_large_crystal;
	//changer rects
	private Rect wnd_rect_market_full_value;
	private Rect wnd_rect_market_full_value_slash;
	private Rect wnd_rect_market_full_limit;
	private Rect wnd_rect_market_small_value;
	private Rect wnd_rect_market_medium_value;
	private Rect wnd_rect_market_large_value;
	private string str_market_val_cost_full;
	private string str_market_val_cost_small;
	private string str_market_val_cost_medium;
	private string str_market_val_cost_large;
	//changer
	private Rect wnd_rect_market_full_cost;
	private Rect wnd_rect_market_small_cost;
	private Rect wnd_rect_market_medium_cost;
	private Rect wnd_rect_market_large_cost;
	//image
	private Texture2D wnd_txtr_market_frame_big;
	private Texture2D wnd_txtr_market_golden_bars;
	private Texture2D wnd_txtr_market_ok;
	private Texture2D wnd_txtr_market_close;
	//rects
	private Rect wnd_rect_market_full_frame_big;
	private Rect wnd_rect_market_full_gold_bars;
	private Rect wnd_rect_market_ok_full;
	private Rect wnd_rect_market_ok_full_min;
	private Rect wnd_rect_market_small_frame_big;
	private Rect wnd_rect_market_small_gold_bars;
	private Rect wnd_rect_market_ok_small;
	private Rect wnd_rect_market_ok_small_min;
	private Rect wnd_rect_market_medium_frame_big;
	private Rect wnd_rect_market_medium_gold_bars;
	private Rect wnd_rect_market_ok_medium;
	private Rect wnd_rect_market_ok_medium_min;
	private Rect wnd_rect_market_ok_large;
	private Rect wnd_rect_market_ok_large_min;
	private Rect wnd_rect_market_close;
	private Rect wnd_rect_market_close_min;
	//end of main menu market
	//variables for check arrows
	private int nCountCrystal;                                         
	private int nFixPriceOneCrystal;                               
	private int nKoefCrystal;  
	private int nPrice;
	//mobile platform variables
	static bool flagMove;                                    
	static bool flagZoom;                                 
	/// <summary>
	/// Touch timing values that start at 0f. As fields, they keep a time captured on one call for
	/// comparison on a later call.
	/// </summary>
	private float initial_touch_time;
	private float end_touch_time;
	/// <summary>
	/// Vectors for the start of a gesture: touch, camera, first and second finger, and the middle
	/// point. They hold their values until overwritten, so a value captured at touch start stays
	/// readable later.
	/// </summary>
	private Vector3 initial_touch_position;
	private Vector3 initial_camera_position;
	private Vector3 initial_touch_first_position;
	private Vector3 initial_touch_second_position;
	private Vector3 initial_middle_point_screen;
	/// <summary>
	/// Starting orthographic size and two distance values kept beside scaleFactor. All start at 0f,
	/// so a ratio taken against start_distance or initial_orthographic_size before they are set
	/// would divide by zero.
	/// </summary>
	private float initial_orthographic_size;
	private float scaleFactor;
	private float distance;
	private float start_distance;
	private Vector3 delta;
	private Vector3 current_mid_point;
	private Vector3 initial_point_delta;
	private Vector3 new_pos;
	/// <summary>
	/// A before-zoom and an after-zoom point, stored as a pair of Vector3 fields that start at
	/// Vector3.zero.
	/// </summary>
	private Vector3 initial_point_world_before_zoom;
	private Vector3 initial_point_world_after_zoom;
	private Vector3 v3Delta;
	/// <summary>
	/// No initializer, so it starts false.
	/// </summary>
	private bool smoothRoutine;   
	/// <summary>
	/// Public floats with no initializer, serialized by Unity. Their starting values come from the
	/// Inspector, or are 0 on a fresh component. The four edges are kept as separate fields.
	/// </summary>
	public float ortho_size_min;
	public float current_top;
	public float current_right;
	public float current_bottom; 
	public float current_left;
	/// <summary>
	/// The Time.time of the next camera-restore check. It starts at 0.8 and is the only camera-restore timing set here.
	/// </summary>
	private float f_restore_state_time = 0.8f;
	//debug of move camera   
	private static Dictionary<string, int> fr = new Dictionary<string, int>(); 
}
