// The battle (Level_NN, _KD, _GR): start, building, waves, combat, win and loss, super-weapons, speed and pause.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens a level scene from a prepared save, drives it by taps, drags and holds at screen
/// points whose y counts down from the top of a 1080-high screen, and reads the result from the
/// game's static state, drawn textures and PlayerPrefs.
/// </summary>
public class LevelTests {
	// A prepared save in slot 1: level 1 (or the game_level given) of the type, won once in Conquest (no help pages) and a Gold Rush won
	// elsewhere (no Gold Rush help), towers 1..18 researched, 300 coins, 20 lives, 100 gold bars; towers cost 100
	// coins and a win pays coins x1 (house 7 as InitGame leaves it); later pairs override.
	static void Open(int n_type, params object[] arr_extra) {
		List<object> l = new List<object> { "game_slot", 1, "game_level", 1, "game_type", n_type, "one_first_play_map", 0,
			"1_level_win_1_1", 1, "1_level_win_12_3", 1, "1_house_7_current_val1", 1f, "1_house_7_current_val2", 100f,
			"1_house_7_value2_0", 100f, "1_game_convert_coin", 10, "1_game_limit_treasury", 1000, "1_game_golden_bar", 100 };
		// Towers 1 to 18 are opened for the slot.
		for (int i = 1; i <= 18; i++) l.AddRange(new object[] { "1_tower_open_" + i, 1 });
		// Lives and coins are set only for level 1 of each of the three types; a test on another
		// level passes its own keys, as game_level 2 does with 1_player_life_2_1.
		for (int t = 1; t <= 3; t++) l.AddRange(new object[] { "1_player_life_1_" + t, 20, "1_player_resource_1_" + t, 300 });
		l.AddRange(arr_extra);
		// The scene comes from the last game_level value, so an override in arr_extra wins:
		// game_level 12 with type 2 opens Level_12_KD, type 3 adds _GR and type 1 no suffix; the
		// value must be a boxed int for the cast.
		int n_level = (int)l[l.LastIndexOf("game_level") + 1];
		Play.Start("Level_" + n_level.ToString("00") + (n_type == 1 ? "" : n_type == 2 ? "_KD" : "_GR"), null, l.ToArray());
	}

	// Started and past the tip screen, the HUD slid in.
	static void Level(int n_type, params object[] arr_extra) {
		Open(n_type, arr_extra);
		Play.Run("tap 960 540");
		Play.Run("frames 100");
	}

	static UnitTower[] Towers() {
		// The non-generic FindObjectsOfType returns plain Objects, so Cast gives the typed
		// sequence before towers that are not built are dropped.
		return UnityEngine.Object.FindObjectsOfType(typeof(UnitTower)).Cast<UnitTower>().Where(t => t.IsBuilt()).ToArray();
	}

	static UnitCreep[] Creeps() {
		// As with Towers, dead creeps still in the scene are left out.
		return UnityEngine.Object.FindObjectsOfType(typeof(UnitCreep)).Cast<UnitCreep>().Where(c => !c.GetDead()).ToArray();
	}

	// Drops a super-weapon from its icon so that it lands on the world point (it lands 144 px above the release).
	static void Drop(int x_icon, Vector3 v3_world) {
		// WorldToScreenPoint measures y from the bottom, so 1080 - y gives a top-based coordinate
		// and 144 more puts the release below the landing point: a point at screen y 540 is
		// released at y 684, dragged from the icon at y 60.
		Vector3 v = Camera.main.WorldToScreenPoint(v3_world);
		Play.Run("drag " + x_icon + " 60 " + (int)v.x + " " + (int)(1080 - v.y + 144));
	}

	static bool Shown(string str_texture) {
		// A texture counts only when a drawn rect reaches into the vertical range 0 to 1080, so
		// panels slid off screen do not count.
		return Engine.Drawn.Any(d => d.Texture == str_texture && d.Rect.yMax > 0 && d.Rect.y < 1080);
	}

	static void Wait(string str_wnd, int n_max = 6000) {
		Play.FramesUntil(() => TouchControl.GetWndName() == str_wnd, n_max);
		// Sixty more frames let the window settle before the test acts on it.
		Play.Run("frames 60");
	}

	[Fact]
	public void Level_start_shows_the_tip_the_help_pages_and_the_start_hint_then_the_HUD() {
		// Setting the level 1 win back to 0 brings back the help pages; house 7 is built.
		Open(1, "1_level_win_1_1", 0, "1_house_7_button_build", 1);
		Play.Run("frames 5");
		Assert.Equal("screen_start_level", TouchControl.GetWndName());
		Assert.Contains("Tap to continue", Play.Texts());
		Play.Run("tap 960 540");
		Wait("help");
		Assert.True(Play.Drawn("Language/eng/Help/help_screen_00"));
		// Taps at 960 850 turn the help pages.
		Play.Run("tap 960 850");
		Play.FramesUntil(() => Play.Drawn("Language/eng/Help/help_screen_01"));
		Play.Run("frames 60");
		Play.Run("tap 960 850");
		Wait("hints");
		Assert.True(Play.Drawn("Language/eng/Help/start_hint") && Play.Drawn("Language/eng/Help/Wave_hint"));
		Play.Run("tap 960 540");
		Wait("none");
		foreach (string s in new[] { "txtr_gold_bars", "txtr_gold_coins", "txtr_shield_blue", "Language/eng/wave_counter", "txtr_font_slash_black" })
			Assert.True(Shown(s), s);
		// Bars, coins and lives come from the save; the counter reads wave 0 of 5 before the first
		// start.
		Assert.Equal(new[] { 100, 300, 20, 0, 5 }, new[] { GameControl.GetGoldenBarsVal(), GameControl.GetResourceVal(), GameControl.GetPlayerLife(),
			SpawnManager.GetCurrentWave(), SpawnManager.GetTotalWave() });
		Assert.Equal("15", Play.Glyphs("txtr_font_black"));
	}

	[Fact]
	public void Build_from_a_slot_onto_a_platform_pays_a_held_element_or_the_price() {
		Level(1, "1_player_resource_1_1", 150, "1_game_pouch_bonus", 1);
		// With an element held in the pouch, the first build on the 531 425 platform takes the
		// element and not the coins.
		Play.Run("drag 96 977 531 425");
		Assert.Equal(150, GameControl.GetResourceVal());
		Assert.Equal(0, GameControl.GetNumberPouch());
		Play.Run("drag 302 977 960 425");
		// The second build, from slot 302, pays the 100 price: 150 to 50.
		Assert.Equal(50, GameControl.GetResourceVal());
		Play.Run("drag 506 977 300 800");
		// The drop at 300 800 builds nothing; the two towers are id 1 from slot 96 and id 2 from
		// slot 302.
		Assert.Equal(new[] { 2, 1 }, Towers().Select(t => t.GetProtokolID()).OrderByDescending(n => n).ToArray());
		Assert.Equal(new Vector3(-6f, 0f, 1.6f), Towers().Single(t => t.GetProtokolID() == 1).transform.position);

		// With 50 coins left a further build fails, leaves the coins as they were and opens the
		// notify window.
		Play.Run("drag 506 977 1389 425");
		Assert.Equal(2, Towers().Length);
		Assert.Equal(50, GameControl.GetResourceVal());
		Assert.Equal("notify", TouchControl.GetWndName());
		Assert.Contains("More coins required to build this", Play.Texts());
	}

	[Fact]
	public void Upgrade_takes_only_the_matching_element_to_the_next_id_of_the_tree() {
		Level(1);
		List<string> list_msg = new List<string>();
		// Each drop reports a message, an empty string for the first build here.
		UnitTower.onDragNDropE += list_msg.Add;
		Play.Run("drag 96 977 531 425");
		// Slot 302's element on the id 1 tower is refused at no cost, so coins stay at 300 - 100 =
		// 200.
		Play.Run("drag 302 977 531 425");
		Assert.Equal(new[] { "", "invalid_build_point" }, list_msg);
		Assert.Equal(1, Towers().Single().GetProtokolID());
		Assert.Equal(200, GameControl.GetResourceVal());
		// The element the tower was built from upgrades it in place to id 7 for another 100.
		Play.Run("drag 96 977 531 425");
		UnitTower tower = Towers().Single();
		Assert.Equal(7, tower.GetProtokolID());
		Assert.Equal(new Vector3(-6f, 0f, 1.6f), tower.transform.position);
		Assert.Equal(100, GameControl.GetResourceVal());
	}

	[Fact]
	public void A_tap_selects_a_tower_and_a_long_hold_dismantles_it_into_its_elements() {
		Level(1);
		Play.Run("drag 96 977 531 425");
		// The second drop of the same element upgrades the single tower, 200 coins spent in all.
		Play.Run("drag 96 977 531 425");
		// A tap selects it and moves the visible range indicator onto its platform.
		Play.Run("tap 531 425");
		Transform range = GameControl.gameControl.rangeIndicatorH;
		Assert.Same(Towers().Single(), GameControl.selectedTower);
		Assert.True(range.renderer.enabled);
		Assert.Equal(new Vector3(-6f, 0f, 1.6f), range.position);
		// A hold of 60 frames is not enough; a hold of 100 frames dismantles the tower.
		Play.Run("hold 531 425 60");
		Assert.Single(Towers());
		Play.Run("hold 531 425 100");
		Assert.Empty(Towers());
		// Dismantling returns both elements to the pouch and no coins, so coins stay at 300 - 200
		// = 100.
		Play.FramesUntil(() => GameControl.GetNumberPouch() == 2, 600);
		Assert.Equal(100, GameControl.GetResourceVal());
	}

	[Fact]
	public void Waves_start_from_the_start_point_then_by_the_timer_and_a_new_monster_is_announced() {
		// The save holds lives and coins only for level 1, so level 2 gets its own keys.
		Level(1, "game_level", 2, "1_player_life_2_1", 20, "1_player_resource_2_1", 300);
		Assert.True(Play.Drawn("Librarium/mobs/mob_icons_big/Chapter1/Bat"));
		Play.Run("tap 101 540");
		float f_t = Time.time;
		Assert.Equal(1, SpawnManager.GetCurrentWave());
		Assert.NotEmpty(Creeps());
		Assert.True(Play.Drawn("textureCursor"));
		Assert.True(Play.Drawn("Librarium/mobs/mob_icons_big/Chapter1/Goblin"));
		Play.FramesUntil(() => Engine.Drawn.Any(d => d.Texture != null && d.Texture.StartsWith("Timer/", StringComparison.Ordinal)));
		Play.FramesUntil(() => SpawnManager.GetCurrentWave() == 2, 960);
		// Without a tap the next wave comes by the timer, about 15 seconds of game time after the
		// first start.
		Assert.InRange(Time.time - f_t, 14.9f, 15.1f);
		Play.Run("tap 101 540");
		// A tap at the start point starts the next wave at once, here the one that brings the
		// new-monster window.
		Assert.Equal(3, SpawnManager.GetCurrentWave());
		Wait("notify_monsters");
		// That window stops time with timeScale 0 until OK closes it.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Drawn("main_gui/button_ok"));
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Wait("none");
		Assert.Equal(1f, Time.timeScale);
		Play.Run("tap 101 540");
		Play.Run("tap 101 540");
		Assert.Equal(5, SpawnManager.GetCurrentWave());
		// Once all five waves have started textureCursor is no longer drawn.
		Assert.False(Play.Drawn("textureCursor"));

		// Level 12 names its new monster at wave 15.
		Level(1, "game_level", 12, "1_player_life_12_1", 999, "1_player_resource_12_1", 300);
		// 999 lives keep the level from being lost while fourteen starts pass with no window.
		for (int i = 0; i < 14; i++) Play.Run("tap 101 540");
		Assert.Equal("none", TouchControl.GetWndName());
		Play.Run("tap 101 540");
		Assert.Equal(15, SpawnManager.GetCurrentWave());
		Wait("notify_monsters");

		// Level 9 names the Shadowmage at wave 5 and the Steam-Knight, with its own texts, at wave 10.
		Level(1, "game_level", 9, "1_player_life_9_1", 999, "1_player_resource_9_1", 300);
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		Wait("notify_monsters");
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Wait("none");
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		Wait("notify_monsters");
		Assert.Contains("Mechanical Golem", Play.Texts());
	}

	[Fact]
	public void Towers_kill_creeps_for_coins_and_a_bonus_element_a_creep_at_the_end_costs_a_life() {
		Level(1);
		Play.Run("drag 96 977 531 425");
		Play.Run("drag 302 977 745 655");
		// Three towers on three platforms spend all 300 coins, so any coins after this are kill
		// rewards.
		Play.Run("drag 506 977 960 425");
		Play.Run("tap 101 540");
		Play.Run("tap 101 540");
		// A kill shows a TextureCoin that rises: its rect y is smaller ten frames later.
		Play.FramesUntil(() => Play.Texture("TextureCoin") != null);
		float f_y = Play.Texture("TextureCoin").Rect.y;
		// Kill rewards come in steps of 5.
		Assert.True(GameControl.GetResourceVal() > 0 && GameControl.GetResourceVal() % 5 == 0);
		Assert.True(Play.Drawn("txtr_font_gold"));
		Play.Run("frames 10");
		Assert.True(Play.Texture("TextureCoin").Rect.y < f_y);
		Play.FramesUntil(() => Engine.Drawn.Any(d => d.Texture == "TextureTishina_0" && d.Rect.y < 800));
		// A kill can also put an element into the pouch, and a creep reaching the end takes one of
		// the 20 lives.
		Play.FramesUntil(() => GameControl.GetNumberPouch() == 1, 600);
		Play.FramesUntil(() => GameControl.GetPlayerLife() == 19, 600);
	}

	[Fact]
	public void At_no_lives_the_lost_window_goes_three_waves_back_restarts_or_goes_home() {
		Level(1, "1_player_life_1_1", 1, "1_house_9_button_build", 1);
		Play.Run("drag 96 977 531 425");
		Play.Run("tap 101 540");
		Wait("lost_game");
		// After the loss no built tower is left.
		Assert.Empty(Towers());
		Assert.True(Play.Drawn("main_gui/restart") && Play.Drawn("main_gui/rewind") && Play.Drawn("main_gui/home"));
		// 955 989 is rewind: with no wave cleared it goes back to the start, 1 life, 300 coins,
		// wave 0, and the game runs again.
		Play.Run("tap 955 989");
		Wait("none");
		Assert.Equal(new[] { 1, 300, 0 }, new[] { GameControl.GetPlayerLife(), GameControl.GetResourceVal(), SpawnManager.GetCurrentWave() });
		Assert.Equal(_GameState.Started, GameControl.gameState);
		Play.Run("tap 101 540");
		Assert.Equal(1, SpawnManager.GetCurrentWave());

		Wait("lost_game");
		// 720 989 is restart, which reloads Level_01, shows textureCursor again and logs no
		// exception.
		Play.Run("tap 720 989");
		Play.FramesUntil(() => Play.Logged("LoadLevel Level_01"), 300);
		Play.Run("frames 100");
		Assert.Equal("none", TouchControl.GetWndName());
		Assert.True(Play.Drawn("textureCursor"));
		Assert.False(Play.Logged("Exception"));
		Play.Run("tap 101 540");
		Wait("lost_game");
		// 1185 989 is home, which loads Main_Menu.
		Play.Run("tap 1185 989");
		Play.FramesUntil(() => Engine.CurrentScene == "Main_Menu", 600);
	}

	[Fact]
	public void A_win_gives_stars_by_lives_gold_bars_for_coins_opens_the_next_level_and_in_King_Defense_crystals() {
		Level(1, "1_player_life_1_1", 40);
		// With no towers, five taps start all waves and lives fall from 40 to 17, still enough for
		// three stars.
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		Wait("win_game");
		Assert.Equal(17, GameControl.GetPlayerLife());
		Assert.Equal(3, Engine.Drawn.Count(d => d.Texture == "Map/ribon_star"));
		Assert.Contains("30", Play.Texts());
		Assert.True(Play.Drawn("main_gui/plus_white") && Play.Drawn("main_gui/gold_bars_max"));
		Assert.Equal(1050, PlayerPrefs.GetInt("1_game_limit_treasury"));
		// At 10 coins a bar the 300 coins pay 30 bars, 100 to 130 in the save; the win is stored
		// as 3 stars and level 2 is opened.
		Assert.Equal(new[] { 130, 3, 1 }, new[] { PlayerPrefs.GetInt("1_game_golden_bar"), PlayerPrefs.GetInt("1_level_win_1_1"), PlayerPrefs.GetInt("1_level_open_2") });
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Play.FramesUntil(() => Engine.CurrentScene == "Main_Menu", 600);
		Play.Run("frames 100");
		// Back on the map the point of level 2 is enabled.
		Assert.True(GameObject.Find("point_2").GetComponent<rbp_script>().flag_enabled);

		Level(2, "1_player_life_1_2", 40);
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		Wait("win_game");
		Assert.True(Play.Drawn("LevelGUI/crystal_icon"));
		// The King Defense win adds one crystal to the save.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("1_game_crystal"), PlayerPrefs.GetInt("1_level_win_1_2") });
	}

	[Fact]
	public void Super_weapons_add_coins_or_strike_the_creeps_in_their_area_with_charges_prices_and_reload() {
		Level(1, "1_house_4_button_build", 1, "1_house_5_button_build", 1, "1_house_7_button_build", 1,
			"1_house_4_current_val0", 1f, "1_house_4_current_val1", 2f, "1_house_4_current_val2", 60f,
			"1_house_5_current_val0", 0f, "1_house_5_current_val1", 1f, "1_house_5_current_val2", 400f,
			"1_house_9_current_val1", 5f, "1_house_9_current_val2", 5f,
			"1_player_super_weapon_treasury_1", 5, "1_player_super_weapon_lighting_1", 10, "1_player_super_weapon_cannon_1", 20);
		// The icon at x 1400 adds 100 coins for 5 bars.
		Drop(1400, Vector3.zero);
		Assert.Equal(new[] { 400, 95 }, new[] { GameControl.GetResourceVal(), GameControl.GetGoldenBarsVal() });
		Play.Run("tap 101 540");
		Play.Run("frames 250");
		// After 250 frames the creeps are split into those within 4.5 of x = -8 and those beyond
		// 6.5 from it.
		UnitCreep[] arr_near = Creeps().Where(c => Mathf.Abs(c.transform.position.x + 8f) < 4.5f).ToArray();
		UnitCreep[] arr_far = Creeps().Where(c => Mathf.Abs(c.transform.position.x + 8f) > 6.5f).ToArray();
		Assert.NotEmpty(arr_near);
		Assert.NotEmpty(arr_far);
		// Lightning from x 1603 dropped on (-8, 0, 0) kills every near creep and no far one, costs
		// 10 bars and then has to reload.
		Drop(1603, new Vector3(-8f, 0f, 0f));
		Play.Run("frames 2");
		Assert.All(arr_near, c => Assert.True(c.GetDead()));
		Assert.All(arr_far, c => Assert.False(c.GetDead()));
		Assert.Equal(85, GameControl.GetGoldenBarsVal());
		Assert.False(GameControl.LightningReady);
		UnitCreep creep = arr_far[0];
		// The cannon from x 1830, landing 0.4 from a far creep, kills it without costing bars and
		// leaves its counter at 0.
		Drop(1830, creep.transform.position + new Vector3(0.4f, 0f, 0f));
		Play.Run("frames 2");
		Assert.True(creep.GetDead());
		Assert.Equal(new[] { 85, 0 }, new[] { GameControl.GetGoldenBarsVal(), GameControl.CannonCounter });
		// Both reload within 330 frames.
		Play.FramesUntil(() => GameControl.LightningReady && GameControl.CannonReady, 330);
	}

	[Fact]
	public void Fast_forward_runs_three_times_faster_only_with_house_9() {
		Level(1, "1_house_9_button_build", 1);
		// With house 9, 665 50 toggles between triple and normal speed.
		Play.Run("tap 665 50");
		Assert.Equal(3f, Time.timeScale);
		Assert.True(Play.Drawn("LevelGUI/fast_on_button"));
		Play.Run("tap 665 50");
		Assert.Equal(1f, Time.timeScale);
		Level(1);
		// Without house 9 the same button opens the notify window with the building icon and speed
		// stays at 1.
		Play.Run("tap 665 50");
		Assert.Equal("notify", TouchControl.GetWndName());
		Assert.True(Play.Drawn("buildings_gui/buildings_icons/time_build"));
		Wait("notify");
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Wait("none");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Pause_resumes_shows_the_book_and_market_and_restarts_or_leaves_through_the_query() {
		// Saved 25 hours ago, at one gold bar an hour: the map counts the whole day on the way back.
		DateTime t = DateTime.UtcNow.AddHours(-25);
		Level(1, "1_house_7_button_build", 1, "1_game_gb_update", 3600f, "1_time_utc_year", t.Year, "1_time_utc_month", t.Month,
			"1_time_utc_day", t.Day, "1_time_utc_hour", t.Hour, "1_time_utc_minute", t.Minute, "1_time_utc_second", t.Second);
		// 554 50 opens the pause window, which stops time, and 709 572 resumes.
		Play.Run("tap 554 50");
		Wait("pause");
		Assert.Equal(0f, Time.timeScale);
		Play.Run("tap 709 572");
		Wait("none");
		Assert.Equal(1f, Time.timeScale);
		Play.Run("tap 554 50");
		Wait("pause");
		// 1041 572 opens the book and 1530 37 its market; back and cross return one step each.
		Play.Run("tap 1041 572");
		Wait("pause_librarium");
		Assert.True(Play.Drawn("Librarium/page_left"));
		Play.Run("tap 1530 37");
		Wait("pause_librarium_market");
		Assert.True(Play.Drawn("Market/Market_01"));
		Play.Tap(Play.Texture("main_gui/button_back"));
		Wait("pause_librarium");
		Play.Tap(Play.Texture("main_gui/button_cross"));
		Wait("pause");
		// 876 572 asks to retry and 1073 728 confirms, reloading Level_01.
		Play.Run("tap 876 572");
		Wait("pause_query");
		Assert.Contains("Retry battle?", Play.Texts());
		Play.Run("tap 1073 728");
		Play.FramesUntil(() => Play.Logged("LoadLevel Level_01"), 300);
		Play.Run("frames 100");
		Assert.True(Play.Drawn("textureCursor"));
		Play.Run("tap 554 50");
		Wait("pause");
		// 1208 572 asks to leave, and the same confirm goes to the map.
		Play.Run("tap 1208 572");
		Wait("pause_query");
		Play.Run("tap 1073 728");
		Play.FramesUntil(() => Engine.CurrentScene == "Main_Menu", 600);
		Play.Run("frames 100");
		Assert.Equal(100 + 25 + 1, PlayerPrefs.GetInt("1_game_golden_bar"));
	}

	// Rules the jobs rest on.

	[Fact]
	public void Stars_are_three_from_ten_lives_two_from_six_and_one_below() {
		Level(1);
		// WinGame, called directly with set lives, returns the stars: 10 gives 3, 9 and 6 give 2,
		// 5 and 1 give 1.
		foreach (int[] a in new[] { new[] { 10, 3 }, new[] { 9, 2 }, new[] { 6, 2 }, new[] { 5, 1 }, new[] { 1, 1 } }) {
			GameControl.SetPlayerLife(a[0]);
			Assert.Equal(a[1], GameControl.WinGame());
		}
		// The saved stars stay at 3 after the later calls with fewer lives, so the best result is
		// kept.
		Assert.Equal(3, PlayerPrefs.GetInt("1_level_win_1_1"));
	}

	[Fact]
	public void Gold_Rush_is_lost_below_1000_coins_won_from_1000_and_never_runs_fast() {
		// 999 coins, one short of 1000; in Gold Rush the fast button neither speeds up nor opens a
		// window, though house 9 is built.
		Level(3, "1_player_life_1_3", 40, "1_player_resource_1_3", 999, "1_house_9_button_build", 1);
		Play.Run("tap 665 50");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("none", TouchControl.GetWndName());
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		// All waves pass on 40 lives, yet the level is lost and no win is saved.
		Wait("lost_game");
		Assert.Equal(0, PlayerPrefs.GetInt("1_level_win_1_3"));

		// With 1000 coins and a bonus of 5 the win pays 1000 / 10 + 5 = 105 bars, 100 to 205 in
		// the save.
		Level(3, "1_player_life_1_3", 40, "1_player_resource_1_3", 1000, "1_player_gold_rush_bonus_1", 5);
		for (int i = 0; i < 5; i++) Play.Run("tap 101 540");
		Wait("win_game");
		Assert.Contains("105", Play.Texts());
		Assert.Equal(new[] { 205, 1100, 1 }, new[] { PlayerPrefs.GetInt("1_game_golden_bar"), PlayerPrefs.GetInt("1_game_limit_treasury"), PlayerPrefs.GetInt("1_level_win_1_3") });
	}
}
