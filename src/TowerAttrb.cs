using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-level tower stats. The mine price in costs[0] is taken from saved game data when a copy is
/// made, not from the inspector value.
/// </summary>
[System.Serializable]
public class TowerStat{
	public int cost=10;
	public int[] costs=new int[1];

	public float damage=5;
	public float cooldown=1f;
	public int clipSize=5;				//clip size
	public float reloadDuration=1f;
	
		
	public float range=10f;
	
	public float minRange=0f;	//for release, 0 = not used
	
	public float aoeRadius=0f;	//for release
	
	public float stunDuration=0f;	//for release, stun the unit
	public Slow slow;				//for release, slow the unit, 0 = not used
	public Dot dot;					//for release, dmg over time the unit, 0 = not used
	public BuffStat buff;			//for release, buff towers
	
	public Transform shootObject;		//the projectile prefab for spawning and shooting
	public Transform barrelObject;		//the barrel of the turret for animating recoil and muzzle
	public Transform turretObject;		//the turret for rotation animation
	public Transform baseObject;		//the base for animation, might also serve as indicator of build area
	
	
	public int[] incomes=new int[1];			//amount of income generated per release of shootObj
	

			
	public float buildDuration=1f;	//duration of building the tower, might also serve as power up duration for one time power up
	
	public Animation turretBuildAnimationBody;		//animation player for the building anim
	public AnimationClip turretBuildAnimation; 	//turret building anim	
	public Animation baseBuildAnimationBody;	//animation player for the building anim of base
	public AnimationClip baseBuildAnimation; 	//base building anim



	public Animation turretFireAnimationBody;		//animation player for the firing anim
	public AnimationClip turretFireAnimation; 	//turret firing anim	
	public Animation baseFireAnimationBody;		//animation player for the firing anim of base
	public AnimationClip baseFireAnimation; 	//base firing anim

	
	public TowerStat(){}
	
	
	/// <summary>
	/// Returns a separate copy, so a tower can change its stats without touching the prefab's.
	/// Slow, dot and buff must be assigned, because each one is cloned.
	/// </summary>
	public TowerStat Clone(){
		TowerStat stat=new TowerStat();
		
		stat.cost=cost;
		
		// New arrays are allocated, so later edits to the clone's costs or incomes do not reach
		// the source.
		stat.costs=new int[costs.Length];
		for(int i=0; i<costs.Length; i++) stat.costs[i]=costs[i];
		
		//cost for mines
		if(PlayerPrefs.GetInt("game_type")!=3){
			// The saved value is a float and is truncated to int. For example, 12.9 becomes 12.
			stat.costs[0] = (int)PlayerPrefs.GetFloat(GameControl.gameSlot+"_house_7_current_val2");
			
			//Bonus
			stat.costs[0] = stat.costs[0] + PlayerPrefs.GetInt(GameControl.gameSlot+"_game_tower_price_ballast", 0);
			
			
		}else{
			stat.costs[0] = (int)PlayerPrefs.GetFloat(GameControl.gameSlot+"_house_7_value2_0");
		}
		
		stat.damage=damage;
		stat.cooldown=cooldown;
		stat.clipSize=clipSize;
		stat.reloadDuration=reloadDuration;
		
		stat.range=range;
		
		stat.minRange=minRange;

		stat.aoeRadius=aoeRadius;
				
		stat.stunDuration=stunDuration;
		stat.slow=slow.Clone();
		stat.dot=dot.Clone();
		stat.buff=buff.Clone();
		
		stat.incomes=new int[incomes.Length];
		for(int i=0; i<incomes.Length; i++) stat.incomes[i]=incomes[i];
			
		stat.buildDuration=buildDuration;
		
		return stat;
	}
	
}


[System.Serializable]
public class Dot{
	public float damage=1f;
	public float duration=3f;
	public float interval=0.5f;
	
	public Dot(){}
	
	public Dot Clone(){
		Dot dot=new Dot();
		
		dot.damage=damage;
		dot.duration=duration;
		dot.interval=interval;
		
		return dot;
	}
}



[System.Serializable]
public class Slow{
	public Unit unit;
	
	public float duration=3f;
	public float slowFactor=0.5f;
	private float timeEnd=0f;

	public float GetTimeEnd(){return timeEnd;}
	public void SetTimeEnd(float val){timeEnd=val;}
	
	public Slow(){}
	
	/// <summary>
	/// The unit reference is not copied, so the clone starts with no unit.
	/// </summary>
	public Slow Clone(){
		Slow slow=new Slow();
		
		slow.slowFactor=slowFactor;
		slow.duration=duration;
		slow.timeEnd=timeEnd;
		
		return slow;
	}
}


[System.Serializable]
public class BuffStat{
	[HideInInspector]
	public int buffID=0;
	
	public float damageBuff=0.1f;
	public float cooldownBuff=0.1f;
	public float rangeBuff=0.1f;
	public float regenHP=1f;
	
	public BuffStat(){}
	
	public BuffStat Clone(){
		BuffStat buff=new BuffStat();
	
		buff.buffID=buffID;
	
		buff.damageBuff=damageBuff;
		buff.cooldownBuff=cooldownBuff;
		buff.rangeBuff=rangeBuff;
		buff.regenHP=regenHP;
		
		return buff;
	}
}


public class Buffed{}

/// <summary>
/// mats and shaders are parallel lists: the same index pairs a material with its shader.
/// </summary>
public class MatShaderList{
	public int count=0;
	public List<Material> mats=new List<Material>();
	public List<Shader> shaders=new List<Shader>();
	public void Add(Material mat, Shader sha){
		count++;
		mats.Add(mat);
		shaders.Add(sha);
	}
	public void RemoveAt(int index){
		// count is decremented even when the index is out of range and nothing is removed.
		count--;
		if(index<mats.Count && index<shaders.Count){
			mats.RemoveAt(index);
			shaders.RemoveAt(index);
		}
	}
}
