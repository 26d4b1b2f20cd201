using UnityEngine;

//***Отдельная волна мобов***
[System.Serializable]
public class SubWave
{
	//Mob
	public GameObject unit;
	public int count;
	public float delay;
	public float interval = 1f;
	//~Mob
	public PathTD path;
	/// <summary>
	/// Runtime state, hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public bool spawned;
	
	//Override parameters
	public float overrideHP;
	public float overrideMoveSpd;
}

//***Волна из отдельных волн мобов***
[System.Serializable]
public class Wave
{
	/// <summary>
	/// Starts as a single null entry until it is filled in the inspector.
	/// </summary>
	public SubWave[] subWaves = new SubWave[1];
	
	public float waveInterval;
	public int[] resourceGain = new int[1];
	
	//Additional variables
	[HideInInspector]
	public int activeUnitCount;
	//Flag
	[HideInInspector]
	public bool spawned;
	[HideInInspector]
	public bool cleared;
	//~Additional variables
}
