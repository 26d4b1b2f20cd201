// The battle classes as a level joins them: waves and creeps, building, towers, snapshots (issue 4).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the first level through StartLevel, drives it with Play commands (taps and
/// drags at screen points, runs of frames) and checks what GameControl, SpawnManager and the units
/// report.
/// </summary>
public class BattleTests {
	// Slot 1, level 1 Conquest already won once (no help windows), the six element slots open, towers cost 30, 10 coins a bar.
	static void StartLevel(params object[] extra) {
		// Keys and values alternate and the extras are appended after them; the first test gets 15
		// lives from an extra "1_player_life_1_1", so a later pair wins over an earlier one.
		object[] save = { "game_slot", 1, "game_level", 1, "game_type", 1, "1_level_win_1_1", 1, "one_first_play_map", 0,
			"1_player_life_1_1", 10, "1_player_resource_1_1", 100, "1_house_7_current_val2", 30f, "1_house_7_current_val1", 1f, "1_game_convert_coin", 10,
			"1_tower_open_1", 1, "1_tower_open_2", 1, "1_tower_open_3", 1, "1_tower_open_4", 1, "1_tower_open_5", 1, "1_tower_open_6", 1 };
		Play.Start("Level_01", null, save.Concat(extra).ToArray());
		// Five frames let the scene start, the tap at the screen centre dismisses the start screen
		// and sixty frames let the HUD settle before a test acts.
		Play.Run("frames 5");
		Play.Run("tap 960 540");
		Play.Run("frames 60");
	}

	/// <summary>
	/// Creeps that are dead can still be found in the scene, so GetDead filters them out and counts
	/// mean living creeps only.
	/// </summary>
	static UnitCreep[] Creeps() { return UnityEngine.Object.FindObjectsOfType<UnitCreep>().Where(c => !c.GetDead()).ToArray(); }

	/// <summary>
	/// Only towers whose IsBuilt is true count.
	/// </summary>
	static UnitTower[] Towers() { return UnityEngine.Object.FindObjectsOfType<UnitTower>().Where(t => t.IsBuilt()).ToArray(); }

	static int Coins() { return GameControl.GetResourceVal(); }

	[Fact]
	public void A_creep_walks_its_path_and_costs_a_life_at_the_end_ten_for_a_dragon_until_the_game_is_lost() {
		StartLevel("1_player_life_1_1", 15);
		// A tap at 101 540 starts the next wave.
		Play.Run("tap 101 540");
		Play.Run("frames 30");
		UnitCreep bat = Creeps().Single();
		Vector3 v3_start = bat.transform.position;
		Play.Run("frames 60");
		// After 60 more frames the bat has moved 3 to 4 units along +x with z still 0, so this
		// stretch of the path runs along the x axis.
		Assert.InRange(bat.transform.position.x - v3_start.x, 3f, 4f);
		Assert.Equal(0f, bat.transform.position.z);
		Play.FramesUntil(() => GameControl.GetPlayerLife() < 15);
		Assert.Equal(14, GameControl.GetPlayerLife());
		// Unity's overloaded == makes the destroyed creep compare equal to null.
		Assert.True(bat == null);
		// Lives 14 to 11 are taken by later creeps, by which time the second wave is running.
		Play.FramesUntil(() => GameControl.GetPlayerLife() == 11 && Creeps().Length > 0);
		Assert.Equal(2, SpawnManager.GetCurrentWave());
		// A dragon reaching the end takes 10 lives, 11 down to 1, and the game keeps running until
		// lives reach 0.
		Creeps()[0].flag_dragon = true;
		Play.FramesUntil(() => GameControl.GetPlayerLife() < 11);
		Assert.Equal(1, GameControl.GetPlayerLife());
		Assert.Equal(_GameState.Started, GameControl.gameState);
		Play.FramesUntil(() => GameControl.GetPlayerLife() == 0);
		Assert.Equal(_GameState.Ended, GameControl.gameState);
		Assert.False(GameControl.GetWinOrLost());
		Play.FramesUntil(() => TouchControl.GetWndName() == "lost_game", 300);
		Assert.Empty(Creeps());
	}

	[Fact]
	public void A_tower_on_a_platform_kills_the_passing_creeps_and_the_wave_is_cleared_after_the_last() {
		StartLevel("1_tower_damage_1", "10");
		// The tower on the 960 425 platform costs 30 of the 100 coins, leaving 70.
		Play.Run("drag 96 977 960 425 20");
		List<string> list_cleared = new List<string>();
		SpawnManager.onWaveClearedE += w => list_cleared.Add(w + ":" + Creeps().Length + ":" + Coins());
		Play.Run("tap 101 540");
		// The first kill pays 5 coins, 70 to 75, while the wave is still alive, so no clear has
		// been reported yet.
		Play.FramesUntil(() => Coins() > 70, 300);
		Assert.Equal(75, Coins());
		Assert.Empty(list_cleared);
		Play.FramesUntil(() => list_cleared.Count > 0, 600);
		// The event gets the zero-based wave index: wave 0 cleared with no creep left and 90
		// coins, four kills at 5 each on top of 70, and no life lost.
		Assert.Equal(new[] { "0:0:90" }, list_cleared);
		Assert.Equal(10, GameControl.GetPlayerLife());
	}

	[Fact]
	public void Three_waves_back_restores_the_towers_coins_and_lives_of_the_snapshot_it_names() {
		StartLevel("1_player_life_1_1", 15, "1_house_9_button_build", 1);
		Dictionary<int, int[]> dict_snap = new Dictionary<int, int[]>();
		// Each clear records coins, lives and built towers under its zero-based wave index.
		SpawnManager.onWaveClearedE += w => dict_snap[w] = new int[] { Coins(), GameControl.GetPlayerLife(), Towers().Length };
		Play.Run("drag 96 977 531 425 20");
		Play.Run("tap 101 540");
		Play.FramesUntil(() => TouchControl.GetWndName() == "lost_game", 6000);
		Assert.Empty(Towers());
		int n_started = SpawnManager.GetCurrentWave();
		Assert.True(n_started >= 4);
		// Three waves back from the wave running at the loss is the clear recorded three indices
		// lower: a loss in wave 6 restores the snapshot under key 2 and sets the wave counter to
		// 3.
		int[] snap = dict_snap[n_started - 4];
		Assert.NotEqual(snap[0], Coins());
		Play.Run("frames 60");
		// 955 989 is the rewind button of the lost window.
		Play.Run("tap 955 989");
		Play.FramesUntil(() => GameControl.gameState == _GameState.Started, 300);
		Assert.Equal(snap[0], Coins());
		Assert.Equal(snap[1], GameControl.GetPlayerLife());
		UnitTower tower = Towers().Single();
		Assert.Equal(1, tower.GetProtokolID());
		Assert.Equal(new Vector3(-6f, 0f, 1.6f), tower.transform.position);
		Assert.Equal(n_started - 3, SpawnManager.GetCurrentWave());
		Play.Run("frames 60");
		Play.Run("tap 101 540");
		// The next start advances the counter while the saved game_wave still holds the restored
		// wave.
		Assert.Equal(n_started - 2, SpawnManager.GetCurrentWave());
		Assert.Equal(n_started - 3, PlayerPrefs.GetInt("game_wave"));
		Play.FramesUntil(() => Creeps().Length > 0, 120);
	}

	// Extra rules the jobs rest on.

	[Fact]
	public void The_level_is_won_only_when_the_last_of_its_waves_is_cleared() {
		// Thirty lives let every wave pass without the game being lost.
		StartLevel("1_player_life_1_1", 30);
		List<int> list_cleared = new List<int>();
		SpawnManager.onWaveClearedE += w => list_cleared.Add(w);
		Play.Run("tap 101 540");
		// With one of the waves not yet cleared the game is still running.
		Play.FramesUntil(() => list_cleared.Count == SpawnManager.GetTotalWave() - 1, 6000);
		Assert.Equal(_GameState.Started, GameControl.gameState);
		Play.FramesUntil(() => list_cleared.Count == SpawnManager.GetTotalWave(), 1200);
		// Clears can arrive out of order, so they are sorted; the level has five waves, indices 0
		// to 4.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, list_cleared.OrderBy(w => w));
		Assert.Equal(_GameState.Ended, GameControl.gameState);
		Assert.True(GameControl.GetWinOrLost());
		Play.FramesUntil(() => TouchControl.GetWndName() == "win_game", 300);
	}

	[Fact]
	public void A_tower_picks_its_target_by_priority_and_a_magic_shield_blocks_only_magic_damage() {
		StartLevel();
		// The tower goes on the 1389 425 platform; after 200 frames each spawned creep is stunned
		// for 1000 and given the position and HP at its index in the two tables.
		Play.Run("drag 96 977 1389 425 20");
		UnitTower tower = Towers().Single();
		Play.Run("tap 101 540");
		Play.Run("frames 200");
		UnitCreep[] arr = Creeps();
		Vector3[] arr_pos = { new Vector3(6f, 0f, 0f), new Vector3(3.5f, 0f, 0f), new Vector3(9f, 0f, 0f), new Vector3(-11f, 0f, 0f) };
		float[] arr_hp = { 50f, 20f, 80f, 50f };
		for (int i = 0; i < arr.Length; i++) {
			arr[i].ApplyStun(1000f);
			arr[i].transform.position = arr_pos[i];
			arr[i].HPAttribute.HP = arr_hp[i];
		}
		// shot sets the priority, notes every HP, waits up to 70 frames for the first change and
		// returns the lowest changed index and the HP it lost as "index:damage", with -1 when
		// nothing was hit.
		Func<_TargetPriority, string> shot = p => {
			tower.SetTargetPriority(p);
			float[] arr_before = arr.Select(c => c.HPAttribute.HP).ToArray();
			Func<int> hit = () => Enumerable.Range(0, arr.Length).Where(i => arr[i].HPAttribute.HP != arr_before[i]).DefaultIfEmpty(-1).First();
			Play.FramesUntil(() => hit() >= 0, 70);
			return hit() + ":" + (arr_before[hit()] - arr[hit()].HPAttribute.HP);
		};
		// Each tower shot takes 5: Nearest hits creep 0 at x 6, Weakest the 20 HP creep 1,
		// Toughest the 80 HP creep 2.
		Assert.Equal("0:5", shot(_TargetPriority.Nearest));
		Assert.Equal("1:5", shot(_TargetPriority.Weakest));
		Assert.Equal("2:5", shot(_TargetPriority.Toughest));
		Slow slow = new Slow();
		slow.duration = 1000f;
		arr[0].ApplySlow(slow);
		arr[1].ApplySlow(slow.Clone());
		// Creeps 0 and 1 are slowed for 1000, so NoSlowFirst again picks creep 2.
		Assert.Equal("2:5", shot(_TargetPriority.NoSlowFirst));
		arr[1].HPAttribute.MagickShield = 50f;
		// With a magic shield of 50 the chosen creep 1 loses only 2.5 of the 5.
		Assert.Equal("1:2.5", shot(_TargetPriority.MagicShield));
		arr[1].ApplyDamage(4f, 0, -1, 0, 0, 0, true);
		// Creep 1 went from 20 to 15 on the Weakest shot and to 12.5 behind the shield; the direct
		// 4 comes off whole, leaving 8.5.
		Assert.Equal(8.5f, arr[1].HPAttribute.HP);
	}
}
