using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MapTests
	{
		internal static GameRun WithPrefs(params string[] lines)
		{
			GameRun g = new GameRun();
			Directory.CreateDirectory(Path.GetDirectoryName(g.Prefs));
			File.AppendAllLines(g.Prefs, lines);
			g.Restart();
			return g;
		}

		/// <summary>Waits in steps of 0.1 s until the condition holds, at most the given seconds.</summary>
		internal static void Until(GameRun g, Func<bool> done, float seconds = 10f)
		{
			for (float t = 0f; t < seconds && !done(); t += 0.1f) g.Do("wait 0.1");
			Assert.True(done());
		}

		static float X(GameRun g) => g.W.camTr.position.x;

		const string OpenMap = "tap Harrier_Menu";
		// The first visit's hint is done by picking the first island, then the start panel is closed.
		static readonly string[] FirstIsland = { "tap Island_1", "wait 1", "tap but_Close_Start", "wait 1.5" };
		const string SwipeLeft = "drag 1000,360 600,360 0.3";

		static bool Blocked(GameRun g) => g.W.sm.m_fader.m_collider.enabled;

		[Fact]
		public void Map_opens_over_the_chosen_island_and_a_swipe_scrolls_it_within_its_borders_with_momentum()
		{
			// Four islands won, the fourth chosen.
			using GameRun g = WithPrefs("prm_level=i4", "prm_island=i3");
			g.Do("wait 3", OpenMap, "wait 4");
			Map_Selection_Manager m = g.W.map;
			Assert.Equal(m.m_Island_Levels[3].transform.position.x, X(g), 3);
			Assert.Same(m.m_Island_Levels[3], m.m_Aircraft.m_Target_Island);
			Assert.Equal(m.boundsMapSprite.bounds.min.x + 16f / 9f, m.v_Camera_Borders.x, 3);
			Assert.Equal(m.boundsMapSprite.bounds.max.x - 16f / 9f, m.v_Camera_Borders.z, 3);

			float x0 = X(g);
			g.Do(SwipeLeft);
			float x1 = X(g);
			Assert.True(x1 > x0 + 0.15f, "the swipe moves the camera right: " + x1);
			g.Do("wait 0.1");
			Assert.True(X(g) > x1 + 0.05f, "and it glides on after the finger lifts");
			g.Do("wait 0.5");
			float x2 = X(g);
			g.Do("wait 0.5");
			Assert.Equal(x2, X(g));

			for (int i = 0; i < 5; i++) g.Do(SwipeLeft, "wait 0.5");
			Assert.Equal(m.v_Camera_Borders.z, X(g), 3);
			for (int i = 0; i < 6; i++) g.Do("drag 300,360 1200,360 0.3", "wait 0.5");
			Assert.Equal(m.v_Camera_Borders.x, X(g), 3);
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void An_unlocked_island_draws_the_plane_there_and_a_second_tap_opens_the_start_panel_with_its_strike_prices()
		{
			using GameRun g = WithPrefs("prm_level=i4");
			g.Do("wait 3", OpenMap, "wait 4");
			g.Do(FirstIsland);
			g.Do("drag 1000,360 800,360 0.3", "wait 1", "tap Island_3");
			Map_Island_Aircraft a = g.W.map.m_Aircraft;
			Map_Island island = g.W.map.m_Island_Levels[2];
			Assert.Same(island, a.m_Target_Island);
			Assert.False(a.b_Targeting);
			Until(g, () => a.b_Targeting);
			Assert.True(((Vector2)(a.transform.position - island.transform.position)).magnitude < 0.3f);
			Until(g, () => !Blocked(g));
			Assert.Equal(island.transform.position.x, X(g), 0);

			g.Do("tap Island_3", "wait 1");
			Assert.True(g.W.map.m_StartGame_panel.gameObject.activeSelf);
			Assert.Equal("60", g.W.map.m_Air_Price.text);
			Assert.Equal("90", g.W.map.m_EMP_Price.text);
			Assert.Contains("but_Play, but_Buy_Air, but_Buy_EMP, but_Close_Start", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());

			// The choice is kept apart from the islands won.
			g.Restart();
			g.Do("wait 3");
			Assert.Contains("islands: unlocked Level_05, chosen Level_03", g.State());
		}

		[Fact]
		public void A_locked_island_is_refused_the_camera_follows_the_plane_and_control_returns()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4");
			g.Do(FirstIsland);
			g.Do("drag 1000,360 700,360 0.3", "wait 1");
			float x0 = X(g);
			Map_Island_Aircraft a = g.W.map.m_Aircraft;
			g.Do("tap Island_3");
			Assert.True(Blocked(g));
			Assert.Same(g.W.map.m_Island_Levels[0], a.m_Target_Island);
			Until(g, () => !Blocked(g), 3f);
			Assert.True(X(g) < x0 - 0.5f, "the camera comes back to the plane");
			Assert.Equal(a.transform.position.x, X(g), 0);
			Assert.False(g.W.map.m_StartGame_panel.gameObject.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("prm_island"));
			Assert.Contains("Island_3", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Strikes_take_coins_and_give_them_back_too_few_shake_the_counter_closing_refunds_and_play_starts_the_level_with_them()
		{
			using GameRun g = WithPrefs("prm_gold=i40");
			g.Do("wait 3", OpenMap, "wait 4", "tap Island_1", "wait 1");
			Map_Selection_Manager m = g.W.map;
			Transform shake = g.W.sm.m_Player_Coins_manager.m_No_Coins_Scale[0].transform;
			g.Do("tap but_Buy_EMP");
			Assert.NotEqual(Vector3.one, shake.localScale);
			Assert.False(Global.imba_EMP);
			g.Do("tap but_Buy_Air");
			Assert.Contains("coins: 10", g.State());
			Assert.True(Global.imba_Air);
			Assert.Equal(Color.gray, m.but_Air.m_Spr_Render.color);
			g.Do("tap but_Buy_Air");
			Assert.Contains("coins: 40", g.State());
			Assert.False(Global.imba_Air);
			Assert.Equal(Color.white, m.but_Air.m_Spr_Render.color);

			g.Do("tap but_Buy_Air", "tap but_Close_Start", "wait 1.5");
			Assert.Contains("coins: 40", g.State());
			Assert.False(Global.imba_Air);
			Assert.False(m.m_StartGame_panel.gameObject.activeSelf);

			g.Do("tap Island_1", "wait 1", "tap but_Buy_Air", "wait 0.5");
			Assert.DoesNotContain("[exception]", g.Log.ToString());
			g.Do("tap but_Play", "wait 3");
			Assert.Contains("screen: Level_1", g.State());
			Assert.Contains("coins: 10", g.State());
			Assert.True(Global.imba_Air);
			Assert.False(Global.imba_EMP);
			Assert.Equal(10, PlayerPrefs.GetInt("prm_gold"));
		}
	}
}
