/*
 * Handles in-app purchases through the GoogleIAB calls. Init starts billing and queries the four
 * product ids, and Buy starts a purchase by a 1-based index. Results arrive through
 * GoogleIABManager events, which are subscribed only while the component is enabled. A successful
 * purchase credits the save slot in PlayerPrefs through the matching MarketAdd method, clears the
 * in-progress flags here and in TouchControl, and then consumes the product. A failed purchase
 * clears the flags and changes no resources, so only one purchase runs at a time.
 */
using UnityEngine;
using System.Collections.Generic;

// Market Buy
// ======================================================================
public class MarketBuy : MonoBehaviour {

	//--------------------------------------------------------------------
	// Переменные
	//--------------------------------------------------------------------

	public const string produkt_key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// This is the Main Camera's TouchControl; its market-buy flag is cleared when a purchase ends,
    /// whether it succeeds or fails.
    /// </summary>
    private TouchControl touch_ctrl;
	private SocialNetwork social_network;
	/// <summary>
	/// Set by Buy and cleared only by the purchase success or failure events. While it is set, Buy
	/// refuses to start another purchase.
	/// </summary>
	private bool flag_market_buy_process;
    private string str_dbg_msg = "0";

	/// <summary>
	/// The order here defines Buy's index: 1 is full_treasury and 4 is infinity_treasury_2.
	/// purchaseSucceededEvent matches these same strings.
	/// </summary>
	private string[] productIdentifiers  = new string[]{ "full_treasury", "small_coins", "medium_coins", "infinity_treasury_2" };


	//--------------------------------------------------------------------
	// Awake
	//--------------------------------------------------------------------

	void Awake(){
		// Requires an object named Main Camera with a TouchControl to exist when Awake runs.
		touch_ctrl = GameObject.Find("Main Camera").GetComponent<TouchControl>();
		flag_market_buy_process = false;
	}


	//--------------------------------------------------------------------
	// Запрос к Google Play
	//--------------------------------------------------------------------

	public void Init(){
		// Billing is initialised before the inventory query is sent.
		GoogleIAB.init(produkt_key);

		// Каждый раз будем делать запрос к Google Play чтобы получить доступный список товаров
		GoogleIAB.queryInventory(productIdentifiers);
	}


	//--------------------------------------------------------------------
	// Покупка продуктов
	//--------------------------------------------------------------------

	public bool Buy(int n_index){
		if(flag_market_buy_process == false){
			// An index outside 1 to 4 returns false and leaves the flag clear.
			if(n_index >=1 && n_index <= 4){
				flag_market_buy_process = true;
				GoogleIAB.purchaseProduct(productIdentifiers[n_index-1]); // будет вызов onPurchaseSucceededEvent или onPurchaseFailedEvent
				return true;
			}
		}

		// Also reached while a purchase is already in progress, so a second tap does nothing.
		return false;
	}


	//--------------------------------------------------------------------
	// Регистрация событий
	//--------------------------------------------------------------------

	// разрегистрация событий
	void OnDisable(){
		// Removes exactly the handlers OnEnable adds. This way a disabled component receives no
		// callbacks, and re-enabling it does not subscribe them twice.
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	// регистрация событий
	void OnEnable(){
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	//--------------------------------------------------------------------
	// События
	//--------------------------------------------------------------------

	void billingSupportedEvent(){
	}


	void billingNotSupportedEvent( string error ){
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus){
	}

	void queryInventoryFailedEvent(string error){
	}


	/// <summary>
	/// Each product id maps to one credit method. An unmatched id credits nothing but still clears
	/// the flags and consumes the product.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase ){
		if(purchase.productId == "full_treasury"){
			MarketAddFullTreasury();
		}
        if(purchase.productId == "small_coins"){
        	MarketAddSmallCoins();
        }
        if(purchase.productId == "medium_coins"){
        	MarketAddMediumCoins();
        }
        if(purchase.productId == "infinity_treasury_2"){
        	MarketAddLargeCoins();
        }

        // Both flags are cleared so that the next Buy call is accepted.
        touch_ctrl.SetFlagProcessMarketBuy(false);
        flag_market_buy_process = false;

        // Consuming the product lets the same item be bought again; the outcome comes back through
        // the consume events.
        GoogleIAB.consumeProduct(purchase.productId);

	}

	/// <summary>
	/// A failure clears both flags so the player can try again, and no resources change.
	/// </summary>
	void purchaseFailedEvent( string error, int response ){
		touch_ctrl.SetFlagProcessMarketBuy(false);
        flag_market_buy_process = false;
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase ){
		str_dbg_msg = "1111111111111111";
	}

	void consumePurchaseFailedEvent( string error ){
	}

	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature){
	}


	//--------------------------------------------------------------------
	// Добавление ресурсов
	//--------------------------------------------------------------------

	public void MarketAddFullTreasury(){
		// The slot comes from the game_slot pref (default 1), not from GameControl.
		int game_slot = PlayerPrefs.GetInt("game_slot", 1);
		int game_limit_treasury = PlayerPrefs.GetInt(game_slot + "_game_limit_treasury", -1);
		// Fills the gold bar up to the current treasury limit; if the limit key is missing,
		// nothing is written.
		if(game_limit_treasury != -1){
			PlayerPrefs.SetInt(game_slot + "_game_golden_bar", game_limit_treasury);
		}
	}

	public void MarketAddSmallCoins(){
		int game_slot   = PlayerPrefs.GetInt("game_slot", 1);
		int temp_golden = PlayerPrefs.GetInt(game_slot + "_game_golden_bar", -1);
		int temp_limit  = PlayerPrefs.GetInt(game_slot + "_game_limit_treasury", -1);
		int temp_value  = PlayerPrefs.GetInt(game_slot + "_game_market_small_value", -1);
		int temp_max    = PlayerPrefs.GetInt(game_slot + "_game_market_small_max", -1);

		// All four keys must exist (-1 marks a missing one), otherwise nothing is credited. For
		// example, gold 100, limit 500, value 200 and max 300 become gold 300 and limit 800.
		if(temp_golden != -1 && temp_limit != -1 && temp_value != -1 && temp_max != -1){
			temp_golden += temp_value;
			PlayerPrefs.SetInt(game_slot + "_game_golden_bar", temp_golden);

			temp_limit += temp_max;
			PlayerPrefs.SetInt(game_slot + "_game_limit_treasury", temp_limit);
		}
	}

	public void MarketAddMediumCoins(){
		int game_slot   = PlayerPrefs.GetInt("game_slot", 1);
		int temp_golden = PlayerPrefs.GetInt(game_slot + "_game_golden_bar", -1);
		int temp_limit  = PlayerPrefs.GetInt(game_slot + "_game_limit_treasury", -1);
		int temp_crystal = PlayerPrefs.GetInt(game_slot + "_game_crystal", -1);
		int temp_limit_crystal = PlayerPrefs.GetInt(game_slot + "_game_limit_crystal", -1);

		int temp_value          = PlayerPrefs.GetInt(game_slot + "_game_market_medium_value", -1);
		int temp_max            = PlayerPrefs.GetInt(game_slot + "_game_market_medium_max", -1);
		int temp_crystal_market = PlayerPrefs.GetInt(game_slot + "_game_market_medium_crystal", -1);

		// All seven keys must exist. The market crystal amount is added to both the crystal count
		// and the crystal limit, so their difference stays the same.
		if(temp_golden != -1 && temp_limit != -1 && temp_crystal != -1 && temp_limit_crystal != -1 && temp_value != -1 && temp_max != -1 && temp_crystal_market != -1){
			temp_golden += temp_value;
			PlayerPrefs.SetInt(game_slot + "_game_golden_bar", temp_golden);

			temp_limit += temp_max;
			PlayerPrefs.SetInt(game_slot + "_game_limit_treasury", temp_limit);

			temp_crystal += temp_crystal_market;
			PlayerPrefs.SetInt(game_slot + "_game_crystal", temp_crystal);

			temp_limit_crystal += temp_crystal_market;
			PlayerPrefs.SetInt(game_slot + "_game_limit_crystal", temp_limit_crystal);
		}
	}

	public void MarketAddLargeCoins(){
		int game_slot   = PlayerPrefs.GetInt("game_slot", 1);
		int temp_golden = PlayerPrefs.GetInt(game_slot + "_game_golden_bar", -1);
		int temp_limit  = PlayerPrefs.GetInt(game_slot + "_game_limit_treasury", -1);
		int temp_crystal = PlayerPrefs.GetInt(game_slot + "_game_crystal", -1);
		int temp_limit_crystal = PlayerPrefs.GetInt(game_slot + "_game_limit_crystal", -1);

		int temp_value          = PlayerPrefs.GetInt(game_slot + "_game_market_large_value", -1);
		int temp_max            = PlayerPrefs.GetInt(game_slot + "_game_market_large_max", -1);
		int temp_crystal_market = PlayerPrefs.GetInt(game_slot + "_game_market_large_crystal", -1);

		// Same credit rules as MarketAddMediumCoins, but reading the large market keys.
		if(temp_golden != -1 && temp_limit != -1 && temp_crystal != -1 && temp_limit_crystal != -1 && temp_value != -1 && temp_max != -1 && temp_crystal_market != -1){
			temp_golden += temp_value;
			PlayerPrefs.SetInt(game_slot + "_game_golden_bar", temp_golden);

			temp_limit += temp_max;
			PlayerPrefs.SetInt(game_slot + "_game_limit_treasury", temp_limit);

			temp_crystal += temp_crystal_market;
			PlayerPrefs.SetInt(game_slot + "_game_crystal", temp_crystal);

			temp_limit_crystal += temp_crystal_market;
			PlayerPrefs.SetInt(game_slot + "_game_limit_crystal", temp_limit_crystal);
		}
	}
} // EOF MarketBuy
