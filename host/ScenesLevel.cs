// The level scenes Level_NN, Level_NN_KD, Level_NN_GR (NN 01..12): one plain layout serves every level number and type.
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class ScenesLevel {
	// Librarium books (TouchControl.WndLibrarium): 0..2 magic, 3..5 mechanic; element slot N builds protocol id N of book N-1.
	static readonly string[] arr_books = { "seal", "slow", "destr", "ballista", "cannon", "steam" };
	// Bestiary chapter 1 (TouchControl.WndMonsters): name, HP, speed; each drops its element (1..3) now and then.
	static readonly string[] arr_creeps = { "Bat", "Goblin", "Orc" };
	static readonly float[] arr_creep_hp = { 8f, 18f, 60f };
	static readonly float[] arr_creep_speed = { 3.5f, 2f, 1.8f };
	// Waves: pairs of (creep index, count), repeated in turn up to the level's wave count.
	static readonly int[][] arr_waves = { new[] { 0, 4 }, new[] { 1, 4 }, new[] { 0, 3, 1, 3 }, new[] { 2, 3 }, new[] { 1, 4, 2, 2 } };
	// Waves of levels 1..12: at least as many as the last wave for which TouchControl.StartWndMonsters names a new monster.
	static readonly int[] arr_level_waves = { 0, 5, 5, 5, 6, 6, 6, 10, 5, 10, 7, 5, 15 };
	// The path runs left to right across the middle of the view; the start point stands at its first waypoint.
	public static readonly Vector3[] arr_path = { new Vector3(-12f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(12f, 0f, 0f) };
	public static readonly Vector3[] arr_platforms = { new Vector3(-6f, 0f, 1.6f), new Vector3(0f, 0f, 1.6f), new Vector3(6f, 0f, 1.6f),
		new Vector3(-3f, 0f, -1.6f), new Vector3(3f, 0f, -1.6f) };
	public const float f_wave_interval = 15f, f_tower_range = 4f;

	public static bool Build(string str_name) {
		if (!Regex.IsMatch(str_name, "^Level_(0[1-9]|1[0-2])(_KD|_GR)?$")) return false;
		// "UI" updates first in a frame, so WaveStartPoint knows the next wave's start points when a restart shows the HUD
		// in TouchControl's first Update; it wakes last, when what its Awake finds is up.
		GameObject ui = new GameObject("UI");
		ui.active = false;
		int n_slot = PlayerPrefs.GetInt("game_slot", 1);
		// Started here without the menu: TouchControl's statics as the menu leaves them (slot chosen, title done).
		FieldInfo f_init = typeof(TouchControl).GetField("flag_init_slot_menu", BindingFlags.Static | BindingFlags.NonPublic);
		if ((bool)f_init.GetValue(null)) {
			f_init.SetValue(null, false);
			typeof(TouchControl).GetField("nSlot", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, n_slot);
		}
		Scenes.Kept(new Vector3[3]);
		GameObject cam = Scenes.CameraObject("Main Camera", true);
		Scenes.Add<TouchControl>(cam, "mapMainMenu", false, "gtFade", Scenes.Overlay("gtFade"), "gtLoading", Scenes.Overlay("gtLoading"));
		Scenes.Texts(cam);
		Scenes.Go("Market").AddComponent<MarketBuy>();
		Scenes.Go("Hints").AddComponent<Hints>();

		GameObject gc = Scenes.Go("GameControl");
		GameControl game_control = Scenes.Add<GameControl>(gc, "rangeIndicatorH", Shown("RangeIndicator"));
		LayerManager lm = gc.GetComponent<LayerManager>();
		Scenes.Set(game_control, "layerManager", lm);

		GameObject go_path = Scenes.Go("Path");
		Transform[] arr_wp = new Transform[arr_path.Length];
		for (int i = 0; i < arr_path.Length; i++) arr_wp[i] = Scenes.Go("Waypoint_" + i, arr_path[i].x, 0f, arr_path[i].z, go_path).transform;
		PathTD path = Scenes.Add<PathTD>(go_path, "waypoints", arr_wp);

		GameObject[] arr_creep_prefabs = new GameObject[arr_creeps.Length];
		for (int i = 0; i < arr_creeps.Length; i++) {
			GameObject go = Prefab(arr_creeps[i], lm.n_layer_creep);
			go.AddComponent<SphereCollider>().radius = 0.5f;
			UnitCreep creep = Scenes.Add<UnitCreep>(go, "f_move_speed", arr_creep_speed[i], "bonusType", (_BonusType)(i + 1), "f_bonus_chance", 0.25f,
				"icon", Resources.Load("Librarium/mobs/mob_icons_big/Chapter1/" + arr_creeps[i], typeof(Texture2D)));
			creep.HPAttribute.HP = arr_creep_hp[i];
			Scenes.Add<CreepCicleAnimation>(Sprite(go, "Body"));
			arr_creep_prefabs[i] = go;
		}
		Wave[] arr_w = new Wave[arr_level_waves[int.Parse(str_name.Substring(6, 2))]];
		for (int i = 0; i < arr_w.Length; i++) {
			int[] arr_wave = arr_waves[i % arr_waves.Length];
			arr_w[i] = new Wave();
			arr_w[i].waveInterval = f_wave_interval;
			arr_w[i].subWaves = new SubWave[arr_wave.Length / 2];
			for (int k = 0; k < arr_w[i].subWaves.Length; k++) {
				SubWave sub = new SubWave();
				sub.unit = arr_creep_prefabs[arr_wave[k * 2]];
				sub.count = arr_wave[k * 2 + 1];
				sub.delay = k * 0.5f;
				sub.path = path;
				arr_w[i].subWaves[k] = sub;
			}
		}
		SpawnManager spawn_manager = Scenes.Add<SpawnManager>(Scenes.Go("SpawnManager"), "waves", arr_w);
		Scenes.Set(game_control, "spawnManager", spawn_manager);

		UnitTower[] arr_towers = new UnitTower[43];
		for (int n = 1; n <= 42; n++) arr_towers[n] = Tower(n, n_slot, lm);
		Scenes.Add<BuildManager>(Scenes.Go("BuildManager"), "towers", arr_towers);

		// The ground catches the rays of the super-weapons and of the start point's arrow; "Platform" in its name keeps it on a loss.
		GameObject ground = Scenes.Go("Platform_ground", 0f, -0.1f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(40f, 0.1f, 30f);
		for (int i = 0; i < arr_platforms.Length; i++) {
			GameObject go = Scenes.Go("Platform_" + (i + 1), arr_platforms[i].x, 0f, arr_platforms[i].z);
			go.layer = lm.n_layer_platform;
			go.tag = "Grid";
			go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.2f, 1.6f);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<Platform>();
		}
		GameObject indicator = Shown("SrartPointIndicator").gameObject;
		// Its Inspector timer is itself: after a restart StartPointGUI draws (and moves the timer) in the first frame.
		Scenes.Add<CicleStartPointAnimation>(indicator, "timer_transform", indicator.transform);
		GameObject start = Scenes.Go("StartPoint", arr_path[0].x, 0f, arr_path[0].z);
		start.tag = "StartPoint";
		Scenes.Box(start, 1.5f);
		Scenes.Add<StartPointGUI>(start, "StartPointIndicator", indicator.transform, "GuiNoButton", new GUIStyle());

		Scenes.Add<UI>(ui, "buildMode", UI._BuildMode.DragNDrop, "GuiNoButton", new GUIStyle(),
			"TreasuryPrefab", Shown("Treasury"),
			"LightningPrefab", SpecAtack("Lightning", false), "CannonPrefab", SpecAtack("Cannon", true),
			"DisassemblyTowerIndicator", Shown("DisassemblyTowerIndicator"));
		StartPointClass spc = new StartPointClass();
		spc.StartPoint = start.transform;
		spc.path = new PathTD[] { path };
		Scenes.Add<WaveStartPoint>(ui, "StartWavePoint", new StartPointClass[] { spc });
		Scenes.Activate();
		ui.active = true;
		return true;
	}

	// A prefab: kept out of the scene, Instantiate makes live copies.
	static GameObject Prefab(string str_name, int n_layer = 0) {
		GameObject go = new GameObject(str_name);
		Engine.MakePrefab(go);
		go.layer = n_layer;
		return go;
	}

	static GameObject Sprite(GameObject parent, string str_name) {
		GameObject go = Scenes.Go(str_name, 0f, 0f, 0f, parent);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static Transform Shown(string str_name) {
		GameObject go = Prefab(str_name);
		go.AddComponent<MeshRenderer>();
		return go.transform;
	}

	static Transform SpecAtack(string str_name, bool flag_cannon) {
		Transform t = Shown(str_name);
		Scenes.Add<SpecAtackControl>(t.gameObject, "IsCannon", flag_cannon);
		return t;
	}

	// Tower by protocol id: ids 1..18 are levels 1..3 of the books; 19..30 and 31..42 the two branches (TouchControl.WndLibrarium).
	static UnitTower Tower(int n, int n_slot, LayerManager lm) {
		int n_book = n <= 18 ? (n - 1) % 6 : (n <= 30 ? (n - 19) / 2 : (n - 31) / 2);
		int n_level = n <= 18 ? (n - 1) / 6 + 1 : (n <= 30 ? 4 : 5) + ((n - 19) % 2) * 2;
		int n_tier = n <= 18 ? n_level : (n <= 30 ? 4 : 5);
		string str_name = arr_books[n_book] + "_" + n_level;
		GameObject go = Prefab(str_name, lm.n_layer_tower);
		go.tag = "Tower";
		go.AddComponent<SphereCollider>().radius = 1f;
		TowerStat st = new TowerStat();
		float f_damage;
		// Damage as the librarium shows it (InitGame's table in the save), else 5 per tier.
		st.damage = float.TryParse(PlayerPrefs.GetString(n_slot + "_tower_damage_" + n, ""), System.Globalization.NumberStyles.Float,
			System.Globalization.CultureInfo.InvariantCulture, out f_damage) && f_damage > 0f ? f_damage : 5f * n_tier;
		st.cooldown = 1f;
		st.range = f_tower_range;
		st.slow = new Slow();
		st.slow.slowFactor = 0f;
		st.dot = new Dot();
		st.dot.damage = 0f;
		st.buff = new BuffStat();
		UnitTower tower = Scenes.Add<UnitTower>(go, "n_protokol_id", n, "unitName", str_name, "description", "",
			"n_damage_type", n_book < 3 ? 1 : 0, "array_stats", new TowerStat[] { st },
			"icon", Resources.Load("Librarium/tower_icons/" + str_name + "_on", typeof(Texture2D)));
		GameObject turret = Scenes.Go("Turret", 0f, 0f, 0f, go);
		Scenes.Add<TurretObject>(turret, "shootPoint", new Transform[] { turret.transform });
		Scenes.Add<TurretBaseAnimation>(Sprite(go, "Base"), "Turret", turret);
		Scenes.Add<SingleTowerEffect>(Sprite(go, "Effect"));
		return tower;
	}
}
