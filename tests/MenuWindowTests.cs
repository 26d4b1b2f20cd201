// The map's windows and counters driven by taps: librarium, bestiary, houses, converter, gold income,
// market, the cheat interface, the crystal market and the version label (TouchControl Update, GoldenBars, ConvertIndicator, WndLibrarium, WndInsuffRes, WndMonsters, WndHouse, WndMarket, MainMenuGUI...).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuWindowTests {
	// A played slot 1 with level 1 open, entered from the title's Play button.
	static void ToMap(params object[] prefs) {
		// The extra pairs come after the base ones, and Play.Start stores pairs in order, so a
		// repeated key takes the later value.
		Play.Start("Main_Menu", null, new object[] { "game_slot", 1, "one_slot_first_play", 0, "1_level_open_1", 1 }.Concat(prefs).ToArray());
		Play.Run("frames 200");
		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.Run("frames 200");
		Assert.Equal("none", TouchControl.GetWndName());
	}

	static void TapWorld(string str_name) {
		// Taps the object's screen position, with y flipped to top-down tap coordinates; unlike
		// MenuTests.TapOnMap, it runs no frames afterwards.
		Vector3 v = Camera.main.WorldToScreenPoint(GameObject.Find(str_name).transform.position);
		Play.Run("tap " + (int)v.x + " " + (int)(Screen.height - v.y));
	}

	// A point of a drawn picture, in fractions of its width and height.
	static void TapIn(GuiDraw d, float fx, float fy) {
		// A missing picture fails here instead of through a null dereference.
		Assert.NotNull(d);
		Play.Run("tap " + (int)(d.Rect.x + d.Rect.width * fx) + " " + (int)(d.Rect.y + d.Rect.height * fy));
	}

	/// <summary>
	/// Play.Find takes the last matching draw, so a text drawn twice yields the later one.
	/// </summary>
	static GuiDraw Text(string s) { return Play.Find(d => d.Text == s); }

	static int Pref(string k) { return PlayerPrefs.GetInt(k); }

	static string Wnd() { return TouchControl.GetWndName(); }

	[Fact]
	public void Librarium_browses_the_books_and_researches_a_tower_for_gold_bars() {
		ToMap("1_game_golden_bar", 500, "1_tower_bookmark_1", 1, "1_tower_level_1", 1, "1_tower_cost_1", 50,
			"1_tower_bookmark_2", 2, "1_tower_level_2", 1, "1_tower_cost_2", 700);
		// House 1 opens a chooser. Its right part (0.7 of the width) opens the librarium, and its
		// left part opens the bestiary, as the next test uses.
		TapWorld("house_1");
		Play.Run("frames 60");
		Assert.Equal("select_librarium", Wnd());
		TapIn(Play.Texture("Librarium/librarium_select"), 0.7f, 0.6f);
		Play.Run("frames 100");
		Assert.Equal("librarium", Wnd());
		Assert.NotNull(Text("Lightning I"));
		// Glyphs reads 50, the cost of the first book, tower 1.
		Assert.Equal("50", Play.Glyphs("LevelGUI/font_gold"));
		// A leftward drag turns to the next book, Slowing I, which costs 700.
		Play.Run("drag 1500 500 1000 500");
		Assert.NotNull(Text("Slowing I"));
		Assert.Equal("700", Play.Glyphs("LevelGUI/font_gold"));
		Assert.True(Play.Drawn("Librarium/bookmarks/slow_on"));
		// Tapping the 700 cost with only 500 bars opens the notify window and changes neither the
		// bars nor tower 2.
		Play.Tap(Play.Texture("Librarium/goldcost_back"));
		Play.Run("frames 60");
		Assert.Equal("librarium_notify", Wnd());
		Assert.True(Play.Drawn("main_gui/note_screen_01"));
		Assert.Equal(500, Pref("1_game_golden_bar"));
		Assert.Equal(0, Pref("1_tower_open_2"));
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Play.Run("frames 60");
		Assert.Equal("librarium", Wnd());
		// The seal bookmark, tapped near its bottom, returns to Lightning I. Buying it takes 50
		// from 500, leaving 450, and marks tower 1 open.
		TapIn(Play.Texture("Librarium/bookmarks/seal_off"), 0.5f, 0.9f);
		Assert.NotNull(Text("Lightning I"));
		Play.Tap(Play.Texture("Librarium/goldcost_back"));
		Assert.Equal(450, Pref("1_game_golden_bar"));
		Assert.Equal(1, Pref("1_tower_open_1"));
		Assert.True(Play.Drawn("Librarium/goldbars_galka") && Play.Drawn("Librarium/tower_icons/seal_1_on"));
	}

	[Fact]
	public void Bestiary_opens_from_house_1_with_the_monsters_of_the_opened_levels() {
		ToMap("1_level_open_2", 1);
		TapWorld("house_1");
		Play.Run("frames 60");
		TapIn(Play.Texture("Librarium/librarium_select"), 0.3f, 0.6f);
		Play.Run("frames 100");
		Assert.Equal("monsters", Wnd());
		string str_icons = "Librarium/mobs/mob_icons_small/Chapter1/";
		// With levels 1 and 2 open, these five Chapter 1 monsters are shown, Woolf is not, and
		// four entries are locked.
		foreach (string s in new[] { "Bat", "Goblin", "Orc", "Berserk", "Beetle" }) Assert.True(Play.Drawn(str_icons + s));
		Assert.False(Play.Drawn(str_icons + "Woolf"));
		Assert.Equal(4, Engine.Drawn.Count(d => d.Texture == "Librarium/mobs/mobs_chart_lock"));
		Assert.NotNull(Text("Bat"));
		// Tapping a monster's icon shows its description and a value, here 40 for the Beetle.
		Play.Tap(Play.Texture(str_icons + "Beetle"));
		Assert.NotNull(Text("Mechanical bug"));
		Assert.NotNull(Text("40"));
	}

	[Fact]
	public void Houses_are_built_upgraded_and_deconstructed_for_crystals() {
		// Six crystals are set against house 4's costs: 3 to build, 2 for the first upgrade and 4
		// for the second.
		ToMap("1_game_crystal", 6, "1_house_4_cost_crystal", 3, "1_house_4_cost_0", 2, "1_house_4_cost_1", 4,
			"1_house_2_button_build", 1, "1_house_9_button_build", 1);
		TapWorld("house_4");
		Play.Run("frames 100");
		Assert.Equal("houses", Wnd());
		Play.Tap(Text("Build"));
		// Building spends 3, marks house 4 built, reports ACHIEVEMENT_ID_31 as fully done and
		// hides the ruin.
		Assert.Equal(3, Pref("1_game_crystal"));
		Assert.Equal(1, Pref("1_house_4_button_build"));
		Assert.Equal(100.0, Social.achievements["ACHIEVEMENT_ID_31"]);
		Assert.False(GameObject.Find("house_4_destr").renderer.enabled);
		Assert.NotNull(Text("Level 1"));
		// The 2-crystal upgrade leaves 1 crystal and house 4 at level 1. The 4-crystal upgrade
		// cannot be paid, so it opens the notify window without spending.
		Play.Tap(Text("Upgrade2x"));
		Assert.Equal(1, Pref("1_game_crystal"));
		Assert.Equal(1, Pref("1_house_4_current_lvl"));
		Play.Tap(Text("Upgrade4x"));
		Play.Run("frames 60");
		Assert.Equal("houses_notify", Wnd());
		Assert.Equal(1, Pref("1_game_crystal"));
		Play.Tap(Play.Texture("main_gui/button_ok"));
		Play.Run("frames 60");
		// Deconstructing returns all 5 spent crystals (1 + 3 + 2 = 6) and resets house 4 to
		// unbuilt at level 0, with its ruin shown again.
		Play.Tap(Text("Deconstruct"));
		Assert.Equal(6, Pref("1_game_crystal"));
		Assert.Equal(0, Pref("1_house_4_button_build"));
		Assert.Equal(0, Pref("1_house_4_current_lvl"));
		Assert.True(GameObject.Find("house_4_destr").renderer.enabled);
	}

	[Fact]
	public void Converter_sells_a_crystal_for_its_price_in_gold_bars_and_nothing_without_them() {
		// Starts with 150 bars, one crystal of a limit of 5 and none bought yet, at a fixed price
		// of 50 with a koef of 60.
		ToMap("1_game_golden_bar", 150, "1_game_crystal", 1, "1_game_limit_crystal", 5,
			"1_game_menu_crystal_count", 0, "1_game_menu_crystal_fix_price", 50, "1_game_menu_crystal_koef", 60);
		Play.Tap(Play.Texture("txtr_button_convert_long_button"));
		Play.Run("frames 100");
		// The 50 price takes 50 bars, adds one crystal and raises the crystal limit by one, to 6.
		Play.Tap(Text("50"));
		Assert.Equal(100, Pref("1_game_golden_bar"));
		Assert.Equal(2, Pref("1_game_crystal"));
		Assert.Equal(6, Pref("1_game_limit_crystal"));
		// The next price shown is 110, more than the 100 bars left, so the tap changes nothing and
		// the bought count stays 1.
		Play.Tap(Text("110"));
		Assert.Equal(100, Pref("1_game_golden_bar"));
		Assert.Equal(2, Pref("1_game_crystal"));
		Assert.Equal(1, Pref("1_game_menu_crystal_count"));
	}

	[Fact]
	public void Market_buy_ends_unpaid_grants_nothing_and_unlocks_the_buttons() {
		ToMap("1_game_golden_bar", 500, "1_game_limit_treasury", 1000);
		Play.Tap(Play.Texture("txtr_market_plus"));
		Play.Run("frames 100");
		Assert.Equal("market", Wnd());
		// The second OK button is held for one frame. With purchases unpaid, the log shows
		// small_coins as unpaid.
		GuiDraw d = Engine.Drawn.Where(g => g.Texture == "main_gui/button_ok").ElementAt(1);
		Play.Run("hold " + (int)d.Rect.center.x + " " + (int)d.Rect.center.y + " 1");
		Assert.True(Play.Logged("Purchase small_coins unpaid"));
		// While the purchase runs, every OK button is drawn at half alpha, and one frame later at
		// full alpha again.
		Assert.All(Engine.Drawn.Where(g => g.Texture == "main_gui/button_ok"), g => Assert.Equal(0.5f, g.Alpha));
		Play.Run("frames 1");
		Assert.All(Engine.Drawn.Where(g => g.Texture == "main_gui/button_ok"), g => Assert.Equal(1f, g.Alpha));
		Assert.Equal(500, Pref("1_game_golden_bar"));
		Assert.Equal(1000, Pref("1_game_limit_treasury"));
		// A second tap starts another purchase, showing that the buttons work again.
		Play.Tap(d);
		Assert.Equal(2, Engine.Log.Count(l => l == "Purchase small_coins unpaid"));
		Play.Tap(Play.Texture("main_gui/button_back"));
		Play.Run("frames 100");
		Assert.Equal("none", Wnd());
	}

	[Fact]
	public void Cheat_interface_adds_1000_gold_bars_and_opens_a_level() {
		ToMap("1_game_golden_bar", 500);
		Play.Tap(Text("Cheat Interface"));
		TapIn(Text("+ 1000 GB"), 0.5f, 0.2f);
		Assert.Equal(1500, Pref("1_game_golden_bar"));
		// A slider tap near its left end selects level 3. The open button then opens only that
		// level and enables point 3, while level 2 stays closed.
		TapIn(Play.Find(d => d.Kind == "Slider"), 0.2f, 0.5f);
		Play.Tap(Text("Open level: 3"));
		Play.Run("frames 60");
		Assert.Equal(1, Pref("1_level_open_3"));
		Assert.True(GameObject.Find("point_3").GetComponent<rbp_script>().flag_enabled);
		Assert.Equal(0, Pref("1_level_open_2"));
	}

	[Fact]
	public void Crystal_market_buys_a_crystal_for_its_price() {
		ToMap("1_game_golden_bar", 150, "1_game_crystal", 1, "1_game_menu_crystal_fix_price", 50, "1_game_menu_crystal_koef", 60);
		Play.Tap(Text("Crystal Market"));
		// The numbers match the converter: 150 bars buy one crystal at 50, then the price of 110
		// exceeds the 100 bars left.
		Assert.NotNull(Text("Price: 50"));
		Play.Tap(Text("Buy"));
		Assert.Equal(100, Pref("1_game_golden_bar"));
		Assert.Equal(2, Pref("1_game_crystal"));
		Assert.NotNull(Text("Price: 110"));
		Play.Tap(Text("Buy"));
		Assert.Equal(100, Pref("1_game_golden_bar"));
		Assert.Equal(2, Pref("1_game_crystal"));
	}

	[Fact]
	public void Version_label_is_drawn_on_the_title_and_the_map() {
		Play.Start("Main_Menu", null, "game_slot", 1, "one_slot_first_play", 0);
		Play.Run("frames 200");
		Assert.Equal("start", Wnd());
		const string str_label = "TDTK Free version1.0 Demo by J.Doe";
		// On the title, the label's rect is 25 pixels high and starts at y 1056 of the 1080-pixel
		// screen; on the map the label is drawn exactly once.
		Assert.Equal(new Rect(855, 1056, 450, 25), Text(str_label).Rect);
		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.Run("frames 200");
		Assert.Equal(1, Engine.Drawn.Count(d => d.Text == str_label));
	}
}
