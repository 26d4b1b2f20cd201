/*
 * Applies a one-time area effect when the object starts. The cannon variant reads its radius and
 * damage from the house 4 PlayerPrefs keys and damages creeps with damage type 0. The other
 * variant reads its slow duration and damage from the house 5 keys, slows creeps that are still
 * alive, then damages them with type 1. The slow factor keeps its inspector value.
 */
using UnityEngine;

public class SpecAtackControl : MonoBehaviour {

	public bool IsCannon;
	public float Radius = 5f;
	public float Dmg = 2.0f;
    public float slowDuration = 3f;
    public float slowFactor = 0.5f;
	// Use this for initialization
	void Start () 
	{
        if (IsCannon)
        {
            // GetFloat without a default returns 0 when a key is missing, which would give a zero
            // radius or zero damage.
            Radius = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_4_current_val1");
            Dmg = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_4_current_val2");
        }
        else
        {
            slowDuration = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_5_current_val1");
            Dmg = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_5_current_val2");
        }
		
		Transform my_transform = transform;
		// Sets one bit for each creep layer, so the sphere query only returns colliders on those
		// two layers.
		LayerMask mask_unit = (1 << LayerManager.LayerCreep()) | (1 << LayerManager.LayerCreepF());
		Collider[] creeps_collider = Physics.OverlapSphere(my_transform.position, Radius, mask_unit);
		
		foreach (Collider curr_collider in creeps_collider)
		{
			Transform c_transform = curr_collider.transform;

			// OverlapSphere matches colliders by their bounds. The cannon additionally requires
			// the creep's transform to lie within Radius on both x and z, measured from the
			// effect's centre.
			if (IsCannon)
			{
				float d_x = c_transform.position.x - my_transform.position.x;
				float d_z = c_transform.position.z - my_transform.position.z;
				if (d_x < 0)
					d_x *= -1;
				if (d_z < 0)
					d_z *= -1;
				if (d_x > Radius || d_z > Radius)
					continue;
			}
            
				Unit unitScript;
                // The assignment also tests the result. A Unity object converts to false when it
                // is null or destroyed, so objects without a Unit are skipped.
                if (unitScript = curr_collider.gameObject.GetComponent<Unit>())
                {
				if (IsCannon)
					unitScript.ApplyDamage (Dmg, 0, -1, 0, 0, 0, true);
				else
                    {
                        UnitCreep unitCreepScript = curr_collider.gameObject.GetComponent<UnitCreep>();
                        if (unitCreepScript.HPAttribute.HP > 0)
                        {
                            // Each creep gets its own Slow instance, which records the duration,
                            // the factor and the target creep.
                            Slow slow = new Slow();
                            slow.duration = slowDuration;
                            slow.slowFactor = slowFactor;
                            slow.unit = unitCreepScript;
                            unitCreepScript.ApplySlow(slow);
                        }
					unitScript.ApplyDamage (Dmg, 1, -1, 0, 0, 0, true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
