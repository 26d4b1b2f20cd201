/*
 * Keeps one persistent instance that forwards sign-in, achievement submission and the achievements
 * screen to a GooglePlayPlugInScript component on the same object. It also stores achievement
 * counters, their min/max bounds and on/off flags in PlayerPrefs, with keys prefixed by
 * GameControl.gameSlot. SubmitAchievement turns those stored counter values into a percentage
 * before reporting it. If the plugin component is absent, the forwarding calls do nothing, but the
 * PlayerPrefs helpers still work.
 */
using UnityEngine;

public class SocialNetwork : MonoBehaviour 
{
	private GooglePlayPlugInScript google_play_plugin_script = null;

	//Singleton implementation
	private static SocialNetwork instance = null;
	public static SocialNetwork Instance
	{
		get { return instance; }
	}	
	
	private void Awake() 
	{
		// A later copy destroys its whole GameObject and returns early, so only the first instance
		// reaches DontDestroyOnLoad and survives scene loads.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
			google_play_plugin_script = GetComponent<GooglePlayPlugInScript>();
		}
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	//Autentification
	public void AuthInit()
	{
		if (google_play_plugin_script != null)
			google_play_plugin_script.Init();
	}

	//Submit achievements
	public void SubmitAchievement(int id, float val = -1)
	{
		int val_counter;
		int val_min;
		int val_max;
		// Only ids 1 to 40 are reported. The plugin receives id - 1, so id 1 becomes index 0.
		if (id > 0 && id <= 40)
		{
			float percent = 100;
			// With the default val of -1 the achievement is reported as 100 percent. Any other val
			// switches to the stored counter, min and max keys. The value of val does not enter
			// the calculation.
			if (val != -1)
			{
				val_counter = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, 0);
				val_min = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_min_id_" + id, 0);
				val_max = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_max_id_" + id, 0);
				if (val_max - val_min <= 0)
					percent = 0;
				else
				{
					// The arithmetic is integer, so the result is truncated before it is stored as
					// a float. For example, counter 3, min 0, max 7 gives 300 / 7 = 42. A range of
					// zero or less reports 0.
					percent = (((val_counter - val_min) * 100) / (val_max - val_min));
					if (percent < 0)
						percent = 0;
					else if (percent > 100)
						percent = 100;
				}
			}
			if (google_play_plugin_script != null)
				google_play_plugin_script.SubmitAchievement (id - 1, percent);
		}
	}
	
	//Show achievements
	public void ShowAchievements()
	{
		if (google_play_plugin_script != null)
			google_play_plugin_script.ShowAchievements ();
	}

	////Counter Achivment ID
	//Get
	public int GetCounterAchivmentID(int id) {
		return PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, 0);
	}

	//Set
	public void SetCounterAchivmentID(int id, int val){
		PlayerPrefs.SetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, val);
	}

	//Inc
	public int IncCounterAchivmentID(int id){
		int counterLevelID = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, 0);
		counterLevelID++;
		PlayerPrefs.SetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, counterLevelID);
		return counterLevelID;
	}

	//Test
	public bool TestCounterMaxAchivmentID(int id){
		int val_max;
		int counterAchivmentID;
		val_max = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_max_id_" + id, 0);
		counterAchivmentID = PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_counter_id_" + id, 0);
		// A missing max key reads as 0, so any non-negative counter passes the test.
		return (counterAchivmentID >= val_max) ? true : false;
	}

	////Flag Achivment ID
	//Get
	public bool GetFlagAchivmentID(int id) {
		// Only a stored 1 counts as set. A missing key reads as 0 and gives false.
		return (PlayerPrefs.GetInt (GameControl.gameSlot + "_achivment_flag_id_" + id, 0) == 1) ? true : false;
	}

	//Set
	public void SetFlagAchivmentID(int id, bool flag = true){
		int val = (flag) ? 1 : 0;
		PlayerPrefs.SetInt (GameControl.gameSlot + "_achivment_flag_id_" + id, val);
	}
}
