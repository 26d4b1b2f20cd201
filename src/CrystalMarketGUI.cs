/*
 * Draws an in-game crystal shop with IMGUI: a button toggles a panel that shows how many crystals
 * have been bought and the price of the next one. Buy spends gold bars on one crystal. All values
 * live in PlayerPrefs under keys prefixed with GameControl.gameSlot, and a slot outside 1 to 3
 * leaves them unchanged. The price grows linearly with the number already bought.
 */
using UnityEngine;

public class CrystalMarketGUI : MonoBehaviour {
		
	/// <summary>
	/// True while the panel is open; the same button closes it again.
	/// </summary>
	bool flag_menu_interface;
	/// <summary>
	/// Crystals bought so far, read from PlayerPrefs when the panel opens; the price is derived
	/// from it.
	/// </summary>
	int nCountCrystal;
	int nFixPriceOneCrystal;
	int nKoefCrystal;
	int nPrice;	
		
	void Start() {
	}
	
	/// <summary>
	/// Adds n_count to both the spendable crystal total and the limit total. Returns false and
	/// changes nothing for a slot outside 1 to 3 or a count below 1.
	/// </summary>
	bool AddCrystal( int n_count = 1 ) {
		if ( GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 ) {
			if ( n_count > 0 ) {
				int n_value = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_crystal" );
				int n_limit_value = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_limit_crystal" );
		
				n_value += n_count;
				n_limit_value += n_count;
		
				PlayerPrefs.SetInt( GameControl.gameSlot + "_game_crystal", n_value );
				PlayerPrefs.SetInt( GameControl.gameSlot + "_game_limit_crystal", n_limit_value );
		
				return true;
			}
		}
			
		return false;
	}
	
	void OnGUI() {
		// The market button and panel are not drawn while the start or slot-selection windows are
		// showing.
		if ( TouchControl.GetWndName() != "start" 
			&& TouchControl.GetWndName() != "start_slots" 
			&& TouchControl.GetWndName() != "close_window_slots"
			&& TouchControl.GetWndName() != "start_slots_reset_query" ) 
		{                     
            if ( flag_menu_interface == false ) {				
                if ( GUI.Button( new Rect( 10, 5, 120, 40 ), "Crystal Market" ) ) {                            
					flag_menu_interface = true;					
					
					if ( GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 ) {						
						nCountCrystal = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_menu_crystal_count", 0 );
						nFixPriceOneCrystal = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_menu_crystal_fix_price", 0 );
						nKoefCrystal = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_menu_crystal_koef", 0 );
						
						// The price is the fixed price plus koef once per crystal already bought:
						// with a fixed price of 10, koef 5 and 3 bought, the loop gives 10 plus 3
						// times 5, which is 25.
						nPrice = nFixPriceOneCrystal; // не учитываем первый кристалл
					    for (int i = 0; i < nCountCrystal; ++i)
					    {
					        nPrice += nKoefCrystal;
					    }
					}
                }
               
            } else {               
                if ( GUI.Button( new Rect( 10, 5, 120, 40 ), "Crystal Market" ) ) {		            
					flag_menu_interface = false;                    
                }

                GUI.Box( new Rect( 320, 120, 100, 25 ), "Crystal: " + nCountCrystal );
                GUI.Box( new Rect( 250, 200, 100, 25 ), "Price: " + nPrice );                

				if ( GUI.Button( new Rect( 380, 200, 100, 25 ), "Buy" ) ) {					                    					
					// Buy does nothing for a negative price or when the gold bars would drop below
					// zero; spending the exact balance is allowed.
					if ( GameControl.gameSlot >= 1 && GameControl.gameSlot <= 3 && nPrice >= 0 ) {				
						int n_value = PlayerPrefs.GetInt( GameControl.gameSlot + "_game_golden_bar", 0 );					
						if ( n_value - nPrice >= 0 ) {						
							n_value -= nPrice;
							PlayerPrefs.SetInt( GameControl.gameSlot + "_game_golden_bar", n_value );
												
							AddCrystal();						
							
							// The count is raised and the price rebuilt the same way as on
							// opening, so the shown price already includes this purchase; only the
							// count is saved, because the price is always derived from it.
							++nCountCrystal;
							nPrice = nFixPriceOneCrystal; // не учитываем первый кристалл					    	
							for (int i = 0; i < nCountCrystal; ++i) {						
						        nPrice += nKoefCrystal;
						    }
							
							PlayerPrefs.SetInt( GameControl.gameSlot + "_game_menu_crystal_count", nCountCrystal );
						}
					}
                }
            }
        }
	}
}
