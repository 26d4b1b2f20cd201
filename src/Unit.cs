using UnityEngine;

// A unit that takes damage, slow, stun and damage over time.
public class Unit : MonoBehaviour {
	public HPAttribute HPAttribute = new HPAttribute();
	
	protected bool flag_dead;
	protected Slow slow_current;
	protected float f_stun_end;
	protected Dot dot_current;
	protected int n_dot_type;
	protected float f_dot_next;
	protected float f_dot_end;
	
	// n_damage_type: 0 physical, 1 magic (the magic shield blocks its percent of it)
	public void ApplyDamage(float f_damage, int n_damage_type, int n_source_id, int n_arg1, int n_arg2, int n_arg3, bool flag_arg){
		// A dead unit ignores all further damage, so OnDead runs only once.
		if(flag_dead) return;
		// Example: MagickShield 25 turns 40 magic damage into 30.
		if(n_damage_type == 1) f_damage *= 1f - HPAttribute.MagickShield / 100f;
		HPAttribute.HP -= f_damage;
		if(HPAttribute.HP <= 0f){
			HPAttribute.HP = 0f;
			flag_dead = true;
			OnDead();
		}
	}
	
	public void ApplySlow(Slow slow){
		slow.unit = this;
		slow.SetTimeEnd(Time.time + slow.duration);
		slow_current = slow;
	}
	
	public void ApplyStun(float f_duration){
		// Max keeps the later end, so a short stun never cuts a longer one that is still running.
		f_stun_end = Mathf.Max(f_stun_end, Time.time + f_duration);
	}
	
	public void ApplyDot(Dot dot, int n_type){
		dot_current = dot;
		n_dot_type = n_type;
		f_dot_next = Time.time + dot.interval;
		f_dot_end = Time.time + dot.duration;
	}
	
	public bool GetDead(){
		return flag_dead;
	}
	
	public bool IsSlowed(){
		return slow_current != null && Time.time < slow_current.GetTimeEnd();
	}
	
	protected float GetSpeedFactor(){
		if(Time.time < f_stun_end) return 0f;
		return IsSlowed() ? 1f - slow_current.slowFactor : 1f;
	}
	
	protected void UpdateDot(){
		// The loop catches up on ticks missed in a long frame. With interval 1 and duration 3,
		// ticks fall at +1, +2 and +3.
		while(dot_current != null && Time.time >= f_dot_next && f_dot_next <= f_dot_end){
			f_dot_next += dot_current.interval;
			ApplyDamage(dot_current.damage, n_dot_type, -1, 0, 0, 0, false);
		}
	}
	
	protected virtual void OnDead(){
	}
}
