/*
 * Hides map clouds and their shadows as levels are reached, and records in PlayerPrefs, per save
 * slot, which clouds are already gone. DissolutionCloudPoint maps a level number to a cloud index,
 * checks and clears that cloud's enabled flag, and passes the index to AnimationDissolutionCloud.
 * That method either plays the cloud and shadow animations or turns their renderers off.
 */
using UnityEngine;

public class CloudsMainMenu : MonoBehaviour {
	
	public GameObject[] go_clouds;
	public GameObject[] go_shadow;
	
	public int level_num;
	
	public CloudsMainMenu() {
		go_clouds = new GameObject[5];
		go_shadow = new GameObject[5];
		
		level_num = 12;
	}
	
	public void DissolutionCloudPoint( int n_level, bool flag_animation = false ) {
		if ( n_level >= 1 && n_level <= level_num && GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 ) {
			// Levels 3 and 4 map to cloud 0; 5, 6, 7 and 9 to cloud 1; 8 and 10 to cloud 2; 11 up
			// to level_num to cloud 4. Levels 1 and 2 and cloud 3 are never touched here.
			if ( n_level > 2 && n_level < 5 ) {
				// The flag defaults to 1, so a cloud counts as present until it is first cleared;
				// after that, another call for the same cloud does nothing.
				if ( PlayerPrefs.GetInt( GameControl.gameSlot + "_cloud_0_enabled", 1 ) == 1 ) {
					AnimationDissolutionCloud( 0, flag_animation );
					PlayerPrefs.SetInt( GameControl.gameSlot + "_cloud_0_enabled", 0 );
				}
			} else if ( n_level == 5 || n_level == 6 || n_level == 7 || n_level == 9 ) {
				if ( PlayerPrefs.GetInt( GameControl.gameSlot + "_cloud_1_enabled", 1 ) == 1 ) {
					AnimationDissolutionCloud( 1, flag_animation );
					PlayerPrefs.SetInt( GameControl.gameSlot + "_cloud_1_enabled", 0 );
				}
			} else if ( n_level == 8 || n_level == 10 ) {
				if ( PlayerPrefs.GetInt( GameControl.gameSlot + "_cloud_2_enabled", 1 ) == 1 ) {
					AnimationDissolutionCloud( 2, flag_animation );
					PlayerPrefs.SetInt( GameControl.gameSlot + "_cloud_2_enabled", 0 );
				}
			} else if ( n_level >= 11 ) {
				if ( PlayerPrefs.GetInt( GameControl.gameSlot + "_cloud_4_enabled", 1 ) == 1 ) {
					AnimationDissolutionCloud( 4, flag_animation );
					PlayerPrefs.SetInt( GameControl.gameSlot + "_cloud_4_enabled", 0 );
				}
			}
		}
	}
	
	public void AnimationDissolutionCloud( int i, bool flag_animation = false ) {
		// Both arrays are indexed by the same i, so a cloud and its shadow must share a slot.
		if ( i >= 0 && i < go_clouds.Length ) {
			if ( flag_animation ) {
				go_clouds[i].animation.Play();
				go_shadow[i].animation.Play();
			} else {
				go_clouds[i].renderer.enabled = false;
				go_shadow[i].renderer.enabled = false;
			}
		}
	}
}
