/*
 * Holds plain value structs that group fields: a tower's state with its UI text, coin and
 * golden-bar pickup animations with screen rects and text sizes, and per-device screen settings
 * with menu and game zoom limits and bounds. Because these are structs, each assignment copies all
 * fields, so an element changed through a copy must be written back to its array or list.
 */
using UnityEngine;

public struct StructTowerState
{ 
	public int n_number;
	public int n_bookmark;
	public int n_level;
	public string str_state;
	public int n_cost;
	
	public string str_header;
	public string str_description;
	public string str_damage;
	public string str_overcharge;
	public string str_accuracy;
}

/// <summary>
/// Unlike the golden-bar struct, the coin animation also carries an update time and bonus-icon
/// fields.
/// </summary>
public struct StructGetCoinAnim
{
	public int value_get_coin_anim;
	public Vector3 v3_screen_position;
	public float font_size;
	public Rect rect_coin;
	public Rect rect_num1;
	public Rect rect_num2;
	public float f_text_num1;
	public float f_text_num2;
	public float animation;
	
	public float update_time;

	public _BonusType bt_bonus;
	public Rect rect_bonus;

	public bool bonus_flag_end_animation;
	public Vector2 bonus_v2_end_animation;

}

public struct StructGetGoldenBarsAnim
{
	public int value_get_golden_bars_anim;
	public Vector3 v3_screen_position;
	public float font_size;
	public Rect rect_golden_bars;
	public Rect rect_num1;
	public Rect rect_num2;
	public float f_text_num1;
	public float f_text_num2;
	public float animation;
}

public struct StructScreen
{
	public string str_name_device;
	public Vector2 main_menu_resolution;
	public float device_resolution;
	public float f_font_size_ppi;
	public float main_menu_zoom_max;
	public float main_menu_zoom_min;
	public Vector2 v2_main_menu_max;
	public Vector2 v2_main_menu_min;
	public float game_zoom_max;
	public float game_zoom_min;
	public Vector2 v2_game_max;
	public Vector2 v2_game_min;
}
