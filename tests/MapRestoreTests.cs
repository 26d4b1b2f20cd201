// A slot's save restored on the map: level points and paths, capital houses, librarium states (TouchControl.Draw).
using System;
using UnityEngine;
using Xunit;

public class MapRestoreTests {
	/// <summary>
	/// Looks up level point n by its object name; GameObject.Find returns null when no such point
	/// exists, so the GetComponent call then fails the test.
	/// </summary>
	static rbp_script Point(int n) { return GameObject.Find("point_" + n).GetComponent<rbp_script>(); }

	[Fact]
	public void A_slot_save_restores_points_houses_and_researched_towers() {
		// Slot 1 has levels 1 to 3 open, level 1 won with 3 stars and level 2 with 2, house 2
		// built at level 1, tower 1 researched and tower 2 in bookmark 2 still closed.
		Play.Start("Main_Menu", null, "game_slot", 1, "one_slot_first_play", 0,
			"1_level_open_1", 1, "1_level_open_2", 1, "1_level_open_3", 1, "1_level_win_1_1", 3, "1_level_win_2_1", 2,
			"1_house_2_button_build", 1, "1_house_2_current_lvl", 1,
			"1_tower_bookmark_1", 1, "1_tower_level_1", 1, "1_tower_open_1", 1,
			"1_tower_bookmark_2", 2, "1_tower_level_2", 1, "1_tower_open_2", 0);
		Play.Run("frames 200");
		Play.Tap(Play.Texture("Language/eng/start_button"));
		Play.Run("frames 200");
		Assert.Equal("none", TouchControl.GetWndName());

		Assert.True(Point(1).flag_enabled && Point(2).flag_enabled && Point(3).flag_enabled);
		Assert.False(Point(4).flag_enabled);
		Assert.Equal(3, Point(1).nStars);
		Assert.Equal(2, Point(2).nStars);
		// Point 3 is open but has no win stored, so it shows the battle flag; won point 2 does
		// not.
		Assert.True(Point(3).flag_battle);
		Assert.False(Point(2).flag_battle);
		PathMapAnimation path = GameObject.Find("path_map").GetComponent<PathMapAnimation>();
		// go_path[1] is shifted to -0.5, -0.5, while go_path[3] keeps a zero offset.
		Assert.Equal(new Vector2(-0.5f, -0.5f), path.go_path[1].renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(Vector2.zero, path.go_path[3].renderer.material.GetTextureOffset("_MainTex"));

		MapHousesAnimation houses = GameObject.Find("map_houses").GetComponent<MapHousesAnimation>();
		Assert.True(houses.go_houses[0].renderer.enabled);
		Assert.False(houses.go_houses[2].renderer.enabled);
		// Unbuilt house 4 keeps its house_4_destr ruin shown, while built house 2 hides
		// house_2_destr.
		Assert.True(GameObject.Find("house_4_destr").renderer.enabled);
		Assert.False(GameObject.Find("house_2_destr").renderer.enabled);
		Assert.False(GameObject.Find("icon_1_arrow_anim").renderer.enabled);
		Assert.True(GameObject.Find("icon_2_arrow_anim").renderer.enabled);

		// What the screen shows of it: stars, the opened path, the cleared cloud, the built house.
		string str_screen = Play.Screen();
		Assert.Contains("world: point_1_stars_3_3 ", str_screen);
		Assert.Matches("world: path_2 \\S+ offset=-0.5,-0.5", str_screen);
		Assert.Contains("world: house_2 ", str_screen);
		Assert.DoesNotContain("world: cloud_0", str_screen);

		TouchControl touch = GameObject.Find("Main Camera").GetComponent<TouchControl>();
		// The state table is indexed by bookmark minus one, then level minus one. Tower 1
		// (bookmark 1, level 1, open 1) lands at [0, 0] as open, and tower 2 (bookmark 2, level 1,
		// open 0) at [1, 0] as close.
		Assert.Equal("open", touch.build_tower_state[0, 0]);
		Assert.Equal("close", touch.build_tower_state[1, 0]);
	}

}
