/*
 * Draws an on-screen debug menu over the main menu that edits the current save slot's PlayerPrefs
 * values directly. Each OnGUI pass returns early while TouchControl reports a start or slot
 * window, then reloads the gold bar and big crystal counts. A toggle button shows or hides the
 * rest. When it is shown, the menu lists the progress of 40 achievements through
 * GetProgressAchievement and offers buttons that add gold or crystals, or open or win the level
 * picked on a slider. The open and win buttons then refresh the path map and clouds to match,
 * using the cloud component that Start must have found first.
 */
using UnityEngine;


// Класс GUI для Cheat Interface
// ======================================================================

public class MainMenuGUI : MonoBehaviour {

	//--------------------------------------------------------------------
	// Переменные
	//--------------------------------------------------------------------

	// флаг меню-интерфейса
	private bool flag_menu_interface;

	// пользовательский скин
    public GUISkin customSkin;

	// число доступных уровней и победы на них
	private int n_level_open_and_win = 1;

    /// <summary>
    /// Cached gold bar and big crystal counts for the slot. They are reloaded from PlayerPrefs on
    /// each OnGUI pass that gets past the window check, and are -1 when the key is absent.
    /// </summary>
    private int gameGoldenBar, gameBigCrystal;

    /// <summary>
    /// The PathMapAnimation component is fetched from this object on every open or win press, to
    /// reveal the chosen level point.
    /// </summary>
    public GameObject path_map;

	// ссылка на анимацию материков
	private PathMapAnimation path_map_script;

	// объекты точки материков
	public GameObject[] array_level_points = new GameObject[25];

    // ссылка на скрипт кучевых облаков главного меню
	private CloudsMainMenu clouds_main_menu;

    /// <summary>
    /// Keys shown in the achievement list. Entry i-1 belongs to achievement id i, so the 40 entries
    /// cover ids 1 to 40, the range the display loop and GetProgressAchievement use.
    /// </summary>
    private string[] key_achivment = {
		"first_blood","hunter_forest","sanitar_forest","kill_orks",
		"threat_orks","archer","rat_king","fury_axe",
		"hunter_troll","stone_break","born_to_crawl","master_pvo",
		"magic_macadam","armor_break","heap_old_bones","bone_flour",
		"out_of_sight_shield","great_victory","set_free_green_valley","horror_red_rocks",
		"guard_black_plateau","pride_empire","only_mechanism","only_magic",
		"aesthet","request_victory","hereditary_mechanic","hereditary_magic",
		"experimenter","first_stone","shooting_enthusiast","engineer",
		"build_town","want_know_all","max_build","cashier",
		"banker","treasurer","store_crystal","guard_crystal"
		};


    //--------------------------------------------------------------------
	// Получить прогресс выполнения по ачивментам
	//--------------------------------------------------------------------

    public int GetProgressAchievement(int id, int n_open){
    	float progress;

    	// A set achievement flag of 1 counts as complete and reports 100 without reading any
    	// counters.
    	if(n_open == 1){
    		progress = 100F;
    		return (int)progress;
    	}

    	// Only ids 1 to 40 have counters; any other id falls through and returns -1.
    	if(id > 0 && id < 41){
    		// Counter keys are prefixed with the save slot and read as 0 when missing.
    		int counter = PlayerPrefs.GetInt(GameControl.gameSlot + "_achivment_counter_id_" + id, 0);
			int counter_max = PlayerPrefs.GetInt(GameControl.gameSlot + "_achivment_counter_max_id_" + id, 0);
			int counter_min = PlayerPrefs.GetInt(GameControl.gameSlot + "_achivment_counter_min_id_" + id, 0);

    		// A zero or negative range would divide by zero or invert the scale, so it reports 0
    		// instead.
    		if(counter_max - counter_min <= 0){
    			progress = 0;
    		}else{
    			// The division is done in integers before the float store, so the result truncates
    			// and is then clamped. With min 0 and max 3, counter 1 gives 100/3 = 33; counter 5
    			// gives 166, clamped to 100.
    			progress = ((counter - counter_min)*100)/(counter_max - counter_min);
    			if(progress < 0) { progress = 0; }
    			else if(progress > 100){ progress = 100; }
    		}

    		return (int)progress;
    	}

    	return -1;
    }


    //--------------------------------------------------------------------
	// Start
	//--------------------------------------------------------------------

	void Start () {

		// The cloud object is found by its scene name; both level buttons in OnGUI call
		// DissolutionCloudPoint on it.
		clouds_main_menu = GameObject.Find("CloudsSystemMain").GetComponent<CloudsMainMenu>();

	}


	//--------------------------------------------------------------------
	// Message
	//--------------------------------------------------------------------

	void OnGUI(){
		// The skin and the box font size apply to every GUI.Box and button drawn below in this
		// pass.
		GUI.skin = customSkin;
		GUI.skin.box.fontSize = 12;

		string wnd_name_start       = TouchControl.GetWndName();
		string wnd_name_start_slots = TouchControl.GetWndName();
		string wnd_name_close_slots = TouchControl.GetWndName();

		// While any of these start or slot-selection windows is active, nothing is drawn and no
		// prefs are read or written.
		if(wnd_name_start == "start" || wnd_name_start_slots == "start_slots" || wnd_name_close_slots == "close_window_slots" || wnd_name_start_slots == "start_slots_reset_query"){
			return;
		}

		// These are reread every pass so that the gold buttons add to the stored value. If the
		// slot has no key, the value is -1, and a +1000 press stores 999.
		gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar", -1);
		gameBigCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal", -1);

		//----------------------------------------------------------------
		// 'CHEAT menu'
		//----------------------------------------------------------------
		if(!flag_menu_interface){
			// Both branches draw the same rect and label, so one button toggles the menu open and
			// closed.
			if(GUI.Button (new Rect(10, 60, 120, 40), "Cheat Interface")){
				flag_menu_interface = true;
			}
		}else{
			if(GUI.Button (new Rect(10, 60, 120, 40), "Cheat Interface")){
				flag_menu_interface = false;
			}

			//----------------------------------------------------------------
			// ACHIVMENT OUTPUT INFORMATION
			//----------------------------------------------------------------
			for(int i = 1; i < 41; ++i){
				// The flag defaults to 0 when the key is missing, which leads
				// GetProgressAchievement to compute progress from the counters.
				int i_achiv = PlayerPrefs.GetInt(GameControl.gameSlot + "_achivment_flag_id_" + i, 0);
				int i_progress = GetProgressAchievement(i, i_achiv);
				string str_out = i + " = " + key_achivment[i-1] + " = " + i_achiv + "; progress = " + i_progress;

				// Ids 1 to 20 stack at x 200 with y = 10 + 30*i (id 1 at 40, id 20 at 610). Ids 21
				// to 40 move to x 550 and up by 600, so id 21 starts again at y 40.
				if(i <= 20){
					GUI.Box(new Rect(200, 10 + 30 * i, 300, 25), str_out);
				}else{
					GUI.Box(new Rect(550, 10 + 30 * i - 600, 350, 25), str_out);
				}
			}


            //----------------------------------------------------------------
			// ADD GOLDEN BAR BUTTON
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 120, 80, 40), "+ 1000 GB")){
				// Only slots 1 to 3 are written; any other slot value ignores the press.
				if(GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3){
					gameGoldenBar += 1000;
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", gameGoldenBar);
				}
			}


			//----------------------------------------------------------------
			// ADD CRYSTALL BUTTON
			//----------------------------------------------------------------

			if(GUI.Button (new Rect(10, 240, 100, 40), "Add crystall")){
				// No default is given here, so a missing key reads 0 and the first press stores 1.
				int n_game_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_crystal");
				n_game_crystal++;
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_crystal", n_game_crystal);

				int n_game_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");
				// The limit is raised to match whenever the count exceeds it, so after the press
				// the limit is never below the count.
				if(n_game_limit_crystal < n_game_crystal){
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_crystal", n_game_crystal);
				}
			}


			//----------------------------------------------------------------
			// ADD GOLDEN BAR BIG BUTTON
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 300, 100, 50), "+ 50 GB")){
				if(GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3){
					gameGoldenBar += 50;
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", gameGoldenBar);
				}
			}


			//----------------------------------------------------------------
			// OPEN LEVELS BUTTON
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 400, 100, 40), "Open level: " + n_level_open_and_win)){
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_" + n_level_open_and_win, 1);
				// Opening level 7 or level 8 also opens level 9.
				if(n_level_open_and_win == 7 || n_level_open_and_win == 8){
					PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_9", 1);
				}

				PathMapAnimation path_anim_ref = path_map.GetComponent<PathMapAnimation>();
				// The map point index equals the level number; the slider's 1 to 12 range keeps it
				// inside the 25-element array.
				path_anim_ref.VisiblePoint(array_level_points[n_level_open_and_win], n_level_open_and_win, true, false, false, false, 0);
				clouds_main_menu.DissolutionCloudPoint(n_level_open_and_win, true);
			}


			//----------------------------------------------------------------
			// WIN LEVELS BUTTON
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 460, 100, 40), "Win level: " + n_level_open_and_win)){
				// Each win press raises the treasury limit by 200 before the gold is capped
				// against it.
				int n_player_limit_gold = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury");
				n_player_limit_gold += 200;
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_treasury", n_player_limit_gold);

				int n_player_gold = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");
				int n_player_bonus_gold = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_gold_rush_bonus_" + n_level_open_and_win);
				// Gold plus the level's bonus is capped at the new limit. For example, gold 900,
				// bonus 300 and limit 1000 store 1000.
				if((n_player_gold + n_player_bonus_gold) < n_player_limit_gold){
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", n_player_gold + n_player_bonus_gold);
				}else{
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", n_player_limit_gold);
				}

				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_" + n_level_open_and_win, 1);
				// The _1 key gets 3 and the _2 and _3 keys get 1; the _1 value is what the income
				// loop below sums.
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + n_level_open_and_win + "_1", 3);
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + n_level_open_and_win + "_2", 1);
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + n_level_open_and_win + "_3", 1);
				if(n_level_open_and_win == 7 || n_level_open_and_win == 8){
					PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_9", 1);
				}

				PathMapAnimation path_anim_ref = path_map.GetComponent<PathMapAnimation>();
				path_anim_ref.VisiblePoint(array_level_points[n_level_open_and_win], n_level_open_and_win, false, false, true, true, 3);
				clouds_main_menu.DissolutionCloudPoint(n_level_open_and_win, true);

				// add crystall
				int n_game_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_crystal");
				// A win grants 4 crystals and raises the crystal limit the same way the crystal
				// button does.
				n_game_crystal += 4;
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_crystal", n_game_crystal);
				int n_game_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");
				if(n_game_limit_crystal < n_game_crystal){
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_crystal", n_game_crystal);
				}

				// Доход золота в минуту
				int sum_cities = 0;
				// Sums the _1 win value over levels 1 to 29 that are both open and won, giving the
				// city count for the income formula.
				for(int i = 1; i < 30; ++i){
					int flag_open = PlayerPrefs.GetInt(GameControl.gameSlot + "_level_open_" + i, 0);
					int flag_win = PlayerPrefs.GetInt(GameControl.gameSlot + "_level_win_" + i + "_" + 1, 0);
					if(flag_open != 0 && flag_win != 0){
						sum_cities += flag_win;
					}
				}

				float accum_gb_hour = PlayerPrefs.GetFloat(GameControl.gameSlot + "_game_accum_gb_hour", 30.0f);
				// With no won levels or a zero accumulation rate, the stored update value is left
				// unchanged.
				if(sum_cities != 0 && accum_gb_hour != 0){
					float base_gb_hour = 3600.0f / PlayerPrefs.GetFloat(GameControl.gameSlot + "_game_gb_update_base", 40.0f);
					// With the defaults and one level won through this button (sum 3), base =
					// 3600/40 = 90 and gb_update = 3600/(30*3 + 90) = 20. More cities give a
					// smaller value.
					float gb_update = 3600.0f / ((accum_gb_hour * sum_cities) + base_gb_hour);
					PlayerPrefs.SetFloat(GameControl.gameSlot + "_game_gb_update", gb_update);
				}
			}


			//----------------------------------------------------------------
			// SETUP LEVELS
			//----------------------------------------------------------------
			n_level_open_and_win = (int)GUI.HorizontalSlider(new Rect(10, 580, 80, 40), n_level_open_and_win, 1, 12);


			//----------------------------------------------------------------
			// ADD BIG CRYSTALL
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 640, 200, 25), "gameBigCrystal = " + gameBigCrystal)){
				// This rereads the stored big crystal count into the label; it uses a -1 default,
				// unlike the add button below.
				gameBigCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal", -1);
			}

			if(GUI.Button (new Rect(10, 700, 100, 40), "Add big_crystal")){
				// With no default, a missing key reads 0, so the first press stores 1.
				gameBigCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal");
				gameBigCrystal++;
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_big_crystal", gameBigCrystal);
			}

			//----------------------------------------------------------------
			// EVENT TEST BUTTON
			//----------------------------------------------------------------
			if(GUI.Button (new Rect(10, 760, 80, 40), "Event")){
			}

		} // EO else
	}


} // EOF MainMenuGUi
