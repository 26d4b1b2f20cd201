// Sound on/off, achievements through the sign-in stand-in, purchases through the billing stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests {
	[Fact]
	public void Only_a_finished_achievement_reaches_the_sign_in_service() {
		// Achievement 4's counter stands at 3 of a maximum of 7.
		Play.Start("Main_Menu", null, "game_slot", 1, "1_achivment_counter_id_4", 3, "1_achivment_counter_max_id_4", 7);
		Play.FramesUntil(() => Play.Logged("PlayGamesPlatform.Activate"));
		SocialNetwork social = GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>();
		// Adding 1 brings it to 4 of 7, not finished, so nothing is recorded. Submitting 6 then
		// records ACHIEVEMENT_ID_05 at 100.
		social.SubmitAchievement(4, 1);
		Assert.Empty(Social.achievements);
		social.SubmitAchievement(6);
		Assert.Equal(100.0, Social.achievements["ACHIEVEMENT_ID_05"]);
		social.ShowAchievements();
		Assert.True(Play.Logged("ShowAchievementsUI PlayGames: ACHIEVEMENT_ID_05=100"));
	}

	[Fact]
	public void A_purchase_the_test_pays_grants_its_pack_small_coins_or_Legacy() {
		Play.Start("Main_Menu", null, "game_slot", 1, "1_game_golden_bar", 10, "1_game_limit_treasury", 100, "1_game_crystal", 1, "1_game_limit_crystal", 5,
			"1_game_market_small_value", 50, "1_game_market_small_max", 60,
			"1_game_market_large_value", 500, "1_game_market_large_max", 1000, "1_game_market_large_crystal", 3);
		Play.Run("frames 2");
		MarketBuy market = GameObject.Find("Market").GetComponent<MarketBuy>();
		market.Init();
		try {
			// Purchases are paid only while test_paid is set. The finally clears it even when an
			// assert fails, so later tests see unpaid purchases.
			GoogleIAB.test_paid = true;
			Assert.True(market.Buy(2));
			Play.Run("frames 3");
			// Buy(2) grants the small pack: bars 10 + 50 = 60 and treasury limit 100 + 60 = 160.
			Assert.Equal(new[] { 60, 160 }, new[] { PlayerPrefs.GetInt("1_game_golden_bar"), PlayerPrefs.GetInt("1_game_limit_treasury") });
			Assert.True(market.Buy(4));
			Play.Run("frames 3");
		} finally {
			GoogleIAB.test_paid = false;
		}
		// Buy(4) adds the large pack's 500 bars, 1000 of treasury limit and 3 crystals, and raises
		// the crystal limit from 5 to 8. Both products are logged as consumed.
		Assert.Equal(new[] { 560, 1160, 4, 8 }, new[] { PlayerPrefs.GetInt("1_game_golden_bar"), PlayerPrefs.GetInt("1_game_limit_treasury"),
			PlayerPrefs.GetInt("1_game_crystal"), PlayerPrefs.GetInt("1_game_limit_crystal") });
		Assert.True(Play.Logged("Consume small_coins") && Play.Logged("Consume infinity_treasury_2"));
	}
}
