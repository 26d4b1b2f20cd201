using UnityEngine;
using System.Collections.Generic;

// A tower: its TowerStat levels; once built it hits creeps in range at its cooldown.
public class UnitTower : MonoBehaviour {
	public delegate void DestroyHandler(UnitTower tower);
	public static event DestroyHandler onDestroyE;
	public delegate void DragNDropHandler(string msg);
	public static event DragNDropHandler onDragNDropE;
	
	public string unitName;
	public string description;
	public Texture icon;
	public _TowerType type = _TowerType.TurretTower;
	public int specialID = -1;
	public _TargetPriority targetPriority = _TargetPriority.Nearest;
	public int n_protokol_id;
	public int n_steam_id;
	public int n_damage_type;					//0 - физический урон, 1 - магический
	public TowerStat[] array_stats = new TowerStat[0];	//по уровням
	[HideInInspector]
	public int disableRender;
	[HideInInspector]
	public GameObject thisObj;
	[HideInInspector]
	public Transform thisT;
	
	private bool flag_built;
	public int n_level;
	public int n_paid;
	public List<int> list_elements = new List<int>();
	bool flag_mine_active = true;
	float f_next_shot;
	Unit unit_target;
	SingleTowerEffect shot_effect;
	
	void Awake(){
		thisObj = gameObject;
		thisT = transform;
		TowerStat[] arr = new TowerStat[array_stats.Length];
		// Each entry is rebuilt through Clone, so this tower does not hold the prefab's own
		// TowerStat references.
		for(int i = 0; i < arr.Length; i++) arr[i] = array_stats[i].Clone();
		array_stats = arr;
		shot_effect = GetComponentInChildren<SingleTowerEffect>();
	}
	
	void Update(){
		if(!flag_built || (type == _TowerType.Mine && !flag_mine_active) || Time.time < f_next_shot || GameControl.gameState == _GameState.Ended) return;
		TowerStat st = array_stats[n_level];
		Unit target = FindTarget(st.range);
		if(target == null) return;
		// The cooldown starts only on a shot, so an idle tower fires as soon as a creep enters
		// range.
		f_next_shot = Time.time + st.cooldown;
		if(shot_effect != null) shot_effect.OneShot(false);
		if(st.aoeRadius > 0f){
			// Splash is centred on the target and hits every Unit within aoeRadius, the target
			// included.
			foreach(Collider c in Physics.OverlapSphere(target.transform.position, st.aoeRadius, CreepMask())){
				Unit u = c.GetComponent<Unit>();
				if(u != null) Hit(u, st);
			}
		}else{
			Hit(target, st);
		}
	}
	
	static int CreepMask(){
		return (1 << LayerManager.LayerCreep()) | (1 << LayerManager.LayerCreepF());
	}
	
	Unit FindTarget(float f_range){
		Unit unit_best = null;
		float f_best = float.MaxValue;
		foreach(Collider c in Physics.OverlapSphere(thisT.position, f_range, CreepMask())){
			Unit u = c.GetComponent<Unit>();
			if(u == null || u.GetDead()) continue;
			// A target chosen by touch wins whenever it is alive and in range, and it ends the
			// scan early.
			if(u == unit_target) return u;
			float f_dist = Vector3.Distance(thisT.position, u.transform.position);
			float f = f_dist;
			// The lowest score wins. Toughest negates HP, and the last two add 100000 to push
			// slowed or unshielded creeps behind the rest without excluding them. Example: creeps
			// at 5 and 8 with the nearer one slowed score 100005 and 8, so the farther one is
			// picked.
			if(targetPriority == _TargetPriority.Weakest) f = u.HPAttribute.HP;
			else if(targetPriority == _TargetPriority.Toughest) f = -u.HPAttribute.HP;
			else if(targetPriority == _TargetPriority.Random) f = Random.value;
			else if(targetPriority == _TargetPriority.NoSlowFirst && u.IsSlowed()) f += 100000f;
			else if(targetPriority == _TargetPriority.MagicShield && u.HPAttribute.MagickShield == 0f) f += 100000f;
			if(f < f_best){
				f_best = f;
				unit_best = u;
			}
		}
		return unit_best;
	}
	
	void Hit(Unit u, TowerStat st){
		if(st.stunDuration > 0f) u.ApplyStun(st.stunDuration);
		if(st.slow.slowFactor > 0f && st.slow.duration > 0f) u.ApplySlow(st.slow.Clone());
		if(st.dot.damage > 0f && st.dot.duration > 0f) u.ApplyDot(st.dot, n_damage_type);
		// Damage comes last, so stun, slow and dot are applied even by a killing hit.
		u.ApplyDamage(st.damage, n_damage_type, n_protokol_id, 0, 0, 0, false);
	}
	
	//выбор цели касанием
	public void CheckForTarget(Vector3 pointer){
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(pointer), out hit, Mathf.Infinity, CreepMask())) unit_target = hit.collider.GetComponent<Unit>();
	}
	
	public void SetTargetPriority(_TargetPriority priority){
		targetPriority = priority;
	}
	
	public void SetMineActive(bool flag_active){
		flag_mine_active = flag_active;
	}
	
	public void SetBuilt(int n_lvl, int n_coins_paid, List<int> list_elem){
		flag_built = true;
		n_level = n_lvl;
		n_paid = n_coins_paid;
		list_elements = list_elem;
		disableRender = 0;
	}
	
	public bool IsBuilt(){ return flag_built; }
	/// <summary>
	/// n_level is a 0-based index into array_stats, while GetLevel reports it 1-based.
	/// </summary>
	public bool IsLevelCapped(){ return n_level >= array_stats.Length - 1; }
	public int GetLevel(){ return n_level + 1; }
	
	public bool Upgrade(){
		if(IsLevelCapped()) return false;
		int[] cost = array_stats[n_level + 1].costs;
		if(!GameControl.HaveSufficientResource(cost)) return false;
		GameControl.SpendResource(cost);
		// Only the first cost entry counts toward the refund. Example: 100 paid plus a 50 upgrade
		// gives 150, and at ratio 0.5 the tower sells for 75.
		n_paid += cost[0];
		n_level++;
		GameControl.TowerUpgradeComplete(this);
		return true;
	}
	
	public void Sell(){
		GameControl.AddResourceVal(GetTowerSellValue()[0]);
		Remove();
	}
	
	//разборка башни: элементы летят обратно в свои ячейки
	public void SellWithCrystal(){
		foreach(int n in list_elements){
			// Each element is handed over by setting BonusAfterDead before calling GainResource,
			// one element per call.
			GameControl.BonusAfterDead = (_BonusType)n;
			GameControl.GainResource(0, thisT.position);
		}
		Remove();
	}
	
	public void Remove(){
		// The flag is cleared before the event, so handlers already see the tower as not built.
		flag_built = false;
		if(onDestroyE != null) onDestroyE(this);
		Destroy(thisObj);
	}
	
	public static void DragNDropEnd(string msg){
		if(onDragNDropE != null) onDragNDropE(msg);
	}
	
	//не построена: цена постройки; построена: цена следующего уровня
	public int[] GetCost(){
		// Example: a built tower at level 0 with three levels gives index 1, and an unbuilt tower
		// gives n_level.
		int n = flag_built && !IsLevelCapped() ? n_level + 1 : n_level;
		return array_stats[n].costs;
	}
	
	public int[] GetTowerSellValue(){
		return new int[]{ (int)(n_paid * GameControl.GetSellTowerRefundRatio()) };
	}
	
	public string GetDescription(){ return description; }
	public int GetProtokolID(){ return n_protokol_id; }
	public int GetTowerSteamID(){ return n_steam_id; }
	public float GetRange(){ return array_stats[n_level].range; }
	public float GetDamage(){ return array_stats[n_level].damage; }
	public float GetCooldown(){ return array_stats[n_level].cooldown; }
	public float GetAoeRadius(){ return array_stats[n_level].aoeRadius; }
	public float GetStunDuration(){ return array_stats[n_level].stunDuration; }
	public BuffStat GetBuff(){ return array_stats[n_level].buff; }
	public Dot GetDot(){ return array_stats[n_level].dot; }
}
