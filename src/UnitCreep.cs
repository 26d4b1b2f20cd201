using UnityEngine;
using System.Collections;

// A creep: walks its path; a kill pays coins (and maybe a bonus element), the path's end costs a life.
public class UnitCreep : Unit {
	public float f_move_speed = 2f;
	public int n_coins = 5;
	public _BonusType bonusType = _BonusType.Null;
	public float f_bonus_chance = 0f;
	public bool flag_dragon = false;
	public Texture icon;
	public float f_dead_duration = 1.6f;
	[HideInInspector]
	public bool fl_Cast_Animation = false;
	
	PathTD path;
	int n_wave_id;
	int n_waypoint;
	
	public void Init(PathTD p, int n_wave, float f_hp, float f_speed){
		path = p;
		n_wave_id = n_wave;
		// Index 0 is taken as the start point, so the creep first heads for waypoint 1.
		n_waypoint = 1;
		// Zero or negative values keep the prefab's settings.
		if(f_hp > 0f) HPAttribute.HP = f_hp;
		if(f_speed > 0f) f_move_speed = f_speed;
	}
	
	void Update(){
		if(flag_dead || path == null || GameControl.gameState == _GameState.Ended) return;
		UpdateDot();
		// The dot tick can kill the creep, and a dead creep must not walk on.
		if(flag_dead) return;
		Transform thisT = transform;
		Vector3 v3_dir = path.waypoints[n_waypoint].position - thisT.position;
		float f_step = f_move_speed * GetSpeedFactor() * Time.deltaTime;
		Vector3 v3_flat = new Vector3(v3_dir.x, 0f, v3_dir.z);
		// A near-zero flat direction, as on arrival, gives LookRotation no heading.
		if(v3_flat.sqrMagnitude > 0.0001f) thisT.rotation = Quaternion.LookRotation(v3_flat);
		if(v3_dir.magnitude > f_step){
			thisT.position += v3_dir.normalized * f_step;
			return;
		}
		thisT.position = path.waypoints[n_waypoint].position;
		n_waypoint++;
		if(n_waypoint < path.waypoints.Length) return;
		//конец пути: минус жизнь, моб исчезает
		path = null;
		GameControl.deductLife(n_wave_id, flag_dragon);
		SpawnManager.UnitGone(n_wave_id);
		Destroy(gameObject);
	}
	
	protected override void OnDead(){
		if(Random.value < f_bonus_chance) GameControl.BonusAfterDead = bonusType;
		GameControl.GainResource(n_coins, transform.position);
		SpawnManager.UnitGone(n_wave_id);
		// The body stays for f_dead_duration seconds before Destroy. Meanwhile flag_dead already
		// stops Update.
		StartCoroutine(DeadRoutine());
	}
	
	IEnumerator DeadRoutine(){
		yield return new WaitForSeconds(f_dead_duration);
		Destroy(gameObject);
	}
}
