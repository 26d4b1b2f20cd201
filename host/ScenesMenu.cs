// The Main_Menu scene: the title/slot windows' camera and the world map with its points, houses, clouds and paths.
using UnityEngine;

public static class ScenesMenu {
	/// <summary>
	/// Each name becomes a child part of every level point and is set into the rbp_script field
	/// with the same name, so each must name a field of rbp_script.
	/// </summary>
	static readonly string[] arr_rbp_marks = { "arrow", "battle", "empty", "crown", "gold", "star", "stars_2_1", "stars_2_2",
		"stars_3_1", "stars_3_2", "stars_3_3", "empty_crystal", "empty_gold", "crystal_crown", "gold2" };
	/// <summary>
	/// Level points that get an extra hidden house beside them.
	/// </summary>
	static readonly int[] arr_ext_levels = { 3, 5, 6, 8, 10, 11 };
	static readonly int[] arr_icon_houses = { 1, 4, 5, 6, 7, 8, 9 };

	// One map layout: level N zig-zags up the map (z from -11 to 16.5), houses line both edges.
	public static Vector3 PointPos(int n) {
		// k cycles 0,1,2, giving x of 0, 4.5 or -4.5, while z rises 2.5 per level. Level 12: k=2,
		// so x=-4.5 and z=-11+27.5=16.5.
		int k = (n - 1) % 3;
		return new Vector3(k == 0 ? 0f : (k == 1 ? 4.5f : -4.5f), 0f, -11f + (n - 1) * 2.5f);
	}

	/// <summary>
	/// Odd house numbers sit at x=-7 and even ones at x=7, with the same z steps as the points.
	/// House 9 is at z=9.
	/// </summary>
	public static Vector3 HousePos(int n) {
		return new Vector3(n % 2 == 1 ? -7f : 7f, 0f, -11f + (n - 1) * 2.5f);
	}

	// InitGame's Inspector tables (a new slot's save), plain values: towers by protocol id as ScenesLevel builds them, the first
	// of each book open, damage 5 per tier; the counter achievements' goals where the code flags them done.
	static readonly int[] arr_achivment_max = { 27, 21, 28, 21, 29, 6, 34, 2, 36, 1000, 37, 2000, 38, 3000, 39, 15, 40, 40 };

	/// <summary>
	/// Tables are indexed by protocol id 1..42, so slot 0 is not set. For example, id 7 is level 2,
	/// bookmark 1, cost 50, damage 10. Id 20 is level 4+2=6, bookmark 1, cost 250, damage 20, using
	/// tier 4 rather than level 6.
	/// </summary>
	static void InitGameValues(InitGame ig) {
		for (int n = 1; n <= 42; n++) {
			int n_level = n <= 18 ? (n - 1) / 6 + 1 : (n <= 30 ? 4 : 5) + (n - 19) % 2 * 2;
			ig.Tower_Bookmark[n] = n <= 18 ? (n - 1) % 6 + 1 : (n - 19) % 12 / 2 + 1;
			ig.Tower_Level[n] = n_level;
			ig.Tower_Open[n] = n <= 6 ? 1 : 0;
			ig.Tower_Cost[n] = 50 * (n_level - 1);
			ig.Tower_Damage[n] = (5 * (n <= 18 ? n_level : (n <= 30 ? 4 : 5))).ToString();
			ig.Tower_Overcharge[n] = "1";
			ig.Tower_Accuracy[n] = "5";
		}
		// Level_Open's length bounds all seven per-level tables.
		for (int i = 1; i < ig.Level_Open.Length; i++) {
			ig.Player_Resource_Conquest[i] = ig.Player_Resource_King_Defense[i] = ig.Player_Resource_Gold_Rush[i] = 300;
			ig.Player_SuperWeapon_Treasury[i] = 10;
			ig.Player_SuperWeapon_Lighting[i] = 20;
			ig.Player_SuperWeapon_Cannon[i] = 30;
			ig.Player_Gold_Rush_Bonus[i] = 50;
		}
		// Only level 1 is open in a new save.
		ig.Level_Open[1] = 1;
		// Read as (counter index, goal) pairs. Counter 27 gets the goal 21, counter 29 gets 6.
		for (int i = 0; i < arr_achivment_max.Length; i += 2) ig.Game_Achivment_Counter_Max[arr_achivment_max[i]] = arr_achivment_max[i + 1];
	}

	public static void Build() {
		// The kept music starts first, as when it comes from an earlier scene, so TouchControl's first state plays at its volume.
		Scenes.Kept(new Vector3[] { PointPos(1), PointPos(6), PointPos(11) });
		GameObject cam = Scenes.CameraObject("Main Camera", true);
		GameObject go_map = Scenes.Part("map", 0f, 5f);
		// Part places the map at y 0, so it is moved to y -1, below the points and parts that sit
		// at y 0.
		go_map.transform.position = new Vector3(0f, -1f, 5f);

		// Indexed by level number: only 1..12 are filled, and entry 0 and entries 13..24 stay
		// null.
		GameObject[] arr_points = new GameObject[25];
		for (int n = 1; n <= 12; n++) {
			Vector3 v = PointPos(n);
			GameObject go = Scenes.Go("point_" + n, v.x, 0f, v.z);
			Scenes.Box(go, 1.5f);
			rbp_script rbp = Scenes.Add<rbp_script>(go, "nIndex", n);
			foreach (string s in arr_rbp_marks) Scenes.Set(rbp, s, Scenes.Part("point_" + n + "_" + s, v.x, v.z, go).transform);
			arr_points[n] = go;
		}

		GameObject path_map = Scenes.Go("path_map");
		GameObject[] arr_paths = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			Vector3 v = PointPos(i + 1);
			// Each path piece sits 1.25 below its point in z, halfway back toward the previous
			// point.
			arr_paths[i] = Scenes.Part("path_" + (i + 1), v.x, v.z - 1.25f, path_map);
		}
		Scenes.Add<PathMapAnimation>(path_map, "go_path", arr_paths, "go_level_9", arr_points[9]);

		GameObject map_houses = Scenes.Go("map_houses");
		// Houses 2..9 go to indexes 0..7. House 1 gets only its part and box. Houses 4..9 also get
		// nine star parts each.
		GameObject[] arr_houses = new GameObject[8];
		for (int n = 1; n <= 9; n++) {
			Vector3 v = HousePos(n);
			GameObject go = Scenes.Part("house_" + n, v.x, v.z, map_houses);
			Scenes.Box(go, 1.5f);
			if (n < 2) continue;
			arr_houses[n - 2] = go;
			Scenes.Part("house_" + n + "_destr", v.x, v.z, go);
			Scenes.Part("house_" + n + "_anim_001", v.x, v.z, go);
			for (int k = 1; n >= 4 && k <= 9; k++) Scenes.Part("house_" + n + "_star_00" + k, v.x, v.z, go);
		}
		GameObject[] arr_icons = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			Vector3 v = HousePos(arr_icon_houses[i]);
			// Icons float one unit above the houses listed in arr_icon_houses.
			arr_icons[i] = Scenes.Part("icon_" + (i + 1), v.x, v.z + 1f, map_houses);
			Scenes.Part("icon_" + (i + 1) + "_arrow_anim", v.x, v.z + 1f, arr_icons[i]);
		}
		Scenes.Add<MapHousesAnimation>(map_houses, "go_houses", arr_houses, "go_anim_icon", arr_icons);

		GameObject extra = Scenes.Go("extra_build_01");
		GameObject[] arr_ext = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			Vector3 v = PointPos(arr_ext_levels[i]);
			// Extra houses are moved 2.5 toward the middle. Level 3 at x -4.5 goes to -2, and
			// level 5 at x 4.5 goes to 2. They are built hidden.
			v.x += v.x <= 0f ? 2.5f : -2.5f;
			arr_ext[i] = Scenes.Part("house_ext_" + (i + 1), v.x, v.z, extra, false, false);
			Scenes.Box(arr_ext[i], 1.2f);
		}
		Scenes.Add<UpMapHousesEnabled>(extra, "go_houses", arr_ext);

		GameObject clouds = Scenes.Go("CloudsSystemMain");
		GameObject[] arr_clouds = new GameObject[5], arr_shadows = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Clouds and shadows pair up at z -4, 1, 6, 11 and 16, each with an Animation.
			arr_clouds[i] = Scenes.Part("cloud_" + i, 0f, -4f + i * 5f, clouds, true);
			arr_shadows[i] = Scenes.Part("cloud_shadow_" + i, 0f, -4f + i * 5f, clouds, true);
		}
		Scenes.Add<CloudsMainMenu>(clouds, "go_clouds", arr_clouds, "go_shadow", arr_shadows);

		AudioSource city = Scenes.Go("Audio_city_01", -9f, 0f, -6f).AddComponent<AudioSource>();
		city.clip = (AudioClip)Resources.Load("Audio_city_01", typeof(AudioClip));
		city.loop = true;

		GameObject[] arr_bg = new GameObject[4];
		// A null parent makes each background part a root object.
		for (int i = 0; i < 4; i++) arr_bg[i] = Scenes.Part("start_background_" + (i + 1), 0f, 0f, null, true);

		Scenes.Add<TouchControl>(cam, "mapMainMenu", true, "path_map", path_map, "map_houses", map_houses, "go_map", go_map,
			"array_level_points", arr_points, "gtFade", Scenes.Overlay("gtFade"), "gtLoading", Scenes.Overlay("gtLoading"),
			"animation_background_part1", arr_bg[0], "animation_background_part2", arr_bg[1],
			"animation_background_part3", arr_bg[2], "animation_background_part4", arr_bg[3]);
		// The tables are filled while the roots are still inactive. Scenes.Build activates the
		// scene only after this method returns.
		InitGameValues(cam.AddComponent<InitGame>());
		Scenes.Texts(cam);
		Scenes.CameraObject("OverlayCamera", false);

		Scenes.Go("Market").AddComponent<MarketBuy>();
		Scenes.Add<MainMenuGUI>(Scenes.Go("MainMenuGUI"), "path_map", path_map, "array_level_points", arr_points);
		Scenes.Go("CrystalMarketGUI").AddComponent<CrystalMarketGUI>();
		// Made only when no VersionLabel exists yet, so at most one is present.
		if (GameObject.Find("VersionLabel") == null) Scenes.Go("VersionLabel").AddComponent<VersionLabel>();
	}
}
