/*
 * Runs the in-level HUD of a tower-defence game on Unity's immediate-mode GUI, and takes the taps
 * made on it. Awake stores the single instance in the static field ui, so static calls such as
 * pausing, showing or hiding the HUD and posting messages reach it. It also loads the per-level
 * ability prices and builds the tower unlock and upgrade table from PlayerPrefs. Update handles
 * presses and releases: dragging a tower out of the bottom row, arming and firing the three
 * abilities, a long press that sells a tower, the fast and pause buttons, and the next-wave panel.
 * OnGUI redraws everything each call from this shared state, including slide offsets moved by
 * coroutines and reward popups queued by OnResource. LateUpdate clears the drag build only after
 * Update has seen the release.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI : MonoBehaviour
{
	/// <summary>
	/// Kept as an inspector-assignable style; nothing in this class draws with it.
	/// </summary>
	public GUIStyle	GuiNoButton = null;
	/// <summary>
	/// Picks the PointNBuild menu layout. ClearBuildListRect, InitBuildListRect and ShowToolTip
	/// branch on it.
	/// </summary>
	public _BuildMenuType	buildMenuType = _BuildMenuType.Fixed;
	/// <summary>
	/// Picks the build flow. Start sizes buildListRect as a drag strip only when this is DragNDrop,
	/// and ShowToolTip positions its tip above that strip.
	/// </summary>
	public _BuildMode		buildMode = _BuildMode.PointNBuild;
	
	/// <summary>
	/// Price printed under each unlocked bottom-row tower and compared with the player's resource
	/// every Update to set flag_min_resource_val. It stays -1 until Start reads it from the save
	/// slot.
	/// </summary>
	int			n_min_resource_val = -1;
	/// <summary>
	/// Golden-bar prices of the treasury, lightning and cannon abilities. Awake overwrites these
	/// inline defaults with per-level values, and PlayerPrefs.GetInt gives 0 for a missing key.
	/// </summary>
	public int	ConvertCost = -1;
	public int	CannonCost = 100;
	public int 	LightingCost = 100;
	
	/// <summary>
	/// Indices into BuildManager.GetTowerList() that can be built at the current build point,
	/// filled by UpdateBuildList. While it is empty, the three menu helpers draw only their close
	/// button.
	/// </summary>
	int[]		currentBuildList = new int[0];
	
	/// <summary>
	/// Skin fields; OnGUI installs skin as GUI.skin before drawing anything.
	/// </summary>
	public GUISkin customSkin = null;
	public GUISkin skin = null;
	
	public bool showBuildSample = true;
	public bool enableTargetPrioritySwitch = true;
	
	/// <summary>
	/// Time.timeScale value set when the fast button is toggled on.
	/// </summary>
	public int fastForwardSpeed = 3;
	/// <summary>
	/// Looked up in Awake on the scene objects named "Main Camera" and "SocialNetwork". OnGUI,
	/// OnResource and Update call them without null checks, so both objects must exist before this
	/// component wakes.
	/// </summary>
	TouchControl touch_ctrl = null;
	SocialNetwork social_network = null;
	/// <summary>
	/// Recomputed at the top of every Update. Each is true when the player holds less than the
	/// matching price, and OnGUI then draws that price with the red digit strip.
	/// </summary>
	bool flag_min_convert_cost_val = false;
	bool flag_min_lighting_cost_val = false;
	bool flag_min_cannon_cost_val = false;
	bool flag_min_resource_val = false;
	
	/// <summary>
	/// Scratch x positions shared by the treasury, lightning and cannon blocks of OnGUI. Each block
	/// overwrites them before using them, so their values between frames mean nothing.
	/// </summary>
	float f_indicator_x_icon = 0f;
	float f_indicator_x_cost_frame = 0f;
	float f_indicator_x_cost_gold = 0f;
	float f_indicator_x_cost_text = 0f;
	
	/// <summary>
	/// Icon drawn to the left of each floating coin amount.
	/// </summary>
	public Texture TextureCoin = null;
	
	/// <summary>
	/// One slot of the reward popup pool; value_get_coin_anim is -1 when the slot is free. A coin
	/// slot moves rect_coin up to height animation and keeps its digit rects level with it. A bonus
	/// slot, where bt_bonus is not Null, first rises rect_bonus to animation, then sets
	/// bonus_flag_end_animation and flies to bonus_v2_end_animation. update_time freezes the
	/// Time.deltaTime of the spawning frame and is used as the lerp rate from then on.
	/// </summary>
	struct	StructGetCoinAnim	{
	public int		value_get_coin_anim;
	public Vector3	v3_screen_position;
	public float	font_size;
	public float	animation;
	public Rect		rect_coin;
	public float	update_time;
	public _BonusType bt_bonus;
	public bool		bonus_flag_end_animation;
	public Rect		rect_bonus;
	public Vector2	bonus_v2_end_animation;
	public Rect		rect_num2;
	public float	f_text_num2;
	public Rect		rect_num1;
	public float	f_text_num1;
	}
	
	/// <summary>
	/// Index of the slot OnResource fills next, or -1 when every slot is busy. OnGUI hands a freed
	/// slot back when it finds -1 here.
	/// </summary>
	static	int						n_next_coin_anim = 0;
	/// <summary>
	/// False only after OnGUI frees a slot and finds no other busy slot; while it is false OnGUI
	/// skips the whole pool loop.
	/// </summary>
	static	bool					flag_get_coin_anim = false;
	/// <summary>
	/// Static, so the pool is shared by every instance and outlives a scene reload; Start resets
	/// every slot for that reason.
	/// </summary>
	static	StructGetCoinAnim[]		array_get_coin_anim = new StructGetCoinAnim[30];
	
	/// <summary>
	/// Set in Awake; every static method dereferences it, so calling one before any UI has woken
	/// throws.
	/// </summary>
	static	UI						ui;
	/// <summary>
	/// Pending notice text, one line per ShowMessage call. MessageCountDown wipes it three seconds
	/// after the latest call, and OnGUI prints it while it is non-empty.
	/// </summary>
	string							gameMessage = string.Empty;
	float							lastMsgTime;
	
	/// <summary>
	/// The field initialiser reads Screen.width when the component is created; Start builds it
	/// again, and IsCursorOnUI tests it.
	/// </summary>
	Rect	topPanelRect = new Rect(-3, -3, Screen.width + 6, 28);
	Rect	bottomPanelRect;
	Rect	buildListRect;
	Rect	towerUIRect;
	/// <summary>
	/// Hit rectangles of the pie menu's buttons, with the close button last; IsCursorOnUI tests
	/// each one, and ClearBuildListRect empties it.
	/// </summary>
	Rect[]	scatteredRectList = new Rect[0];
	
	/// <summary>
	/// Time.time of the last change in player life, or 0 when the counter is at normal size. OnGUI
	/// draws the life digits enlarged and red for 0.3 s after a change.
	/// </summary>
	float 						time_big_size_life;
	/// <summary>
	/// Last life value OnGUI saw; a difference from GameControl.GetPlayerLife() starts the enlarge
	/// effect.
	/// </summary>
	float						f_replace_life;
	/// <summary>
	/// Whether the fast button really toggles speed. Start reads it from a saved upgrade flag and
	/// forces it false when game_type is 3.
	/// </summary>
	bool						flag_fast_button = false;
	
	public Transform TreasuryPrefab;
	public Transform LightningPrefab;
	public Transform CannonPrefab;
	
	/// <summary>
	/// True while a PointNBuild menu is open; PauseClearElem and the close buttons set it false and
	/// clear the build point.
	/// </summary>
	private bool 		buildMenu				= false;
	/// <summary>
	/// Mirrors the last value sent by SpawnManager's clear-for-spawning event.
	/// </summary>
	public	static bool	enableSpawnButton		= true;
	
	public bool alwaysEnableNextButton = true;
	/// <summary>
	/// Tower chosen by the last tap. While it is set, BuildMenuAllTowersFix turns the bottom row
	/// into that tower's upgrade choices; OnTowerDestroy clears it when the tower goes away.
	/// </summary>
	private	UnitTower	currentSelectedTower	= null;
	
	/// <summary>
	/// Set through SetPaused. It only blocks tower selection and the fast button in Update; it does
	/// not touch Time.timeScale.
	/// </summary>
	bool		paused					= false;
	
	public Texture2D txtr_frame_holder = null;
	public Texture2D txtr_frame_big = null;
	public Texture2D txtr_frame_small = null;
	public Texture2D txtr_gear_icon = null;
	public Texture2D txtr_medalion_icon = null;
	public Texture2D texr_locked_icon = null;
	public Texture2D txtr_pause_button;
	public Texture2D txtr_fast_button;
	public Texture2D txtr_crystal_icon;
	public Texture2D txtr_shield_blue;
	public Texture2D txtr_gold_coins;
	public Texture2D txtr_gold_bars;
	public Texture2D txtr_trs_lgt_cnn_activ;
	
	public Texture2D txtr_market_plus;
	public Texture2D txtr_not_build_house_on_map;
	
	/// <summary>
	/// Vertical pixel shift of the bottom panel and wave counter: -10 when touch_ctrl reports the
	/// device "iPhone5", otherwise 0. Recomputed at the start of every OnGUI.
	/// </summary>
	float f_koef_iphone5 = 0;
	/// <summary>
	/// Step chosen in OnGUI from touch_ctrl.GetResolutionDevice(); it scales the vertical placement
	/// of the wave counter and of the game_type 3 indicators.
	/// </summary>
	float f_koef_gr_indicator = 0f;
	
	/// <summary>
	/// Screen y of the bottom tower icons: StartTowerY is the resting place, EndTowerY the lowered
	/// place used when a slot offers no upgrade, and UpTowerY the raised place while that slot is
	/// being dragged. Start sets all three from the screen size.
	/// </summary>
	float	StartTowerY = 0;
	float	EndTowerY = 0;
	float	UpTowerY = 0;
	
	public Texture TextureTreasury;
	public Texture TextureDragCoin;
	public Texture TextureLightning;
	public Texture TextureCannon;
	
	public Texture TextureAim;
	
	public Texture TextureNextWaveBase;
	/// <summary>
	/// Wave-counter label, loaded in Awake from the folder of the saved language.
	/// </summary>
	Texture TextureNextWaveTouch;
	
	/// <summary>
	/// How far the next-wave panel has been pulled down, in pixels. Update clamps it to
	/// 0..Screen.width*0.25, and OnGUI adds it to the panel's y.
	/// </summary>
	float			Next_Wave_Y;
	/// <summary>
	/// Copy of Next_Wave_Y taken every frame the panel is dragged; while the two match and are
	/// non-zero, freeze_taim_next_wave grows.
	/// </summary>
	float			prev_Next_Wave_Y;
	/// <summary>
	/// Mouse y, bottom-up, at the press that began the panel drag.
	/// </summary>
	float			start_y_pos;
	/// <summary>
	/// Seconds the panel has been open since the press. After release it closes once this passes
	/// 0.7.
	/// </summary>
	float			freeze_taim_next_wave;
	
	/// <summary>
	/// Static flags GetSOStatus reports to other code: an ability is armed and waiting for its
	/// release, or the next-wave panel is being dragged.
	/// </summary>
	static protected bool	fl_treasury_run = false;
	static protected bool	fl_lighting_run = false;
	static protected bool	fl_cannon_run = false;
	static protected bool	fl_next_wave_visual = false;
	
	/// <summary>
	/// Long-press sell of a tower. A tap on a tower sets fl_dis_tower and zeroes taim_dis_tower,
	/// Update adds deltaTime, release cancels, and at 1.5 s the tower is sold.
	/// </summary>
	static protected bool	fl_dis_tower = false;
	/// <summary>
	/// Prefab shown over the tower during the long press. DisTowInd holds the spawned copy so that
	/// release or the sale can destroy it.
	/// </summary>
	public Transform		DisassemblyTowerIndicator;
	UnitTower				towerDis;
	GameObject				DisTowInd;
	static protected float	taim_dis_tower = 0f;
	
	/// <summary>
	/// Public trigger. The next Update clears it first and then collects every bonus pickup on the
	/// map, so one set produces one sweep.
	/// </summary>
	public bool	flag_free_crystal = false;
	
	/// <summary>
	/// Digit sprite strips with ten glyphs side by side. Digit d is drawn with texture coordinates
	/// x = d*0.1 and width 0.1; the -0.003 and -0.005 terms used everywhere shift that window
	/// slightly left.
	/// </summary>
	public Texture txtr_font_gold;
	public Texture txtr_font_red;
	public Texture txtr_font_white;
	public Texture txtr_font_white_stroke;
	public Texture txtr_font_black;
	public Texture txtr_font_slash_black;
	
	/// <summary>
	/// visibleDopUIRoutine is true while ShowDopIndicatorUIRoutine runs and keeps a second copy
	/// from starting. flag_visible_or_hide_dop_ui is the target that copy rereads every frame.
	/// </summary>
	bool visibleDopUIRoutine = false;
	bool flag_visible_or_hide_dop_ui = false;
	
	/// <summary>
	/// Target state of the main HUD. Update also ignores HUD presses and releases while it is
	/// false, so input stays dead until VisibleOrHideUI(true) or VisibleMarketOrHideUI(true) is
	/// called.
	/// </summary>
	bool flag_visible_or_hide_ui = false;
	/// <summary>
	/// Each is true while its slide coroutine runs. The three per-ability routines loop only while
	/// their own flag is true, so clearing the flag ends them at their next resume.
	/// </summary>
	bool visibleUIRoutine = false;
	bool visibleTreasuryRoutine = false;
	bool visibleLightingRoutine = false;
	bool visibleCannonRoutine = false;
	
	/// <summary>
	/// The lightning and cannon flags are set when that ability fires. While set, Update counts the
	/// reload down and VisibleUIRoutine parks that icon halfway instead of bringing it fully down.
	/// </summary>
	bool flag_pause_indicator_treasury = false;
	bool flag_pause_indicator_lighting = false;
	bool flag_pause_indicator_cannon = false;
	
	/// <summary>
	/// Icon sets for the six bottom-row slots. Element 0 is the base icon set in the inspector;
	/// elements 1 and 2 are loaded in Awake and swapped in by BuildMenuAllTowersFix as upgrade
	/// pictures. The remaining elements are never read here.
	/// </summary>
	public Texture[] TextureTishina = new Texture[7];
	public Texture[] TextureZamedlenie = new Texture[7];
	public Texture[] TextureMolniy = new Texture[7];
	public Texture[] TextureBallista = new Texture[7]; 
	public Texture[] TexturePushka = new Texture[7];
	public Texture[] TextureKotel = new Texture[7];
	
	/// <summary>
	/// Up to four creep previews for the coming wave. OnGUI replaces the array from SpawnManager
	/// when the wave number changes and skips null entries.
	/// </summary>
	public Texture[]	Texture_Creep_Next_Wave = new Texture[4];
	
	/// <summary>
	/// Pixels added on every side of the two market buttons' hit boxes in ClickIndicator, so each
	/// box is 40 px wider and taller than the drawn icon.
	/// </summary>
	float	f_market_add_click_zona = 20f;
	/// <summary>
	/// Starts at -1 so the first OnGUI always fetches the creep previews.
	/// </summary>
	int prev_Wave = -1;
	
	/// <summary>
	/// Tower tree for ids 1..42, indexed by id. Column 0 is 1 when the tower is unlocked; column 1
	/// is the next id on the main line and column 2 the id on the side branch, with 0 meaning none.
	/// Row 0 is never unlocked, so looking up a 0 link finds a locked row.
	/// </summary>
	int[,]	arr_tower_build = new int[43,3];
	
	/// <summary>
	/// Per bottom slot: current icon y, and whether the slot is offered.
	/// </summary>
	float[]	TowerY = new float[6];
	bool[]	VisibleTower = new bool[6];
	
	/// <summary>
	/// Per-slot icon state advanced in Update. 0 holds at rest, 1 returns to StartTowerY and drops
	/// to 0 there, 2 sinks to EndTowerY while the slot is hidden, and 3 rises while this slot is
	/// dragged. Any other value logs an error.
	/// </summary>
	int[]	n_state_tower_icon = new int[6];
	
	//----------------- горизонтальные индикаторы вверху -----------------
	float	f_hide_indicator_golden_bars = -200;
	/// <summary>
	/// Slide offsets added to draw positions: 0 is on screen, and -200 or +200 is pushed off the
	/// matching edge. Everything starts hidden and only the coroutines move the values.
	/// </summary>
	float	f_hide_treasury_to_top = -200;
	float	f_hide_lighting_to_top = -200;
	float	f_hide_cannon_to_top = -200;
	float	f_hide_gui_to_top = -200;
	float	f_hide_gui_to_right = 200;
	float	f_hide_gui_to_bottom = 200;
	float	f_hide_gui_to_left = -200;
	/// <summary>
	/// Drops game speed back to normal and reloads the fast button's off image. Works through ui,
	/// so it needs an awake instance.
	/// </summary>
	public	static	void	fastButtonOff()	{
		Time.timeScale = 1f;
		ui.txtr_fast_button = ( Texture2D ) Resources.Load( "LevelGUI/fast_button",typeof ( Texture2D ) );
	}
	
	/// <summary>
	/// Clears any tower selection and open build menu, then rebuilds arr_tower_build exactly as
	/// Awake does, picking up whatever unlocks are now saved in the slot.
	/// </summary>
	public	static	void	PauseClearElem()	{
		if( ui.currentSelectedTower != null )  
		{
			GameControl.ClearSelection();
			ui.currentSelectedTower = null;
		}
		if( ui.buildMenu )
		{
			ui.buildMenu = false;
			BuildManager.ClearBuildPoint();
		}
		
		// Zero every row first so no link from an earlier build can survive.
		for( int i = 0; i < 43; i ++ )	{
		 	ui.arr_tower_build[i,0] = 0;
			ui.arr_tower_build[i,1] = 0;
			ui.arr_tower_build[i,2] = 0;
		}
		
		//revision tower build
		//1 way
		ui.arr_tower_build[1,1] = 7;
		ui.arr_tower_build[7,1] = 13;
		ui.arr_tower_build[13,1] = 19;
		ui.arr_tower_build[19,1] = 31;
		ui.arr_tower_build[13,2] = 20;
		ui.arr_tower_build[20,2] = 32;
		
		//2 way
		ui.arr_tower_build[2,1] = 8;
		ui.arr_tower_build[8,1] = 14;
		ui.arr_tower_build[14,1] = 21;
		ui.arr_tower_build[21,1] = 33;
		ui.arr_tower_build[14,2] = 22;
		ui.arr_tower_build[22,2] = 34;
		
		//3 way
		ui.arr_tower_build[3,1] = 9;
		ui.arr_tower_build[9,1] = 15;
		ui.arr_tower_build[15,1] = 23;
		ui.arr_tower_build[23,1] = 35;
		ui.arr_tower_build[15,2] = 24;
		ui.arr_tower_build[24,2] = 36;
		
		//4 way
		ui.arr_tower_build[4,1] = 10;
		ui.arr_tower_build[10,1] = 16;
		ui.arr_tower_build[16,1] = 25;
		ui.arr_tower_build[25,1] = 37;
		ui.arr_tower_build[16,2] = 26;
		ui.arr_tower_build[26,2] = 38;
		
		//5 way
		ui.arr_tower_build[5,1] = 11;
		ui.arr_tower_build[11,1] = 17;
		ui.arr_tower_build[17,1] = 27;
		ui.arr_tower_build[27,1] = 39;
		ui.arr_tower_build[17,2] = 28;
		ui.arr_tower_build[28,2] = 40;
		
		//6 way
		ui.arr_tower_build[6,1] = 12;
		ui.arr_tower_build[12,1] = 18;
		ui.arr_tower_build[18,1] = 29;
		ui.arr_tower_build[29,1] = 41;
		ui.arr_tower_build[18,2] = 30;
		ui.arr_tower_build[30,2] = 42;
		//----------
		
		
		for( int i = 1; i < 43; i ++ )	{
			// Unlock state comes from the save slot, and any stored value other than 1 counts as
			// locked. The loop starts at 1, so row 0 stays locked.
			ui.arr_tower_build[i,0] = PlayerPrefs.GetInt( GameControl.gameSlot + "_tower_open_" + i ) == 1 ? 1 : 0 ;
		}
		
		// Cut links that point at locked towers; ids 31..42 have no links, so only 1..30 are
		// checked. A 0 link reads row 0, which is locked, and stays 0. Example: if 19 is locked
		// but 20 is not, row 13 keeps only its branch link 20.
		for( int i = 1; i < 31; i ++ )	{
			if( ui.arr_tower_build[ ui.arr_tower_build[i,1], 0 ] == 0 )  {
				ui.arr_tower_build[i,1] = 0;
			}
			
			if( ui.arr_tower_build[i,2] != 0 && ui.arr_tower_build[ ui.arr_tower_build[i,2], 0 ] == 0 )  {
				ui.arr_tower_build[i,2] = 0;
			}
		}
	}
	
	/// <summary>
	/// Static pass-through to the instance's paused flag.
	/// </summary>
	public static void	SetPaused( bool flag_paused )	{
		ui.paused = flag_paused;
	}
	
	public static bool	GetPaused()	{
		return ui.paused;
	}
	
	/// <summary>
	/// Slides the golden-bar counter in or out and always returns true. If the slide is already
	/// running, only the target changes, because the running loop rereads
	/// flag_visible_or_hide_dop_ui every frame.
	/// </summary>
	public static bool	ShowDopIndicator( bool flag_visible, float f_update_time = 0 )	{
		ui.flag_visible_or_hide_dop_ui = flag_visible;
		
		if( !ui.visibleDopUIRoutine )	{
			ui.StartCoroutine( ui.ShowDopIndicatorUIRoutine( flag_visible, f_update_time ) );
		}
		
		return true;
	}
	
	/// <summary>
	/// Same as VisibleOrHideUI but asks VisibleUIRoutine to move the golden-bar counter opposite to
	/// the rest of the HUD, so showing the market view hides that counter and hiding it shows it.
	/// </summary>
	public static bool	VisibleMarketOrHideUI( bool flag_visible, float f_update_time = 0 )	{
		ui.flag_visible_or_hide_ui = flag_visible;
		
		if( !ui.visibleUIRoutine )	{
			
			// End the single-icon slides so VisibleUIRoutine alone drives the three top icon
			// offsets; otherwise two coroutines would lerp the same fields in one frame.
			ui.visibleTreasuryRoutine = false;
			ui.visibleLightingRoutine = false;
			ui.visibleCannonRoutine = false;
			
			ui.StartCoroutine( ui.VisibleUIRoutine( flag_visible, true, f_update_time ) );
		}
		
		return true;
	}
	
	/// <summary>
	/// Starts the full HUD slide, or retargets one already running, and always returns true. The
	/// new target is stored before the check, so a slide in progress reverses in place.
	/// </summary>
	public static bool	VisibleOrHideUI( bool flag_visible, float f_update_time = 0 )	{
		ui.flag_visible_or_hide_ui = flag_visible;
		
		if( !ui.visibleUIRoutine )	{
			
			ui.visibleTreasuryRoutine = false;
			ui.visibleLightingRoutine = false;
			ui.visibleCannonRoutine = false;
			
			ui.StartCoroutine( ui.VisibleUIRoutine( flag_visible, false, f_update_time ) );
		}
		
		return true;
	}
	
	/// <summary>
	/// Lerps f_hide_indicator_golden_bars toward 0 (shown) or -200 (hidden), one step per frame,
	/// and stops within 1 px of the target.
	/// </summary>
	IEnumerator ShowDopIndicatorUIRoutine( bool flag_visible, float f_update_time = 0 )	{
		visibleDopUIRoutine = true;
		
		if( f_update_time == 0 )	{
			// The step is five frames' worth of deltaTime: at 60 fps about 0.083 of the remaining
			// gap per frame. At a timeScale of exactly 3 deltaTime is divided by 3, so
			// fast-forward does not speed the slide.
			f_update_time = (Time.timeScale == 3) ? 5 * (Time.deltaTime / 3) : 5 * Time.deltaTime;
			
			// deltaTime is 0 when time is stopped. The saved per-slot frame time (default 0.016)
			// then takes its place, so the slide still moves, at 0.08 per frame.
			if( f_update_time == 0f )	{
				f_update_time = PlayerPrefs.GetFloat( GameControl.gameSlot + "_default_fps", 0.016f );
				f_update_time *= 5;
			}
		}	else	{
			f_update_time *= 5;
		}
		
		// Jump to the far end first, so every call plays the whole slide, even if the counter was
		// already where it is headed.
		float	f_top_end_pos = -200;
		
		if( flag_visible )	{
			f_hide_indicator_golden_bars = f_top_end_pos;
		}	else	{
			f_hide_indicator_golden_bars = 0;
		}
		
		while( true )	{
			
			// Picks up a direction change made by a later call while this loop is running.
			if( flag_visible != flag_visible_or_hide_dop_ui )	{
				flag_visible = flag_visible_or_hide_dop_ui;
			}
		
			if( flag_visible )	{
				// Lerp only approaches its target, so the loop ends once it is within 1 px.
				if( f_hide_indicator_golden_bars <= -1 )	{
					f_hide_indicator_golden_bars = Mathf.Lerp( f_hide_indicator_golden_bars, 0, f_update_time );
				}	else	{
					visibleDopUIRoutine = false;
					yield break;
				}
			}	else	{
				
				if( f_hide_indicator_golden_bars >= f_top_end_pos + 1 )	{
					f_hide_indicator_golden_bars = Mathf.Lerp( f_hide_indicator_golden_bars, f_top_end_pos, f_update_time );
				}	else	{
					visibleDopUIRoutine = false;
					yield break;
				}
				
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Slides the four HUD edges together, each toward 0 to show or 200 outward to hide. It
	/// finishes only when all four are within 1 px of their goal. Per-call timing matches
	/// ShowDopIndicatorUIRoutine.
	/// </summary>
	IEnumerator VisibleUIRoutine( bool flag_visible, bool flag_market, float f_update_time = 0 )	{
		visibleUIRoutine = true;
		
		if( f_update_time == 0 )	{
			f_update_time = (Time.timeScale == 3) ? 5 * (Time.deltaTime / 3) : 5 * Time.deltaTime;
			
			if( f_update_time == 0f )	{
				f_update_time = PlayerPrefs.GetFloat( GameControl.gameSlot + "_default_fps", 0.016f );
				f_update_time *= 5;
			}
		}	else	{
			f_update_time *= 5;
		}
		
		// Halfway parking offset for a reloading ability icon, -2*(H - H*0.0959*10.08). With H =
		// 640: 640*0.96667 ≈ 618.7, so the gap is 21.3 and the offset about -42.7 px, lifting the
		// icon partly above the top edge.
		float	f_lc_medium_pos = -2*(Screen.height-Screen.height*0.0959f*10.08f);
		float	f_top_end_pos = -200;
		float	f_right_end_pos = 200;
		float	f_bottom_end_pos = 200;
		float	f_left_end_pos = -200;
		
		// Start from the far end, as in ShowDopIndicatorUIRoutine.
		if( flag_visible )	{
			f_hide_gui_to_top = f_top_end_pos;
			f_hide_gui_to_right = f_right_end_pos;
			f_hide_gui_to_bottom = f_bottom_end_pos;
			f_hide_gui_to_left = f_left_end_pos;
		}	else	{
			f_hide_gui_to_top = 0;
			f_hide_gui_to_right = 0;
			f_hide_gui_to_bottom = 0;
			f_hide_gui_to_left = 0;
		}
		
		while( true )	{
			
			if( flag_visible != flag_visible_or_hide_ui )	{
				flag_visible = flag_visible_or_hide_ui;
			}
		
			// In market mode the golden-bar counter mirrors the top edge: top at 0 puts the
			// counter at -200, and top at -200 puts it at 0.
			if( flag_market )	{
				f_hide_indicator_golden_bars = -1 * f_hide_gui_to_top + f_top_end_pos;
			}
			
			if( flag_visible )	{
				if( f_hide_gui_to_top <= -1 )		{
					// The treasury icon copies the top offset exactly. Lightning and cannon follow
					// toward 0 unless reloading, in which case they drift to the parking offset
					// instead.
					f_hide_treasury_to_top = f_hide_gui_to_top = Mathf.Lerp( f_hide_gui_to_top, 0, f_update_time );
					if( !flag_pause_indicator_lighting )	{
						f_hide_lighting_to_top = Mathf.Lerp( f_hide_lighting_to_top, 0, f_update_time );
					}	else	{
						f_hide_lighting_to_top = Mathf.Lerp( f_hide_lighting_to_top, f_lc_medium_pos, f_update_time );
					}
					
					if( !flag_pause_indicator_cannon )	{
						f_hide_cannon_to_top = Mathf.Lerp( f_hide_cannon_to_top, 0, f_update_time );
					}	else	{
						f_hide_cannon_to_top = Mathf.Lerp( f_hide_cannon_to_top, f_lc_medium_pos, f_update_time );
					}
				}
				
				// Each edge lerps only while it is more than 1 px from its goal, so finished edges
				// stay put while the others catch up.
				if( f_hide_gui_to_right >= 1 )	{
					f_hide_gui_to_right = Mathf.Lerp( f_hide_gui_to_right, 0, f_update_time );
				}
				
				if( f_hide_gui_to_bottom >= 1 )	{
					f_hide_gui_to_bottom = Mathf.Lerp( f_hide_gui_to_bottom, 0, f_update_time );
				}
				
				if( f_hide_gui_to_left <= -1 )	{
					f_hide_gui_to_left = Mathf.Lerp( f_hide_gui_to_left, 0, f_update_time );
				}
				
				// Once every edge is within 1 px, snap the ready ability icons to the final top
				// offset so they line up exactly.
				if( f_hide_gui_to_top >= -1 &&
					f_hide_gui_to_right <= 1 &&
					f_hide_gui_to_bottom <= 1 &&
					f_hide_gui_to_left >= -1 )	{
					if( !flag_pause_indicator_lighting )	{
						f_hide_lighting_to_top = f_hide_gui_to_top;
					}
					
					if( !flag_pause_indicator_cannon )	{
						f_hide_cannon_to_top = f_hide_gui_to_top;
					}
					
					visibleUIRoutine = false;
					yield break;
				}
			}	else	{
				
				// Hiding sends all three ability icons up with the top edge, whether or not they
				// are reloading.
				if( f_hide_gui_to_top >= f_top_end_pos + 1 )	{
					f_hide_treasury_to_top = f_hide_gui_to_top = Mathf.Lerp( f_hide_gui_to_top, f_top_end_pos, f_update_time );
					f_hide_lighting_to_top = Mathf.Lerp( f_hide_lighting_to_top, f_top_end_pos, f_update_time );
					f_hide_cannon_to_top = Mathf.Lerp( f_hide_cannon_to_top, f_top_end_pos, f_update_time );
				}
				
				if( f_hide_gui_to_right <= f_right_end_pos - 1 )	{
					f_hide_gui_to_right = Mathf.Lerp( f_hide_gui_to_right, f_right_end_pos, f_update_time );
				}
				
				if( f_hide_gui_to_bottom <= f_bottom_end_pos - 1 )	{
					f_hide_gui_to_bottom = Mathf.Lerp( f_hide_gui_to_bottom, f_bottom_end_pos, f_update_time );
				}
				
				if( f_hide_gui_to_left >= f_left_end_pos + 1 )	{
					f_hide_gui_to_left = Mathf.Lerp( f_hide_gui_to_left, f_left_end_pos, f_update_time );
				}
				
				// Done hiding when every edge is within 1 px of its off-screen goal.
				if( f_hide_gui_to_top <= f_top_end_pos + 1 &&
					f_hide_gui_to_right >= f_right_end_pos - 1 &&
					f_hide_gui_to_bottom >= f_bottom_end_pos - 1 &&
					f_hide_gui_to_left <= f_left_end_pos + 1 )	{
					if( !flag_pause_indicator_lighting )	{
						f_hide_lighting_to_top = f_hide_gui_to_top;
					}
					
					if( !flag_pause_indicator_cannon )	{
						f_hide_cannon_to_top = f_hide_gui_to_top;
					}
					
					visibleUIRoutine = false;
					yield break;
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Slides only the treasury icon between 0 and the halfway parking offset used for reloads. It
	/// stops near the goal, or at its next resume once visibleTreasuryRoutine has been cleared from
	/// outside.
	/// </summary>
	IEnumerator VisibleTreasuryRoutine( bool flag_visible, float f_update_time = 0 )	{
		visibleTreasuryRoutine = true;
		
		if( f_update_time == 0 )	{
			f_update_time = (Time.timeScale == 3) ? 5 * (Time.deltaTime / 3) : 5 * Time.deltaTime;
			
			if( f_update_time == 0f )	{
				f_update_time = PlayerPrefs.GetFloat( GameControl.gameSlot + "_default_fps", 0.016f );
				f_update_time *= 5;
			}
		}	else	{
			f_update_time *= 5;
		}
		
		// Same parking offset as in VisibleUIRoutine; about -42.7 px when the screen is 640 px
		// high.
		float	f_top_end_pos = -2*(Screen.height-Screen.height*0.0959f*10.08f);
		
		if( flag_visible )	{
			f_hide_treasury_to_top = f_top_end_pos;
		}	else	{
			f_hide_treasury_to_top = 0;
		}
		
		// Looping on the flag lets VisibleOrHideUI stop this slide by clearing the flag.
		while( visibleTreasuryRoutine )	{
			if( flag_visible )	{
				if( f_hide_treasury_to_top <= -1 )		{
					f_hide_treasury_to_top = Mathf.Lerp( f_hide_treasury_to_top, 0, f_update_time );
				}
				
				if( f_hide_treasury_to_top >= -1 )	{
					visibleTreasuryRoutine = false;
					yield break;
				}
			}	else	{
				
				if( f_hide_treasury_to_top >= f_top_end_pos + 1 )	{
					f_hide_treasury_to_top = Mathf.Lerp( f_hide_treasury_to_top, f_top_end_pos, f_update_time );
				}
				
				if( f_hide_treasury_to_top <= f_top_end_pos + 1 )	{
					visibleTreasuryRoutine = false;
					yield break;
				}
			}
			
			yield return null;
		}
		// Reached when the flag was cleared from outside; keeps the flag consistent for the
		// caller's next check.
		visibleTreasuryRoutine = false;
	}
	
	/// <summary>
	/// Lightning version of the single-icon slide. Update starts it with false to park the icon
	/// after a strike and with true once the reload has run out.
	/// </summary>
	IEnumerator VisibleLightingRoutine( bool flag_visible, float f_update_time = 0 )	{
		visibleLightingRoutine = true;
		
		if( f_update_time == 0 )	{
			f_update_time = (Time.timeScale == 3) ? 5 * (Time.deltaTime / 3) : 5 * Time.deltaTime;
			
			if( f_update_time == 0f )	{
				f_update_time = PlayerPrefs.GetFloat( GameControl.gameSlot + "_default_fps", 0.016f );
				f_update_time *= 5;
			}
		}	else	{
			f_update_time *= 5;
		}
		
		float	f_top_end_pos = -2*(Screen.height-Screen.height*0.0959f*10.08f);
		
		if( flag_visible )	{
			f_hide_lighting_to_top = f_top_end_pos;
		}	else	{
			f_hide_lighting_to_top = 0;
		}
		
		while( visibleLightingRoutine )	{
			if( flag_visible )	{
				if( f_hide_lighting_to_top <= -1 )		{
					f_hide_lighting_to_top = Mathf.Lerp( f_hide_lighting_to_top, 0, f_update_time );
				}
				
				if( f_hide_lighting_to_top >= -1 )	{
					visibleLightingRoutine = false;
					yield break;
				}
			}	else	{
				
				if( f_hide_lighting_to_top >= f_top_end_pos + 1 )	{
					f_hide_lighting_to_top = Mathf.Lerp( f_hide_lighting_to_top, f_top_end_pos, f_update_time );
				}
				
				if( f_hide_lighting_to_top <= f_top_end_pos + 1 )	{
					visibleLightingRoutine = false;
					yield break;
				}
			}
			
			yield return null;
		}
		visibleLightingRoutine = false;
	}
	
	/// <summary>
	/// Cannon version of the single-icon slide, started by Update in the same two places as the
	/// lightning one.
	/// </summary>
	IEnumerator VisibleCannonRoutine( bool flag_visible, float f_update_time = 0 )	{
		visibleCannonRoutine = true;
		
		if( f_update_time == 0 )	{
			f_update_time = (Time.timeScale == 3) ? 5 * (Time.deltaTime / 3) : 5 * Time.deltaTime;
			
			if( f_update_time == 0f )	{
				f_update_time = PlayerPrefs.GetFloat( GameControl.gameSlot + "_default_fps", 0.016f );
				f_update_time *= 5;
			}
		}	else	{
			f_update_time *= 5;
		}
		
		float	f_top_end_pos = -2*(Screen.height-Screen.height*0.0959f*10.08f);
		
		if( flag_visible )	{
			f_hide_cannon_to_top = f_top_end_pos;
		}	else	{
			f_hide_cannon_to_top = 0;
		}
		
		while( visibleCannonRoutine )	{
			if( flag_visible )	{
				if( f_hide_cannon_to_top <= -1 )		{
					f_hide_cannon_to_top = Mathf.Lerp( f_hide_cannon_to_top, 0, f_update_time );
				}
				
				if( f_hide_cannon_to_top >= -1 )	{
					visibleCannonRoutine = false;
					yield break;
				}
			}	else	{
				
				if( f_hide_cannon_to_top >= f_top_end_pos + 1 )	{
					f_hide_cannon_to_top = Mathf.Lerp( f_hide_cannon_to_top, f_top_end_pos, f_update_time );
				}
				
				if( f_hide_cannon_to_top <= f_top_end_pos + 1 )	{
					visibleCannonRoutine = false;
					yield break;
				}
			}
			
			yield return null;
		}
		visibleCannonRoutine = false;
	}
	
	
	/// <summary>
	/// Runs before every Start, so the static ui reference, the ability prices and arr_tower_build
	/// are ready before any script's Start or any static call.
	/// </summary>
	void	Awake()	{
		ui = this;
		// The wave-counter label is taken from a folder named after the saved game_language,
		// defaulting to "eng".
		string language = PlayerPrefs.GetString( "game_language", "eng" );
		TextureNextWaveTouch = ( Texture2D ) Resources.Load( "Language/" + language + "/wave_counter", typeof ( Texture2D ) );
		
		// Prices are stored per save slot and per level number.
		int n_level = PlayerPrefs.GetInt( "game_level", 1 );
		
		ConvertCost = PlayerPrefs.GetInt( GameControl.gameSlot + "_player_super_weapon_treasury_" + n_level );
		LightingCost = PlayerPrefs.GetInt( GameControl.gameSlot + "_player_super_weapon_lighting_" + n_level );
		CannonCost = PlayerPrefs.GetInt( GameControl.gameSlot + "_player_super_weapon_cannon_" + n_level );
		
		// Tier-1 and tier-2 pictures for the six slot sets; BuildMenuAllTowersFix decides which
		// one each button shows.
		TextureTishina[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/dispell", typeof ( Texture2D ) );
		TextureZamedlenie[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/fear", typeof ( Texture2D ) );
		TextureMolniy[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/demon", typeof ( Texture2D ) );
		TextureBallista[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/m_gun", typeof ( Texture2D ) );
		TexturePushka[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/rocket", typeof ( Texture2D ) );
		TextureKotel[ 1 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/sonic", typeof ( Texture2D ) );
		
		TextureTishina[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/nemota", typeof ( Texture2D ) );
		TextureZamedlenie[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/ice", typeof ( Texture2D ) );
		TextureMolniy[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/disintegration", typeof ( Texture2D ) );
		TextureBallista[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/t_ballista", typeof ( Texture2D ) );
		TexturePushka[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/mortira", typeof ( Texture2D ) );
		TextureKotel[ 2 ] = ( Texture2D ) Resources.Load( "Librarium/build_icons/static", typeof ( Texture2D ) );
		
		// Both lookups run once here; the results are used every frame afterwards.
		touch_ctrl = (TouchControl) GameObject.Find( "Main Camera" ).GetComponent(typeof( TouchControl ));
		social_network = ( SocialNetwork ) GameObject.Find( "SocialNetwork" ).GetComponent( typeof ( SocialNetwork ) );
		
		// Same tree construction as PauseClearElem; a change to the upgrade tree has to be made in
		// both places.
		for( int i = 0; i < 43; i ++ )	{
			arr_tower_build[i,0] = 0;
			arr_tower_build[i,1] = 0;
			arr_tower_build[i,2] = 0;
		}
		
		//1 way
		arr_tower_build[1,1] = 7;
		arr_tower_build[7,1] = 13;
		arr_tower_build[13,1] = 19;
		arr_tower_build[19,1] = 31;
		arr_tower_build[13,2] = 20;
		arr_tower_build[20,2] = 32;
		
		//2 way
		arr_tower_build[2,1] = 8;
		arr_tower_build[8,1] = 14;
		arr_tower_build[14,1] = 21;
		arr_tower_build[21,1] = 33;
		arr_tower_build[14,2] = 22;
		arr_tower_build[22,2] = 34;
		
		//3 way
		arr_tower_build[3,1] = 9;
		arr_tower_build[9,1] = 15;
		arr_tower_build[15,1] = 23;
		arr_tower_build[23,1] = 35;
		arr_tower_build[15,2] = 24;
		arr_tower_build[24,2] = 36;
		
		//4 way
		arr_tower_build[4,1] = 10;
		arr_tower_build[10,1] = 16;
		arr_tower_build[16,1] = 25;
		arr_tower_build[25,1] = 37;
		arr_tower_build[16,2] = 26;
		arr_tower_build[26,2] = 38;
		
		//5 way
		arr_tower_build[5,1] = 11;
		arr_tower_build[11,1] = 17;
		arr_tower_build[17,1] = 27;
		arr_tower_build[27,1] = 39;
		arr_tower_build[17,2] = 28;
		arr_tower_build[28,2] = 40;
		
		//6 way
		arr_tower_build[6,1] = 12;
		arr_tower_build[12,1] = 18;
		arr_tower_build[18,1] = 29;
		arr_tower_build[29,1] = 41;
		arr_tower_build[18,2] = 30;
		arr_tower_build[30,2] = 42;
		//----------
		
		
		for( int i = 1; i < 43; i ++ )	{
			// Unlocks are read from the save slot; row 0 stays locked.
			arr_tower_build[i,0] = PlayerPrefs.GetInt( GameControl.gameSlot + "_tower_open_" + i ) == 1 ? 1 : 0 ;
		}
		
		// Cut links to locked towers so only unlocked upgrades are offered.
		for( int i = 1; i < 31; i ++ )	{
			if( arr_tower_build[ arr_tower_build[i,1], 0 ] == 0 )  {
				arr_tower_build[i,1] = 0;
			}
			
			if( arr_tower_build[i,2] != 0 && arr_tower_build[ arr_tower_build[i,2], 0 ] == 0 )  {
				arr_tower_build[i,2] = 0;
			}
		}
		
		//----------------- горизонтальные индикаторы вверху -----------------
		f_hide_indicator_golden_bars = -200;
		// Everything starts fully off screen; the HUD appears only when one of the show calls
		// starts VisibleUIRoutine.
		f_hide_treasury_to_top = -200;
		f_hide_lighting_to_top = -200;
		f_hide_cannon_to_top = -200;
		f_hide_gui_to_top = -200;
		f_hide_gui_to_right = 200;
		f_hide_gui_to_bottom = 200;
		f_hide_gui_to_left = -200;
	}
	
	/// <summary>
	/// Runs after every Awake. It resets the shared popup pool, reads the tower price and
	/// fast-button unlock, lays out the bottom icons, and starts the message timer.
	/// </summary>
	void	Start()
	{
		
		// The pool is static, so slots left over from a previous level must be freed here.
		for( int i = 0; i < array_get_coin_anim.Length; i ++ )	{
			array_get_coin_anim[i].value_get_coin_anim = -1;
			array_get_coin_anim[i].bt_bonus = _BonusType.Null;
			array_get_coin_anim[i].bonus_flag_end_animation = false;
		}
		
		// Seed so that OnGUI does not treat the first frame as a life change.
		f_replace_life = GameControl.GetPlayerLife();
		
		// Outside game_type 3 the tower price is the saved current value plus a saved surcharge;
		// in game_type 3 the base value is used alone. The stored float is truncated to int.
		if( PlayerPrefs.GetInt( "game_type" ) != 3 )	{
			n_min_resource_val = (int) PlayerPrefs.GetFloat( GameControl.gameSlot + "_house_7_current_val2" );
			n_min_resource_val += PlayerPrefs.GetInt( GameControl.gameSlot + "_game_tower_price_ballast", 0 );
		}	else	{
			n_min_resource_val = (int) PlayerPrefs.GetFloat( GameControl.gameSlot + "_house_7_value2_0" );
		}
		
		// Fast toggling needs the saved upgrade flag to be 1 and a game_type other than 3.
		flag_fast_button = PlayerPrefs.GetInt( GameControl.gameSlot + "_house_9_button_build" ) == 1 && PlayerPrefs.GetInt( "game_type" ) != 3 ? true : false;
		
		// Example on a 1024x768 screen: icon size (int)104.4 = 104, so StartTowerY = 768-104-6 =
		// 658, EndTowerY = 658+104*0.7 = 730.8, and UpTowerY = 768-(int)122.9-6 = 640.
		StartTowerY = Screen.height - (int) ( Screen.width * 0.102 ) - 6;
		EndTowerY = StartTowerY + ( int ) ( Screen.width * 0.102 ) * 0.7f;
		UpTowerY = Screen.height - (int) ( Screen.width * 0.12 ) - 6;
		for( int i = 0; i < 6; i ++ )	{
			TowerY[i] = StartTowerY;
			VisibleTower[i] = true;
			n_state_tower_icon[i] = 0;
		}
		// Full-width strips 28 px tall at the top and bottom, 3 px past each side; IsCursorOnUI
		// tests them.
		topPanelRect = new Rect(-3, -3, Screen.width + 6, 28); // scoreMeter
		bottomPanelRect = new Rect(-3, Screen.height - 25, Screen.width + 6, 28); // attribMeter
		
		// Drag strip sized for every tower: 53 px per tower plus 3, sitting on top of the bottom
		// strip. Example: 43 towers give 43*53+3 = 2282 px.
		if (buildMode == _BuildMode.DragNDrop)
		{
			UnitTower[] buildableTower = BuildManager.GetTowerList(); // scan build manager's tower info (for what can be build)
			int bW = 50; int bH = 50; int bX = 0; int bY = Screen.height - bH - 6 - (int)bottomPanelRect.height;
			int width = buildableTower.Length * (bW + 3);
			buildListRect = new Rect(bX, bY, width + 3, bH + 6); // the dragNdrop list will be adjacent to the attribMeter
		}
		
		// Runs for the life of this component and clears gameMessage.
		StartCoroutine( MessageCountDown() );
	}

	#region Notification
	/// <summary>
	/// Appends a line and restarts the three-second timer, so messages sent in quick succession
	/// pile up and vanish together.
	/// </summary>
	public static void ShowMessage( string msg )
	{
		ui.gameMessage += msg + "\n";
		ui.lastMsgTime = Time.time;
	}
	
	/// <summary>
	/// Polls every frame. Once there is text, it waits until 3 s have passed since the latest
	/// ShowMessage, then clears everything. It measures with Time.time, so the wait runs on game
	/// time.
	/// </summary>
	IEnumerator MessageCountDown()
	{
		
		while( true )
		{
			if( gameMessage != string.Empty )
			{
				while(true)
				{
					if( ( Time.time - lastMsgTime ) >= 3 )
					{
						gameMessage = string.Empty;
						break;
					}
					yield return null;
				}
			}
			yield return null;
		}
		
	}
	#endregion
	
	#region events
	/// <summary>
	/// Paired with OnDisable so a disabled or destroyed HUD stops receiving these callbacks.
	/// </summary>
	void	OnEnable()	{
		SpawnManager.onClearForSpawningE	+= OnClearForSpawning;
		GameControl.onResourceE				+= OnResource;
		UnitTower.onDestroyE				+= OnTowerDestroy;
	}
	
	void	OnDisable()	{
		SpawnManager.onClearForSpawningE	-= OnClearForSpawning;
		GameControl.onResourceE				-= OnResource;
		UnitTower.onDestroyE				-= OnTowerDestroy;
	}
	
	/// <summary>
	/// Turns a reward at a world position into a pooled popup: either a rising coin with one or two
	/// gold digits, or a bonus icon that rises and then flies to the bottom row, where OnGUI
	/// credits it. Also called directly by the bonus sweep in Update.
	/// </summary>
	void	OnResource( int val, Vector3 v3_pos, _BonusType btBonus )	{
		int n_coin_offset;
		// n_coin_offset is the coin icon's left offset from the number, in pixels. It grows
		// with the digit count of val, and is doubled on the "iPadA" device.
		if( touch_ctrl.GetNameDevice() == "iPadA" )	{
			// Gap between the coin icon and the number, widened for larger amounts and doubled on
			// "iPadA". Example: val 25 on another device gives 25 px.
			if( val >= 40 || val <= -40 )	{
				n_coin_offset = 60;
			}	else if( val >= 20 || val <= -20 )	{
				n_coin_offset = 50;
			}	else if( val >= 10 || val <= -10 )	{
				n_coin_offset = 40;
			}	else	{
				n_coin_offset = 20;
			}
		}	else	{
			if( val >= 40 || val <= -40 )	{
				n_coin_offset = 30;
			}	else if( val >= 20 || val <= -20 )	{
				n_coin_offset = 25;
			}	else if( val >= 10 || val <= -10 )	{
				n_coin_offset = 20;
			}	else	{
				n_coin_offset = 10;
			}
		}
		
		// A zero coin amount with no bonus makes no popup.
		if( val != 0 || btBonus != _BonusType.Null )	{
			flag_get_coin_anim = true;
			Vector3 v3_screen_position = Camera.main.WorldToScreenPoint( v3_pos );
			// Integer division, so the font grows 1 px per 5 of val: val 23 adds 4. Below 5 adds
			// nothing and above 40 is capped at 8. Example on a 1024-wide screen with val 23:
			// 15.36 + 4 = 19.36.
			float f_font_size_koef = val / 5;
			if( val < 5 )	{
				f_font_size_koef = 0;
			}
			if( val > 40 )	{
				f_font_size_koef = 8;
			}
			float f_font_size = Screen.width * 0.015f + f_font_size_koef;
			// With a free slot, fill it; when the pool is full, the else branch below reuses slot
			// 0 for a bonus and drops a plain coin.
			if( n_next_coin_anim != -1 )	{
				if(btBonus != _BonusType.Null)	{
					array_get_coin_anim[n_next_coin_anim].value_get_coin_anim = val;
					array_get_coin_anim[n_next_coin_anim].bt_bonus = btBonus;
					// GUI y runs from the top, so Screen.height minus the screen-point y puts the
					// icon 50 px above the reward; it then rises until 100 px above it.
					array_get_coin_anim[n_next_coin_anim].rect_bonus = new Rect( v3_screen_position.x - 14, Screen.height - ( v3_screen_position.y + 50 ), f_font_size + 60, f_font_size + 60 );
					array_get_coin_anim[n_next_coin_anim].animation = Screen.height - ( v3_screen_position.y + 100 );
					array_get_coin_anim[n_next_coin_anim].update_time = Time.deltaTime;
					// Same cell size and gap as the bottom tower row in BuildMenuAllTowersFix.
					int n_cell = (int) (Screen.width*0.102);
					int n_gap = (int) (Screen.width/9.36);
					//End_Position
					float f_end_x = 0;
					float f_end_y = 0;
					// End x is the row's left margin plus one gap per slot, with an extra 3.6 gaps
					// for the three right-hand slots; end y is the screen bottom. The margin uses
					// integer arithmetic: on a 1024-wide screen (1024-1040)/10/2 = 0, and the gap
					// is 109, so Feather ends at x 109.
					f_end_x = ( Screen.width - n_cell*10 )/10/2;
					f_end_y = Screen.height;
					
					// Pouch keeps the bare margin.
					if(array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Pouch)	{
					}	else
					if( array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Feather )	{
						f_end_x += n_gap;
					}	else
					if( array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Crystal )	{
						f_end_x += n_gap*2;
					}	else
					if( array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Gear )	{
						f_end_x += n_gap*3 + n_gap*3.6f;
					}	else
					if( array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Barrel )	{
						f_end_x += n_gap*4 + n_gap*3.6f;
					}	else
					if( array_get_coin_anim[n_next_coin_anim].bt_bonus == _BonusType.Spring )	{
						f_end_x += n_gap*5 + n_gap*3.6f;
					}
					
					array_get_coin_anim[n_next_coin_anim].bonus_v2_end_animation = new Vector2(f_end_x, f_end_y);
				}	else	{
					// Coin popup: the digits sit to the right of the screen point and the coin
					// icon sits n_coin_offset to its left.
					array_get_coin_anim[n_next_coin_anim].v3_screen_position = v3_screen_position;
					array_get_coin_anim[n_next_coin_anim].value_get_coin_anim = val;
					array_get_coin_anim[n_next_coin_anim].font_size = f_font_size;
					// Two-digit amounts get a tens rect at the point and a units rect further
					// right (31 px on iPadA, 15.5 px otherwise, plus the font bonus). Smaller
					// amounts get only a units rect, 10.5 px right.
					if( val >= 10 || val <= -10 )	{
						array_get_coin_anim[n_next_coin_anim].rect_coin = new Rect( v3_screen_position.x - n_coin_offset, Screen.height - ( v3_screen_position.y + 50 ), f_font_size + 2.5f, f_font_size + 2.5f );
						
						if( touch_ctrl.GetNameDevice() == "iPadA" )	{
							array_get_coin_anim[n_next_coin_anim].rect_num2 = new Rect( v3_screen_position.x + 31 + f_font_size_koef, Screen.height - ( v3_screen_position.y + 50 ), f_font_size, f_font_size * 1.3f );
							// Units digit as a strip offset; val 37 gives 7*0.1-0.003 = 0.697.
							array_get_coin_anim[n_next_coin_anim].f_text_num2 = ( (val % 10) * 0.1f - 0.003f );
						}	else	{
							array_get_coin_anim[n_next_coin_anim].rect_num2 = new Rect( v3_screen_position.x + 15.5f + f_font_size_koef, Screen.height - ( v3_screen_position.y + 50 ), f_font_size, f_font_size * 1.3f );
							array_get_coin_anim[n_next_coin_anim].f_text_num2 = ( (val % 10) * 0.1f - 0.003f );
						}
						
						
						array_get_coin_anim[n_next_coin_anim].rect_num1 = new Rect( v3_screen_position.x, Screen.height - ( v3_screen_position.y + 50 ), f_font_size, f_font_size * 1.3f );
						// Tens digit by integer arithmetic; val 37 gives (37-7)/10 = 3, so
						// 0.3-0.005 = 0.295.
						array_get_coin_anim[n_next_coin_anim].f_text_num1 = ((val - (val % 10))/10) * 0.1f - 0.005f;
					}	else	{
						array_get_coin_anim[n_next_coin_anim].rect_coin = new Rect( v3_screen_position.x - n_coin_offset, Screen.height - ( v3_screen_position.y + 50 ), f_font_size + 2.5f, f_font_size + 2.5f );
						array_get_coin_anim[n_next_coin_anim].rect_num2 = new Rect( v3_screen_position.x + 10.5f + f_font_size_koef, Screen.height - ( v3_screen_position.y + 50 ), f_font_size, f_font_size * 1.3f );
						array_get_coin_anim[n_next_coin_anim].f_text_num2 = ( (val % 10) * 0.1f - 0.003f );
					}
					// A coin popup rises 25 px further, to 75 px above the point.
					array_get_coin_anim[n_next_coin_anim].animation = Screen.height - ( v3_screen_position.y + 75 );
					array_get_coin_anim[n_next_coin_anim].update_time = Time.deltaTime;
				}
				// Step to the next slot. If that runs off the end or lands on a busy slot, scan
				// from 0 for a free one, and set -1 when none is left.
				n_next_coin_anim ++;
				
				// The length test comes first, so the array is never read at index Length.
				if( array_get_coin_anim.Length == n_next_coin_anim || array_get_coin_anim[n_next_coin_anim].value_get_coin_anim != -1) {
					for( int i = 0; i < array_get_coin_anim.Length; i ++ )	{
						if( array_get_coin_anim[i].value_get_coin_anim == -1 )	{
							n_next_coin_anim = i;
							break;
						}	else
						if( i == array_get_coin_anim.Length - 1 )	{
							n_next_coin_anim = -1;
						}
					}
				}
			}	else	{
				// Pool full: a bonus takes over slot 0 so the item is still delivered, while a
				// plain coin popup is skipped.
				if(btBonus != _BonusType.Null)	{
					array_get_coin_anim[0].value_get_coin_anim = val;
					array_get_coin_anim[0].bt_bonus = btBonus;
					array_get_coin_anim[0].rect_bonus = new Rect( v3_screen_position.x - 14, Screen.height - ( v3_screen_position.y + 50 ), f_font_size + 60, f_font_size + 60 );
					array_get_coin_anim[0].animation = Screen.height - ( v3_screen_position.y + 100 );
					array_get_coin_anim[0].update_time = Time.deltaTime;
					int n_cell = (int) (Screen.width*0.102);
					int n_gap = (int) (Screen.width/9.36);
					//End_Position
					float f_end_x = 0;
					float f_end_y = 0;
					f_end_x = ( Screen.width - n_cell*10 )/10/2;
					f_end_y = Screen.height;
					
					if(array_get_coin_anim[0].bt_bonus == _BonusType.Pouch)	{
					}	else
					if( array_get_coin_anim[0].bt_bonus == _BonusType.Feather )	{
						f_end_x += n_gap;
					}	else
					if( array_get_coin_anim[0].bt_bonus == _BonusType.Crystal )	{
						f_end_x += n_gap*2;
					}	else
					if( array_get_coin_anim[0].bt_bonus == _BonusType.Gear )	{
						f_end_x += n_gap*3 + n_gap*3.6f;
					}	else
					if( array_get_coin_anim[0].bt_bonus == _BonusType.Barrel )	{
						f_end_x += n_gap*4 + n_gap*3.6f;
					}	else
					if( array_get_coin_anim[0].bt_bonus == _BonusType.Spring )	{
						f_end_x += n_gap*5 + n_gap*3.6f;
					}
					array_get_coin_anim[0].bonus_v2_end_animation = new Vector2(f_end_x, f_end_y);
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the selection from pointing at a tower that no longer exists.
	/// </summary>
	void OnTowerDestroy(UnitTower tower)
	{
		if (currentSelectedTower == tower)
			currentSelectedTower = null;
	}
	
	/// <summary>
	/// Copies SpawnManager's clear-for-spawning state into the static enableSpawnButton.
	/// </summary>
	void OnClearForSpawning(bool flag)
	{
		enableSpawnButton = flag;
	}
	
	/// <summary>
	/// True while an ability is armed, the wave panel is being dragged, or a long-press sell has
	/// been held over 0.5 s; shorter presses do not count.
	/// </summary>
	public static bool	GetSOStatus()	{
		if( fl_treasury_run || fl_lighting_run || fl_cannon_run || fl_next_wave_visual || ( ( fl_dis_tower ) && taim_dis_tower > 0.5f ) )	{
			return ( true );
		}
		return ( false );
	}
	
	/// <summary>
	/// Tests a bottom-up screen point, as given by Input.mousePosition, against a named HUD
	/// element. Any other name returns false.
	/// </summary>
	public bool		ClickIndicator( Vector3 v3_position, string str_indicator )	{
		if( str_indicator == "librarium_market" )	{
			// The librarium market button box is a square of side Screen.width*0.033 padded by
			// f_market_add_click_zona. It follows the golden-bar counter's slide offset, so it
			// moves with the drawn icon.
			if( touch_ctrl.ClickOnElement( new Rect( (float)(Screen.width - Screen.width * 0.072 * 3.05) - f_market_add_click_zona, (Screen.height-Screen.height*0.0959f*10.38f) + f_hide_indicator_golden_bars - f_market_add_click_zona, (float)( Screen.width * 0.033 ) + ( f_market_add_click_zona * 2 ), (float)( Screen.width * 0.033 ) + ( f_market_add_click_zona * 2 ) ),
											v3_position ) )	{
				return ( true );
			}
		}	else	
		if( str_indicator == "market" )	{
			// The in-level market button box follows the top edge's slide offset instead.
			if( touch_ctrl.ClickOnElement( new Rect( (float)(Screen.width - Screen.width * 0.072 * 7.45) - f_market_add_click_zona, (Screen.height-Screen.height*0.0959f*10.38f) + f_hide_gui_to_top - f_market_add_click_zona, (float)( Screen.width * 0.033 ) + ( f_market_add_click_zona * 2 ), (float)( Screen.width * 0.033 ) + ( f_market_add_click_zona * 2 ) ),
											v3_position ) )	{
				return ( true );
			}
		}	else
		if( str_indicator == "treasury" )	{
			// Ability icons are tested straight in bottom-up coordinates: a column of the screen
			// above 87.5% of its height, which is the top strip. On a 1024-wide screen the
			// treasury column is x 706.6..788.5.
			if( v3_position.x > Screen.width * 0.69f &&
				v3_position.x < Screen.width * 0.77f &&
				v3_position.y > Screen.height * 0.875f )	{
				return ( true );
			}
		}	else
		if( str_indicator == "lightning" )	{
			if( v3_position.x > Screen.width * 0.79f &&
				v3_position.x < Screen.width * 0.88f &&
				v3_position.y > Screen.height * 0.875f )	{
				return ( true );
			}
		}	else
		if( str_indicator == "cannon" )	{
			// The cannon area runs from 90% of the width to the right edge.
			if( v3_position.x > Screen.width * 0.9 &&
				v3_position.y > Screen.height * 0.875 )	{
				return ( true );
			}
		}
		return ( false );
	}
	#endregion
	
	/// <summary>
	/// Per-frame input and timers, in this order: affordability flags, presses, releases, bonus
	/// sweep, drag-upgrade swap, icon animation, wave panel, long-press sell, and ability reloads.
	/// LateUpdate resets the drag after all of this so the release checks here can still see it.
	/// </summary>
	void Update ()
	{
		UnitTower[] buildableTower = BuildManager.GetTowerList();
		// Each flag is true when the player cannot pay the matching price; OnGUI reads them.
		flag_min_resource_val = GameControl.GetResourceVal() >= n_min_resource_val ? false : true;
		flag_min_convert_cost_val = GameControl.GetGoldenBarsVal() >= ConvertCost ? false : true;
		flag_min_lighting_cost_val = GameControl.GetGoldenBarsVal() >= LightingCost ? false : true;
		flag_min_cannon_cost_val = GameControl.GetGoldenBarsVal() >= CannonCost ? false : true;
		
		// The librarium market button works in any of its three windows, whether or not the HUD
		// gate below passes.
		if( Input.GetMouseButtonDown( 0 ) )	{
			//библиотека
			if( TouchControl.GetWndName() == "market" ||
					TouchControl.GetWndName() == "pause_librarium_market" ||
					TouchControl.GetWndName() == "pause_librarium" )	{
				if( ClickIndicator( Input.mousePosition, "librarium_market" ) )	{
					AudioManager.PlaySound( "click" );
					touch_ctrl.StartStopWndMarket( 0 );
				}
			}
		}
		
		// Presses count only when no window is open, the HUD is shown and the game has not ended.
		// The branches below are exclusive: bottom tower row, next-wave panel, treasury,
		// lightning, cannon, market, and otherwise a tap on a tower.
		if( Input.GetMouseButtonDown( 0 ) && TouchControl.GetWndFreeStatus() && flag_visible_or_hide_ui && GameControl.gameState != _GameState.Ended )	{
			
			// The bottom row is y below Screen.width*0.094, measured up from the bottom. Each slot
			// is an x range in eighths of the width (integer Screen.width/8) and acts only if its
			// base tower is unlocked. On a 1024-wide screen slot 6 is x > 924.2 and slot 1 is x <
			// 102.4.
			if( Input.mousePosition.y < Screen.width * 0.094 )	{
				string s_result = String.Empty;
				if( Input.mousePosition.x > Screen.width / 8 * 7.22 && arr_tower_build[6,0] == 1 )	{
					// numberCrystal holds the dragged slot (1..6); the upgrade swap, the icon lift
					// and Update's release checks read it, and LateUpdate resets it.
					BuildManager.numberCrystal = 6;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[6] );
				}	else
				if( Input.mousePosition.x > Screen.width / 8 * 6.37 && Input.mousePosition.x < Screen.width / 8 * 7.15 && arr_tower_build[5,0] == 1 )	{
					BuildManager.numberCrystal = 5;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[5] );
				}	else	
				if( Input.mousePosition.x > Screen.width / 8 * 5.5 && Input.mousePosition.x < Screen.width / 8 * 6.3 && arr_tower_build[4,0] == 1 )	{
					BuildManager.numberCrystal = 4;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[4] );
				}	else
				if( Input.mousePosition.x > Screen.width / 8 * 1.7 && Input.mousePosition.x < Screen.width / 8 * 2.5 && arr_tower_build[3,0] == 1 )	{
					BuildManager.numberCrystal = 3;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[3] );
				}	else
				if( Input.mousePosition.x > Screen.width / 8 * 0.88 && Input.mousePosition.x < Screen.width / 8 * 1.66 && arr_tower_build[2,0] == 1 )	{
					BuildManager.numberCrystal = 2;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[2] );
				}	else
				if( Input.mousePosition.x < Screen.width / 8 * 0.8 && arr_tower_build[1,0] == 1 )	{
					BuildManager.numberCrystal = 1;
					s_result = BuildManager.BuildTowerDragNDrop( buildableTower[1] );
				}
				
				// When BuildTowerDragNDrop reports "insufficient_resource", show the coin notice
				// if touch_ctrl.NotVisibleNotify() is false. Otherwise lift the dragged slot's
				// icon (state 3). numberCrystal stays 0 when no slot was hit, and then nothing is
				// lifted.
				if( s_result == "insufficient_resource" && !touch_ctrl.NotVisibleNotify() )	{
					touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_coin" );
				}	else
				if( BuildManager.numberCrystal != 0 )	{
					n_state_tower_icon[BuildManager.numberCrystal - 1] = 3;
				}
			}	else
			if( Input.mousePosition.x < Screen.width * 0.2f && 
				Input.mousePosition.y > Screen.height * 0.88f )	{
				// A press in the top-left area begins pulling the next-wave panel: store the start
				// y and restart the open timer.
				freeze_taim_next_wave = 0;
				fl_next_wave_visual = true;
				start_y_pos = Input.mousePosition.y;
			}	else	
 			if( GameControl.gameType != 3 &&
				!GameControl.GetFirstMap() &&
				ClickIndicator( Input.mousePosition, "treasury" ) )	{
				// Treasury press: without the building, show a notice; if affordable, arm it for
				// the release to place; otherwise disarm and show the gold notice.
				if( !GameControl.flagTreasury )	{
					if( !touch_ctrl.NotVisibleNotify() )	{
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_house_treasury" );
					}
				}	else
				if( GameControl.TestGoldenBarsVal( ConvertCost, false ) )	{
					fl_treasury_run = true;
				}	else	{
					fl_treasury_run = false;
					if( !touch_ctrl.NotVisibleNotify() )	{
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_gold" );
					}
				}
			}	else
 			if( GameControl.gameType != 3 &&
				!GameControl.GetFirstMap() &&
				ClickIndicator( Input.mousePosition, "lightning" )  )	{
				
				// Lightning press: free charges in LightningCounter come before gold. Either way
				// it arms only if LightningReady, which a strike clears and the reload countdown
				// restores.
				if( !GameControl.flagLightning )	{
					if( !touch_ctrl.NotVisibleNotify() )	{
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_house_lightning" );
					}
				}	else	
				if( GameControl.LightningCounter > 0 )	{
					fl_lighting_run = GameControl.LightningReady ? true : false;
				}	else
				if( GameControl.TestGoldenBarsVal( LightingCost, false ) )	{
					fl_lighting_run = GameControl.LightningReady ? true : false;
				}	else	{
					fl_lighting_run = false;
					if( !touch_ctrl.NotVisibleNotify() )	{ 
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_gold" );
					}
				}
			}	else
 			if( GameControl.gameType != 3 &&
				!GameControl.GetFirstMap() &&
				ClickIndicator( Input.mousePosition, "cannon" ) )	{
				
				// Cannon press, the same rules as lightning with its own counter, ready flag and
				// price.
				if( !GameControl.flagCannon )	{
					if( !touch_ctrl.NotVisibleNotify() )	{
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_house_cannon" );
					}
				}	else	
				if( GameControl.CannonCounter > 0 )	{
					fl_cannon_run = GameControl.CannonReady ? true : false;
				}	else
				if( GameControl.TestGoldenBarsVal( CannonCost, false ) )	{
					fl_cannon_run = GameControl.CannonReady ? true : false;
				}	else	{
					fl_cannon_run = false;
					if( !touch_ctrl.NotVisibleNotify() )	{
						touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_gold" );
					}
				}
			}	else
 			if( GameControl.gameType != 3 &&
				!GameControl.GetFirstMap() &&
				ClickIndicator( Input.mousePosition, "market" ) && GameControl.StateIndicator != 0 )	{
				// The market button is only live while GameControl.StateIndicator is not 0, the
				// same test OnGUI uses to draw it.
				AudioManager.PlaySound( "click" );
				touch_ctrl.StartStopWndMarket( 0f );
			}	else
			{
				// Any other press selects the tower under it. A hit also starts the long-press
				// sell timer and spawns the indicator on the tower, turned 180 degrees about y.
				currentSelectedTower = towerDis = GameControl.Select(Input.mousePosition);
				if( towerDis != null )	{
					taim_dis_tower = 0f;
					fl_dis_tower = true;
					DisTowInd = (GameObject) UnityEngine.Object.Instantiate( DisassemblyTowerIndicator.gameObject, towerDis.transform.position, Quaternion.Euler( 0, 180, 0 ) );
				}
			}
		}
		
		// Release with no ability armed, no drag and not paused: select the tower under the
		// pointer, or clear the selection on empty ground. A long press still counts as running
		// here, since the next block clears fl_dis_tower, so its selection survives this release.
		if( Input.GetMouseButtonUp(0) && TouchControl.GetWndFreeStatus() && flag_visible_or_hide_ui && !paused && !fl_treasury_run && !fl_lighting_run && !fl_cannon_run && GameControl.gameState != _GameState.Ended && BuildManager.numberCrystal == 0 ) 
		{
			UnitTower tower = GameControl.Select(Input.mousePosition);
			if (tower != null) currentSelectedTower = tower;
			
			if (tower == null && !fl_dis_tower) 
			{
				GameControl.ClearSelection();
				currentSelectedTower = null;
				towerUIRect = new Rect(0,0,0,0);
			}
		} 

		// Release handling for the HUD buttons, the long press and armed abilities, behind the
		// same window and visibility gate as presses.
		if( Input.GetMouseButtonUp(0) && TouchControl.GetWndFreeStatus() && flag_visible_or_hide_ui ) 
		{
			if( !paused )	{
				// Fast button area: x 32..37.3% of the width, top 7% of the height. With the
				// upgrade it toggles timeScale between 1 and fastForwardSpeed. Without it, outside
				// game_type 3 and the first map, speed stays at 1 and a notice explains why.
				if (  Input.mousePosition.x > Screen.width * 0.32f && 
					Input.mousePosition.x < Screen.width * 0.373f && 
					Input.mousePosition.y > Screen.height * 0.93f )	{
					if( flag_fast_button )	{
						AudioManager.PlaySound( "click" );
						if( Time.timeScale == 1)	{
							Time.timeScale = fastForwardSpeed;
							txtr_fast_button = ( Texture2D ) Resources.Load( "LevelGUI/fast_on_button", typeof ( Texture2D ) );
						}	else	{
							Time.timeScale = 1;
							txtr_fast_button = ( Texture2D ) Resources.Load( "LevelGUI/fast_button", typeof ( Texture2D ) );
						}
					}	else	if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
						Time.timeScale = 1;
						txtr_fast_button = ( Texture2D ) Resources.Load( "LevelGUI/fast_button", typeof ( Texture2D ) );
						if( !touch_ctrl.NotVisibleNotify() )	{
							touch_ctrl.StartWndNotifyInsuffRes( "IR_notify_fast_button" );
						}
					}
				}
			}
			
			// Pause button, checked even while paused.
			if( Input.mousePosition.x > Screen.width * 0.262f && 
				Input.mousePosition.x < Screen.width * 0.315f && 
				Input.mousePosition.y > Screen.height * 0.93f )	{
				AudioManager.PlaySound( "click" );
				touch_ctrl.MenuPause( true, true );
			}
			
			// Any release stops the panel drag and cancels a long-press sell in progress, removing
			// its indicator.
			fl_next_wave_visual = false;
			if( fl_dis_tower == true )	{
				fl_dis_tower = false;
				towerDis = null;
				if( DisTowInd != null )	{
					Destroy( DisTowInd );
				}
			}
			
			// An armed ability fires on release anywhere except back over its own icon, which
			// cancels it. The target point is moved up Screen.width*0.075 px before casting into
			// the scene, so the effect lands above the finger where OnGUI draws the drag icon.
			if(	fl_treasury_run == true )	{
				Vector2 v2_mouse_position = Input.mousePosition;
				if( ClickIndicator( Input.mousePosition, "treasury" ) )	{
					fl_treasury_run = false;
					TextureTreasury = ( Texture2D ) Resources.Load( "LevelGUI/coins_icon", typeof ( Texture2D ) );
				}	else	{
					AudioManager.PlaySound( "coins" );
					// The 100 resource is added only when DeductGoldenBarsVal returns true; the
					// treasury object is spawned in both cases.
					if( GameControl.DeductGoldenBarsVal( ConvertCost, false ) )	{
						GameControl.AddResourceVal( 100 );
					}
					v2_mouse_position.y = v2_mouse_position.y + Screen.width * 0.075f;
					Ray ray = Camera.main.ScreenPointToRay(v2_mouse_position);
					RaycastHit hit;
					Physics.Raycast(ray, out hit);
					// Only the hit's x and z are used; the spawned object is always placed at y 1.
					Vector3 spawnPos = new Vector3(hit.point.x, 1, hit.point.z);
					Instantiate( TreasuryPrefab, spawnPos, Quaternion.identity );
					fl_treasury_run = false;
					TextureTreasury = ( Texture2D ) Resources.Load( "LevelGUI/coins_icon", typeof ( Texture2D ) );
				}
			}

			// Lightning release: spend a free charge if there is one, otherwise deduct gold, then
			// strike and start the reload.
			if(	fl_lighting_run == true )	{
				Vector2 v2_mouse_position = Input.mousePosition;
				if( ClickIndicator( Input.mousePosition, "lightning" ) )	{
					fl_lighting_run = false;
					TextureLightning = ( Texture2D ) Resources.Load( "LevelGUI/lightning_icon", typeof ( Texture2D ) );
				}	else	{
					AudioManager.PlaySound( "lightning" );
					if( GameControl.LightningCounter > 0 )	{
						GameControl.LightningCounter--;
					}	else	{
						GameControl.DeductGoldenBarsVal( LightingCost, false );
					}
					v2_mouse_position.y = v2_mouse_position.y + Screen.width * 0.075f;
					Ray ray = Camera.main.ScreenPointToRay(v2_mouse_position);
					RaycastHit hit;
					Physics.Raycast(ray, out hit);
					Vector3 spawnPos = new Vector3(hit.point.x, 1, hit.point.z);
					Instantiate(LightningPrefab, spawnPos, Quaternion.identity);
					// Starting the reload: Update counts ToReloadTaimLightning down while
					// flag_pause_indicator_lighting is set, then restores LightningReady and
					// slides the icon back.
					GameControl.ToReloadTaimLightning = GameControl.ReloadTaimLightning;
					GameControl.LightningReady = false;
					fl_lighting_run = false;
					TextureLightning = ( Texture2D ) Resources.Load( "LevelGUI/lightning_icon", typeof ( Texture2D ) );
					flag_pause_indicator_lighting = true;
					// Park the icon here only when no slide is running; a running HUD slide reads
					// the reload flag and parks it itself.
					if( !visibleUIRoutine && !visibleLightingRoutine )	{
						StartCoroutine( VisibleLightingRoutine( false  ) );
					}
				}
			}
			
			// Cannon release, the same steps as lightning with the cannon counter, price, prefab
			// and reload.
			if(	fl_cannon_run == true )	{
				Vector2 v2_mouse_position = Input.mousePosition;
				if( ClickIndicator( Input.mousePosition, "cannon" ) )	{
					fl_cannon_run = false;
					TextureCannon = ( Texture2D ) Resources.Load( "LevelGUI/boomb_icon", typeof ( Texture2D ) );
				}	else	{
					AudioManager.PlaySound( "cannon" );
					if( GameControl.CannonCounter > 0 )	{
						GameControl.CannonCounter--;
					}	else	{
						GameControl.DeductGoldenBarsVal( CannonCost, false );
					}
					v2_mouse_position.y = v2_mouse_position.y + Screen.width * 0.075f;
					Ray ray = Camera.main.ScreenPointToRay(v2_mouse_position);
					RaycastHit hit;
					Physics.Raycast(ray, out hit);
					Vector3 spawnPos = new Vector3(hit.point.x, 1, hit.point.z);
					Instantiate( CannonPrefab, spawnPos, Quaternion.identity );
					GameControl.ToReloadTaimCannon = GameControl.ReloadTaimCannon;
					GameControl.CannonReady = false;
					fl_cannon_run = false;
					TextureCannon = ( Texture2D ) Resources.Load( "LevelGUI/boomb_icon", typeof ( Texture2D ) );
					flag_pause_indicator_cannon = true;
					if( !visibleUIRoutine && !visibleCannonRoutine )	{
						StartCoroutine( VisibleCannonRoutine( false  ) );
					}
				}
			}
		}
		
		
		
		// Bonus sweep: an overlap sphere of infinite radius at the origin returns every collider.
		// Each "Bonus"-tagged clone with a known name becomes a 10-value popup of its type, 0.5 to
		// the left, and is destroyed. Other "Bonus" objects are left alone.
		if( flag_free_crystal == true )	{
			flag_free_crystal = false;
			Collider[] c_arr = Physics.OverlapSphere( new Vector3( 0, 0, 0 ), float.PositiveInfinity );
			for( int i = 0; i < c_arr.Length; i ++ )	{
				if( c_arr[i].tag == "Bonus" )	{
					Vector3 v3_bonus_pos = new Vector3( c_arr[i].gameObject.transform.position.x - 0.5f , c_arr[i].gameObject.transform.position.y, c_arr[i].gameObject.transform.position.z );
					if( c_arr[i].name == "Pouch(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Pouch );
						Destroy( c_arr[i].gameObject );
					}
					if( c_arr[i].name == "Feather(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Feather );
						Destroy( c_arr[i].gameObject );
					}
					if( c_arr[i].name == "Crystal(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Crystal );
						Destroy( c_arr[i].gameObject );
					}
					if( c_arr[i].name == "Gear(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Gear );
						Destroy( c_arr[i].gameObject );
					}
					if( c_arr[i].name == "Barrel(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Barrel );
						Destroy( c_arr[i].gameObject );
					}
					if( c_arr[i].name == "Spring(Clone)" )	{
						OnResource( 10, v3_bonus_pos, _BonusType.Spring );
						Destroy( c_arr[i].gameObject );
					}
				}
			}
		}
	
		//BuildManager.numberCrystal != 0 - drag&drop
		if( BuildManager.numberCrystal != 0 )	{
			int id_tower = 0;
			// Id of the placed tower under the pointer, or 0 for none.
			id_tower = GameControl.GetTowerProtocolID( Input.mousePosition );
			bool flag_upgrade_tower = GameControl.CheckTowerToUpgrade( id_tower );
			if (id_tower != 0 && BuildManager.GetBuildInfo() != null && flag_upgrade_tower )	{
				bool	flag_set_tower = false;
				
				// Hovered id → next tier, the same links as the unpruned arr_tower_build.
				// build_current_tower_id stops the drag from being restarted every frame with the
				// same tower.
				switch ( id_tower )
				{
				case 1:
					if( BuildManager.build_current_tower_id != 7)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[7] );
						BuildManager.build_current_tower_id = 7;
						flag_set_tower = true;
					}
					break;
				case 7:
					if( BuildManager.build_current_tower_id != 13)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[13] );
						BuildManager.build_current_tower_id = 13;
						flag_set_tower = true;
					}
					break;
				// At a fork the dragged slot picks the branch: over 13, slot 3 gives 19 and any
				// other slot 20. The forks at 14..18 test slots 1, 1, 5, 4 and 5.
				case 13:
					if( BuildManager.numberCrystal == 3 )
					{
						if( BuildManager.build_current_tower_id != 19)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[19] );
							BuildManager.build_current_tower_id = 19;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 20)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[20] );
							BuildManager.build_current_tower_id = 20;
							flag_set_tower = true;
						}
					}
					break;
				case 19:
					if( BuildManager.build_current_tower_id != 31)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[31] );
						BuildManager.build_current_tower_id = 31;
						flag_set_tower = true;
					}
					break;
				case 20:
					if( BuildManager.build_current_tower_id != 32)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[32] );
						BuildManager.build_current_tower_id = 32;
						flag_set_tower = true;
					}
					break;
				case 2:
					if( BuildManager.build_current_tower_id != 8)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[8] );
						BuildManager.build_current_tower_id = 8;
						flag_set_tower = true;
					}
					break;
				case 8:
					if( BuildManager.build_current_tower_id != 14)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[14] );
						BuildManager.build_current_tower_id = 14;
						flag_set_tower = true;
					}
					break;
				case 14:
					if( BuildManager.numberCrystal == 1 )
					{
						if( BuildManager.build_current_tower_id != 21)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[21] );
							BuildManager.build_current_tower_id = 21;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 22)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[22] );
							BuildManager.build_current_tower_id = 22;
							flag_set_tower = true;
						}
					}
					break;
				case 21:
					if( BuildManager.build_current_tower_id != 33)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[33] );
						BuildManager.build_current_tower_id = 33;
						flag_set_tower = true;
					}
					break;
				case 22:
					if( BuildManager.build_current_tower_id != 34)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[34] );
						BuildManager.build_current_tower_id = 34;
						flag_set_tower = true;
					}
					break;
				case 3:
					if( BuildManager.build_current_tower_id != 9)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[9] );
						BuildManager.build_current_tower_id = 9;
						flag_set_tower = true;
					}
					break;
				case 9:
					if( BuildManager.build_current_tower_id != 15)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[15] );
						BuildManager.build_current_tower_id = 15;
						flag_set_tower = true;
					}
					break;
				case 15:
					if( BuildManager.numberCrystal == 1 )
					{
						if( BuildManager.build_current_tower_id != 23)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[23] );
							BuildManager.build_current_tower_id = 23;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 24)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[24] );
							BuildManager.build_current_tower_id = 24;
							flag_set_tower = true;
						}
					}
					break;
				case 23:
					if( BuildManager.build_current_tower_id != 35)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[35] );
						BuildManager.build_current_tower_id = 35;
						flag_set_tower = true;
					}
					break;
				case 24:
					if( BuildManager.build_current_tower_id != 36)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[36] );
						BuildManager.build_current_tower_id = 36;
						flag_set_tower = true;
					}
					break;
				case 4:
					if( BuildManager.build_current_tower_id != 10)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[10] );
						BuildManager.build_current_tower_id = 10;
						flag_set_tower = true;
					}
					break;
				case 10:
					if( BuildManager.build_current_tower_id != 16)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[16] );
						BuildManager.build_current_tower_id = 16;
						flag_set_tower = true;
					}
					break;
				case 16:
					if( BuildManager.numberCrystal == 5 )
					{
						if( BuildManager.build_current_tower_id != 25)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[25] );
							BuildManager.build_current_tower_id = 25;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 26)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[26] );
							BuildManager.build_current_tower_id = 26;
							flag_set_tower = true;
						}
					}
					break;
				case 25:
					if( BuildManager.build_current_tower_id != 37)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[37] );
						BuildManager.build_current_tower_id = 37;
						flag_set_tower = true;
					}
					break;
				case 26:
					if( BuildManager.build_current_tower_id != 38)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[38] );
						BuildManager.build_current_tower_id = 38;
						flag_set_tower = true;
					}
					break;
				case 5:
					if( BuildManager.build_current_tower_id != 11)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[11] );
						BuildManager.build_current_tower_id = 11;
						flag_set_tower = true;
					}
					break;
				case 11:
					if( BuildManager.build_current_tower_id != 17)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[17] );
						BuildManager.build_current_tower_id = 17;
						flag_set_tower = true;
					}
					break;
				case 17:
					if( BuildManager.numberCrystal == 4 )
					{
						if( BuildManager.build_current_tower_id != 27)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[27] );
							BuildManager.build_current_tower_id = 27;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 28)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[28] );
							BuildManager.build_current_tower_id = 28;
							flag_set_tower = true;
						}
					}
					break;
				case 27:
					if( BuildManager.build_current_tower_id != 39)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[39] );
						BuildManager.build_current_tower_id = 39;
						flag_set_tower = true;
					}
					break;
				case 28:
					if( BuildManager.build_current_tower_id != 40)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[40] );
						BuildManager.build_current_tower_id = 40;
						flag_set_tower = true;
					}
					break;
				case 6:
					if( BuildManager.build_current_tower_id != 12)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[12] );
						BuildManager.build_current_tower_id = 12;
						flag_set_tower = true;
					}
					break;
				case 12:
					if( BuildManager.build_current_tower_id != 18)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[18] );
						BuildManager.build_current_tower_id = 18;
						flag_set_tower = true;
					}
					break;
				case 18:
					if( BuildManager.numberCrystal == 5 )
					{
						if( BuildManager.build_current_tower_id != 29)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[29] );
							BuildManager.build_current_tower_id = 29;
							flag_set_tower = true;
						}
					}	else
					{
						if( BuildManager.build_current_tower_id != 30)
						{
							BuildManager.BuildTowerDragNDrop( buildableTower[30] );
							BuildManager.build_current_tower_id = 30;
							flag_set_tower = true;
						}
					}
					break;
				case 29:
					if( BuildManager.build_current_tower_id != 41)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[41] );
						BuildManager.build_current_tower_id = 41;
						flag_set_tower = true;
					}
					break;
				case 30:
					if( BuildManager.build_current_tower_id != 42)
					{
						BuildManager.BuildTowerDragNDrop( buildableTower[42] );
						BuildManager.build_current_tower_id = 42;
						flag_set_tower = true;
					}
					break;
				}
				
				// After a swap nothing stays selected, so the bottom row goes back to base icons.
				if( flag_set_tower )	{
					currentSelectedTower = null;
				}
			}	else
			if( BuildManager.build_current_tower_id > 6 )	{
				BuildManager.build_current_tower_id = 0;
				
				switch(BuildManager.numberCrystal)
				{
				case 1:
					BuildManager.BuildTowerDragNDrop( buildableTower[1] );
					BuildManager.build_current_tower_id = 1;
					break;
				case 2:
					BuildManager.BuildTowerDragNDrop( buildableTower[2] );
					BuildManager.build_current_tower_id = 2;
					break;
				case 3:
					BuildManager.BuildTowerDragNDrop( buildableTower[3] );
					BuildManager.build_current_tower_id = 3;
					break;
				case 4:
					BuildManager.BuildTowerDragNDrop( buildableTower[4] );
					BuildManager.build_current_tower_id = 4;
					break;
				case 5:
					BuildManager.BuildTowerDragNDrop( buildableTower[5] );
					BuildManager.build_current_tower_id = 5;
					break;
				case 6:
					BuildManager.BuildTowerDragNDrop( buildableTower[6] );
					BuildManager.build_current_tower_id = 6;
					break;
				}
				currentSelectedTower = null;
			}
		}
		
		// Icon animation per slot. The lerp factor 20*deltaTime is about 0.33 at 60 fps, so an
		// icon covers a third of its remaining distance each frame.
		for( int i = 0; i <= 5; i ++ )	{
			if( n_state_tower_icon[i] == 1 )	{
				if( VisibleTower[i] )	{
					// State 1 returns to rest only while the slot is offered, and becomes state 0
					// once within 0.5 px.
					TowerY[i] = Mathf.Lerp( TowerY[i], StartTowerY, 20 * Time.deltaTime );
					
					if( TowerY[i] >= StartTowerY - 0.5f && TowerY[i] <= StartTowerY + 0.5f )	{
						n_state_tower_icon[i] = 0;
					}
				}
			}	else
			if( n_state_tower_icon[i] == 2 )	{
				if( !VisibleTower[i] )	{
					TowerY[i] = Mathf.Lerp( TowerY[i], EndTowerY, 20 * Time.deltaTime );
				}
			}	else
			if( n_state_tower_icon[i] == 3 )	{
				// State 3 stays raised while this slot is the one being dragged; once the drag
				// ends, it switches to 1 and comes back down.
				if( BuildManager.numberCrystal == i + 1 )	{
					TowerY[i] = Mathf.Lerp( TowerY[i], UpTowerY, 20 * Time.deltaTime );
				}	else	{
					n_state_tower_icon[i] = 1;
				}
			}	else
			if( n_state_tower_icon[i] == 0 )	{
				// State 0 pins the icon at rest and marks it offered.
				TowerY[i] = StartTowerY;
				VisibleTower[i] = true;
			}	else	{
				Debug.LogError( "state tower icon out of range" );
			}
		}
		
		// Dragging down opens the panel: distance is the start y minus the current y, both
		// bottom-up. It never goes negative and is capped at a quarter of the width, 256 px on a
		// 1024-wide screen.
		if( fl_next_wave_visual == true )	{
			Next_Wave_Y = start_y_pos - Input.mousePosition.y;
			if( Next_Wave_Y < 0 )	{
				Next_Wave_Y = 0;
			}
			if( Next_Wave_Y > (Screen.width*0.25) )	{
				Next_Wave_Y = ( Screen.width*0.25f );
			}
			
			prev_Next_Wave_Y = Next_Wave_Y;
		}
		// Open time counts from the press because prev is copied every dragged frame. After
		// release the count keeps running while the panel holds still, so a quick flick still
		// closes 0.7 s after it opened.
		if( Next_Wave_Y == prev_Next_Wave_Y && Next_Wave_Y != 0 )	{
			freeze_taim_next_wave = freeze_taim_next_wave + Time.deltaTime;
		}
		// Closes at 15*deltaTime of the remaining gap per frame; only a new press resets the
		// timer.
		if( freeze_taim_next_wave > 0.7f && !fl_next_wave_visual )	{
			Next_Wave_Y = Mathf.Lerp( Next_Wave_Y, 0, 15 * Time.deltaTime );
		}
		
		// A long press held 1.5 s sells the tower and removes the indicator. It also counts toward
		// achievement 25, which is submitted and flagged at the tenth sale so counting stops.
		if( fl_dis_tower == true )	{
			taim_dis_tower = taim_dis_tower + Time.deltaTime;
			if( taim_dis_tower > 1.5f )	{
				towerDis.SellWithCrystal();
				if( DisTowInd != null )	{
					Destroy( DisTowInd );
				}
				
				if( !social_network.GetFlagAchivmentID( 25 ) )	{
					GameControl.n_inc_counter_dis_tower++;
					if( GameControl.n_inc_counter_dis_tower >= 10 )	{
						social_network.SubmitAchievement( 25, -1 );
						social_network.SetFlagAchivmentID( 25, true );
					}
				}
				fl_dis_tower = false;
			}
		}
		
		// Reload countdown on scaled deltaTime, so fast-forward shortens it and it stops once the
		// game ends. Ready is set as soon as it reaches 0. The icon slide waits until no other
		// slide is running, checking again each frame, and only then clears the reload flag.
		if( flag_pause_indicator_lighting && GameControl.gameState != _GameState.Ended )	{
			GameControl.ToReloadTaimLightning = GameControl.ToReloadTaimLightning - Time.deltaTime;
			if( GameControl.ToReloadTaimLightning <= 0 )	{
				GameControl.LightningReady = true;
				if( !visibleUIRoutine && !visibleLightingRoutine )	{
					flag_pause_indicator_lighting = false;
					StartCoroutine( VisibleLightingRoutine( true  ) );
				}
			}
		}
		
		// Cannon reload, the same as lightning.
		if( flag_pause_indicator_cannon && GameControl.gameState != _GameState.Ended )	{
			GameControl.ToReloadTaimCannon = GameControl.ToReloadTaimCannon - Time.deltaTime;
			if( GameControl.ToReloadTaimCannon <= 0 )	{
				GameControl.CannonReady = true;
				if( !visibleUIRoutine && !visibleCannonRoutine )	{
					flag_pause_indicator_cannon = false;
					StartCoroutine( VisibleCannonRoutine( true  ) );
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the drag build on release, after Update, so Update's release checks still saw
	/// numberCrystal as non-zero this frame.
	/// </summary>
	void	LateUpdate()	{
		if(Input.GetMouseButtonUp(0) && TouchControl.GetWndFreeStatus() && flag_visible_or_hide_ui ) 
		{
			BuildManager.numberCrystal = 0;
			BuildManager.ClearBuildInfo();
		}
	}
	
	/// <summary>
	/// Passes the pointer to the selected tower; currentSelectedTower must be set.
	/// </summary>
	void CheckForTarget()
	{
		currentSelectedTower.CheckForTarget(Input.mousePosition);
	}
	
	#region Indicator Location
	/// <summary>
	/// True when a bottom-up point lies on any HUD area: the two strips, the build list, the tower
	/// panel, or a pie button.
	/// </summary>
	public bool IsCursorOnUI(Vector3 point)
	{
		Rect rect = new Rect(0,0,0,0);
		
		rect = topPanelRect;
		// The rects are stored in GUI coordinates with y from the top, so each is flipped first:
		// y' = H - y - height. On a 768 px screen the top strip (y -3, height 28) becomes y
		// 743..771. Unset zero-size rects contain no point.
		rect.y = Screen.height - rect.y - rect.height;
		if (rect.Contains(point)) return true; // score meter
		
		rect = bottomPanelRect;
		rect.y = Screen.height - rect.y - rect.height;
		if (rect.Contains(point)) return true; // attrib meter
		
		rect = buildListRect;
		rect.y = Screen.height - rect.y - rect.height;
		if (rect.Contains(point)) return true; // dragNdrop build list
		
		rect = towerUIRect;
		rect.y = Screen.height - rect.y - rect.height;
		if (rect.Contains(point)) return true; // selected tower info
		
		// Pie buttons, including the close button stored last.
		for (int i=0; i<scatteredRectList.Length; i++)
		{
			rect = scatteredRectList[i];
			rect.y = Screen.height - rect.y - rect.height;
			if (rect.Contains(point)) return true; // any scattered controls
		}
		
		return false;
	}
	
	/// <summary>
	/// Drops the hit area of a closed PointNBuild menu: the pie list for Pie, buildListRect for the
	/// other layouts. A DragNDrop strip is left as it is.
	/// </summary>
	void ClearBuildListRect()
	{
		if (buildMode == _BuildMode.PointNBuild )
		{
			if (buildMenuType == _BuildMenuType.Pie )
			{
				scatteredRectList = new Rect[0];
			}
			else
			{
				buildListRect = new Rect(0,0,0,0);
			}
		}
	}
	
	/// <summary>
	/// Fixed layout: one 53 px cell per buildable tower plus one for the close button. Example: 3
	/// towers give 4*53+3 = 215 px.
	/// </summary>
	void InitBuildListRect()
	{
		if (buildMode == _BuildMode.PointNBuild )
		{
			if (buildMenuType == _BuildMenuType.Fixed ) 
			{
				int bW = 50; int bH = 50; int bX = 0; int bY = Screen.height - bH - 6 - (int)bottomPanelRect.height;
				int width = (currentBuildList.Length+1) * (bW + 3);
				buildListRect = new Rect(bX, bY, width + 3, bH + 6);
			}
		}
	}

	/// <summary>
	/// Spreads num button centres along an arc around pos and returns them in order; num 0 gives an
	/// empty array.
	/// </summary>
	public Vector2[] GetPieMenuPos(int num, Vector3 pos, int size) 
	{
		// The radius grows with the count so neighbours stay apart: 3 buttons of size 50 give
		// 3*50*1.8/(2π) ≈ 43 px.
		float r = num * size * 1.8f / (2 * Mathf.PI); // this is the radius, adjust const factor for space between buttons
		Vector2[] pts = new Vector2[num];
		// Integer division before the float: 3 buttons step 100 degrees and 4 buttons step 66
		// instead of 66.7. The steps start from 1.3962634 rad and add up to about 200 degrees.
		float incr = 200/Mathf.Max(1,num-1);
		for (int i=0; i < num; i++) {
			float x = pos.x + r * Mathf.Sin(1.3962634f + i * incr * (Mathf.PI / 180));
			float y = pos.y + r * -Mathf.Cos(1.3962634f + i * incr * (Mathf.PI / 180));
			pts[i] = new Vector2(x,y);
		}
		return pts;
	}
	#endregion
	
	#region GUI in Game Screen
	/// <summary>
	/// Redraws the whole HUD from shared state. Unity calls OnGUI for every GUI event, so the popup
	/// lerps and bonus crediting inside it advance once per call, not once per frame.
	/// </summary>
	void	OnGUI()
	{
		// Device and aspect corrections are recomputed every call, so a change in resolution is
		// picked up at once.
		if( touch_ctrl.GetNameDevice() == "iPhone5" )	{
			f_koef_iphone5 = -10;
		}	else	{
			f_koef_iphone5 = 0;
		}
		
		// Aspect steps: the higher GetResolutionDevice() is, the larger the offset, up to 1.898.
		// Above that the previous value is kept.
		if( touch_ctrl.GetResolutionDevice() <= 1.11f )	{
			f_koef_gr_indicator = 0;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.27f )	{
			f_koef_gr_indicator = 0.05f;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.343f )	{
			f_koef_gr_indicator = 0.1f;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.432f )	{
			f_koef_gr_indicator = 0.125f;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.51f )	{
			f_koef_gr_indicator = 0.15f;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.71f )	{
			f_koef_gr_indicator = 0.175f;
		}	else
		if( touch_ctrl.GetResolutionDevice() <= 1.898f )	{
			f_koef_gr_indicator = 0.25f;
		}
		
		// On iPhone5 this fixed value overrides the aspect step.
		if( f_koef_iphone5 != 0 )	{
			f_koef_gr_indicator = 0.4f;
		}
		
		// Draw order and skin for every control below; the pause button follows, riding the top
		// slide offset.
		GUI.depth = 100;
		GUI.skin = skin;
		
		//----------------- верхняя кнопка Pause -----------------
		GUI.DrawTexture( new Rect( (float)(Screen.width - Screen.width * 0.072 * 10.26), (Screen.height-Screen.height*0.0959f*10.25f) + ( f_hide_gui_to_top ), (float)( Screen.width * 0.052 ), (float)( Screen.width * 0.052 ) ), txtr_pause_button );
		
		//----------------- верхняя кнопка Fast -----------------
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
			// The fast button is drawn only outside game_type 3 and the first map; the Update
			// click test uses the same area.
			GUI.DrawTexture( new Rect( ( Screen.width * 0.32f ), (Screen.height-Screen.height*0.0959f*10.25f) + ( f_hide_gui_to_top ), (float)( Screen.width * 0.052 ), (float)( Screen.width * 0.052 ) ), txtr_fast_button );
		}
		
		// Current offset into a digit strip, reused by every counter below.
		float	n_number_picture_font;
		
		//количество монет, которое выпадает при убийстве
		if( flag_get_coin_anim )	{
			// Pool pass: skip free slots and advance each live popup one step.
			for( int i = 0; i < array_get_coin_anim.Length; i ++ )	{
				if( array_get_coin_anim[i].value_get_coin_anim == -1)
				{
					continue;
				}
				
				if( array_get_coin_anim[i].bt_bonus != _BonusType.Null )	{
					// Second bonus phase: fly toward the end point at 1.2 times the frozen
					// deltaTime.
					if(array_get_coin_anim[i].bonus_flag_end_animation)	{
						array_get_coin_anim[i].rect_bonus.x = Mathf.Lerp( array_get_coin_anim[i].rect_bonus.x, array_get_coin_anim[i].bonus_v2_end_animation.x, 1.2f * array_get_coin_anim[i].update_time );
						array_get_coin_anim[i].rect_bonus.y = Mathf.Lerp( array_get_coin_anim[i].rect_bonus.y, array_get_coin_anim[i].bonus_v2_end_animation.y, 1.2f * array_get_coin_anim[i].update_time );
						
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Pouch)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureTishina[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Feather)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureZamedlenie[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Crystal)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureMolniy[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Gear)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureBallista[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Barrel)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TexturePushka[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Spring)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureKotel[0] );
						}
						
						// Within 25.5 px of the end height, credit one item of this type to
						// GameControl, free the slot, and check whether any slot is still busy.
						if( array_get_coin_anim[i].rect_bonus.y >= ( array_get_coin_anim[i].bonus_v2_end_animation.y - 25.5f ) )	{
							if(array_get_coin_anim[i].bt_bonus == _BonusType.Pouch)	{
								GameControl.AddNumberPouch();
							}	else if(array_get_coin_anim[i].bt_bonus == _BonusType.Feather)	{
								GameControl.AddNumberFeather();
							}	else if(array_get_coin_anim[i].bt_bonus == _BonusType.Crystal)	{
								GameControl.AddNumberCrystal();
							}	else if(array_get_coin_anim[i].bt_bonus == _BonusType.Gear)	{
								GameControl.AddNumberGear();
							}	else if(array_get_coin_anim[i].bt_bonus == _BonusType.Barrel)	{
								GameControl.AddNumberBarrel();
							}	else if(array_get_coin_anim[i].bt_bonus == _BonusType.Spring)	{
								GameControl.AddNumberSpring();
							}
							
							array_get_coin_anim[i].bonus_flag_end_animation = false;
							array_get_coin_anim[i].value_get_coin_anim = -1;
							array_get_coin_anim[i].bt_bonus = _BonusType.Null;
							flag_get_coin_anim = false;
							
							for( int j = 0; j < array_get_coin_anim.Length; j ++ )	{
								if( array_get_coin_anim[j].value_get_coin_anim != -1 )	{
									flag_get_coin_anim = true;
									break;
								}	
							}
							// If OnResource found the pool full, give it this freed slot.
							if(n_next_coin_anim == -1)	{
								n_next_coin_anim = i;
							}
						}
					}	else	{
						// First bonus phase: rise to the target height, then move to the fly phase
						// once within 0.5 px.
						array_get_coin_anim[i].rect_bonus.y = Mathf.Lerp( array_get_coin_anim[i].rect_bonus.y, array_get_coin_anim[i].animation, 1.2f * array_get_coin_anim[i].update_time );
						
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Pouch)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureTishina[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Feather)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureZamedlenie[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Crystal)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureMolniy[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Gear)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureBallista[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Barrel)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TexturePushka[0] );
						}	else
						if(array_get_coin_anim[i].bt_bonus == _BonusType.Spring)	{
							GUI.DrawTexture( array_get_coin_anim[i].rect_bonus, TextureKotel[0] );
						}
						
						if( array_get_coin_anim[i].rect_bonus.y <= ( array_get_coin_anim[i].animation + 0.5f ) )	{
							array_get_coin_anim[i].bonus_flag_end_animation = true;
						}
					}
				}	else	{
					// Coin popups rise at 1.5 times the frozen deltaTime; both digits copy the
					// coin's y, so the number rises with it.
					array_get_coin_anim[i].rect_coin.y = Mathf.Lerp( array_get_coin_anim[i].rect_coin.y, array_get_coin_anim[i].animation, 1.5f * array_get_coin_anim[i].update_time );
					array_get_coin_anim[i].rect_num2.y = array_get_coin_anim[i].rect_num1.y = array_get_coin_anim[i].rect_coin.y;
					GUI.DrawTexture( array_get_coin_anim[i].rect_coin, TextureCoin ) ;
					GUI.DrawTextureWithTexCoords( array_get_coin_anim[i].rect_num2, txtr_font_gold, new Rect( array_get_coin_anim[i].f_text_num2, 0, 0.1f, 1f ), true );
					// The tens digit is drawn only for amounts of two digits.
					if( array_get_coin_anim[i].value_get_coin_anim >= 10 || array_get_coin_anim[i].value_get_coin_anim <= -10 )	{
						GUI.DrawTextureWithTexCoords( array_get_coin_anim[i].rect_num1, txtr_font_gold, new Rect( array_get_coin_anim[i].f_text_num1, 0, 0.1f, 1f ), true );
					}
					// A coin slot frees itself within 0.5 px of its target height.
					if( array_get_coin_anim[i].rect_coin.y <= ( array_get_coin_anim[i].animation + 0.5f ) )	{
						array_get_coin_anim[i].value_get_coin_anim = -1;
						flag_get_coin_anim = false;
						for( int j = 0; j < array_get_coin_anim.Length; j ++ )	{
							if( array_get_coin_anim[j].value_get_coin_anim != -1 )	{
								flag_get_coin_anim = true;
								break;
							}	
						}
						if(n_next_coin_anim == -1)	{
							n_next_coin_anim = i;
						}
					}
				}
			}
		}
		
		// Cleared each call so the hover tips in the menus reflect only this call's controls.
		GUI.tooltip = string.Empty;
		
		//--------------- Others Function --------------
		BuildMenuAllTowersFix();//построек всех башен
		//----------------------------------------------------
		
		//----------- package --------------
		Rect rect_box_big = new Rect( 0, ( Screen.height * 0.948f ), (float)( Screen.width * 0.035 ), (float)( Screen.width * 0.030 * 1.15f ) );
		// rect_box_big is a scratch digit rect shared by every counter below; each block sets the
		// fields it needs. The bottom tower row was drawn by the call just above.
		Rect rect_box_big_1 = new Rect( 0, ( Screen.height * 0.948f ), (float)( Screen.width * 0.035 ), (float)( Screen.width * 0.030 * 1.15f ) );
		
		//----------------- горизонтальные индикаторы вверху -----------------
		GUI.DrawTexture( new Rect( (float)(Screen.width - Screen.width * 0.072 * 3.05), ( Screen.height-Screen.height*0.0959f*10.38f ) + f_hide_indicator_golden_bars, (float)( Screen.width * 0.033 ), (float)( Screen.width * 0.033 ) ), txtr_market_plus );
		// Golden-bar counter at top right, moved by f_hide_indicator_golden_bars; the market
		// button drawn before it sits on the same offset as its ClickIndicator box.
		GUI.DrawTexture( new Rect( (float)(Screen.width - Screen.width * 0.072 * 2.62), ( Screen.height-Screen.height*0.0959f*10.42f ) + f_hide_indicator_golden_bars, (float)( Screen.width * 0.179 ), (float)( Screen.width * 0.038 ) ), txtr_frame_big );
		
		// Digit boxes for the amount begin at 80% of the width.
		GUI.DrawTexture( new Rect( (float)(Screen.width - Screen.width * 0.072 * 1), ( Screen.height-Screen.height*0.0959f*10.6f ) + f_hide_indicator_golden_bars, (float)( Screen.width * 0.063 ), (float)( Screen.width * 0.063 ) ), txtr_gold_bars );
		
		// Each digit cell is Screen.width*0.0205 wide.
		rect_box_big.x = ( Screen.width * 0.8f );
		rect_box_big.y = ( Screen.height * 0.011f ) + f_hide_indicator_golden_bars;
		rect_box_big.width = ( Screen.width * 0.02f );
		rect_box_big.height = ( Screen.width * 0.024f );
		
		float	f_gold_b = GameControl.GetGoldenBarsVal();
		
		int n_gold_b_val;
		// Number of digits, from 1 to 5.
		if( f_gold_b < 10 )	{
			n_gold_b_val = 1;
		}	else if( f_gold_b < 100 )	{
			n_gold_b_val = 2;
		}	else if( f_gold_b < 1000 )	{
			n_gold_b_val = 3;
		}	else if( f_gold_b < 10000 )	{
			n_gold_b_val = 4;
		}	else	{
			n_gold_b_val = 5;
		}
		
		// Right-align by starting one cell further right for each missing digit: 1 digit adds 4
		// cells (0.082) and 5 digits add none.
		if( n_gold_b_val == 1 )	{
			rect_box_big.x += ( Screen.width * 0.082f );
		}	else	if( n_gold_b_val == 2 )	{
			rect_box_big.x += ( Screen.width * 0.0615f );
		}	else	if( n_gold_b_val == 3 )	{
			rect_box_big.x += ( Screen.width * 0.041f );
		}	else	if( n_gold_b_val == 4 )	{
			rect_box_big.x += ( Screen.width * 0.0205f );
		}
		
		// Zero is drawn as a single 0 in the units cell.
		if( f_gold_b == 0f ){
			n_number_picture_font = 0;
			rect_box_big.x += ( Screen.width * 0.0205f );
			
			GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
		}	else	{
			// Digit i of n uses p = 10^(n-i). The quotient (v - v%p)/p, times 0.1 and reduced mod
			// 1, leaves only its last digit. Example v = 347: i=1 gives 0.295 (3); i=2 gives
			// 34*0.1-0.005 = 3.395, mod 1 = 0.395 (4); i=3 gives 0.697 (7).
			for( int i = 1; i <= n_gold_b_val; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.0205f );
				
				int n_pow = n_gold_b_val - i;
				
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( n_gold_b_val - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					// A middle 0 lands just below 1 (30 gives 2.995, mod 1 = 0.995), so anything
					// above 0.9 is set back to 0.
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		// The second golden-bar counter belongs to the market bar and rides the top edge. It is
		// drawn only where abilities exist and StateIndicator is not 0.
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() && GameControl.StateIndicator != 0 )	{
			// Shown when either ability has no free charges left, or when the treasury is
			// available.
			if( GameControl.CannonCounter <= 0 || GameControl.LightningCounter <= 0 || GameControl.flagTreasury )	{
				GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 7.45 ), ( Screen.height-Screen.height*0.0959f*10.38f ) + f_hide_gui_to_top, (float)( Screen.width * 0.033 ), (float)( Screen.width * 0.033 ) ), txtr_market_plus );
				GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 7.02 ), ( Screen.height-Screen.height*0.0959f*10.42f ) + f_hide_gui_to_top, (float)( Screen.width * 0.179 ), (float)( Screen.width * 0.038 ) ), txtr_frame_big );
				
				GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 5.4 ), ( Screen.height-Screen.height*0.0959f*10.6f ) + f_hide_gui_to_top, (float)( Screen.width * 0.063 ), (float)( Screen.width * 0.063 ) ), txtr_gold_bars );
				
				// Same right-aligned digit layout as the first counter, starting at 48.8% of the
				// width.
				rect_box_big.x = ( Screen.width * 0.488f );
				rect_box_big.y = ( Screen.height * 0.011f ) + f_hide_gui_to_top;
				rect_box_big.width = ( Screen.width * 0.02f );
				rect_box_big.height = ( Screen.width * 0.024f );
				
				f_gold_b = GameControl.GetGoldenBarsVal();
				if( f_gold_b < 10 )	{
					n_gold_b_val = 1;
				}	else if( f_gold_b < 100 )	{
					n_gold_b_val = 2;
				}	else if( f_gold_b < 1000 )	{
					n_gold_b_val = 3;
				}	else if( f_gold_b < 10000 )	{
					n_gold_b_val = 4;
				}	else	{
					n_gold_b_val = 5;
				}
				
				if( n_gold_b_val == 1 )	{
					rect_box_big.x += ( Screen.width * 0.082f );
				}	else	if( n_gold_b_val == 2 )	{
					rect_box_big.x += ( Screen.width * 0.0615f );
				}	else	if( n_gold_b_val == 3 )	{
					rect_box_big.x += ( Screen.width * 0.041f );
				}	else	if( n_gold_b_val == 4 )	{
					rect_box_big.x += ( Screen.width * 0.0205f );
				}
				
				if( f_gold_b == 0f ){
					n_number_picture_font = 0;
					rect_box_big.x += ( Screen.width * 0.0205f );
					
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}	else	{
					for( int i = 1; i <= n_gold_b_val; i ++ )	{
						rect_box_big.x += ( Screen.width * 0.0205f );
						
						int n_pow = n_gold_b_val - i;
						n_number_picture_font = Mathf.Pow( 10, n_pow );
						if( n_gold_b_val - i != 0 )	{
							n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
							n_number_picture_font = n_number_picture_font % 1;
							if( n_number_picture_font > 0.9f )	{
								n_number_picture_font = 0;
							}
						}	else	{
							n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
						}
						
						GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		//------------------- нижняя панель -----------------------
		GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 7 ), ( Screen.height-Screen.height*0.0959f*0.760f ) + f_hide_gui_to_bottom + f_koef_iphone5, ( Screen.width * 0.187f ), ( Screen.width * 0.045f ) ), txtr_frame_big );
		// Bottom panel: coin and crystal frames with their icons and the shield, shifted by the
		// bottom slide and the iPhone5 correction.
		GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 6.8 ), ( Screen.height-Screen.height*0.0959f*0.850f ) + f_hide_gui_to_bottom + f_koef_iphone5, ( Screen.width * 0.055f ), ( Screen.width * 0.055f ) ), txtr_gold_coins );
		
		GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 9.55 ), ( Screen.height-Screen.height*0.0959f*0.760f ) + f_hide_gui_to_bottom + f_koef_iphone5, ( Screen.width * 0.187f ), ( Screen.width * 0.045f ) ), txtr_frame_big );
		GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 9.41 ), ( Screen.height-Screen.height*0.0959f*1.050f ) + f_hide_gui_to_bottom + f_koef_iphone5, ( Screen.width * 0.059f ), ( Screen.width * 0.059f ) ), txtr_crystal_icon );

		// The shield icon sits between the two bottom frames.
		GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 7.84 ), ( Screen.height-Screen.height*0.0959f*0.680f ) + f_hide_gui_to_bottom + f_koef_iphone5, ( Screen.width * 0.0305f ), ( Screen.width * 0.0305f ) ), txtr_shield_blue );
		
		// game_type 3 adds a small coin frame above the bottom panel, raised further as
		// f_koef_gr_indicator grows.
		if( PlayerPrefs.GetInt("game_type") == 3 )	{
			GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 8.87 ), ( Screen.height-Screen.height*0.0959f*(1.100f + f_koef_gr_indicator) ) + f_hide_gui_to_bottom, ( Screen.width * 0.1350f ), ( Screen.width * 0.031f ) ), txtr_frame_big );
			GUI.DrawTexture( new Rect( (float)( Screen.width - Screen.width * 0.072 * 8.78 ), ( Screen.height-Screen.height*0.0959f*(1.110f + f_koef_gr_indicator) ) + f_hide_gui_to_bottom, ( Screen.width * 0.037f ), ( Screen.width * 0.037f ) ), txtr_gold_coins );
		}
		//------------------- INDICATORS -----------------------
		//--------------------------- treasury ------------------------
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
			// Treasury indicator: icon, price frame, and either the price or a not-built mark.
			f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 3.71f );
			f_indicator_x_cost_frame = ( Screen.width - Screen.width * 0.072f * 4.45f );
			f_indicator_x_cost_gold = ( Screen.width - Screen.width * 0.072f * 3.7f );
			
			f_indicator_x_cost_text = ( Screen.width * 0.675f );
			
			// The icon rides its own offset, so it can slide separately from the frame.
			Rect rect_icon = new Rect( f_indicator_x_icon, ( Screen.height-Screen.height*0.0959f*10.08f ) + f_hide_treasury_to_top, ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
			
			GUI.DrawTexture( rect_icon, TextureTreasury );
			
			GUI.DrawTexture( new Rect( f_indicator_x_cost_frame, 0 + f_hide_treasury_to_top, (float)( Screen.width * 0.103 ), (float)( Screen.width * 0.028 ) ), txtr_frame_small );
			// Treasury shows its price when StateIndicator is 1, 4, 6 or 7; lightning when it is
			// 2, 4, 5 or 7; cannon when it is 3, 5, 6 or 7. Any other value draws the not-built
			// mark.
			if( GameControl.StateIndicator == 1 || GameControl.StateIndicator == 4 || GameControl.StateIndicator == 6 || GameControl.StateIndicator == 7 )	{
				GUI.DrawTexture( new Rect( f_indicator_x_cost_gold, ( Screen.height-Screen.height*0.0959f*10.58f ) + f_hide_treasury_to_top, ( Screen.width * 0.05f ), ( Screen.width * 0.05f ) ), txtr_gold_bars );
				
				rect_box_big.width = ( Screen.width * 0.013f );
				rect_box_big.height = ( Screen.width * 0.0172f );
				rect_box_big.x = f_indicator_x_cost_text;
				rect_box_big.y = ( Screen.height * 0.008f ) + f_hide_treasury_to_top;
				
				// Always three digits, so a price of 50 shows as 050: the hundreds quotient 0
				// gives -0.005, which the 0.9 test leaves as the 0 glyph.
				f_gold_b = ConvertCost;
				
				for( int i = 1; i <= 3; i ++ )	{
					rect_box_big.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_convert_cost_val )	{
						GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}	else	{
				// The not-built mark rides the top edge offset, not the icon's.
				GUI.DrawTexture( new Rect( ( Screen.width * 0.042f ) + f_indicator_x_cost_frame, ( Screen.height * 0.006f ) + f_hide_gui_to_top, ( Screen.width * 0.02f ), ( Screen.width * 0.02f ) ), txtr_not_build_house_on_map );
			}
		}
		//--------------------------- lightring ------------------------
		
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
			f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 2.45f );
			f_indicator_x_cost_frame = ( Screen.width - Screen.width * 0.072f * 3.01f );
			f_indicator_x_cost_gold = ( Screen.width - Screen.width * 0.072f * 2.26f );
			
			// The number's x depends on whether free charges or the price is shown.
			if( GameControl.LightningCounter > 0 )	{
				f_indicator_x_cost_text = ( Screen.width * 0.778f );
			}	else	{
				f_indicator_x_cost_text = ( Screen.width * 0.780f );
			}
			
			Rect rect_icon = new Rect( f_indicator_x_icon, ( Screen.height-Screen.height*0.0959f*10.08f ) + f_hide_lighting_to_top, ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
			
			GUI.DrawTexture( rect_icon, TextureLightning );
			
			GUI.DrawTexture( new Rect( f_indicator_x_cost_frame, 0 + f_hide_gui_to_top, (float)( Screen.width * 0.103 ), (float)( Screen.width * 0.028 ) ), txtr_frame_small );
			// When available, show free charges if there are any, otherwise the gold price.
			if( GameControl.StateIndicator == 2 || GameControl.StateIndicator == 4 || GameControl.StateIndicator == 5 || GameControl.StateIndicator == 7 )	{
				rect_box_big.width = ( Screen.width * 0.013f );
				rect_box_big.height = ( Screen.width * 0.0172f );
				rect_box_big.x = f_indicator_x_cost_text;
				rect_box_big.y = ( Screen.height * 0.008f ) + f_hide_treasury_to_top;
				
				// Free charges are shown as one digit, capped at 9.
				if( GameControl.LightningCounter > 0 )	{
					f_gold_b = GameControl.LightningCounter;
					if( f_gold_b > 9 )	{
						f_gold_b = 9;
					}
					if( f_gold_b < 10 )	{
						n_gold_b_val = 1;
					}	else	{
						n_gold_b_val = 2;
					}
					
					if( n_gold_b_val == 1 )	{
						rect_box_big.x += ( Screen.width * 0.0245f );
					}
					
					for( int i = 1; i <= n_gold_b_val; i ++ )	{
						rect_box_big.x += ( Screen.width * 0.0245f );
						
						int n_pow = n_gold_b_val - i;
						n_number_picture_font = Mathf.Pow( 10, n_pow );
						if( n_gold_b_val - i != 0 )	{
							n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
							n_number_picture_font = n_number_picture_font % 1;
							if( n_number_picture_font > 0.9f )	{
								n_number_picture_font = 0;
							}
						}	else	{
							n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
						}
						
						GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}	else	{
					// Price branch: gold icon plus a price of 1 to 3 digits, right-aligned, red
					// when unaffordable.
					GUI.DrawTexture( new Rect( f_indicator_x_cost_gold, ( Screen.height-Screen.height*0.0959f*10.58f ) + f_hide_gui_to_top, ( Screen.width * 0.05f ), ( Screen.width * 0.05f ) ), txtr_gold_bars );
					
					f_gold_b = LightingCost;
					
					// Prices of 1000 and above still use only three cells.
					if( f_gold_b < 10 )	{
						n_gold_b_val = 1;
					}	else if( f_gold_b < 100 )	{
						n_gold_b_val = 2;
					}	else	{
						n_gold_b_val = 3;
					}
					
					if( n_gold_b_val == 1 )	{
						rect_box_big.x += ( Screen.width * 0.022f );
					}	else	if( n_gold_b_val == 2 )	{
						rect_box_big.x += ( Screen.width * 0.0105f );
					}
					
					for( int i = 1; i <= n_gold_b_val; i ++ )	{
						rect_box_big.x += ( Screen.width * 0.015f );
						
						int n_pow = n_gold_b_val - i;
						n_number_picture_font = Mathf.Pow( 10, n_pow );
						if( n_gold_b_val - i != 0 )	{
							n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
							n_number_picture_font = n_number_picture_font % 1;
							if( n_number_picture_font > 0.9f )	{
								n_number_picture_font = 0;
							}
						}	else	{
							n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
						}
						
						if( flag_min_lighting_cost_val )	{
							GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
						}	else	{
							GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
						}
					}
				}
			}	else	{
				GUI.DrawTexture( new Rect( ( Screen.width * 0.042f ) + f_indicator_x_cost_frame, ( Screen.height * 0.006f ) + f_hide_gui_to_top, ( Screen.width * 0.02f ), ( Screen.width * 0.02f ) ), txtr_not_build_house_on_map );
			}
		}
		//--------------------------- cannon ------------------------
		
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
			// Cannon indicator; same structure as lightning, with the cannon counter, price and
			// red flag.
			f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 1.21f );
			f_indicator_x_cost_frame = ( Screen.width - Screen.width * 0.072f * 1.55f );
			f_indicator_x_cost_gold = ( Screen.width - Screen.width * 0.072f * 0.8f );
			
			if( GameControl.LightningCounter > 0 )	{
				f_indicator_x_cost_text = ( Screen.width * 0.882f );
			}	else	{
				f_indicator_x_cost_text = ( Screen.width * 0.884f );
			}
			
			Rect rect_icon = new Rect( f_indicator_x_icon, ( Screen.height-Screen.height*0.0959f*10.08f ) + f_hide_cannon_to_top, ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
			
			GUI.DrawTexture( rect_icon, TextureCannon );
			
			GUI.DrawTexture( new Rect( f_indicator_x_cost_frame, 0 + f_hide_gui_to_top, (float)( Screen.width * 0.103 ), (float)( Screen.width * 0.028 ) ), txtr_frame_small );
			if( GameControl.StateIndicator == 3 || GameControl.StateIndicator == 5 || GameControl.StateIndicator == 6 || GameControl.StateIndicator == 7 )	{
				rect_box_big.width = ( Screen.width * 0.013f );
				rect_box_big.height = ( Screen.width * 0.0172f );
				rect_box_big.x = f_indicator_x_cost_text;
				rect_box_big.y = ( Screen.height * 0.008f ) + f_hide_treasury_to_top;
				
				if( GameControl.CannonCounter > 0 )	{
					f_gold_b = GameControl.CannonCounter;
					if( f_gold_b > 9 )	{
						f_gold_b = 9;
					}
					if( f_gold_b < 10 )	{
						n_gold_b_val = 1;
					}	else	{
						n_gold_b_val = 2;
					}
					
					if( n_gold_b_val == 1 )	{
						rect_box_big.x += ( Screen.width * 0.0245f );
					}
					
					for( int i = 1; i <= n_gold_b_val; i ++ )	{
						rect_box_big.x += ( Screen.width * 0.0245f );
						
						int n_pow = n_gold_b_val - i;
						n_number_picture_font = Mathf.Pow( 10, n_pow );
						if( n_gold_b_val - i != 0 )	{
							n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
							n_number_picture_font = n_number_picture_font % 1;
							if( n_number_picture_font > 0.9f )	{
								n_number_picture_font = 0;
							}
						}	else	{
							n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
						}
						
						GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}	else	{
					GUI.DrawTexture( new Rect( f_indicator_x_cost_gold, ( Screen.height-Screen.height*0.0959f*10.58f ) + f_hide_gui_to_top, ( Screen.width * 0.05f ), ( Screen.width * 0.05f ) ), txtr_gold_bars );
					
					f_gold_b = CannonCost;
					
					if( f_gold_b < 10 )	{
						n_gold_b_val = 1;
					}	else if( f_gold_b < 100 )	{
						n_gold_b_val = 2;
					}	else	{
						n_gold_b_val = 3;
					}
					
					if( n_gold_b_val == 1 )	{
						rect_box_big.x += ( Screen.width * 0.022f );
					}	else	if( n_gold_b_val == 2 )	{
						rect_box_big.x += ( Screen.width * 0.0105f );
					}
					
					for( int i = 1; i <= n_gold_b_val; i ++ )	{
						rect_box_big.x += ( Screen.width * 0.015f );
						
						int n_pow = n_gold_b_val - i;
						n_number_picture_font = Mathf.Pow( 10, n_pow );
						if( n_gold_b_val - i != 0 )	{
							n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
							n_number_picture_font = n_number_picture_font % 1;
							if( n_number_picture_font > 0.9f )	{
								n_number_picture_font = 0;
							}
						}	else	{
							n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
						}
						
						if( flag_min_cannon_cost_val )	{
							GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
						}	else	{
							GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
						}
					}
				}
			}	else	{
				GUI.DrawTexture( new Rect( ( Screen.width * 0.042f ) + f_indicator_x_cost_frame, ( Screen.height * 0.006f ) + f_hide_gui_to_top, ( Screen.width * 0.02f ), ( Screen.width * 0.02f ) ), txtr_not_build_house_on_map );
			}
		}
		
		if( GameControl.gameType != 3 && !GameControl.GetFirstMap() )	{
			//--------------------- иконки для перетаскивания --------------------------
			if( fl_treasury_run )	{
				// Armed treasury: highlight its icon slot and draw the drag coin just above and
				// left of the finger; GUI y is Screen.height minus mouse y.
				f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 3.71f );
				Rect rect_back = new Rect( f_indicator_x_icon, ( Screen.height - Screen.height * 0.0959f * 10.08f ), ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
				GUI.DrawTexture( rect_back, txtr_trs_lgt_cnn_activ );
				
				// The coin is Screen.width*0.1 square, with its centre 0.05 of the width above the
				// finger.
				Rect	rect_flag = new Rect( Input.mousePosition.x - ( Screen.width * 0.075f ), Screen.height - Input.mousePosition.y - ( Screen.width * 0.100f ), ( Screen.width * 0.100f ), ( Screen.width * 0.100f ) );
				GUI.DrawTexture( rect_flag, TextureDragCoin );
			}
			
			// Armed lightning or cannon: highlight that slot and draw the aim marker.
			if( fl_lighting_run || fl_cannon_run )	{
				Rect	rect_flag = new Rect( 0, 0, 0, 0 );
				
				if( fl_lighting_run )	{
					f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 2.45f );
					rect_flag = new Rect( f_indicator_x_icon, ( Screen.height - Screen.height * 0.0959f * 10.08f ), ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
					GUI.DrawTexture( rect_flag, txtr_trs_lgt_cnn_activ );
				}
				if( fl_cannon_run )	{
					f_indicator_x_icon = ( Screen.width - Screen.width * 0.0845f * 1.21f );
					rect_flag = new Rect( ( Screen.width - Screen.width * 0.0845f * 1.21f ), ( Screen.height - Screen.height * 0.0959f * 10.08f ), ( Screen.width * 0.0845f ), ( Screen.width * 0.0845f ) );
					GUI.DrawTexture( rect_flag, txtr_trs_lgt_cnn_activ );
				}
				
				// Aim marker 0.15 of the width square, centred 0.075 of the width above the
				// finger, the same lift Update gives the strike point.
				rect_flag = new Rect( Input.mousePosition.x - ( Screen.width * 0.075f ), Screen.height - Input.mousePosition.y - ( Screen.width * 0.150f ), ( Screen.width * 0.150f ), ( Screen.width * 0.150f ) );
				GUI.DrawTexture( rect_flag, TextureAim );
			}
		}
		
		//--------------- картинки для надписи next wave -----------------
		if( prev_Wave != SpawnManager.GetCurrentWave() )	{
			// Fetch the creep previews only when the wave number changes.
			Texture_Creep_Next_Wave = SpawnManager.GetNextWaveCreepTexture();
			prev_Wave = SpawnManager.GetCurrentWave();
		}
		
		//---------------------- кнопка старта next wave ---------------
		Rect	rect_next_wave_text = new Rect( ( Screen.width * 0.005f ), Next_Wave_Y + f_hide_gui_to_top, ( Screen.width * 0.250f ), ( Screen.width * 0.250f / 2 ) );
		// Next-wave panel: the label sits at Next_Wave_Y. The background is its own height above,
		// so pulling down reveals it.
		GUI.DrawTexture( rect_next_wave_text, TextureNextWaveTouch );
		
		//background
		rect_next_wave_text = new Rect( ( Screen.width * 0.005f ), ( Next_Wave_Y - ( Screen.width * 0.250f ) ) + f_hide_gui_to_top, ( Screen.width * 0.250f ), ( Screen.width * 0.250f ) );
		// Background square 0.25 of the width, ending where the label starts.
		GUI.DrawTexture( rect_next_wave_text, TextureNextWaveBase );
		
		//картинка для написания набора следующей волны -----------------
		rect_next_wave_text = new Rect( ( Screen.width * 0.0265f ), ( Next_Wave_Y - ( Screen.width * 0.230f ) ), ( Screen.width * 0.095f ), ( Screen.width * 0.095f ) );
		// Creep previews in a 2x2 grid inside the background; they move with Next_Wave_Y but not
		// with the top slide offset.
		if( Texture_Creep_Next_Wave[0] != null )
			GUI.DrawTexture( rect_next_wave_text, Texture_Creep_Next_Wave[0] );
		rect_next_wave_text = new Rect( ( Screen.width * 0.1365f ), ( Next_Wave_Y - ( Screen.width * 0.23f ) ), ( Screen.width * 0.095f ), ( Screen.width * 0.095f ) );
		if( Texture_Creep_Next_Wave[1] != null )
			GUI.DrawTexture( rect_next_wave_text, Texture_Creep_Next_Wave[1] );
		rect_next_wave_text = new Rect( ( Screen.width * 0.0265f ), ( Next_Wave_Y - ( Screen.width * 0.120f ) ), ( Screen.width * 0.095f ), ( Screen.width * 0.095f ) );
		if( Texture_Creep_Next_Wave[2] != null )
			GUI.DrawTexture( rect_next_wave_text, Texture_Creep_Next_Wave[2] );
		rect_next_wave_text = new Rect( ( Screen.width * 0.1365f ), ( Next_Wave_Y - ( Screen.width * 0.120f ) ), ( Screen.width * 0.095f ), ( Screen.width * 0.095f ) );
		if( Texture_Creep_Next_Wave[3] != null )
			GUI.DrawTexture( rect_next_wave_text, Texture_Creep_Next_Wave[3] );
		
		//картинка для написания счётчика следующей волны стоки-
		rect_box_big.width = ( Screen.width * 0.016f );
		// Wave counter "current/total" in black digits, moved with the panel and the device
		// corrections.
		rect_box_big.height = ( Screen.width * 0.02f );
		rect_box_big.x = Screen.width*0.061f;
		rect_box_big.y = ( Screen.height * (0.027f + f_koef_gr_indicator*0.1f) ) + f_hide_gui_to_top + Next_Wave_Y + f_koef_iphone5;
		// Shown 1-based: wave index 0 reads as 1.
		f_gold_b = SpawnManager.GetCurrentWave() + 1;
		
		// One or two digits; two-digit numbers start further left.
		if( f_gold_b < 10 )	{
			n_gold_b_val = 1;
		}	else	{
			n_gold_b_val = 2;
		}
		
		if( n_gold_b_val == 1 )	{
			rect_box_big.x += ( Screen.width * 0.075f );
		}	else	if( n_gold_b_val == 2 )	{
			rect_box_big.x += ( Screen.width * 0.0615f );
		}
		
		// The index is at least 0, so this value is never 0 and the plain digit path below is the
		// one used.
		if( f_gold_b == 0f ){
			n_number_picture_font = 0;
			rect_box_big.x += ( Screen.width * 0.0205f );
			
			GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_black, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
		}	else	{
			for( int i = 1; i <= n_gold_b_val; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.015f );
				
				int n_pow = n_gold_b_val - i;
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( n_gold_b_val - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_black, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//knoppe slash black
		rect_box_big.x += ( Screen.width * 0.011f );
		// Slash glyph after the current wave, slightly wider than a digit.
		rect_box_big.width += ( Screen.width * 0.005f );
		
		GUI.DrawTexture( rect_box_big, txtr_font_slash_black );
		
		//картинка для написания песего счётчика last-шной волны стоки-
		rect_box_big.width = ( Screen.width * 0.016f );
		// The total wave count starts at a fixed x and may take up to 5 digits, without
		// right-alignment.
		rect_box_big.height = ( Screen.width * 0.02f );
		rect_box_big.x = Screen.width*0.163f;
		rect_box_big.y = ( Screen.height * (0.027f + f_koef_gr_indicator*0.1f) ) + f_hide_gui_to_top + Next_Wave_Y + f_koef_iphone5;
		// A total of 0 is drawn as a single 0.
		f_gold_b = SpawnManager.GetTotalWave();
		
		if( f_gold_b < 10 )	{
			n_gold_b_val = 1;
		}	else if( f_gold_b < 100 )	{
			n_gold_b_val = 2;
		}	else if( f_gold_b < 1000 )	{
			n_gold_b_val = 3;
		}	else if( f_gold_b < 10000 )	{
			n_gold_b_val = 4;
		}	else	{
			n_gold_b_val = 5;
		}
		
		if( f_gold_b == 0f ){
			n_number_picture_font = 0;
			rect_box_big.x += ( Screen.width * 0.0205f );
			
			GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_black, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
		}	else	{
			for( int i = 1; i <= n_gold_b_val; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.015f );
				
				int n_pow = n_gold_b_val - i;
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( n_gold_b_val - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_black, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		rect_box_big = new Rect( 0, (Screen.height * 0.948f) + f_hide_gui_to_bottom + f_koef_iphone5, (float)( Screen.width * 0.035 ), ( Screen.width * 0.03f * 1.15f ) );
		// Second scratch rect for the units digit of two-digit item counts.
		rect_box_big_1 = new Rect( 0, (Screen.height * 0.948f) + f_hide_gui_to_bottom + f_koef_iphone5, (float)( Screen.width * 0.035 ), ( Screen.width * 0.03f * 1.15f ) );
		
		//--------------------------- Number Pouch -----------------
		n_gold_b_val = GameControl.GetNumberPouch();
		
		// Owned item counts over each unlocked base slot. A single digit is centred; two digits
		// split into a tens cell and a units cell.
		if( n_gold_b_val > 0 && arr_tower_build[1,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.031f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.016f );
				rect_box_big_1.x = ( Screen.width * 0.046f );
				// Tens by integer division: 14 gives 1, so 0.1-0.005 = 0.095.
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Feather -----------------
		n_gold_b_val = GameControl.GetNumberFeather();
		
		// Feather count over slot 2, using the same layout.
		if( n_gold_b_val > 0 && arr_tower_build[2,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.14f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.125f );
				rect_box_big_1.x = ( Screen.width * 0.155f );
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Crystal -----------------
		n_gold_b_val = GameControl.GetNumberCrystal();
		
		// Crystal count over slot 3.
		if( n_gold_b_val > 0 && arr_tower_build[3,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.244f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.229f );
				rect_box_big_1.x = ( Screen.width * 0.259f );
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Gear -----------------
		n_gold_b_val = GameControl.GetNumberGear();
		
		// Gear count over slot 4, right of the middle gap.
		if( n_gold_b_val > 0 && arr_tower_build[4,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.72f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.705f );
				rect_box_big_1.x = ( Screen.width * 0.735f );
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Barrel -----------------
		n_gold_b_val = GameControl.GetNumberBarrel();
		
		if( n_gold_b_val > 0 && arr_tower_build[5,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.827f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.812f );
				rect_box_big_1.x = ( Screen.width * 0.842f );
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Spring -----------------
		n_gold_b_val = GameControl.GetNumberSpring();
		
		if( n_gold_b_val > 0 && arr_tower_build[6,0] == 1)	{
			if( n_gold_b_val < 10 )	{
				rect_box_big.x = ( Screen.width * 0.931f );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}	else	{
				rect_box_big.x = ( Screen.width * 0.916f );
				rect_box_big_1.x = ( Screen.width * 0.946f );
				n_number_picture_font = (float) ( ( n_gold_b_val - (n_gold_b_val % 10) ) / (10) * 0.1f - 0.005);
				GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				n_number_picture_font = ( n_gold_b_val % 10 * 0.1f - 0.003f );
				GUI.DrawTextureWithTexCoords( rect_box_big_1, txtr_font_white_stroke, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
			}
		}
		
		//--------------------------- Number Resуource -----------------
		rect_box_big.width = ( Screen.width * 0.024f );
		// Resource counter in the bottom panel, 1 to 4 digits, right-aligned.
		rect_box_big.height = ( Screen.width * 0.030f );
		rect_box_big.x = ( Screen.width * 0.536f );
		rect_box_big.y = ( Screen.height * 0.94f ) + f_hide_gui_to_bottom + f_koef_iphone5;
		// Red when below the tower price n_min_resource_val.
		f_gold_b = GameControl.GetResourceVal();
		
		if( f_gold_b < 10 )	{
			n_gold_b_val = 1;
		}	else if( f_gold_b < 100 )	{
			n_gold_b_val = 2;
		}	else if( f_gold_b < 1000 )	{
			n_gold_b_val = 3;
		}	else	{
			n_gold_b_val = 4;
		}
		
		// One cell (0.0253 of the width) further right per missing digit.
		if( n_gold_b_val == 1 )	{
			rect_box_big.x += ( Screen.width * 0.0759f );
		}	else	if( n_gold_b_val == 2 )	{
			rect_box_big.x += ( Screen.width * 0.0506f );
		}	else	if( n_gold_b_val == 3 )	{
			rect_box_big.x += ( Screen.width * 0.0253f );
		}
		
		if( f_gold_b == 0f ){
			n_number_picture_font = 0;
			rect_box_big.x += ( Screen.width * 0.0253f );
			
			GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
		}	else	{
			for( int i = 1; i <= n_gold_b_val; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.0253f );
				
				int n_pow = n_gold_b_val - i;
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( n_gold_b_val - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				// Each digit takes its colour from the affordability flag computed in Update.
				if( flag_min_resource_val )	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}	else	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}
			}
		}
		
		//--------------------------- Number Life -----------------
		rect_box_big.width = ( Screen.width * 0.025f );
		// Life counter, with an enlarge effect when the value changes.
		rect_box_big.height = ( Screen.width * 0.030f );
		rect_box_big.x = ( Screen.width * 0.363f );
		rect_box_big.y = ( Screen.height * 0.94f ) + f_hide_gui_to_bottom + f_koef_iphone5;
		
		// Compared with the last value seen to spot a change.
		f_gold_b = GameControl.GetPlayerLife();
		
		// A change restarts the 0.3 s enlarge.
		if( f_replace_life != f_gold_b )	{
			f_replace_life = f_gold_b;
			time_big_size_life = Time.time;
		}
		
		// Grow the box by 7.5 px and move it 4.5 px up and left while the effect runs.
		if( time_big_size_life != 0 )	{
			rect_box_big.x = rect_box_big.x - 4.5f;
			rect_box_big.y = rect_box_big.y - 4.5f;
			rect_box_big.width = rect_box_big.width + 7.5f;
			rect_box_big.height = rect_box_big.height + 7.5f;
			// After 0.3 s the effect ends and the box returns to normal size.
			if( Time.time - time_big_size_life >= 0.3f )	{
				time_big_size_life = 0;
				rect_box_big.width = ( Screen.width * 0.025f );
				rect_box_big.height = ( Screen.width * 0.030f );
				rect_box_big.x = ( Screen.width * 0.363f );
				rect_box_big.y = ( Screen.height * 0.947f );
			}
		}
		
		// Lives are drawn with at most two digits.
		if( f_gold_b < 10 )	{
			n_gold_b_val = 1;
		}	else	{
			n_gold_b_val = 2;
		}
		
		if( n_gold_b_val == 1 )	{
			rect_box_big.x += ( Screen.width * 0.0245f );
		}
		
		if( f_gold_b == 0f ){
			n_number_picture_font = 0;
			rect_box_big.x += ( Screen.width * 0.0245f );
			
			GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
		}	else	{
			for( int i = 1; i <= n_gold_b_val; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.0245f );
				
				int n_pow = n_gold_b_val - i;
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( n_gold_b_val - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				// Red at 3 lives or fewer, and while enlarged.
				if( f_gold_b <= 3 || time_big_size_life != 0 )	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}	else	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}
			}
		}
		
		//--------------------------- Number Hero Life -----------------
		if( PlayerPrefs.GetInt("game_type") == 3 )	{
			// game_type 3 shows a fixed 1000 in four digits, red while resource is below 1000.
			rect_box_big.width = ( Screen.width * 0.0185f );
			rect_box_big.height = ( Screen.width * 0.0227f );
			rect_box_big.x = ( Screen.width * 0.38f );
			rect_box_big.y = ( Screen.height * (0.901f - f_koef_gr_indicator*0.09f) ) + f_hide_gui_to_bottom;
			f_gold_b = 1000;
			
			for( int i = 1; i <= 4; i ++ )	{
				rect_box_big.x += ( Screen.width * 0.0185f );
				
				int n_pow = 4 - i;
				n_number_picture_font = Mathf.Pow( 10, n_pow );
				if( 4 - i != 0 )	{
					n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
					n_number_picture_font = n_number_picture_font % 1;
					if( n_number_picture_font > 0.9f )	{
						n_number_picture_font = 0;
					}
				}	else	{
					n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
				}
				
				if( GameControl.GetResourceVal() < 1000 )	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
				}	else	{
					GUI.DrawTextureWithTexCoords( rect_box_big, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );	
				}
			}
		}
		//----------------------------------------------------
	
	
		
		if( gameMessage != string.Empty )
		{
			// Notice text is anchored bottom-centre. The shared skin's label alignment is set back
			// afterwards so other labels are not affected.
			GUI.skin.label.alignment = TextAnchor.LowerCenter;
			GUI.Label(new Rect(0,0,Screen.width - 5, Screen.height + 12), gameMessage);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
		}
	}

	/// <summary>
	/// Hover tip for buildable tower ID. Its height is the bold name, plus 25 px for each positive
	/// cost entry, plus the description wrapped at 150 px, plus 10. Only cost[0] is printed.
	/// </summary>
	void ShowToolTip(int ID) // using GUI section in game mode
	{
		UnitTower[] buildableTower = BuildManager.GetTowerList(); // scan build manager's tower info (for what can be build)
		UnitTower newTower = buildableTower[ID];
		
		GUIStyle newStyle = new GUIStyle();
		newStyle.fontStyle = FontStyle.Bold;
		newStyle.fontSize = 16;
		string namestr = newTower.unitName;
		GUIContent NSC = new GUIContent(namestr);
		// The name is measured with the bold 16 px style at 150 px width; the same style draws it
		// below.
		float h = newStyle.CalcHeight(NSC, 150);
		newStyle.fontStyle = FontStyle.Normal;
	
		
		int[] cost = newTower.GetCost();
		float priceH = 0;
		for (int i=0; i<cost.Length; i++)
		{
			if (cost[i] > 0) priceH += 25;
		}
		string dispstr = newTower.GetDescription();
		GUIContent DSC = new GUIContent("" + dispstr);
		float disH = GUI.skin.GetStyle("Label").CalcHeight(DSC, 150);
		float h2 = h + priceH + disH + 10;

		// position tip based on controls we are in
		int tipY = 32; int tipX = 5;
		// For the Fixed and DragNDrop layouts the tip sits above the build strip, in the 50 px
		// column under the pointer: mouse x 137 gives tipX 100. Other layouts use (5, 32).
		if (buildMenuType == _BuildMenuType.Fixed || buildMode == _BuildMode.DragNDrop )
		{
			tipY = (int)(Screen.height - h2 - buildListRect.height - bottomPanelRect.height - 2);
			tipX = (int)(Mathf.Floor(Input.mousePosition.x / 50) * 50);
		}
		Rect rect = new Rect(tipX, tipY, 160, h2);
		// Drawn twice so the skin's box background stacks.
		for (int i=0; i<2; i++)
		{
			GUI.Box(rect, "");
		}
		GUI.BeginGroup(rect);
		newStyle.fontStyle = FontStyle.Bold;
		newStyle.fontSize = 16;	
		newStyle.normal.textColor = new Color(1f,1f,0f,1f);
		GUI.Label(new  Rect(5,5,150,h), NSC, newStyle);
		int[] cst = newTower.GetCost();
		GUI.Label(new Rect(5, 5 + h, 150, 25),  " - " + cst[0].ToString() + "resource");
		GUI.Label(new Rect(5, 5 + priceH + h, 150, disH), DSC);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Draws the six base-tower buttons along the bottom, each with a lock, its item badge, or its
	/// price underneath. With no selection every slot shows its base icon. With a selected tower
	/// every slot is first lowered, then the slots for that tower's unlocked next ids are raised
	/// again and may get an upgrade picture.
	/// </summary>
	void	BuildMenuAllTowersFix()	{
		// Example on a 1024x768 screen: size 104, gap (int)109.4 = 109, t = 768-52 = 716, and l =
		// 0 by integer division.
		int	size=(int) ( Screen.width * 0.102 );
		int gap=( int ) ( Screen.width / 9.36 );
		
		float	t=Screen.height - ( int ) ( Screen.width * 0.051 );
		float	l=0;
		
		l=( Screen.width - size*10 )/10/2;
		
		Texture[] t_img_btn = new Texture[6];
		
		t_img_btn[0] = TextureTishina[ 0 ];
		t_img_btn[1] = TextureZamedlenie[ 0 ];
		t_img_btn[2] = TextureMolniy[ 0 ];
		t_img_btn[3] = TextureBallista[ 0 ];
		t_img_btn[4] = TexturePushka[ 0 ];
		t_img_btn[5] = TextureKotel[ 0 ];
		
		// No selection: offer every slot and bring lowered ones back up.
		if( currentSelectedTower == null )	{
			for( int i = 0; i < 6; i ++ )	{
				VisibleTower[i] = true;
				if( n_state_tower_icon[i] == 2 )	{
					n_state_tower_icon[i] = 1;
				}
			}
		}	else	{
			int n_protocol = currentSelectedTower.GetProtokolID();
			
			// Top-tier towers, 31..42, have no next step, so all slots stay lowered.
			if( n_protocol >= 31 && n_protocol <= 42 )	{
				for( int i = 0; i < 6; i ++ )	{
					VisibleTower[i] = false;
					n_state_tower_icon[i] = 2;
				}
			}	else	{
				for( int i = 0; i < 6; i ++ )	{
					VisibleTower[i] = false;
					n_state_tower_icon[i] = 2;
				}
				
				// Both links were pruned of locked towers, so only unlocked upgrades can light a
				// slot.
				int n_next_id_main = arr_tower_build[ n_protocol, 1 ];
				int n_next_id_branch = arr_tower_build[ n_protocol, 2 ];
				
				// Each slot lists the next ids that light it, and for some swaps in a tier picture
				// from another set. Example: with 13 selected (links 19 and 20), the third button
				// shows TextureTishina[1] and the second TextureTishina[2].
				if( n_next_id_main == 7 || n_next_id_main == 13 || n_next_id_main == 21 || n_next_id_main == 33 ||
					n_next_id_main == 23 || n_next_id_main == 35 )	{
					VisibleTower[0] = true;
					
					if( n_next_id_main == 21 || n_next_id_main == 33 )	{
						t_img_btn[0] = TextureZamedlenie[1];
					}	else
					if( n_next_id_main == 23 || n_next_id_main == 35 )	{
						t_img_btn[0] = TextureMolniy[1];
					}
					
					// Every state is 2 after the loop above, so this always sets 1, and Update
					// brings the icon back up.
					if( n_state_tower_icon[0] != 0 )	{
						n_state_tower_icon[0] = 1;
					}
				}
				
				// Second button: ids 8 and 14 on the main link, or 20, 32, 24, 36 on the branch.
				if( n_next_id_main == 8 || n_next_id_main == 14 || n_next_id_branch == 20 ||
					n_next_id_branch == 32 || n_next_id_branch == 24 || n_next_id_branch == 36 )	{
					VisibleTower[1] = true;
					
					if( n_next_id_branch == 20 || n_next_id_branch == 32 )	{
						t_img_btn[1] = TextureTishina[2];
					}	else
					if( n_next_id_branch == 24 || n_next_id_branch == 36 )	{
						t_img_btn[1] = TextureMolniy[2];
					}
					
					if( n_state_tower_icon[1] != 0 )	{
						n_state_tower_icon[1] = 1;
					}
				}
				
				// Third button: ids 9, 15, 19, 31 on the main link, or 22, 34 on the branch.
				if( n_next_id_main == 9 || n_next_id_main == 15 || n_next_id_main == 19 ||
					n_next_id_main == 31 || n_next_id_branch == 22 || n_next_id_branch == 34 )	{
					VisibleTower[2] = true;
					
					if( n_next_id_main == 19 || n_next_id_main == 31 )	{
						t_img_btn[2] = TextureTishina[1];
					}	else
					if( n_next_id_branch == 22 || n_next_id_branch == 34 )	{
						t_img_btn[2] = TextureZamedlenie[2];
					}
					
					if( n_state_tower_icon[2] != 0 )	{
						n_state_tower_icon[2] = 1;
					}
				}
				
				// Fourth button: ids 10, 16, 27, 39 on the main link, or 30, 42 on the branch.
				if( n_next_id_main == 10 || n_next_id_main == 16 || n_next_id_branch == 30 ||
					n_next_id_branch == 42 || n_next_id_main == 27 || n_next_id_main == 39 )	{
					VisibleTower[3] = true;
					
					if( n_next_id_main == 27 || n_next_id_main == 39 )	{
						t_img_btn[3] = TexturePushka[1];
					}	else
					if( n_next_id_branch == 30 || n_next_id_branch == 42 )	{
						t_img_btn[3] = TextureKotel[2];
					}
					
					if( n_state_tower_icon[3] != 0 )	{
						n_state_tower_icon[3] = 1;
					}
				}
				
				// Fifth button: ids 11, 17, 25, 37, 29, 41, all on the main link.
				if( n_next_id_main == 11 || n_next_id_main == 17 || n_next_id_main == 25 ||
					n_next_id_main == 37 || n_next_id_main == 29 || n_next_id_main == 41 )	{
					VisibleTower[4] = true;
					
					if( n_next_id_main == 25 || n_next_id_main == 37 )	{
						t_img_btn[4] = TextureBallista[1];
					}	else
					if( n_next_id_main == 29 || n_next_id_main == 41 )	{
						t_img_btn[4] = TextureKotel[1];
					}
					
					if( n_state_tower_icon[4] != 0 )	{
						n_state_tower_icon[4] = 1;
					}
				}
				
				// Sixth button: ids 12 and 18 on the main link, or 26, 38, 28, 40 on the branch.
				if( n_next_id_main == 12 || n_next_id_main == 18 || n_next_id_branch == 26 ||
					n_next_id_branch == 38 || n_next_id_branch == 28 || n_next_id_branch == 40 )	{
					VisibleTower[5] = true;
					
					if( n_next_id_branch == 26 || n_next_id_branch == 38 )	{
						t_img_btn[5] = TextureBallista[2];
					}	else
					if( n_next_id_branch == 28 || n_next_id_branch == 40 )	{
						t_img_btn[5] = TexturePushka[2];
					}
					
					if( n_state_tower_icon[5] != 0 )	{
						n_state_tower_icon[5] = 1;
					}
				}
			}
		}
		
		// Shared rects: the tower icon at the slot's animated y, and the price frame, coin and
		// digits under it at t. Their x is reset for each slot.
		Rect	rect_back_medalion = new Rect( l, TowerY[0] + f_hide_gui_to_bottom, size, size );
		Rect	rect_back_cost = new Rect( l, t + f_hide_gui_to_bottom + ( Screen.height * 0.039f ), ( Screen.width * 0.013f ), ( Screen.width * 0.0172f ) );
		Rect	rect_medalion = new Rect( l, t + f_hide_gui_to_bottom + ( Screen.height * 0.03f ), ( Screen.width * 0.105f ), ( Screen.width * 0.029f ) );
		Rect	rect_medalion_1 = new Rect( l, t + f_hide_gui_to_bottom + ( Screen.height * 0.03f ), ( Screen.width * 0.031f ), ( Screen.width * 0.031f ) );
		float	f_gold_b;
		float	n_number_picture_font;
		// Locked slot: lock picture plus the badge frame.
		if( arr_tower_build[1,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[0] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
		}	else	{
			GUI.DrawTexture( rect_back_medalion, t_img_btn[0] );
			// Owning this slot's item shows its badge; otherwise show the tower price.
			if( GameControl.GetNumberPouch() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				// Price in three digits, red when the player cannot pay it.
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		// Next slot, one gap to the right.
		l=l+gap;
		
		if( arr_tower_build[2,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[1] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
		}	else	{
			GUI.DrawTexture( new Rect( l, TowerY[1] + f_hide_gui_to_bottom, size, size ), t_img_btn[1] );
			if( GameControl.GetNumberFeather() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		l=l+gap;
		
		if( arr_tower_build[3,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[2] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
		}	else	{
			GUI.DrawTexture( new Rect( l, TowerY[2] + f_hide_gui_to_bottom, size, size ), t_img_btn[2] );
			if( GameControl.GetNumberCrystal() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_medalion_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		// Leave a wide gap of 3.44 extra gaps in the middle before slots 4 to 6.
		l=l+gap*3.44f;
		
		l=l+gap;

		// The right-hand slots use the gear badge in place of the medallion.
		if( arr_tower_build[4,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[3] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
		}	else	{
			GUI.DrawTexture( new Rect( l, TowerY[3] + f_hide_gui_to_bottom, size, size ), t_img_btn[3] );
			if( GameControl.GetNumberGear() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		l=l+gap;

		if( arr_tower_build[5,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[4] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
		}	else	{
			GUI.DrawTexture( new Rect( l, TowerY[4] + f_hide_gui_to_bottom, size, size ), t_img_btn[4] );
			if( GameControl.GetNumberBarrel() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
		l=l+gap;
		
		if( arr_tower_build[6,0] == 0 )	{
			GUI.DrawTexture( new Rect( l, TowerY[5] + f_hide_gui_to_bottom, size, size ), texr_locked_icon );
			GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
		}	else	{
			GUI.DrawTexture( new Rect( l, TowerY[5] + f_hide_gui_to_bottom, size, size ), t_img_btn[5] );
			if( GameControl.GetNumberSpring() > 0 )	{
				GUI.DrawTexture( new Rect( l, t + f_hide_gui_to_bottom, size, size * 0.5f ), txtr_gear_icon );
			}	else	{
				rect_back_cost.x = l + ( Screen.width * 0.028f );
				rect_medalion.x = l;
				rect_medalion_1.x = l + ( Screen.width * 0.008f );
				
				GUI.DrawTexture( rect_medalion, txtr_frame_small );
				GUI.DrawTexture( rect_medalion_1, txtr_gold_coins );
			
				f_gold_b = n_min_resource_val;
				for( int i = 1; i <= 3; i ++ )	{
					rect_back_cost.x += ( Screen.width * 0.015f );
					
					int n_pow = 3 - i;
					n_number_picture_font = Mathf.Pow( 10, n_pow );
					if( 3 - i != 0 )	{
						n_number_picture_font = (float) ( ( f_gold_b - (f_gold_b % n_number_picture_font) ) / (n_number_picture_font) * 0.1f - 0.005);
						n_number_picture_font = n_number_picture_font % 1;
						if( n_number_picture_font > 0.9f )	{
							n_number_picture_font = 0;
						}
					}	else	{
						n_number_picture_font = ( f_gold_b % 10 * 0.1f - 0.003f );
					}
					
					if( flag_min_resource_val )	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_red, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}	else	{
						GUI.DrawTextureWithTexCoords( rect_back_cost, txtr_font_white, new Rect( n_number_picture_font, 0, 0.1f, 1f ), true );
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Pie layout of the PointNBuild menu around the build point: one button per listed tower, with
	/// the close button below the point. A press that builds returns at once, so nothing more is
	/// drawn in that call.
	/// </summary>
	void	BuildMenuPie()	{
		BuildableInfo info = BuildManager.GetBuildInfo();
		Vector3 position = Camera.main.WorldToScreenPoint(info.position);
		int bW = 50; int bH = 50; // button size
		// Button size is (50+50)/2 = 50, the value GetPieMenuPos spaces by.
		Vector2[] pts = GetPieMenuPos(currentBuildList.Length, position, 1 * (bW + bH) / 2);
		scatteredRectList = new Rect[currentBuildList.Length+1];
		UnitTower[] buildableTower = BuildManager.GetTowerList(); // scan build manager's tower info (for what can be build)
		for (int i=0; i<currentBuildList.Length; i++)
		{
			int x = currentBuildList[i];
			if (x>=0)
			{
				UnitTower newTower = buildableTower[x]; // the info class member in build manager class for what tower to build
				Vector2 v2 = pts[i];
				// The point from GetPieMenuPos is bottom-up and GUI is top-down, so y is flipped
				// and the button raised by three quarters of its height.
				scatteredRectList[i] = new Rect(v2.x - bW/2, Screen.height - v2.y - bH * 0.75f, bW, bH);
				// The tooltip is the tower index as a string, the form ShowToolTip takes.
				GUIContent cont = new GUIContent(newTower.icon, x.ToString());
				if (GUI.Button(scatteredRectList[i], cont))
				{
					// After a build succeeds the menu is already closed, so stop drawing it.
					if (BuildButtonPressed(newTower)) return;
				}
			}
		}
		// The close button goes in the last hit rect, half a button below the point.
		scatteredRectList[currentBuildList.Length] = new Rect(position.x - bW/2, Screen.height - position.y + bH * 0.5f, bW, bH);
		if (GUI.Button( scatteredRectList[currentBuildList.Length], "X"))
		{
			buildMenu = false;
			BuildManager.ClearBuildPoint();
			ClearBuildListRect();
		}
	}

	/// <summary>
	/// Two-column grid beside the build point, clamped to stay on screen and clear of the bottom
	/// panel; the last cell holds the close button.
	/// </summary>
	void BuildMenuBox()
	{
		BuildableInfo info = BuildManager.GetBuildInfo();
		Vector3 position = Camera.main.WorldToScreenPoint(info.position);
		UnitTower[] buildableTower = BuildManager.GetTowerList();
		int buttonW = 50; int buttonH = 50; // standardize the button width/height
		// Start 50 px left of the point, kept within the screen so both columns fit.
		int lX = (int)position.x - 50; lX = (int)Mathf.Clamp(lX, 0, Screen.width - buttonW * 2);
		// Rows include the close button: 3 towers give floor(5/2) = 2 rows, 106 px high.
		int totalH = ((int)Mathf.Floor((float)(currentBuildList.Length+2) / 2)) * (buttonH+3);
		int lY = Screen.height - (int)position.y;  lY -= (totalH) / 2 - 3;
		// Centre the grid on the point vertically, then clamp it between y 29 and the bottom
		// panel.
		lY = (int)Mathf.Clamp(lY, 29, Screen.height - totalH - (int)bottomPanelRect.height); // stay clear of info meter
		// Box outline 3 px outside the grid; IsCursorOnUI tests it.
		buildListRect = new Rect(lX-3, lY-3, buttonW*2+6+3, totalH+4);
		for (int i=0; i<3; i++)
		{
			GUI.Box(buildListRect, "");
		}
		for (int i=0; i<currentBuildList.Length; i++)
		{
			int ID = currentBuildList[i];
			if (ID>=0)
			{
				UnitTower newTower = buildableTower[ID];
				GUIContent cont = new GUIContent(newTower.icon, ID.ToString());
				// A press that builds returns here; the layout steps below run whatever the
				// outcome.
				if (GUI.Button(new Rect(lX,lY,buttonW,buttonH), cont))
				if( BuildButtonPressed(newTower)) return;
				// After an odd index, go back to the left column and down a row; otherwise move
				// right.
				if (i%2==1)
				{
					lX -= buttonW + 3;
					lY += buttonH + 3;
				}
				else
				{
					lX += buttonW + 3;
				}
			}
		}
		// The close button takes the next free cell.
		if (GUI.Button(new Rect(lX,lY,buttonW,buttonH), "X"))
		{
			buildMenu = false;
			BuildManager.ClearBuildPoint();
			ClearBuildListRect();
		}
	}

	/// <summary>
	/// Horizontal strip above the bottom panel, laid out from the left and inset by 3 px.
	/// </summary>
	void BuildMenuFix()
	{
		// build a simple example of a fixed bar menu at the bottom of the screen
		int buttonW = 50; int buttonH = 50; int lX = 0; int lY = Screen.height - buttonH - 6 - (int)bottomPanelRect.height;
		// Box stacked three times behind the buttons.
		for (int i=0; i<3; i++)
		{
			GUI.Box(buildListRect, "");
		}
		UnitTower[] buildableTower = BuildManager.GetTowerList();
		
		lX = lX + 3; lY = lY + 3; // inset by padding
		for (int i=0; i<currentBuildList.Length; i++)
		{
			int ID = currentBuildList[i];
			if (ID>=0)
			{
				UnitTower newTower = buildableTower[ID];
				GUIContent cont = new GUIContent(newTower.icon, ID.ToString());
				if (GUI.Button(new Rect(lX,lY,buttonW,buttonH), cont))
				{
					if( BuildButtonPressed(newTower)) return;
				}
				else 
				{
					lX += buttonW + 3; // button width + 3 pixels
				}
			}
		}
		// Close button after the last tower button.
		if (GUI.Button(new Rect(lX,lY,buttonW,buttonH), "X"))
		{
			buildMenu = false;
			BuildManager.ClearBuildPoint();
			ClearBuildListRect();
		}

	}
	
	/// <summary>
	/// An empty string from BuildTowerPointNBuild means the build worked; then the menu closes and
	/// its hit area is cleared. Any other string leaves the menu open.
	/// </summary>
	bool BuildButtonPressed(UnitTower tower)
	{
		if (BuildManager.BuildTowerPointNBuild( tower ) == String.Empty)
		{
			buildMenu = false;
			ClearBuildListRect();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Info panel for the selected tower: name, level, stats by tower type, description, a
	/// target-priority toggle for turrets, and Upgrade and Sell buttons with cost tips.
	/// </summary>
	void SelectedTowerUI()
	{
		float lX = Screen.width - 260;
		float lY = Screen.height - 455 - bottomPanelRect.height;
		float scW = 250;
		float scH = 450;
		// Stored so that IsCursorOnUI treats the panel as HUD.
		towerUIRect = new Rect(lX,lY,scW,scH);
		for (int i=0; i<3; i++)
		{
			GUI.Box(towerUIRect, "");
		}
		lX = Screen.width - 260 + 20;
		lY = Screen.height - 455 - bottomPanelRect.height + 20;
		float lineW = 210;
		float lineH = 20;
		GUIStyle newStyle = new GUIStyle();
		newStyle.fontStyle = FontStyle.Bold;
		newStyle.fontSize = 16;	
		newStyle.normal.textColor = new Color(1f,1f,0f,1f);
		
		string namestr = currentSelectedTower.unitName;
		GUIContent NSC = new GUIContent(namestr);
		
		GUI.Label(new  Rect(lX,lY,lineW,lineH), NSC , newStyle);
		
		newStyle.fontStyle = FontStyle.Bold;
		newStyle.fontSize = 13;	
		newStyle.normal.textColor = new Color(1f,0f,0f,1f);
		
	
		// The level line is one line below the name.
		GUI.Label(new Rect(lX, lY += lineH, lineW, lineH), "Level: " + currentSelectedTower.GetLevel().ToString(), newStyle);
		lY += 20;
		
		string dispStr = string.Empty;
		_TowerType type = currentSelectedTower.type;
		// Support towers list their non-zero buffs as percentages; turret and AOE towers list
		// damage, cooldown, AOE radius for turrets, stun time and damage over time.
		if (type == _TowerType.SupportTower)
		{
			// add display of buffstats
			BuffStat bf = currentSelectedTower.GetBuff();
			string bstr = string.Empty;
			if (bf.damageBuff != 0) bstr += "Buff damage by " + (bf.damageBuff * 100f).ToString("f1") + "%\n";
			if (bf.rangeBuff != 0) bstr += "Buff range by " + (bf.rangeBuff * 100f).ToString("f1") + "%\n";
			if (bf.cooldownBuff != 0) bstr += "Reduce CD by " + (bf.cooldownBuff * 100f).ToString("f1") + "%\n";
			if (bf.regenHP != 0) bstr += "Renegerate HP by " + bf.regenHP.ToString("f1") + " per seconds\n";
			dispStr += bstr;
		}
		else if (type == _TowerType.TurretTower || type == _TowerType.AOETower)
		{
			if (currentSelectedTower.GetDamage() > 0) dispStr += "Damage: " + currentSelectedTower.GetDamage().ToString("f1") + "\n";
			if (currentSelectedTower.GetCooldown() > 0) dispStr += "Cooldown: " + currentSelectedTower.GetCooldown().ToString("f1") + "sec\n";
			if (type == _TowerType.TurretTower && currentSelectedTower.GetAoeRadius() > 0) dispStr += "AOE Radius: " + currentSelectedTower.GetAoeRadius().ToString("f1") + "\n";
			if (currentSelectedTower.GetStunDuration() > 0) dispStr += "Stun target for " + currentSelectedTower.GetStunDuration().ToString("f1") +  "sec\n";
			Dot dot = currentSelectedTower.GetDot();
			// Damage over time total is damage * duration/interval: 5 every 0.5 s for 3 s gives
			// 30.
			float totaldmg = dot.damage * (dot.duration / dot.interval);
			if (totaldmg > 0)
			{
				string ts = "Cause " + totaldmg.ToString("f1") + " damage over the next " + dot.duration + " sec\n";
				dispStr += ts;
			}
		}
		
		// The description follows after two blank lines, and its height is measured at 200 px
		// width.
		dispStr += "\n\n" + currentSelectedTower.description;
		GUIContent dispCont = new GUIContent(dispStr);
		float sth = GUI.skin.GetStyle("Label").CalcHeight(dispCont, 200);
		GUI.Label(new Rect(lX, lY += lineH, lineW, sth), dispCont);
		
		
		// The priority toggle sits 180 px above the bottom panel, whatever the text above it
		// needs.
		lY = Screen.height - 180 - bottomPanelRect.height;
		if (enableTargetPrioritySwitch && currentSelectedTower.type == _TowerType.TurretTower )
		{
			GUI.Label(new Rect(lX, lY, 120, 30), "Targeting Priority:");
			// Cycles Nearest → Weakest → Toughest → Random → Nearest.
			if (GUI.Button(new Rect(lX + 120, lY - 3, 100, 30), currentSelectedTower.targetPriority.ToString()))
			{
				if( currentSelectedTower.targetPriority == _TargetPriority.Nearest)
				{
					currentSelectedTower.SetTargetPriority(_TargetPriority.Weakest);
				}
				else if (currentSelectedTower.targetPriority == _TargetPriority.Weakest)
				{
					currentSelectedTower.SetTargetPriority(_TargetPriority.Toughest);
				}
				else if (currentSelectedTower.targetPriority == _TargetPriority.Toughest)
				{
					currentSelectedTower.SetTargetPriority(_TargetPriority.Random);
				}
				else if (currentSelectedTower.targetPriority == _TargetPriority.Random)
				{
					currentSelectedTower.SetTargetPriority(_TargetPriority.Nearest);
				}
			}
			lY += 30;
		}
		
		// Upgrade is offered only for a built tower that is below its level cap.
		bool hasUpgrade = false;
		if (!currentSelectedTower.IsLevelCapped() && currentSelectedTower.IsBuilt())
		{
			hasUpgrade = true;
		}

		lY = Screen.height - 50 - bottomPanelRect.height;
		if (hasUpgrade && GUI.Button(new Rect(lX,lY,100,30),new GUIContent("Upgrade", "1")))
		{
			// The result of Upgrade is not acted on here.
			if (!currentSelectedTower.Upgrade())
			{
			}
		}
		
		// Sell appears for any built tower.
		if( currentSelectedTower.IsBuilt() && GUI.Button(new Rect(lX+110,lY,100,30), new GUIContent("Sell", "2")))
		{
			currentSelectedTower.Sell();
		} 
		
		// display tooltip for upgrade cost first
		if (GUI.tooltip == "1")
		{
			int[] cost = currentSelectedTower.GetCost();
			GUI.Label(new Rect(lX + 10, lY, 150, 25), " - " + cost[0].ToString() + "resource");
		}
		else if (GUI.tooltip == "2") // sell value
		{
			int[] valu = currentSelectedTower.GetTowerSellValue();
			
			GUI.Label(new Rect(lX + 120, lY, 150, 25), " + " + valu[0].ToString() + "resource");
		}	
	}
	#endregion
	
	//-------------------- BUILD LIST ----------------
	void UpdateBuildList()
	{
		// Rebuilds currentBuildList for the current build point from BuildManager's tower list. A
		// point with special ids looks only at towers whose specialID is in that list; otherwise
		// every non-special tower whose type is among info.buildableType has its index stored.
		BuildableInfo info = BuildManager.GetBuildInfo();
		UnitTower[] buildableTower = BuildManager.GetTowerList();
		int[] tempBList = new int[buildableTower.Length];
		int k = 0; // List Index
		for (int i=0; i<buildableTower.Length; i++)
		{
			UnitTower tower = buildableTower[i];
			// A null or empty special list falls through to the type check.
			if (info.specialBuildableID != null && info.specialBuildableID.Length > 0 )
			{
				// if this build position has a list of specials, check that list only
				foreach (int sID in info.specialBuildableID)
				{
					if (sID == tower.specialID) // combination tower build on this spot
					{
						k++; break;
					}
				}
			}
			else
			{
				// Special towers are never offered on an ordinary point.
				if (tower.specialID >= 0) continue; // don't build specials otherwise
				foreach (_TowerType buildableType in info.buildableType)
				{
					if (tower.type == buildableType && tower.specialID < 0)
					{
						tempBList[k] = i; // save tower id in buildable
						k++;
						break;
					}
				}
			}
		}
		// Copy the first k entries into an array of exact size.
		currentBuildList = new int[k];
		for (int i=0; i<currentBuildList.Length; i++)
		{
			currentBuildList[i] = tempBList[i];
		}
		
	}
	
	void OnDrawGizmos()
	{
		if (buildMenu)
		{
		}
	}
	
	/// <summary>
	/// Layouts for the PointNBuild menu: Fixed is the bottom strip of BuildMenuFix, Box the grid of
	/// BuildMenuBox, and Pie the arc of BuildMenuPie.
	/// </summary>
	public enum _BuildMenuType
	{
		Fixed,
		Box,
		Pie
	}
	
	/// <summary>
	/// PointNBuild builds through a menu at a chosen point; DragNDrop builds from a strip of towers
	/// that Start sizes.
	/// </summary>
	public enum _BuildMode
	{
		PointNBuild,
		DragNDrop
	}
}
