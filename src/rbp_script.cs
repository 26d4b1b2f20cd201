/*
 * Sets which parts of one map marker are visible, applying the public flags again every frame.
 * When flag_enabled is false, every listed renderer is hidden. Otherwise flag_battle chooses
 * between the arrow and battle sprites and the three empty sprites. flag_crown and flag_gold each
 * switch a pair of renderers, and nStars picks one of three star layouts. Update writes these
 * renderers every frame, so a change made to them elsewhere is overwritten on the next frame.
 */
using UnityEngine;

public class rbp_script : MonoBehaviour
{
	public bool flag_enabled;
	
	public int nIndex;
	public bool flag_battle;
	public bool flag_crown;
	public bool flag_gold;
	public int nStars;
	
	public Transform arrow;
	public Transform battle;
	public Transform empty;
	public Transform crown;
	public Transform gold;
	public Transform star;
	public Transform stars_2_1;
	public Transform stars_2_2;
	public Transform stars_3_1;
	public Transform stars_3_2;
	public Transform stars_3_3;
	
	public Transform empty_crystal;
	public Transform empty_gold;
	public Transform crystal_crown;
	public Transform gold2;
	
	// Use this for initialization
	void Start ()
	{
			
	}
	
	// Update is called once per frame
	void Update ()
	{
		// All fifteen Transforms must be assigned; a missing one throws here on every frame.
		if(!flag_enabled)
		{
			arrow.renderer.enabled = false;
			battle.renderer.enabled = false;
			empty.renderer.enabled = false;
			crown.renderer.enabled = false;
			gold.renderer.enabled = false;

			star.renderer.enabled = false;
			stars_2_1.renderer.enabled = false;
			stars_2_2.renderer.enabled = false;
			stars_3_1.renderer.enabled = false;
			stars_3_2.renderer.enabled = false;
			stars_3_3.renderer.enabled = false;
			
			empty_crystal.renderer.enabled = false;
			empty_gold.renderer.enabled = false;
			crystal_crown.renderer.enabled = false;
			gold2.renderer.enabled = false;
			
		}
		else
		{
			
			// A battle marker hides all three empty sprites; any other marker shows them instead.
			if(flag_battle)
			{
				arrow.renderer.enabled = true;
				empty.renderer.enabled = false;
				
				empty_crystal.renderer.enabled = false;
				empty_gold.renderer.enabled = false;
				
				battle.renderer.enabled = true;
			}
			else
			{
				arrow.renderer.enabled = false;
				empty.renderer.enabled = true;
				
				empty_crystal.renderer.enabled = true;
				empty_gold.renderer.enabled = true;
				
				battle.renderer.enabled = false;
			}
			
			if(flag_crown)
			{
				crown.renderer.enabled = true;
				crystal_crown.renderer.enabled = true;
			}
			else
			{
				crown.renderer.enabled = false;
				crystal_crown.renderer.enabled = false;
			}
			
			if(flag_gold)
			{
				gold.renderer.enabled = true;
				gold2.renderer.enabled = true;
			}
			else
			{
				gold.renderer.enabled = false;
				gold2.renderer.enabled = false;
			}
			
			// nStars 1 shows the single star, 2 the two-star pair and 3 the three-star set; any
			// other value, such as 0 or 4, hides all six.
			if(nStars == 1)
			{
				star.renderer.enabled = true;
				stars_2_1.renderer.enabled = false;
				stars_2_2.renderer.enabled = false;
				stars_3_1.renderer.enabled = false;
				stars_3_2.renderer.enabled = false;
				stars_3_3.renderer.enabled = false;
			}
			else
			if(nStars == 2)
			{
				star.renderer.enabled = false;
				stars_2_1.renderer.enabled = true;
				stars_2_2.renderer.enabled = true;
				stars_3_1.renderer.enabled = false;
				stars_3_2.renderer.enabled = false;
				stars_3_3.renderer.enabled = false;
			}
			else
			if(nStars == 3)
			{
				star.renderer.enabled = false;
				stars_2_1.renderer.enabled = false;
				stars_2_2.renderer.enabled = false;
				stars_3_1.renderer.enabled = true;
				stars_3_2.renderer.enabled = true;
				stars_3_3.renderer.enabled = true;
			}
			else
			{
				star.renderer.enabled = false;
				stars_2_1.renderer.enabled = false;
				stars_2_2.renderer.enabled = false;
				stars_3_1.renderer.enabled = false;
				stars_3_2.renderer.enabled = false;
				stars_3_3.renderer.enabled = false;
			}
		}

	}
}
