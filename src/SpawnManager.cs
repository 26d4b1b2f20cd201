/*
 * Runs the level's creep waves. Spawn() resets the next wave, saves its index to PlayerPrefs,
 * raises the start events and starts one SpawnSubWave coroutine per sub-wave; the last sub-wave to
 * finish marks the wave spawned. Creeps report through UnitGone, and CheckWaveCleared raises the
 * cleared event once for a spawned wave with no units left. Update starts later waves on the
 * timer, and WaveBackTime stops running sub-waves and rewinds the counter.
 */
using UnityEngine;
using System.Collections;

// The level's waves: Spawn() starts the next one, the timer starts the ones after it.
public class SpawnManager : MonoBehaviour {
	public Wave[] waves = new Wave[0];
	
	public static float timeLastSpawn;
	public static float waitDuration;
	
	public delegate void WaveStartSpawnHandler(int waveID);
	public static event WaveStartSpawnHandler onWaveStartSpawnE;
	public delegate void WaveClearedHandler(int waveID);
	public static event WaveClearedHandler onWaveClearedE;
	public delegate void ClearForSpawningHandler(bool flag);
	public static event ClearForSpawningHandler onClearForSpawningE;
	
	static SpawnManager spawnManager;
	int currentWave = 0;		//сколько волн запущено = номер следующей волны
	TouchControl touch_ctrl;
	
	void Awake(){
		spawnManager = this;
		timeLastSpawn = Time.time;
		waitDuration = 0f;
	}
	
	void Start(){
		touch_ctrl = GameObject.Find("Main Camera").GetComponent<TouchControl>();
	}
	
	//следующая волна по таймеру (первую и волну после отката запускает игрок)
	void Update(){
		// Timed spawning needs at least one wave already started by a Spawn() call; past the last
		// wave Spawn() returns false on each frame.
		if(currentWave > 0 && !GameControl.flag_wave_back && Time.time - timeLastSpawn >= waitDuration) Spawn();
	}
	
	public static int GetCurrentWave(){ return spawnManager.currentWave; }
	public static void SetCurrentWave(int n_wave){ spawnManager.currentWave = n_wave; }
	public static int GetTotalWave(){ return spawnManager.waves.Length; }
	public static bool GetWaveActual(){ return spawnManager.currentWave < spawnManager.waves.Length; }
	
	public static bool Spawn(){
		SpawnManager sm = spawnManager;
		if(GameControl.gameState == _GameState.Ended || sm.currentWave >= sm.waves.Length) return false;
		int n_wave = sm.currentWave;
		Wave wave = sm.waves[n_wave];
		// The flags and counter are reset because a wave can run again after WaveBackTime.
		wave.spawned = false;
		wave.cleared = false;
		wave.activeUnitCount = 0;
		foreach(SubWave sub in wave.subWaves) sub.spawned = false;
		PlayerPrefs.SetInt("game_wave", n_wave);
		// The counter moves before any creep appears, so GetNextPath and GetNextWaveCreepTexture
		// already describe the wave after this one.
		sm.currentWave++;
		timeLastSpawn = Time.time;
		waitDuration = wave.waveInterval;
		if(onWaveStartSpawnE != null) onWaveStartSpawnE(n_wave);
		if(onClearForSpawningE != null) onClearForSpawningE(false);
		foreach(SubWave sub in wave.subWaves) sm.StartCoroutine(sm.SpawnSubWave(n_wave, sub));
		// touch_ctrl is found in Start, so Spawn needs that Start to have run.
		sm.touch_ctrl.StartWndMonsters();
		return true;
	}
	
	IEnumerator SpawnSubWave(int n_wave, SubWave sub){
		yield return new WaitForSeconds(sub.delay);
		for(int i = 0; i < sub.count; i++){
			// There is no wait before the first creep: delay 2, interval 1 and count 3 spawn
			// creeps at 2, 3 and 4 s.
			if(i > 0) yield return new WaitForSeconds(sub.interval);
			if(GameControl.gameState == _GameState.Ended) yield break;
			// The path needs at least one waypoint; the creep starts at the first.
			GameObject go_creep = (GameObject)Instantiate(sub.unit, sub.path.waypoints[0].position, Quaternion.identity);
			go_creep.SetActive(true);
			waves[n_wave].activeUnitCount++;
			go_creep.GetComponent<UnitCreep>().Init(sub.path, n_wave, sub.overrideHP, sub.overrideMoveSpd);
		}
		sub.spawned = true;
		// Only the last sub-wave to finish gets past this check, so the spawned flag and its event
		// fire once per run.
		foreach(SubWave s in waves[n_wave].subWaves) if(!s.spawned) yield break;
		waves[n_wave].spawned = true;
		if(onClearForSpawningE != null) onClearForSpawningE(true);
		// Covers the case where every creep left before spawning ended, when no later UnitGone
		// would run the check.
		CheckWaveCleared(n_wave);
	}
	
	//моб убит или дошёл до конца пути
	public static void UnitGone(int n_wave){
		spawnManager.waves[n_wave].activeUnitCount--;
		spawnManager.CheckWaveCleared(n_wave);
	}
	
	void CheckWaveCleared(int n_wave){
		Wave wave = waves[n_wave];
		if(!wave.spawned || wave.cleared || wave.activeUnitCount > 0) return;
		wave.cleared = true;
		if(onWaveClearedE != null) onWaveClearedE(n_wave);
	}
	
	//откат волн: запуски прерываются, следующая волна - n_wave
	public static void WaveBackTime(int n_wave){
		spawnManager.StopAllCoroutines();
		spawnManager.currentWave = n_wave;
	}
	
	public static PathTD[] GetNextPath(){
		PathTD[] arr = new PathTD[10];
		SpawnManager sm = spawnManager;
		if(sm.currentWave >= sm.waves.Length) return arr;
		int k = 0;
		foreach(SubWave sub in sm.waves[sm.currentWave].subWaves){
			if(k < arr.Length && System.Array.IndexOf(arr, sub.path) < 0) arr[k++] = sub.path;
		}
		return arr;
	}
	
	public static Texture[] GetNextWaveCreepTexture(){
		Texture[] arr = new Texture[4];
		SpawnManager sm = spawnManager;
		if(sm.currentWave >= sm.waves.Length) return arr;
		int k = 0;
		foreach(SubWave sub in sm.waves[sm.currentWave].subWaves){
			Texture tex = sub.unit.GetComponent<UnitCreep>().icon;
			if(k < arr.Length && System.Array.IndexOf(arr, tex) < 0) arr[k++] = tex;
		}
		return arr;
	}
}
