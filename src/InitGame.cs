/*
 * Writes a new game's starting state into PlayerPrefs, using the public fields as defaults that
 * can be set in the Unity inspector. Most keys are prefixed with the save slot number read from
 * "game_slot" (default 1) at the moment each Init method runs, so a slot's data lives under keys
 * such as "2_game_crystal". The first-play and first-map methods keep per-slot 1/0 flags for three
 * slots, where a missing key counts as 1. InitHouse loads per-house tables into private scratch
 * fields and then writes them out under that house's keys.
 */
using UnityEngine;

public class InitGame : MonoBehaviour
{ 
	public string	Game_Language = "eng";
	public int		Game_Golden_Bar = 500;
	public int		Game_Crystal = 0;
	public int		Game_Limit_Treasury = 1000;
	public int		Game_Limit_Crystal = 5;
	public int		Game_Big_Crystal = 50;
	public int		Game_Convert_Coin = 10;
	public int		Game_Accum_GB_Hour = 30;
	public int		Game_Accum_GB_Update = 40;
	public int		Game_Bonus = 0;
	public int		Game_Pouch_Bonus = 0;
	public int		Game_Tower_Price_Ballast = 25;
	public int		Game_Rocket_Bonus = 0;
	public int		Game_Swamp_Bonus = 0;

	public int 		Game_Market_Small_Value 		= 2000;
	public int		Game_Market_Small_Max			= 50;
	public int 		Game_Market_Small_Crystal		= 0;
	public int 		Game_Market_Medium_Value 		= 8000;
	public int		Game_Market_Medium_Max			= 100;
	public int		Game_Market_Medium_Crystal		= 2;
	public int 		Game_Market_Large_Value 		= 45000;
	public int		Game_Market_Large_Max			= 500;
	public int		Game_Market_Large_Crystal		= 10;

	/// <summary>
	/// The achievement arrays are read from index 1 upward by InitLevelGlobalVar, so with length 41
	/// they cover ids 1 to 40 and element 0 is never written to PlayerPrefs.
	/// </summary>
	public bool[] 	Game_Achivment_Flag				= new bool[41];
	public int[] 	Game_Achivment_Counter			= new int[41];
	public int[] 	Game_Achivment_Counter_Min		= new int[41];
	public int[] 	Game_Achivment_Counter_Max		= new int[41];

	public int		Game_Menu_Crystal_Count			= 0;
	public int		Game_Menu_Crystal_Fix_Price		= 50;
	public int		Game_Menu_Crystal_Koef			= 60;

	public int		Player_Life_Conquest			= 10;
	public int		Player_Life_King_Defense		= 1;
	public int		Player_Life_Gold_Rush			= 10;

	/// <summary>
	/// These per-level arrays and the Level arrays are read from index 1, so length 30 covers
	/// levels 1 to 29.
	/// </summary>
	public int[]	Player_Resource_Conquest		= new int[30];
	public int[]	Player_Resource_King_Defense	= new int[30];
	public int[]	Player_Resource_Gold_Rush		= new int[30];

	public int[]	Player_SuperWeapon_Treasury		= new int[30];
	public int[]	Player_SuperWeapon_Lighting		= new int[30];
	public int[]	Player_SuperWeapon_Cannon		= new int[30];

	public int[]	Player_Gold_Rush_Bonus			= new int[30];

	public int[]	Level_Open						= new int[30];
	public int[]	Level_Win_Conquest				= new int[30];
	public int[]	Level_Win_King_Defense			= new int[30];
	public int[]	Level_Win_Gold_Rush				= new int[30];

	/// <summary>
	/// Tower arrays are read from index 1 by InitTowerInfo, so length 43 covers towers 1 to 42.
	/// </summary>
	public int[]	Tower_Open						= new int[43];
	public int[]	Tower_Cost						= new int[43];
	public string[]	Tower_Damage					= new string[43];
	public string[]	Tower_Overcharge				= new string[43];
	public string[]	Tower_Accuracy					= new string[43];
	public int[]	Tower_Bookmark					= new int[43];
	public int[]	Tower_Level						= new int[43];

	/// <summary>
	/// Scratch state for InitHouse. These fields keep their values between calls, and each house
	/// branch overwrites only the entries it uses: houses 6 to 9 leave f_house_value0 as it was,
	/// and houses 2 and 3 leave every table as it was.
	/// </summary>
	private bool	flag_house_easy_interface;
	private int		n_house_fractions;
	private float[] f_house_value0					= new float[7];
	private float[]	f_house_value1					= new float[4];
	private float[]	f_house_value2					= new float[4];
	private int[]	n_house_cost					= new int[6];

	/// <summary>
	/// Returns true when the given slot has not been played yet. When "game_slot" does not exist it
	/// treats the run as a fresh install: it seeds every flag with 1 and returns true whatever
	/// n_slot is. With n_slot 1 to 3 it reads that slot's flag, and a missing key counts as 1. With
	/// n_slot 0 it returns true only when all three slots are unplayed. Any other slot number
	/// returns false.
	/// </summary>
	public bool GetFirstPlay(int n_slot = 0)
	{
		if(!PlayerPrefs.HasKey("game_slot"))
		{
			PlayerPrefs.SetInt("game_slot",1);
			PlayerPrefs.SetInt("one_slot_first_play",1);
			PlayerPrefs.SetInt("two_slot_first_play",1);
			PlayerPrefs.SetInt("three_slot_first_play",1);
			PlayerPrefs.SetInt("one_first_play_map",1);
			PlayerPrefs.SetInt("two_first_play_map",1);
			PlayerPrefs.SetInt("three_first_play_map",1);
			return true;
		}
		else
		{
			if(n_slot == 1 && PlayerPrefs.GetInt("one_slot_first_play",1) == 1)
				return true;
			else if(n_slot == 2 && PlayerPrefs.GetInt("two_slot_first_play",1) == 1)
				return true;
			else if(n_slot == 3 && PlayerPrefs.GetInt("three_slot_first_play",1) == 1)
				return true;
			else
			{
				// Example: slot 1 has been played, so its flag is 0. Calling with n_slot 0 then
				// fails this test and returns false, and the volume keys are left untouched.
				if(n_slot == 0 
				&& PlayerPrefs.GetInt("one_slot_first_play",1) == 1 
				&& PlayerPrefs.GetInt("two_slot_first_play",1) == 1 
				&& PlayerPrefs.GetInt("three_slot_first_play",1) == 1)
				{
					// Volumes are reset to full only on this all-slots-new path, not on the
					// fresh-install path above.
					PlayerPrefs.SetFloat("Global_Music_Volume",1f);
					PlayerPrefs.SetFloat("Global_Sound_Volume",1f);

					return true;
				}
				else
					return false;
			}
		}
	}

	/// <summary>
	/// With slot 0 it resets all three slots and their map flags to 1 and selects slot 1, and the
	/// flag argument is ignored. With slots 1 to 3 it stores flag as 1 or 0. Marking a slot as new
	/// also marks its map flag as new, while marking it played leaves the map flag unchanged. Any
	/// other slot returns false and writes nothing.
	/// </summary>
	public bool SetFirstPlay(int n_slot = 0, bool flag = true)
	{
		int n_flag = flag ? 1 : 0;

		if(n_slot == 0)
		{
			PlayerPrefs.SetInt("game_slot",1);
			PlayerPrefs.SetInt("one_slot_first_play",1);
			PlayerPrefs.SetInt("two_slot_first_play",1);
			PlayerPrefs.SetInt("three_slot_first_play",1);
			PlayerPrefs.SetInt("one_first_play_map",1);
			PlayerPrefs.SetInt("two_first_play_map",1);
			PlayerPrefs.SetInt("three_first_play_map",1);
			return true;
		}
		else if(n_slot == 1)
		{
			PlayerPrefs.SetInt("one_slot_first_play",n_flag);

			if(n_flag == 1)
			{
				PlayerPrefs.SetInt("one_first_play_map",1);
			}
			
			return true;
		}
		else if(n_slot == 2)
		{
			PlayerPrefs.SetInt("two_slot_first_play",n_flag);

			if(n_flag == 1)
			{
				PlayerPrefs.SetInt("two_first_play_map",1);
			}

			return true;
		}
		else if(n_slot == 3)
		{
			PlayerPrefs.SetInt("three_slot_first_play",n_flag);

			if(n_flag == 1)
			{
				PlayerPrefs.SetInt("three_first_play_map",1);
			}

			return true;
		}
		else return false;
	}

	/// <summary>
	/// Reports the map flag of the currently selected slot, with a missing key counting as 1. If
	/// "game_slot" holds a value other than 1, 2 or 3, it returns false.
	/// </summary>
	public bool GetFirstMap()
	{
		int n_slot = PlayerPrefs.GetInt("game_slot",1);
		if(n_slot == 1 && PlayerPrefs.GetInt("one_first_play_map",1) == 1)
			return true;
		else if(n_slot == 2 && PlayerPrefs.GetInt("two_first_play_map",1) == 1)
			return true;
		else if(n_slot == 3 && PlayerPrefs.GetInt("three_first_play_map",1) == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Writes to the currently selected slot only. An unknown slot value writes nothing and gives
	/// no signal.
	/// </summary>
	public void SetFirstMap(bool flag)
	{
		int n_flag = flag ? 1 : 0;
		int n_slot = PlayerPrefs.GetInt("game_slot",1);
		if(n_slot == 1)
			PlayerPrefs.SetInt("one_first_play_map",n_flag);
		else if(n_slot == 2)
			PlayerPrefs.SetInt("two_first_play_map",n_flag);
		else if(n_slot == 3)
			PlayerPrefs.SetInt("three_first_play_map",n_flag);
	}

	public void InitGameLanguage()
	{
		PlayerPrefs.SetString("game_language",Game_Language);
	}
	
	public void InitGameMusicAndSound()
	{
		PlayerPrefs.SetFloat("Global_Music_Volume",1f);
		PlayerPrefs.SetFloat("Global_Sound_Volume",1f);
	}
	
	/// <summary>
	/// A stored slot of 0 skips all writes. Otherwise each tower i gets keys such as
	/// "1_tower_cost_5". Damage, overcharge and accuracy are stored as strings, while the other
	/// four values are ints.
	/// </summary>
	public void InitTowerInfo()
	{
		int n_index = PlayerPrefs.GetInt("game_slot",1);
		
		if(n_index != 0)
		{
			for(int i = 1; i < Tower_Open.Length; i++)
			{
				PlayerPrefs.SetInt(n_index + "_tower_bookmark_" + i, Tower_Bookmark[i]);
				PlayerPrefs.SetInt(n_index + "_tower_level_" + i, Tower_Level[i]);
				PlayerPrefs.SetInt(n_index + "_tower_open_" + i, Tower_Open[i]);
				PlayerPrefs.SetInt(n_index + "_tower_cost_" + i, Tower_Cost[i]);
				PlayerPrefs.SetString(n_index + "_tower_damage_" + i, Tower_Damage[i]);
				PlayerPrefs.SetString(n_index + "_tower_overcharge_" + i, Tower_Overcharge[i]);
				PlayerPrefs.SetString(n_index + "_tower_accuracy_" + i, Tower_Accuracy[i]);
			}
		}
	}
	
	/// <summary>
	/// For each level and each of the three modes it writes an open flag and a win value. The
	/// suffixes _1, _2 and _3 follow the order Conquest, King Defense, Gold Rush, as taken from the
	/// source arrays.
	/// </summary>
	public void InitLevelOpen()
	{
		int n_index = PlayerPrefs.GetInt("game_slot",1);
		
		for(int i = 1; i < Level_Open.Length; i++)
		{
			PlayerPrefs.SetInt(n_index + "_level_open_"  + i, Level_Open[i]);
			// Level 1 is forced open by overwriting the value just written from Level_Open[1],
			// whatever the inspector holds.
			if(i == 1)
				PlayerPrefs.SetInt(n_index + "_level_open_1", 1);
			PlayerPrefs.SetInt(n_index + "_level_win_"  + i + "_1", Level_Win_Conquest[i]);
			PlayerPrefs.SetInt(n_index + "_level_win_"  + i + "_2", Level_Win_King_Defense[i]);
			PlayerPrefs.SetInt(n_index + "_level_win_"  + i + "_3", Level_Win_Gold_Rush[i]);
		}
	}
	
	/// <summary>
	/// Resets the slot-wide economy, market, UI and achievement keys to the inspector defaults and
	/// fixed starting values. It overwrites whatever the slot held before.
	/// </summary>
	public void InitLevelGlobalVar()
	{
		int n_index = PlayerPrefs.GetInt("game_slot",1);
		
		PlayerPrefs.SetInt(n_index + "_game_golden_bar", Game_Golden_Bar);
		PlayerPrefs.SetInt(n_index + "_game_limit_treasury", Game_Limit_Treasury);
		PlayerPrefs.SetInt(n_index + "_game_jogjojuz_hpmefo_cbs", 0);
		PlayerPrefs.SetInt(n_index + "_game_crystal", Game_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_limit_crystal", Game_Limit_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_big_crystal", Game_Big_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_convert_coin", Game_Convert_Coin);
		// The gold-bar accumulation values are stored as floats even though the fields are ints.
		PlayerPrefs.SetFloat(n_index + "_game_accum_gb_hour", Game_Accum_GB_Hour);
		PlayerPrefs.SetFloat(n_index + "_game_gb_update", (float)Game_Accum_GB_Update);
		// The update value and its base start equal.
		PlayerPrefs.SetFloat(n_index + "_game_gb_update_base", (float)Game_Accum_GB_Update);
		PlayerPrefs.SetInt(n_index + "_game_market_small_value", Game_Market_Small_Value);
		PlayerPrefs.SetInt(n_index + "_game_market_small_max", Game_Market_Small_Max);
		PlayerPrefs.SetInt(n_index + "_game_market_small_crystal", Game_Market_Small_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_market_medium_value", Game_Market_Medium_Value);
		PlayerPrefs.SetInt(n_index + "_game_market_medium_max", Game_Market_Medium_Max);
		PlayerPrefs.SetInt(n_index + "_game_market_medium_crystal", Game_Market_Medium_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_market_large_value", Game_Market_Large_Value);
		PlayerPrefs.SetInt(n_index + "_game_market_large_max", Game_Market_Large_Max);
		PlayerPrefs.SetInt(n_index + "_game_market_large_crystal", Game_Market_Large_Crystal);
		PlayerPrefs.SetInt(n_index + "_game_pouch_bonus", Game_Pouch_Bonus);
		PlayerPrefs.SetInt(n_index + "_game_tower_price_ballast", Game_Tower_Price_Ballast);
		PlayerPrefs.SetInt(n_index + "_game_swamp_bonus", Game_Swamp_Bonus);
		PlayerPrefs.SetInt(n_index + "_game_rocket_bonus", Game_Rocket_Bonus);
		
		// enter animation on the first level
		PlayerPrefs.SetInt(n_index + "_animation_map_path", 0);
		
		// restart level
		PlayerPrefs.SetInt(n_index + "_restart_level", 0);
		
		//corrent wait
		PlayerPrefs.SetFloat(n_index + "_default_fps", 0.016f);
		
		// level help #2
		PlayerPrefs.SetInt(n_index + "_second_level_help_counter", 0);
		
		// levels gld and cd visible
		PlayerPrefs.SetInt(n_index + "_levels_gr_and_cd_visible", 0);
		PlayerPrefs.SetInt(n_index + "_levels_gr_and_cd_counter", 0);
		
		// flag - first enter comment to levels
		PlayerPrefs.SetInt(n_index + "_flag_comment_level_three", 1);
		PlayerPrefs.SetInt(n_index + "_flag_comment_level_five", 1);
		
		// mmap save position
		PlayerPrefs.SetFloat(n_index + "_camera_pos_x", 0.0f);
		PlayerPrefs.SetFloat(n_index + "_camera_pos_y", 50f);
		PlayerPrefs.SetFloat(n_index + "_camera_pos_z", 5.2f);
		PlayerPrefs.SetFloat(n_index + "_camera_zoom", 6.0f);

		PlayerPrefs.SetInt(n_index + "_cloud_0_enabled", 1);
		PlayerPrefs.SetInt(n_index + "_cloud_1_enabled", 1);
		PlayerPrefs.SetInt(n_index + "_cloud_2_enabled", 1);
		PlayerPrefs.SetInt(n_index + "_cloud_4_enabled", 1);

		// PlayerPrefs has no bool type, so each achievement flag is stored as 1 or 0, next to its
		// counter and its min and max bounds.
		for(int i = 1; i < Game_Achivment_Flag.Length; i++)
		{
			if(Game_Achivment_Flag[i])
				PlayerPrefs.SetInt(n_index + "_achivment_flag_id_" + i, 1);
			else
				PlayerPrefs.SetInt(n_index + "_achivment_flag_id_" + i, 0);
			
			PlayerPrefs.SetInt(n_index + "_achivment_counter_id_" + i, Game_Achivment_Counter[i]);
			PlayerPrefs.SetInt(n_index + "_achivment_counter_max_id_" + i, Game_Achivment_Counter_Max[i]);
			PlayerPrefs.SetInt(n_index + "_achivment_counter_min_id_" + i, Game_Achivment_Counter_Min[i]);
		}

		PlayerPrefs.SetInt(n_index + "_flag_game_only_mechanic", 0);
		PlayerPrefs.SetInt(n_index + "_flag_game_only_magic", 0);
		// These analytics keys and the screen-size key below have no slot prefix. Initializing any
		// slot resets them for all slots.
		PlayerPrefs.SetInt("analytics_librarium_first_tower_buy", 0);
		PlayerPrefs.SetInt("analytics_librarium_fourth_tower_buy", 0);
		PlayerPrefs.SetInt("analytics_game_tower_build", 0);

		PlayerPrefs.SetInt(n_index + "_game_menu_crystal_count", Game_Menu_Crystal_Count);
		PlayerPrefs.SetInt(n_index + "_game_menu_crystal_fix_price", Game_Menu_Crystal_Fix_Price);
		PlayerPrefs.SetInt(n_index + "_game_menu_crystal_koef", Game_Menu_Crystal_Koef);
		PlayerPrefs.SetInt(n_index + "_game_visible_menu_convert_crystal", 0);

		PlayerPrefs.SetInt("current_size_screen_start", 0);
	}
	
	/// <summary>
	/// Resets the per-level, per-mode player state for the current slot. "game_level" and
	/// "game_type" have no slot prefix and are cleared for every slot.
	/// </summary>
	public void InitLevelLocalVar()
	{
		int n_index = PlayerPrefs.GetInt("game_slot",1);
		
		PlayerPrefs.SetInt("game_level", 0);
		PlayerPrefs.SetInt("game_type", 0);
		
		for(int i = 1; i < Level_Open.Length; i++)
		{
			// Zeroes life, bonus and crystal for modes 1 to 3. Only life is then overwritten
			// below, so bonus and crystal stay at 0. With the default fields, level i mode 1 ends
			// with life 10, mode 2 with 1 and mode 3 with 10.
			for(int kk = 1; kk <= 3; kk++)
			{
				PlayerPrefs.SetInt(n_index + "_player_life_" + i + "_" + kk, 0);
				PlayerPrefs.SetInt(n_index + "_player_bonus_" + i + "_" + kk, 0);
				PlayerPrefs.SetInt(n_index + "_player_crystal_" + i + "_" + kk, 0);
			}
			
			PlayerPrefs.SetInt(n_index + "_player_life_" + i + "_1", Player_Life_Conquest);
			PlayerPrefs.SetInt(n_index + "_player_life_" + i + "_2", Player_Life_King_Defense);
			PlayerPrefs.SetInt(n_index + "_player_life_" + i + "_3", Player_Life_Gold_Rush);
			
			PlayerPrefs.SetInt(n_index + "_player_resource_" + i + "_1", Player_Resource_Conquest[i]);
			PlayerPrefs.SetInt(n_index + "_player_resource_" + i + "_2", Player_Resource_King_Defense[i]);
			PlayerPrefs.SetInt(n_index + "_player_resource_" + i + "_3", Player_Resource_Gold_Rush[i]);
			
			PlayerPrefs.SetInt(n_index + "_player_super_weapon_treasury_" + i, Player_SuperWeapon_Treasury[i]);
			PlayerPrefs.SetInt(n_index + "_player_super_weapon_lighting_" + i, Player_SuperWeapon_Lighting[i]);
			PlayerPrefs.SetInt(n_index + "_player_super_weapon_cannon_" + i, Player_SuperWeapon_Cannon[i]);
			
			PlayerPrefs.SetInt(n_index + "_player_gold_rush_bonus_" + i, Player_Gold_Rush_Bonus[i]);
			
			PlayerPrefs.SetInt(n_index + "_player_big_crystal_" + i, 0);
		}
	}

	/// <summary>
	/// Returns false and writes nothing for an index outside 2 to 9. Otherwise one branch fills the
	/// scratch fields for that house, and the shared code below writes them under keys like
	/// "1_house_7_cost_3".
	/// </summary>
	public bool InitHouse(int nIndexHouse)
	{
		if(nIndexHouse<2 || nIndexHouse>9) return false;

		int n_index = PlayerPrefs.GetInt("game_slot",1);

		// Houses 2 and 3 use the easy interface: they get only a zero crystal cost, the easy flag,
		// the fractions count and the build button, with no level tables.
		if(nIndexHouse == 2) // Hospital
		{
			flag_house_easy_interface	= true;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 0);
		}
		
		if(nIndexHouse == 3) // Archery
		{
			flag_house_easy_interface = true;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 0);
		}
		
		// Houses 4 and 5 are the only ones with a seven-entry f_house_value0 table and fractions
		// set to 1.
		if(nIndexHouse == 4) // Blagotvoritelnost
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 1;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 3);
			
			n_house_cost[0] = 2;
			n_house_cost[1] = 4;
			n_house_cost[2] = 8;
			n_house_cost[3] = 10;
			n_house_cost[4] = 12;
			n_house_cost[5] = 14;
			
			f_house_value0[0] = 1f;
			f_house_value0[1] = 1f;
			f_house_value0[2] = 1f;
			f_house_value0[3] = 2f;
			f_house_value0[4] = 2f;
			f_house_value0[5] = 2f;
			f_house_value0[6] = 3f;
			
			f_house_value1[0] = 2f;
			f_house_value1[1] = 2.5f;
			f_house_value1[2] = 3.5f;
			f_house_value1[3] = 4f;
			
			f_house_value2[0] = 60f;
			f_house_value2[1] = 100f;
			f_house_value2[2] = 180f;
			f_house_value2[3] = 300f;
		}
		
		if(nIndexHouse == 5) // Talants
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 1;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 3);
			
			n_house_cost[0] = 2;
			n_house_cost[1] = 4;
			n_house_cost[2] = 8;
			n_house_cost[3] = 10;
			n_house_cost[4] = 12;
			n_house_cost[5] = 14;
			
			f_house_value0[0] = 1f;
			f_house_value0[1] = 1f;
			f_house_value0[2] = 1f;
			f_house_value0[3] = 2f;
			f_house_value0[4] = 2f;
			f_house_value0[5] = 2f;
			f_house_value0[6] = 3f;
			
			f_house_value1[0] = 1f;
			f_house_value1[1] = 1.5f;
			f_house_value1[2] = 2.5f;
			f_house_value1[3] = 3f;
			
			f_house_value2[0] = 400f;
			f_house_value2[1] = 600f;
			f_house_value2[2] = 900f;
			f_house_value2[3] = 1200f;
		}
		
		if(nIndexHouse == 6) // Servants
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 2);
			
			n_house_cost[0] = 1;
			n_house_cost[1] = 2;
			n_house_cost[2] = 3;
			n_house_cost[3] = 4;
			n_house_cost[4] = 5;
			n_house_cost[5] = 6;
			
			f_house_value1[0] = 1f;
			f_house_value1[1] = 2f;
			f_house_value1[2] = 4f;
			f_house_value1[3] = 6f;
			
			f_house_value2[0] = 60f;
			f_house_value2[1] = 100f;
			f_house_value2[2] = 200f;
			f_house_value2[3] = 650f;
		}
		
		if(nIndexHouse == 7) // Schools
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 1);
			
			n_house_cost[0] = 1;
			n_house_cost[1] = 2;
			n_house_cost[2] = 3;
			n_house_cost[3] = 4;
			n_house_cost[4] = 5;
			n_house_cost[5] = 6;
			
			f_house_value1[0] = 1f;
			f_house_value1[1] = 2f;
			f_house_value1[2] = 3f;
			f_house_value1[3] = 4f;
			
			f_house_value2[0] = 100f;
			f_house_value2[1] = 98f;
			f_house_value2[2] = 92f;
			f_house_value2[3] = 85f;
		}
		
		if(nIndexHouse == 8) // Historians
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 1);
			
			n_house_cost[0] = 2;
			n_house_cost[1] = 3;
			n_house_cost[2] = 5;
			n_house_cost[3] = 7;
			n_house_cost[4] = 9;
			n_house_cost[5] = 10;
			
			f_house_value1[0] = 0f;
			f_house_value1[1] = 3f;
			f_house_value1[2] = 8f;
			f_house_value1[3] = 15f;
			
			f_house_value2[0] = 0f;
			f_house_value2[1] = 3f;
			f_house_value2[2] = 8f;
			f_house_value2[3] = 15f;
		}
		
		if(nIndexHouse == 9) // Scouts
		{
			flag_house_easy_interface	= false;
			
			n_house_fractions 			= 0;
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_crystal", 2);
			
			n_house_cost[0] = 1;
			n_house_cost[1] = 2;
			n_house_cost[2] = 3;
			n_house_cost[3] = 4;
			n_house_cost[4] = 5;
			n_house_cost[5] = 6;
			
			f_house_value1[0] = 5f;
			f_house_value1[1] = 4f;
			f_house_value1[2] = 3f;
			f_house_value1[3] = 2f;
			
			f_house_value2[0] = 5f;
			f_house_value2[1] = 4f;
			f_house_value2[2] = 3f;
			f_house_value2[3] = 2f;
		}
		
		// The two branches are exclusive, because the flag is not changed between the two tests.
		if(flag_house_easy_interface)
		{
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_easy_interface",1);
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_fractions", n_house_fractions);
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_button_build",0);
		}
		
		if(!flag_house_easy_interface)
		{
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_easy_interface", 0);
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_fractions",n_house_fractions);
			
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_button_build", 0);
			// A non-easy house starts at level 0. Each current value is copied from element 0 of
			// its table. For example, house 7 starts with current_val1 1 and current_val2 100.
			PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_current_lvl", 0);
			
			if(nIndexHouse == 4 || nIndexHouse == 5)
			{
				PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_current_val0", f_house_value0[0]);
			}
			
			PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_current_val1", f_house_value1[0]);
			PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_current_val2", f_house_value2[0]);
			
			// The index test is inside the loop, so houses other than 4 and 5 write no value0 keys
			// at all.
			for(int v = 0; v <= 6; v++)
			{
				if(nIndexHouse == 4 || nIndexHouse == 5)
				{
					PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_value0_" + v, f_house_value0[v]);
				}
			}
			
			// The two value tables have four entries each (0 to 3), and the cost table has six
			// entries (0 to 5). For house 7 these give cost_0 to cost_5 of 1 to 6.
			for(int v = 0; v <= 3; v++)
			{
				PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_value1_" + v, f_house_value1[v]);
				PlayerPrefs.SetFloat(n_index + "_house_" + nIndexHouse + "_value2_" + v, f_house_value2[v]);
			}
			
			for(int v = 0; v <= 5; v++)
			{
				PlayerPrefs.SetInt(n_index + "_house_" + nIndexHouse + "_cost_" + v, n_house_cost[v]);
			}
		}
		
		return true;
	}}
