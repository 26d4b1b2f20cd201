/*
 * Lets the player drag an element slot's tower onto a platform and either build it there or merge
 * it into a tower already standing there. It also keeps per-wave snapshots of built towers and
 * player values, so the level can be put back to a wave. BuildTowerDragNDrop creates a copy of the
 * tower and starts DragNDropRoutine. Each frame the routine moves the copy to the point found by
 * UpdateBuildPos, and on release calls DropTower to pay and build or to destroy the copy. All
 * static calls go through the instance stored by Awake. Start records snapshot -1, before any Open
 * call may look for it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// Building towers on platforms (drag and drop of an element slot) and the per-wave snapshots.
public class BuildManager : MonoBehaviour {
	/// <summary>
	/// Slot 0 stays empty; OpenTowersBackup finds prefabs here by saved protocol id.
	/// </summary>
	public UnitTower[] towers = new UnitTower[43];	//индекс = protocol id башни
	
	public static int numberCrystal;			//перетаскиваемый элемент 1..6, 0 - нет
	public static int build_current_tower_id;
	/// <summary>
	/// Set by UpdateBuildPos to a platform's build spot, or to the ground point under the pointer.
	/// </summary>
	public static Vector3 pos_build_tower;
	
	static BuildManager buildManager;
	static BuildableInfo buildInfo;
	/// <summary>
	/// Non-null only while a drag runs; it tells the start of a drag from a change of tower.
	/// </summary>
	UnitTower tower_drag;
	
	class TowerBackup {
		public int n_id;
		public Vector3 v3_position;
		public Quaternion q_rotation;
		public int n_level;
		public int n_paid;
		public List<int> list_elements;
	}
	/// <summary>
	/// Keyed by wave number, with -1 for the level start.
	/// </summary>
	Dictionary<int, List<TowerBackup>> dict_towers = new Dictionary<int, List<TowerBackup>>();
	/// <summary>
	/// Each array holds life, coins, then the pouch, feather, crystal, gear, barrel and spring
	/// counts, in that order; OpenSettingsBackup reads the same order.
	/// </summary>
	Dictionary<int, int[]> dict_settings = new Dictionary<int, int[]>();
	
	void Awake(){
		buildManager = this;
		numberCrystal = 0;
		build_current_tower_id = 0;
		buildInfo = null;
	}
	
	//снимок начала уровня (волна -1)
	void Start(){
		SaveTowersBackup(-1);
		SaveSettingsBackup(-1);
	}
	
	public static UnitTower[] GetTowerList(){
		return buildManager.towers;
	}
	
	public static BuildableInfo GetBuildInfo(){
		return buildInfo;
	}
	
	public static void ClearBuildInfo(){
		buildInfo = null;
	}
	
	public static void ClearBuildPoint(){
		buildInfo = null;
	}
	
	public static bool CheckPlatformPos(){
		return buildInfo != null;
	}
	
	/// <summary>
	/// Slots 1..6 map to the element counters; any other value, 0 included, gives 0, so the build
	/// is paid with resources.
	/// </summary>
	static int ElementCount(int n){
		switch(n){
		case 1: return GameControl.GetNumberPouch();
		case 2: return GameControl.GetNumberFeather();
		case 3: return GameControl.GetNumberCrystal();
		case 4: return GameControl.GetNumberGear();
		case 5: return GameControl.GetNumberBarrel();
		case 6: return GameControl.GetNumberSpring();
		}
		return 0;
	}
	
	static UnitTower TowerAt(Vector3 pos){
		// Only built towers count, so the dragged copy never blocks its own spot.
		foreach(Collider c in Physics.OverlapSphere(pos, 0.5f, 1 << LayerManager.LayerTower())){
			UnitTower t = c.GetComponent<UnitTower>();
			if(t != null && t.IsBuilt()) return t;
		}
		return null;
	}
	
	static List<UnitTower> BuiltTowers(){
		List<UnitTower> list = new List<UnitTower>();
		// A sphere of unbounded radius finds every tower collider; Contains drops a tower that has
		// more than one collider.
		foreach(Collider c in Physics.OverlapSphere(Vector3.zero, Mathf.Infinity, 1 << LayerManager.LayerTower())){
			UnitTower t = c.GetComponent<UnitTower>();
			if(t != null && t.IsBuilt() && !list.Contains(t)) list.Add(t);
		}
		return list;
	}
	
	static UnitTower CreateTower(UnitTower prefab, Vector3 pos, Quaternion rot){
		GameObject go_tower = (GameObject)Instantiate(prefab.gameObject, pos, rot);
		// Switched on explicitly, so the copy is active whatever state the prefab is in.
		go_tower.SetActive(true);
		return go_tower.GetComponent<UnitTower>();
	}
	
	//точка под пальцем: платформа или земля (y = 0)
	static void UpdateBuildPos(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerManager.LayerPlatform())){
			buildInfo = new BuildableInfo();
			buildInfo.platform = hit.collider.GetComponent<Platform>();
			buildInfo.BuildSpotInto(hit.collider.transform.position);
			buildInfo.buildable = TowerAt(buildInfo.position) == null;
			pos_build_tower = buildInfo.position;
		}else{
			buildInfo = null;
			// Point where the ray meets y=0: a ray from y 50 with direction y -1 reaches it at
			// distance 50.
			pos_build_tower = ray.GetPoint(-ray.origin.y / ray.direction.y);
		}
	}
	
	//начало перетаскивания (или смена перетаскиваемой башни)
	public static string BuildTowerDragNDrop(UnitTower tower){
		BuildManager bm = buildManager;
		// Refused only when the dragged slot has no element and the coins are short. A drag
		// already running keeps its element.
		if(ElementCount(numberCrystal) <= 0 && !GameControl.HaveSufficientResource(tower.array_stats[0].Clone().costs)){
			if(bm.tower_drag == null) numberCrystal = 0;
			return "insufficient_resource";
		}
		bool flag_start = bm.tower_drag == null;
		// The running routine reads tower_drag each frame, so the copy is replaced and no second
		// routine is started.
		if(!flag_start) Destroy(bm.tower_drag.thisObj);
		UpdateBuildPos();
		bm.tower_drag = CreateTower(tower, pos_build_tower, tower.transform.rotation);
		// Set to 1 while the pointer is off every platform, 0 over one.
		bm.tower_drag.disableRender = buildInfo != null ? 0 : 1;
		GameControl.DragNDropIndicator(bm.tower_drag);
		if(flag_start) bm.StartCoroutine(bm.DragNDropRoutine());
		return String.Empty;
	}
	
	IEnumerator DragNDropRoutine(){
		while(!Input.GetMouseButtonUp(0)){
			UpdateBuildPos();
			tower_drag.thisT.position = pos_build_tower;
			tower_drag.disableRender = buildInfo != null ? 0 : 1;
			yield return null;
		}
		// The drop uses the position from the release frame itself.
		UpdateBuildPos();
		string str_result = DropTower(tower_drag);
		tower_drag = null;
		numberCrystal = 0;
		build_current_tower_id = 0;
		GameControl.ClearIndicator();
		UnitTower.DragNDropEnd(str_result);
	}
	
	//отпускание: постройка на свободной платформе или слияние с башней по дереву улучшений
	static string DropTower(UnitTower t){
		UnitTower old = buildInfo == null ? null : TowerAt(buildInfo.position);
		// Merging needs a built tower under the drop, a dragged id above 6, and GameControl's
		// approval for the old id; ids 1..6 build only on free platforms.
		bool flag_upgrade = old != null && t.GetProtokolID() > 6 && GameControl.CheckTowerToUpgrade(old.GetProtokolID());
		string str_result = String.Empty;
		int[] cost = t.GetCost();
		int n_paid = 0;
		// An element in the slot pays for the tower with nothing added to n_paid; otherwise the
		// coin cost is spent and cost[0] is recorded.
		if(buildInfo == null || GameControl.gameState == _GameState.Ended || (old != null && !flag_upgrade)) str_result = "invalid_build_point";
		else if(ElementCount(numberCrystal) > 0) GameControl.SpendCrystal(numberCrystal);
		else if(GameControl.HaveSufficientResource(cost)){
			GameControl.SpendResource(cost);
			n_paid = cost[0];
		}
		else str_result = "insufficient_resource";
		if(str_result != String.Empty){
			Destroy(t.thisObj);
			return str_result;
		}
		List<int> list_elem = new List<int>();
		// The merged tower inherits the old element list and payment: old 100 plus new 50 gives
		// 150.
		if(flag_upgrade){
			list_elem.AddRange(old.list_elements);
			n_paid += old.n_paid;
			old.Remove();
		}
		list_elem.Add(numberCrystal);
		t.thisT.position = buildInfo.position;
		t.SetBuilt(0, n_paid, list_elem);
		return str_result;
	}
	
	public static string BuildTowerPointNBuild(UnitTower tower){
		// Uses the point from the last UpdateBuildPos and pays coins only, so the tower starts
		// with no elements.
		if(buildInfo == null || !buildInfo.buildable) return "invalid_build_point";
		int[] cost = tower.array_stats[0].Clone().costs;
		if(!GameControl.HaveSufficientResource(cost)) return "insufficient_resource";
		GameControl.SpendResource(cost);
		CreateTower(tower, buildInfo.position, tower.transform.rotation).SetBuilt(0, cost[0], new List<int>());
		ClearBuildPoint();
		return String.Empty;
	}
	
	//снимок с номером n, а если его нет - ближайший более ранний (-1 - начало уровня)
	static int BackupKey<T>(Dictionary<int, T> dict, int n_wave){
		// Walks down to the nearest stored key: with keys -1, 0 and 2, wave 4 gives 2 and wave 1
		// gives 0. Start's key -1 ends every search.
		int n = Mathf.Max(n_wave, -1);
		while(!dict.ContainsKey(n)) n--;
		return n;
	}
	
	public static void SaveTowersBackup(int n_wave){
		List<TowerBackup> list = new List<TowerBackup>();
		foreach(UnitTower t in BuiltTowers()){
			TowerBackup b = new TowerBackup();
			b.n_id = t.GetProtokolID();
			b.v3_position = t.thisT.position;
			b.q_rotation = t.thisT.rotation;
			b.n_level = t.n_level;
			b.n_paid = t.n_paid;
			b.list_elements = new List<int>(t.list_elements);
			list.Add(b);
		}
		// Saving the same wave again replaces its snapshot.
		buildManager.dict_towers[n_wave] = list;
	}
	
	public static void OpenTowersBackup(int n_wave){
		// Every built tower is removed before rebuilding; element lists are copied, so later
		// merges leave the snapshot unchanged.
		foreach(UnitTower t in BuiltTowers()) t.Remove();
		foreach(TowerBackup b in buildManager.dict_towers[BackupKey(buildManager.dict_towers, n_wave)]){
			CreateTower(buildManager.towers[b.n_id], b.v3_position, b.q_rotation).SetBuilt(b.n_level, b.n_paid, new List<int>(b.list_elements));
		}
	}
	
	public static void SaveSettingsBackup(int n_wave){
		buildManager.dict_settings[n_wave] = new int[]{ GameControl.GetPlayerLife(), GameControl.GetResourceVal(),
			GameControl.GetNumberPouch(), GameControl.GetNumberFeather(), GameControl.GetNumberCrystal(),
			GameControl.GetNumberGear(), GameControl.GetNumberBarrel(), GameControl.GetNumberSpring() };
	}
	
	public static void OpenSettingsBackup(int n_wave){
		int[] arr = buildManager.dict_settings[BackupKey(buildManager.dict_settings, n_wave)];
		GameControl.SetPlayerLife(arr[0]);
		GameControl.SetResourceVal(arr[1]);
		GameControl.SetNumberPouch(arr[2]);
		GameControl.SetNumberFeather(arr[3]);
		GameControl.SetNumberCrystal(arr[4]);
		GameControl.SetNumberGear(arr[5]);
		GameControl.SetNumberBarrel(arr[6]);
		GameControl.SetNumberSpring(arr[7]);
	}
}
