/*
 * These tests drive a GameRun through scripted taps and waits and check the results through the
 * state text, the log and the shop's button fields. The store answers every purchase as unpaid
 * unless UnityPurchasing.AnswerPaidForTests(true) is called before the taps. Three of the tests
 * call Restart and then check that coins, removed ads, owned items and the ad cooldown carry over
 * into the new run.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>The shop, opened by tapping the coin counter over the garage's buy menu.</summary>
	public class ShopTests
	{
		/// <summary>
		/// The shop opens only from the garage buy menu, so the buy menu is reached first; the wait
		/// after tapping the coin counter lets the shop open before the next taps.
		/// </summary>
		static void OpenShop(GameRun g)
		{
			GarageTests.OpenBuyMenu(g);
			g.Do("tap Coins", "wait 1");
		}

		[Fact]
		public void The_store_answers_unpaid_and_nothing_is_given()
		{
			using GameRun g = new GameRun();
			OpenShop(g);
			// Each tap is followed by a wait, so each store answer is logged before the next
			// purchase starts.
			g.Do("tap but_1000coins", "wait 0.5", "tap but_5000coins", "wait 0.5", "tap but_NoAds", "wait 1");
			string log = g.Log.ToString();
			Assert.Contains("[store] moneysmall: not paid", log);
			Assert.Contains("[store] moneybig: not paid", log);
			Assert.Contains("[store] disableads: not paid", log);
			// The trailing newline makes the check match the whole number, so a count that only
			// begins with 0 would not pass.
			Assert.Contains("coins: 0\n", g.State());
			Assert.Contains("ads: shown", g.State());
			// The no-ads button stays active because the purchase was not paid.
			Assert.True(g.W.shop.but_NoAds.b_activated);
			Assert.DoesNotContain("[exception]", log);
		}

		[Fact]
		public void Paid_coin_packs_add_coins_and_paid_no_ads_hides_ads_for_good()
		{
			using GameRun g = new GameRun();
			OpenShop(g);
			UnityPurchasing.AnswerPaidForTests(true);
			g.Do("tap but_1000coins", "wait 0.5", "tap but_5000coins", "wait 0.5", "tap but_NoAds", "wait 1");
			// The two packs add up as 1000 + 5000 = 6000.
			Assert.Contains("coins: 6000\n", g.State());
			Assert.Contains("ads: removed", g.State());
			Assert.False(g.W.shop.but_NoAds.b_activated);
			Assert.Equal(Color.gray, g.W.shop.but_NoAds.m_Spr_Render.color);
			Assert.Contains("[ads] banner hidden", g.Log.ToString());

			// After the restart the coins and the removed ads must be read back from what the
			// first run saved, not rebuilt from defaults.
			g.Restart();
			GarageTests.ToGarage(g);
			Assert.Contains("coins: 6000\n", g.State());
			Assert.Contains("ads: removed", g.State());
			Assert.DoesNotContain("interstitial shown", g.Log.ToString());
			g.Do("tap but_Garage", "wait 2.5", "tap Coins", "wait 1");
			Assert.False(g.W.shop.but_NoAds.b_activated);
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void The_ad_for_5_coins_pays_then_rests_for_its_restore_time_also_across_a_restart()
		{
			using GameRun g = new GameRun();
			OpenShop(g);
			// The rewarded ad pays 5 coins and then turns its button off.
			g.Do("tap but_Adv_5coins", "wait 1.5");
			Assert.Contains("coins: 5\n", g.State());
			Assert.False(g.W.shop.but_Adv_5coins.b_activated);
			// After the shop is closed and reopened, the button is still off, so a second tap pays
			// nothing and the count stays at 5.
			g.Do("tap but_Close_Shop", "wait 2", "tap Coins", "wait 1", "tap but_Adv_5coins", "wait 1.5");
			Assert.False(g.W.shop.but_Adv_5coins.b_activated);
			Assert.Contains("coins: 5\n", g.State());

			g.Restart();
			g.Do("wait 1");
			Assert.False(g.W.shop.but_Adv_5coins.b_activated);
			Assert.True(g.W.sm.m_Time_manager.t_Adv_5coin.active);
			// The extra second gives the timer a margin past the restore time before the button is
			// checked.
			g.Do("wait " + (Global.Adv_5coin_restore_time + 1));
			Assert.True(g.W.shop.but_Adv_5coins.b_activated);
			Assert.Equal(Color.white, g.W.shop.but_Adv_5coins.m_Spr_Render.color);
			Assert.Contains("coins: 5\n", g.State());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Prophet_and_allies_are_refused_with_too_few_coins_and_bought_with_enough()
		{
			using GameRun g = new GameRun();
			OpenShop(g);
			g.Do("tap but_Prophet");
			// When coins are short, the coin scaler for that item grows past 1.05 instead of the
			// purchase going through.
			Assert.True(g.W.shop.m_Coin_Scalers[0].transform.localScale.x > 1.05f);
			g.Do("wait 1", "tap but_Allies");
			Assert.True(g.W.shop.m_Coin_Scalers[1].transform.localScale.x > 1.05f);
			Assert.Contains("coins: 0\n", g.State());
			Assert.Contains("(owned: Aircraft_1)", g.State());
			Assert.Contains("allies no", g.State());

			UnityPurchasing.AnswerPaidForTests(true);
			// Integer division means the final check of 0 coins passes only when the two costs add
			// up to a whole number of 5000 packs.
			int packs = (Global.Prophet_cost + Global.Allias_cost) / 5000;
			for (int i = 0; i < packs; i++) g.Do("tap but_5000coins", "wait 0.5");
			g.Do("wait 1", "tap but_Prophet", "tap but_Allies", "wait 0.5");
			Assert.Contains("coins: 0\n", g.State());
			Assert.Contains("(owned: Aircraft_1, Prothet)", g.State());
			Assert.Contains("allies yes", g.State());
			Assert.False(g.W.shop.but_Prophet.b_activated);
			Assert.False(g.W.shop.but_Allies.b_activated);

			g.Restart();
			g.Do("wait 1");
			Assert.Contains("(owned: Aircraft_1, Prothet)", g.State());
			Assert.Contains("allies yes", g.State());
			Assert.False(g.W.shop.but_Prophet.b_activated);
			Assert.False(g.W.shop.but_Allies.b_activated);
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}
	}
}
