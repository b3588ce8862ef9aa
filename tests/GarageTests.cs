/*
 * Checks the garage and its buy menu the way a new user reaches them, with the helpers chained:
 * ToGarage, then OpenBuyMenu, then BuyCoins. The tests read the state text from State and the
 * tappable objects from the session's List, and call Restart to confirm that purchases and
 * upgrades were written to the prefs file. OpenBuyMenu relies on a first visit that ends the
 * garage tutorial before the app is restarted. Most tests end by checking that the log holds no
 * exception.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	public class GarageTests
	{
		/// <summary>From the menu's garage button to the garage, its plane flown in.</summary>
		internal static void ToGarage(GameRun g) => g.Do("wait 3", "tap but_Garage", "wait 5");

		/// <summary>
		/// A new user's way to the buy menu: the first garage visit's tutorial wants the plane to
		/// take off; once that is saved, the app is closed and the garage button opens the buy menu.
		/// </summary>
		internal static void OpenBuyMenu(GameRun g)
		{
			// On the first visit the garage button is inactive and a ring marks the plane; tapping
			// the plane saves the tutorial as done.
			ToGarage(g);
			g.Do("tap Garage_Aircraft", "wait 0.5");
			// Restarting on the same prefs file lets the second visit's garage button open the buy
			// menu.
			g.Restart();
			ToGarage(g);
			g.Do("tap but_Garage", "wait 2.5");
		}

		/// <summary>Coin packs through the shop, the store answering paid.</summary>
		internal static void BuyCoins(GameRun g, int packs5000)
		{
			// GameRun.Dispose sets this back to false, so later tests start with unpaid answers.
			UnityPurchasing.AnswerPaidForTests(true);
			g.Do("tap Coins", "wait 1");
			// Each purchase is answered before the next is asked, as the store's own dialog ensures.
			for (int i = 0; i < packs5000; i++) g.Do("tap but_5000coins", "wait 0.5");
			// The extra second lets the last purchase finish before the shop closes.
			g.Do("wait 1", "tap but_Close_Shop", "wait 2");
		}

		[Fact]
		public void Garage_flies_its_plane_in_rings_it_on_the_first_visit_only_and_opens_the_buy_menu()
		{
			using GameRun g = new GameRun();
			ToGarage(g);
			Assert.Contains("screen: Garage", g.State());
			Transform circle = g.W.sm.m_TutorialCircle.transform;
			Assert.True(circle.gameObject.activeSelf);
			// Only x and y are compared: the ring is centred on the plane whatever its depth.
			Assert.Equal((Vector2)g.W.garage.m_Aircraft.transform.position, (Vector2)circle.position);
			Assert.False(g.W.ui.but_Garage.m_Button.b_activated);
			g.Do("tap Garage_Aircraft", "wait 0.5");
			// Tutor1 is the saved flag that drops the ring on later visits.
			Assert.True(PlayerPrefs.HasKey("Tutor1"));

			g.Restart();
			ToGarage(g);
			Assert.False(g.W.sm.m_TutorialCircle.gameObject.activeSelf);
			g.Do("tap but_Garage", "wait 2.5");
			Assert.True(g.W.buyMenu.gameObject.activeSelf);
			Assert.True(InputClass.insta.enabled);
			// The upgrade sub-panel has reached its second point, meaning it has slid fully in.
			Assert.Equal((Vector2)g.W.buyMenu.m_UpgradeSubPanel_Mover.m_Point2.position, (Vector2)g.W.buyMenu.m_UpgradeSubPanel_Mover.transform.position);
			Assert.True(g.W.buyMenu.m_Sparks.activeSelf);
			Assert.True(g.W.buyMenu.m_Spring_middle.gameObject.activeSelf);
			Assert.Contains("but_Buy_5, but_Close_Garage", g.S.List());
			Assert.Contains("Coins,", g.S.List());
			Assert.Contains("Garage_Aircraft (under", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void An_aircraft_is_bought_with_enough_coins_and_refused_with_too_few()
		{
			using GameRun g = new GameRun();
			OpenBuyMenu(g);
			g.Do("tap but_Buy_2");
			// With no coins the buy is refused and the coins display is scaled up. A scale above
			// 1.05 catches it while it is enlarged.
			Assert.True(g.W.sm.m_Player_Coins_manager.m_No_Coins_Scale[0].transform.localScale.x > 1.05f);
			Assert.Contains("coins: 0\n", g.State());
			Assert.Contains("aircraft: Aircraft_1 (owned: Aircraft_1)", g.State());

			BuyCoins(g, 1);
			// Previewed first, its upgrade buttons hidden; bought, they are its own.
			g.Do("tap but_Air_2", "tap but_Buy_2", "wait 0.5");
			// One 5000 pack less the 2000 for Aircraft_2 leaves 3000.
			Assert.Contains("coins: 3000\n", g.State());
			Assert.Contains("aircraft: Aircraft_2 (owned: Aircraft_1, Aircraft_2)", g.State());
			Assert.Contains("but_Up_FirePower", g.S.List());
			Assert.Equal("air_Aircraft_2", g.W.garage.m_Aircraft.m_AirRender.sprite.name);
			// Entry 1 in the buy menu's arrays is Aircraft_2.
			Assert.Equal("used", g.W.buyMenu.m_Aircraft_used_buy[1].text);
			Assert.False(g.W.buyMenu.m_Aircraft_cost[1].gameObject.activeSelf);
			Assert.True(g.W.buyMenu.m_Aircraft_used[1].activeSelf);

			// After the restart, coins and owned aircraft are read back from the prefs file.
			g.Restart();
			g.Do("wait 1");
			Assert.Contains("coins: 3000\n", g.State());
			Assert.Contains("aircraft: Aircraft_2 (owned: Aircraft_1, Aircraft_2)", g.State());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void An_owned_aircraft_is_used_and_previewing_one_not_owned_hides_the_upgrade_buttons()
		{
			using GameRun g = new GameRun();
			OpenBuyMenu(g);
			BuyCoins(g, 1);
			// Buying an aircraft already owned only puts it in use; coins stay at 3000.
			g.Do("tap but_Buy_2", "wait 0.5", "tap but_Buy_1");
			Assert.Contains("aircraft: Aircraft_1 (owned: Aircraft_1, Aircraft_2)", g.State());
			Assert.True(g.W.buyMenu.m_Aircraft_used[0].activeSelf);
			Assert.False(g.W.buyMenu.m_Aircraft_used[1].activeSelf);
			Assert.Equal("air_Aircraft_1", g.W.garage.m_Aircraft.m_AirRender.sprite.name);
			Assert.Contains("coins: 3000\n", g.State());

			// Aircraft_3 is not owned: its maximum of 8 shows, the upgrade buttons go.
			g.Do("tap but_Air_3");
			Assert.DoesNotContain("but_Up_", g.S.List());
			// Counts the first upgrade bar's active maximum markers, which shows the previewed
			// aircraft's limit.
			Assert.Equal(8, System.Array.FindAll(g.W.buyMenu.m_UpgradeBars[0].m_Bars_max, f => f.activeSelf).Length);
			Assert.Contains("aircraft: Aircraft_1", g.State());
			g.Do("tap but_Air_2");
			Assert.Contains("but_Up_FirePower", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());

			g.Restart();
			Assert.Contains("aircraft: Aircraft_1 (owned: Aircraft_1, Aircraft_2)", g.State());
		}

		[Fact]
		public void The_Prophet_bought_in_the_shop_over_the_garage_is_owned_and_the_aircraft_in_use_stays()
		{
			using GameRun g = MapTests.WithPrefs("prm_gold=i102000", "Tutor1=i1");
			ToGarage(g);
			// Puts Aircraft_2 in use, then buys the Prophet from the shop opened over the buy
			// menu.
			g.Do("tap but_Garage", "wait 2.5", "tap but_Buy_2", "wait 0.5", "tap Coins", "wait 1", "tap but_Prophet", "wait 1");
			Assert.Contains("aircraft: Aircraft_2 (owned: Aircraft_1, Aircraft_2, Prothet)", g.State());
			Assert.Equal("air_Aircraft_2", g.W.garage.m_Aircraft.m_AirRender.sprite.name);
			// Entry 4 in the buy menu's arrays is the Prophet's.
			Assert.Equal("used", g.W.buyMenu.m_Aircraft_used_buy[4].text);
			Assert.False(g.W.buyMenu.m_Aircraft_cost[4].gameObject.activeSelf);
			g.Restart();
			Assert.Contains("aircraft: Aircraft_2 (owned: Aircraft_1, Aircraft_2, Prothet)", g.State());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Upgrades_cost_their_table_price_fill_the_bar_are_saved_and_stop_at_the_aircraft_maximum()
		{
			using GameRun g = new GameRun();
			OpenBuyMenu(g);
			// Too few coins: the button does not take the tap and nothing is charged.
			g.Do("tap but_Up_Armor");
			// The armor level stays 0 as well as the coins.
			Assert.Contains("coins: 0\n", g.State());
			Assert.Contains("armor 0,", g.State());

			BuyCoins(g, 1);
			foreach (string s in new[] { "FirePower", "FireSpeed", "Armor", "Magnet", "Speed", "Rocket" })
				g.Do("tap but_Up_" + s);
			g.Do("wait 0.5");
			// Six first-level upgrades cost 600 in all: 5000 less 600 is 4400.
			Assert.Contains("coins: 4400\n", g.State());
			Assert.Contains("upgrades: fire power 1, fire speed 1, armor 1, magnet 1, speed 1, rocket 1", g.State());
			Upgrade_Bar fire = g.W.buyMenu.m_UpgradeBars[0];
			Assert.True(fire.m_Bars[0].gameObject.activeSelf);
			// Only the first bar segment is lit, one per level.
			Assert.False(fire.m_Bars[1].gameObject.activeSelf);
			Assert.Equal("200", fire.m_Cost_text.text);

			// Aircraft_1 stops at 4: 200 + 400 + 700 more, then the fifth tap takes nothing.
			g.Do("tap but_Up_FirePower", "tap but_Up_FirePower", "tap but_Up_FirePower", "tap but_Up_FirePower", "wait 0.5");
			// 4400 less 200, 400 and 700 is 3100; the fifth tap charged nothing.
			Assert.Contains("coins: 3100\n", g.State());
			Assert.Contains("fire power 4,", g.State());
			// At the maximum the button is switched off, which is why the fifth tap did nothing.
			Assert.False(fire.m_Button.b_activated);

			g.Restart();
			g.Do("wait 1");
			Assert.Contains("upgrades: fire power 4, fire speed 1, armor 1, magnet 1, speed 1, rocket 1", g.State());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Closing_the_buy_menu_gives_the_garage_back_whose_plane_leads_to_the_comic_then_the_map_and_back_to_the_menu()
		{
			using GameRun g = new GameRun();
			OpenBuyMenu(g);
			g.Do("tap but_Close_Garage", "wait 2");
			Assert.False(g.W.buyMenu.m_Panel.m_Mover.gameObject.activeSelf);
			// The garage's own buttons and its plane can be tapped again.
			Assert.Contains("tappable: but_BackToMenu, but_Options, but_Garage, Garage_Aircraft", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
			g.Do("tap Garage_Aircraft", "wait 3");
			// The first tap on the plane shows the comic. After a restart the same tap goes
			// straight to the map, so having seen the comic is stored in progress.
			Assert.Contains("screen: Comix", g.State());

			g.Restart();
			ToGarage(g);
			g.Do("tap Garage_Aircraft", "wait 3");
			Assert.Contains("screen: Map_Selection", g.State());

			g.Restart();
			ToGarage(g);
			// The garage keeps the menu's music, and the menu plays it again.
			Assert.True(g.W.sound.m_Music.isPlaying);
			// Marks where the log ends so that only the sounds played after returning are checked.
			int before = g.Log.ToString().Length;
			g.Do("tap but_BackToMenu", "wait 4");
			Assert.Contains("screen: MainMenu", g.State());
			Assert.Contains("plays track_mainMenu", g.Log.ToString().Substring(before));
			Assert.Contains("tappable: but_Options, but_Garage, Harrier_Menu", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}
	}
}
