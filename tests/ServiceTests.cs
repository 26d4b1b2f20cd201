// Sound on/off, achievements through the sign-in stand-in, purchases through the billing stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests {
	[Fact]
	public void Only_a_finished_achievement_reaches_the_sign_in_service() {
		Play.Start("Main_Menu", null, "game_slot", 1, "1_achivment_counter_id_4", 3, "1_achivment_counter_max_id_4", 7);
		Play.FramesUntil(() => Play.Logged("PlayGamesPlatform.Activate"));
		SocialNetwork social = GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>();
		social.SubmitAchievement(4, 1);
		Assert.Empty(Social.achievements);
		social.SubmitAchievement(6);
		Assert.Equal(100.0, Social.achievements["ACHIEVEMENT_ID_05"]);
		social.ShowAchievements();
		Assert.True(Play.Logged("ShowAchievementsUI PlayGames: ACHIEVEMENT_ID_05=100"));
	}

	[Fact]
	public void A_purchase_the_test_pays_grants_its_bars_and_raises_the_limit() {
		Play.Start("Main_Menu", null, "game_slot", 1, "1_game_golden_bar", 10, "1_game_limit_treasury", 100,
			"1_game_market_small_value", 50, "1_game_market_small_max", 60);
		Play.Run("frames 2");
		MarketBuy market = GameObject.Find("Market").GetComponent<MarketBuy>();
		market.Init();
		try {
			GoogleIAB.test_paid = true;
			Assert.True(market.Buy(2));
			Play.Run("frames 3");
		} finally {
			GoogleIAB.test_paid = false;
		}
		Assert.Equal(60, PlayerPrefs.GetInt("1_game_golden_bar"));
		Assert.Equal(160, PlayerPrefs.GetInt("1_game_limit_treasury"));
		Assert.True(Play.Logged("Consume small_coins"));
	}
}
