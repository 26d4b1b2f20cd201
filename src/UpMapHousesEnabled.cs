/*
 * Shows map houses tied to certain levels and grants the reward each house carries. Levels 3, 5,
 * 6, 8, 10 and 11 map in that order to indices 0–5 of go_houses. VisibleHouse only turns on the
 * house's renderer. SetHouseState also writes rewards into PlayerPrefs keys prefixed with
 * GameControl.gameSlot, and its crystal branches report progress on two achievements. Awake must
 * have found the SocialNetwork object before those branches run.
 */
using UnityEngine;

public class UpMapHousesEnabled : MonoBehaviour
{
	 
	/// <summary>
	/// Needs six entries in the level order above; a null entry at a reached index throws when its
	/// renderer is enabled.
	/// </summary>
	public GameObject[] go_houses = new GameObject[6];
	
	private SocialNetwork social_network;
	private int n_game_crystal;
	private int n_game_limit_crystal;
	
	// Use this for initialization
	void Awake ()
	{
		social_network = GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>();
	}
	
	
	public void VisibleHouse(int n_level) 
	{
		// -1 marks a level with no house; for example, level 7 keeps -1 and nothing is shown.
		int n_house_index = -1;
		if(n_level == 3) n_house_index = 0;
		if(n_level == 5) n_house_index = 1;
		if(n_level == 6) n_house_index = 2;
		if(n_level == 8) n_house_index = 3;
		if(n_level == 10) n_house_index = 4;
		if(n_level == 11) n_house_index = 5;
		
		if(n_house_index != -1) 
		{
			go_houses[n_house_index].renderer.enabled = true;
		}
		
	}
	
	public bool SetHouseState(int n_level)
	{
		if(n_level < 1 && n_level > 12) return false;
		
		int n_house_index = -1;
		if(n_level == 3) 
		{	
			n_house_index = 0;
			// Sets the per-slot tower price addition to 0; TowerStat.Clone adds this value to
			// costs[0] whenever game_type is not 3.
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_tower_price_ballast", 0);
		}
		else if(n_level == 5) 
		{
			n_house_index = 1;
			// Adds 3 to both the current crystals and their limit, so 4 of 6 becomes 7 of 9.
			n_game_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_crystal");
			n_game_crystal += 3;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_crystal", n_game_crystal);
			n_game_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
			n_game_limit_crystal += 3;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_limit_crystal", n_game_limit_crystal);
			
			//Achievement
			if(!social_network.GetFlagAchivmentID(39))
			{
				int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
				// Reports the new crystal limit as the achievement counter; once the counter
				// reaches 15 the flag is set and the block is skipped from then on.
				social_network.SetCounterAchivmentID(39, n_limit_crystal);
				social_network.SubmitAchievement(39, n_limit_crystal);
				if(social_network.GetCounterAchivmentID(39) >= 15) social_network.SetFlagAchivmentID(39, true);
			}
			if(!social_network.GetFlagAchivmentID(40))
			{
				int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
				// Achievement 40 follows the same pattern with a threshold of 40.
				social_network.SetCounterAchivmentID(40, n_limit_crystal);
				social_network.SubmitAchievement(40, n_limit_crystal);
				if(social_network.GetCounterAchivmentID(40) >= 40) social_network.SetFlagAchivmentID(40, true);
			}
		
		}
		else if(n_level == 6) 
		{
			n_house_index = 2;
			// The pouch, rocket and swamp rewards overwrite a fixed value, so repeat calls leave
			// them unchanged.
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_pouch_bonus", 2);
		}
		else if(n_level == 8) 
		{
			n_house_index = 3;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_rocket_bonus", 1);	
		}
		else if(n_level == 10) 
		{	
			n_house_index = 4;
			// Same grant as level 5; each call adds another 3, so handling this level twice grants
			// 6.
			n_game_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_crystal");
			n_game_crystal += 3;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_crystal", n_game_crystal);
			n_game_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
			n_game_limit_crystal += 3;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_limit_crystal", n_game_limit_crystal);
			
			//Achievement
			if(!social_network.GetFlagAchivmentID(39))
			{
				int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
				social_network.SetCounterAchivmentID(39, n_limit_crystal);
				social_network.SubmitAchievement(39, n_limit_crystal);
				if(social_network.GetCounterAchivmentID(39) >= 15) social_network.SetFlagAchivmentID(39, true);
			}
			if(!social_network.GetFlagAchivmentID(40))
			{
				int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot+"_game_limit_crystal");
				social_network.SetCounterAchivmentID(40, n_limit_crystal);
				social_network.SubmitAchievement(40, n_limit_crystal);
				if(social_network.GetCounterAchivmentID(40) >= 40) social_network.SetFlagAchivmentID(40, true);
			}
			
		}
		else if(n_level == 11) 
		{	
			n_house_index = 5;
			PlayerPrefs.SetInt(GameControl.gameSlot+"_game_swamp_bonus", 1);
		}
		else
		{
			// Any level without a house returns false and changes nothing.
			return false;
		}
		
		// Every branch that gets here has set an index, so this check always passes.
		if(n_house_index != -1) 
		{	
			go_houses[n_house_index].renderer.enabled = true;
		}
		return true;
	}
}
