using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>How a level ends or stops: pause, death and respawn, loss, win, and leaving it.</summary>
	public class EndingTests
	{
		/// <summary>From the menu to the chosen island's countdown, as a player goes (the plane waits at the newest island).</summary>
		static void EnterLevel(GameRun g, int island = 1, bool strikes = false)
		{
			g.Do("wait 3", "tap Harrier_Menu", "wait 4", "tap Island_" + island, "wait 1.5");
			if (strikes) g.Do("tap but_Buy_Air", "tap but_Buy_EMP");
			g.Do("tap but_Play", "wait 2.5");
		}

		static bool Shown(GameRun g) => g.W.finalPanel.m_Panel.m_enabled;
		static bool[] Hearts(GameRun g) => g.W.sm.m_Heart_progress_bar.m_Hearts.Select(h => h.gameObject.activeSelf).ToArray();

		/// <summary>What a tap can reach now, leaving out what lies under something else.</summary>
		static string Tappable(GameRun g) => string.Join(", ", g.S.List().Trim().Substring(10).Split(", ").Where(n => !n.Contains("(under")));

		/// <summary>An enemy shot that takes all the armour left, as Player_script.OnTriggerEnter2D passes it on.</summary>
		static void Shot(Player_script p) => p.Damaged(p.main_Armor);

		/// <summary>The tallies the panel shows: each active slot's count, in order.</summary>
		static string[] Tallies(GameRun g) => g.W.finalPanel.m_Shablon_panels.Where(s => s.gameObject.activeInHierarchy).Select(s => s._text_counter.text).ToArray();

		/// <summary>The kills by type as the level counts them, for the types killed.</summary>
		static string[] Counted(GameRun g) => g.W.level.m_enemy_counter.Where(c => c._counter > 0).Select(c => c._counter.ToString()).ToArray();


		[Fact]
		public void Pause_fades_and_suspends_the_game_with_the_kills_so_far_continue_resumes_restart_restarts_map_leaves()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Level_Manager l = g.W.level;
			Assert.True(Until(30f, () => Kills(g) > 0 && Enemies(g).Length > 0));
			g.Do("tap but_Pause", "wait 0.6");
			Assert.Equal(0.5f, g.W.sm.m_fader.m_render.color.a, 2);
			Assert.True(g.W.sm.m_Find.isGameSuspended);
			Assert.Equal(0f, Find.timeMultiplierPause);
			Assert.True(Player(g).b_paused);
			Vector3[] at = Enemies(g).Select(e => e.transform.position).ToArray();
			g.Do("wait 1");
			Assert.Equal(at, Enemies(g).Select(e => e.transform.position).ToArray());
			Assert.Equal(Counted(g), Tallies(g));
			Assert.Equal("but_ContinuePlay, but_Restart, but_ReturnToMap", Tappable(g));

			g.Do("tap but_ContinuePlay", "wait 1.5");
			Assert.False(g.W.sm.m_Find.isGameSuspended);
			Assert.Equal(1f, Find.timeMultiplierPause);
			Assert.False(g.W.sm.m_fader.m_render.enabled);
			Assert.False(Player(g).b_paused);
			Assert.Contains("but_Pause", Tappable(g));
			Vector3 was = Player(g).transform.position;
			g.Do("wait 0.5");
			Assert.NotEqual(was, Player(g).transform.position);

			g.Do("tap but_Pause", "wait 1", "tap but_Restart", "wait 2");
			Assert.Contains("screen: Level_1", g.State());
			Assert.Equal(0, Kills(g));
			Assert.True(l.m_Text_Scale.gameObject.activeSelf);
			Assert.True(Until(4f, () => l.b_Playing));

			g.Do("wait 1", "tap but_Pause", "wait 1", "tap but_ReturnToMap", "wait 3");
			Assert.Contains("screen: Map_Selection", g.State());
			NoExceptions(g);
		}

		[Fact]
		public void At_zero_armour_the_aircraft_explodes_spends_a_heart_and_respawns_where_it_fell_immune_until_controlled()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Assert.True(Until(4f, () => g.W.level.b_Playing));
			g.Do("wait 1");
			Player_script p = Player(g);
			int full = p.main_Armor;
			Vector3 fell = p.transform.position;
			Shot(p);
			Assert.True(p.b_Killed);
			Assert.False(p.m_enabled);
			Assert.Contains("hearts 1, armour 0 (down)", g.State());
			g.Do("wait 0.6");
			Assert.Equal(2, g.W.sm.m_Explosion_manager.m_Explosions.First(x => x._type == EExplosion.player_Destroyed)._expl_cached.Count(x => x.gameObject.activeSelf));
			Assert.Contains("player_killed", g.Log.ToString());
			Assert.Equal(new[] { true, false }, Hearts(g).Take(2));
			Assert.NotEqual(fell, p.transform.position);
			// The wreck drifts, then hides; after three seconds the aircraft is back where it fell.
			Assert.True(Until(3f, () => p.m_enabled));
			Assert.True(Vector2.Distance(fell, p.transform.position) < 0.5f);
			Assert.Equal(full, p.main_Armor);
			Assert.True(p.m_Blinker.m_render[0].enabled);
			// Controlled again, but immune while it blinks: the designers' uncontrolled and controlled times.
			p.Damaged(10);
			Assert.Equal(full, p.main_Armor);
			Player_Char_Manager c = g.W.sm.m_Player_Char_Manager;
			g.Do(FormattableString.Invariant($"wait {c.m_Player_AfterDeath_Fly + c.m_Player_AfterDeath_Fly_Controlled - 0.1f}"));
			Assert.True(p.b_Killed);
			g.Do("wait 0.2");
			Assert.False(p.b_Killed);
			p.Damaged(10);
			Assert.Equal(full - 10, p.main_Armor);
			Assert.Contains("level: playing, hearts 1", g.State());
			NoExceptions(g);
		}

		[Fact]
		public void A_heart_won_back_shows_its_icon_up_to_the_last()
		{
			// The Prophet has five hearts.
			using GameRun g = MapTests.WithPrefs("prm_air_purchased=s10001", "prm_air_current=i4");
			EnterLevel(g);
			Assert.True(Until(4f, () => g.W.level.b_Playing));
			g.Do("wait 1");
			Shot(Player(g));
			g.Do("wait 0.6");
			Assert.Equal(new[] { true, true, true, true, false, false }, Hearts(g));
			// Hearts given back, as a heart present gives them.
			g.W.sm.m_Heart_progress_bar.AddHeart(1);
			g.W.sm.m_Heart_progress_bar.AddHeart(1);
			g.Do("wait 0.3");
			Assert.Equal(new[] { true, true, true, true, true, true }, Hearts(g));
			NoExceptions(g);
		}

		[Fact]
		public void With_no_hearts_left_the_loss_panel_shows_tallies_and_its_buttons_an_ad_gives_one_more_life_once_map_leaves()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Level_Manager l = g.W.level;
			Player_script p = Player(g);
			Assert.True(Until(30f, () => Kills(g) > 0));
			Shot(p);
			Assert.True(Until(9f, () => !p.b_Killed));
			Shot(p);
			Assert.True(Until(3.5f, () => Shown(g)));
			Assert.Contains("level_lost_", g.Log.ToString());
			Assert.True(g.W.sm.m_Find.isGameSuspended);
			g.Do("wait 1");
			Assert.DoesNotContain(true, Hearts(g));
			Assert.Equal("but_AdvLife, but_Restart, but_ReturnToMap", Tappable(g));
			Assert.Equal(Counted(g), Tallies(g));

			// The ad answers a second after it shows: one heart more, and a new countdown.
			g.Do("tap but_AdvLife");
			Assert.Contains("[ads] reward ad shown for rewardLife", g.Log.ToString());
			Assert.Equal(0, g.W.sm.m_Heart_progress_bar.m_Hearts_count);
			g.Do("wait 1");
			Assert.Equal(1, g.W.sm.m_Heart_progress_bar.m_Hearts_count);
			g.Do("wait 0.3");
			Assert.Equal(new[] { true, false }, Hearts(g).Take(2));
			Assert.True(Until(1f, () => l.m_Text_Scale.gameObject.activeSelf));
			Assert.True(Until(3f, () => !l.m_Text_Scale.gameObject.activeSelf));
			Assert.False(g.W.sm.m_Find.isGameSuspended);
			Assert.True(Until(6f, () => !p.b_Killed));
			Assert.True(p.m_enabled);

			// Only once a level: the next loss offers it greyed, and a tap shows no ad.
			Shot(p);
			Assert.True(Until(3.5f, () => Shown(g)));
			g.Do("wait 1");
			Assert.Equal(Color.gray, g.W.finalPanel.but_AdvLife.m_Spr_Render.color);
			g.Do("tap but_AdvLife", "wait 1.5");
			Assert.Single(g.Log.ToString().Split("[ads] reward ad shown").Skip(1));
			Assert.Equal(0, g.W.sm.m_Heart_progress_bar.m_Hearts_count);
			g.Do("tap but_ReturnToMap", "wait 3");
			Assert.Contains("screen: Map_Selection", g.State());
			NoExceptions(g);
		}

		[Fact]
		public void Killing_the_level_s_enemies_shows_the_win_panel_after_the_HUD_leaves_and_the_newest_island_unlocks_the_next()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Level_Manager l = g.W.level;
			int count = g.W.sm.m_Spawn_manager.m_Levels[0]._enemy_on_level;
			Assert.True(Until(90f, () => Kills(g) >= count));
			Assert.False(l.b_Playing);
			Assert.False(Player(g).b_Player_vulnerable);
			g.Do("wait 1");
			Assert.False(Shown(g));
			Assert.All(new[] { g.W.ui.but_Pause, g.W.ui.m_Hearts, g.W.ui.Level_Progress_Bar, g.W.ui.m_coin_manager }, m => Assert.False(m.gameObject.activeSelf));
			Assert.True(Until(2.5f, () => Shown(g)));
			Assert.Contains("level_win_", g.Log.ToString());
			// Heading down as it wins, the aircraft turns up and climbs away.
			Player(g).transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			float y = Player(g).transform.position.y;
			g.Do("wait 1.5");
			Assert.Equal(Counted(g), Tallies(g));
			Assert.Equal("but_ReturnToMap", Tappable(g));
			Assert.True(Player(g).transform.up.y > 0.99f);
			Assert.True(Player(g).transform.position.y > y + 1f, "the aircraft flies away");
			g.Do("wait 2");
			Assert.False(Player(g).gameObject.activeSelf);

			g.Do("tap but_ReturnToMap", "wait 3");
			Assert.Contains("screen: Map_Selection", g.State());
			Assert.Contains("islands: unlocked Level_02", g.State());
			// A replayed older island unlocks nothing.
			g.Do("tap Island_1", "wait 3", "tap but_Play", "wait 2.5");
			Assert.Equal(ELevel.Level_01, Global.player_choosed_island);
			Assert.True(Until(90f, () => Kills(g) >= count));
			g.Do("wait 4");
			Assert.Equal(1, Global.player_island_level);
			g.Restart();
			Assert.Contains("islands: unlocked Level_02", g.State());
			NoExceptions(g);
		}

		[Fact]
		public void Leaving_a_level_clears_its_pools_HUD_and_strikes_and_keeps_the_allies_bonus()
		{
			// A player who has had the garage hint, so coins picked up now leave the islands open on the map.
			using GameRun g = MapTests.WithPrefs("prm_gold=i80", "prm_allias=i1", "Tutor3=i1");
			EnterLevel(g, strikes: true);
			Transform[] pools = { g.W.sm.m_Enemy_manager.transform, g.W.sm.m_Ammo_manager.transform, g.W.sm.m_Coin_Manager.transform, g.W.sm.m_HealthBarMini_manager.transform, g.W.sm.m_Explosion_manager.transform, g.W.sm.m_Spawn_manager.transform };
			int Live() => pools.Sum(t => t.GetComponentsInChildren<GameObj_Base>().Count(c => c.transform != t));
			Assert.True(Until(30f, () => Kills(g) > 0 && Enemies(g).Length > 0 && g.W.sm.m_Coin_Manager.GetComponentsInChildren<Coin_base>().Length > 0));
			Assert.Contains("strikes: air yes, emp yes, allies yes", g.State());
			g.Do("tap but_Pause", "wait 1", "tap but_ReturnToMap", "wait 3");
			Assert.Contains("screen: Map_Selection", g.State());
			Assert.Equal(0, Live());
			Assert.False(Player(g).gameObject.activeSelf);
			Assert.All(new[] { g.W.ui.but_Pause, g.W.ui.m_Hearts, g.W.ui.Level_Progress_Bar, g.W.ui.m_Joystick, g.W.ui.but_Air, g.W.ui.but_EMP }, m => Assert.False(m.gameObject.activeSelf));
			Assert.Contains("strikes: air no, emp no, allies yes", g.State());
			// Back in, the extra allies join again; the strikes are gone.
			g.Do("tap Island_1", "wait 1.5", "tap but_Play", "wait 5");
			Assert.True(g.W.level.m_Allias_add.All(a => a.gameObject.activeSelf));
			Assert.DoesNotContain("but_Air", g.S.List());
			NoExceptions(g);
		}
	}
}
