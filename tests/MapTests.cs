/*
 * Drives the map selection screen through a scripted game run. Each test builds a GameRun, feeds
 * it taps, drags and waits as text commands through Do, and then reads the live scene objects on W
 * and the text from State, S.List and Log. Saved preferences are seeded before the run starts,
 * through WithPrefs, so a test can begin with islands won, an island chosen or coins in hand. Most
 * tests open the map the same way: they wait for the menu, tap the menu plane and wait out the
 * flight. Many end by checking that the log holds no exception line.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MapTests
	{
		/// <summary>
		/// Appends the given preference lines to the run's prefs file and then restarts, so the
		/// game starts from them. The file's directory is created first in case it does not exist
		/// yet. Lines take the form shown in the tests, such as prm_level=i4.
		/// </summary>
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
			// The condition is checked before each step, so a condition that already holds costs
			// no wait. The default 10 s allows about 100 steps, and the final assert fails the
			// test if time ran out first.
			for (float t = 0f; t < seconds && !done(); t += 0.1f) g.Do("wait 0.1");
			Assert.True(done());
		}

		/// <summary>
		/// The camera's world x, read throughout as the map's scroll position.
		/// </summary>
		static float X(GameRun g) => g.W.camTr.position.x;

		const string OpenMap = "tap Harrier_Menu";
		// The first visit's hint is done by picking the first island, then the start panel is closed.
		static readonly string[] FirstIsland = { "tap Island_1", "wait 1", "tap but_Close_Start", "wait 1.5" };
		/// <summary>
		/// A 400-pixel drag from right to left over 0.3 s at one height; the tests expect the
		/// camera to move the opposite way to the finger.
		/// </summary>
		const string SwipeLeft = "drag 1000,360 600,360 0.3";

		/// <summary>
		/// Taken as the sign that taps are held off; the tests wait for it to turn off before
		/// expecting control back.
		/// </summary>
		static bool Blocked(GameRun g) => g.W.sm.m_fader.m_collider.enabled;

		[Fact]
		public void Map_opens_over_the_chosen_island_and_a_swipe_scrolls_it_within_its_borders_with_momentum()
		{
			// Four islands won, the fourth chosen.
			using GameRun g = WithPrefs("prm_level=i4", "prm_island=i3");
			// Waits 3 s for the menu, then 4 s for the flight to the map, before the camera is
			// read.
			g.Do("wait 3", OpenMap, "wait 4");
			Map_Selection_Manager m = g.W.map;
			// Index 3 is the fourth island and matches prm_island=i3: the map opens with both the
			// camera and the plane's target on it.
			Assert.Equal(m.m_Island_Levels[3].transform.position.x, X(g), 3);
			Assert.Same(m.m_Island_Levels[3], m.m_Aircraft.m_Target_Island);
			// Smoke hides the islands not yet won; it clears from the one open to play next.
			Assert.False(m.m_Island_Levels[3].m_Smoke[0].gameObject.activeSelf);
			// The next island, index 4, has its smoke stopped, while islands further on, such as
			// index 5, still play theirs.
			Assert.True(m.m_Island_Levels[4].m_Smoke[1].isStopped);
			Assert.True(m.m_Island_Levels[5].m_Smoke[0].isPlaying);
			// The camera's x range is the map sprite's width inset by 16/9 on each side; x holds
			// the left limit and z the right.
			Assert.Equal(m.boundsMapSprite.bounds.min.x + 16f / 9f, m.v_Camera_Borders.x, 3);
			Assert.Equal(m.boundsMapSprite.bounds.max.x - 16f / 9f, m.v_Camera_Borders.z, 3);

			float x0 = X(g);
			g.Do(SwipeLeft);
			float x1 = X(g);
			// 0.15 is a floor for the drag itself, not its exact distance.
			Assert.True(x1 > x0 + 0.15f, "the swipe moves the camera right: " + x1);
			g.Do("wait 0.1");
			// Momentum: the camera keeps moving for at least 0.1 s after the drag ends.
			Assert.True(X(g) > x1 + 0.05f, "and it glides on after the finger lifts");
			g.Do("wait 0.5");
			float x2 = X(g);
			g.Do("wait 0.5");
			// Exact equality, so by now the glide must have fully stopped rather than just slowed.
			Assert.Equal(x2, X(g));

			// Five more swipes are enough to reach the right border, and the camera must stop
			// there rather than pass it.
			for (int i = 0; i < 5; i++) g.Do(SwipeLeft, "wait 0.5");
			Assert.Equal(m.v_Camera_Borders.z, X(g), 3);
			// Six long drags the other way run it back to the left border.
			for (int i = 0; i < 6; i++) g.Do("drag 300,360 1200,360 0.3", "wait 0.5");
			Assert.Equal(m.v_Camera_Borders.x, X(g), 3);
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void An_unlocked_island_draws_the_plane_there_and_a_second_tap_opens_the_start_panel_with_its_strike_prices()
		{
			using GameRun g = WithPrefs("prm_level=i4");
			g.Do("wait 3", OpenMap, "wait 4");
			// Picking the first island clears the first-visit hint, which otherwise keeps the
			// other islands from taking taps.
			g.Do(FirstIsland);
			// A short drag brings the third island into view before it is tapped.
			g.Do("drag 1000,360 800,360 0.3", "wait 1", "tap Island_3");
			Map_Island_Aircraft a = g.W.map.m_Aircraft;
			Map_Island island = g.W.map.m_Island_Levels[2];
			Assert.Same(island, a.m_Target_Island);
			// The target is set at once, but b_Targeting only turns on once the plane arrives, so
			// the test waits out the flight.
			Assert.False(a.b_Targeting);
			Until(g, () => a.b_Targeting);
			// It is at the island's box (0.5 by 0.4), its own radius (0.06) beyond at most.
			Vector2 d = a.transform.position - island.transform.position;
			// 0.32 and 0.27 are the box's half sizes, 0.25 and 0.2, plus the 0.06 radius and 0.01
			// of slack.
			Assert.True(Mathf.Abs(d.x) < 0.32f && Mathf.Abs(d.y) < 0.27f);
			Until(g, () => !Blocked(g));
			// Precision 0 rounds both values to whole units, so this only asks that the camera has
			// come over to the island.
			Assert.Equal(island.transform.position.x, X(g), 0);

			// A second tap on the island the plane already sits at opens the start panel.
			g.Do("tap Island_3", "wait 1");
			Assert.True(g.W.map.m_StartGame_panel.gameObject.activeSelf);
			Assert.Equal("60", g.W.map.m_Air_Price.text);
			Assert.Equal("90", g.W.map.m_EMP_Price.text);
			Assert.Contains("but_Play, but_Buy_Air, but_Buy_EMP, but_Close_Start", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());

			// The choice is kept apart from the islands won.
			g.Restart();
			g.Do("wait 3");
			// prm_level=i4 shows as Level_05 unlocked, and the pick of Island_3 is saved
			// separately as Level_03.
			Assert.Contains("islands: unlocked Level_05, chosen Level_03", g.State());
		}

		[Fact]
		public void A_locked_island_is_refused_the_camera_follows_the_plane_and_control_returns()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4");
			g.Do(FirstIsland);
			// A longer drag than before scrolls further away from the plane waiting at the first
			// island.
			g.Do("drag 1000,360 700,360 0.3", "wait 1");
			float x0 = X(g);
			Map_Island_Aircraft a = g.W.map.m_Aircraft;
			// Island_3 is not won yet, so the tap is refused: input is blocked and the target
			// stays the first island.
			g.Do("tap Island_3");
			Assert.True(Blocked(g));
			Assert.Same(g.W.map.m_Island_Levels[0], a.m_Target_Island);
			Until(g, () => !Blocked(g), 3f);
			// 0.5 is a floor for the scroll back toward the plane.
			Assert.True(X(g) < x0 - 0.5f, "the camera comes back to the plane");
			Assert.Equal(a.transform.position.x, X(g), 0);
			Assert.False(g.W.map.m_StartGame_panel.gameObject.activeSelf);
			// The refused tap leaves the saved choice unchanged.
			Assert.Equal(0, PlayerPrefs.GetInt("prm_island"));
			Assert.Contains("Island_3", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Strikes_take_coins_and_give_them_back_too_few_shake_the_counter_closing_refunds_and_play_starts_the_level_with_them()
		{
			using GameRun g = WithPrefs("prm_gold=i40");
			// Tapping the first island opens its start panel at once, because the plane already
			// waits there.
			g.Do("wait 3", OpenMap, "wait 4", "tap Island_1", "wait 1");
			Map_Selection_Manager m = g.W.map;
			Transform shake = g.W.sm.m_Player_Coins_manager.m_No_Coins_Scale[0].transform;
			// The EMP strike costs more than 40 here, so the tap is refused: the coin counter is
			// shaken away from scale one and nothing is bought.
			g.Do("tap but_Buy_EMP");
			Assert.NotEqual(Vector3.one, shake.localScale);
			Assert.False(Global.imba_EMP);
			// The air strike costs 30 on this island: 40 less 30 leaves 10, the flag is set and
			// the button greys.
			g.Do("tap but_Buy_Air");
			Assert.Contains("coins: 10", g.State());
			Assert.True(Global.imba_Air);
			Assert.Equal(Color.gray, m.but_Air.m_Spr_Render.color);
			// A second tap undoes the purchase and returns the 30 coins.
			g.Do("tap but_Buy_Air");
			Assert.Contains("coins: 40", g.State());
			Assert.False(Global.imba_Air);
			Assert.Equal(Color.white, m.but_Air.m_Spr_Render.color);

			// Closing the panel with a strike bought refunds it as well.
			g.Do("tap but_Buy_Air", "tap but_Close_Start", "wait 1.5");
			Assert.Contains("coins: 40", g.State());
			Assert.False(Global.imba_Air);
			Assert.False(m.m_StartGame_panel.gameObject.activeSelf);

			g.Do("tap Island_1", "wait 1", "tap but_Buy_Air", "wait 0.5");
			Assert.DoesNotContain("[exception]", g.Log.ToString());
			// Play starts Level_1 with the strike still bought and the spent coins saved.
			g.Do("tap but_Play", "wait 3");
			Assert.Contains("screen: Level_1", g.State());
			Assert.Contains("coins: 10", g.State());
			Assert.True(Global.imba_Air);
			Assert.False(Global.imba_EMP);
			Assert.Equal(10, PlayerPrefs.GetInt("prm_gold"));
		}

		[Fact]
		public void First_visits_point_at_the_first_island_until_it_is_picked_then_at_the_garage_once_there_are_coins_each_saved_once_done()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4");
			Map_Selection_Manager m = g.W.map;
			TimeScale circle = g.W.sm.m_TutorialCircle;
			// The hint circle appears after a delay, placed exactly over the first island.
			Until(g, () => circle.gameObject.activeSelf);
			Assert.Equal(m.m_Island_Levels[0].transform.position, circle.transform.position);
			// While this hint is up, the other islands ignore taps and the garage button is off.
			Assert.False(m.m_Island_Levels[1].m_Collider.enabled);
			Assert.False(g.W.ui.but_Garage.m_Button.b_activated);
			// Back is refused during the hint, so the screen stays on the map.
			g.Do("tap but_BackToMenu", "wait 1");
			Assert.Contains("screen: Map_Selection", g.State());
			g.Do("tap Island_1", "wait 1");
			// Picking the first island saves Tutor2 and releases the rest, as far as the tenth
			// island.
			Assert.Equal(1, PlayerPrefs.GetInt("Tutor2"));
			Assert.False(circle.gameObject.activeSelf);
			Assert.True(m.m_Island_Levels[9].m_Collider.enabled);
			Assert.True(g.W.ui.but_Garage.m_Button.b_activated);

			// Five coins for an ad in the shop, then the next visit points at the garage.
			g.Do("tap but_Close_Start", "wait 1.5", "tap Coins", "wait 1.5", "tap but_Adv_5coins", "wait 2", "tap but_Close_Shop", "wait 2.5",
				"tap but_BackToMenu", "wait 4", OpenMap, "wait 5");
			// The ad reward leaves 5 coins, and with coins in hand the next visit points at the
			// garage.
			Assert.Contains("coins: 5", g.State());
			Assert.True(circle.gameObject.activeSelf);
			// Compared in 2D only, so the circle's depth may differ from the button's.
			Assert.Equal((Vector2)g.W.ui.but_Garage.transform.position, (Vector2)circle.transform.position);
			// While the garage is pointed at, island taps are off again.
			Assert.False(m.m_Island_Levels[0].m_Collider.enabled);
			g.Do("tap but_Garage", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("Tutor3"));
			Assert.True(m.m_Island_Levels[0].m_Collider.enabled);
			Assert.True(g.W.buyMenu.m_Panel.m_Mover.gameObject.activeInHierarchy);
			Assert.DoesNotContain("[exception]", g.Log.ToString());

			// After a restart both hints are saved as done, so no circle shows and islands take
			// taps from the start.
			g.Restart();
			g.Do("wait 3", OpenMap, "wait 5");
			Assert.False(circle.gameObject.activeSelf);
			Assert.True(m.m_Island_Levels[1].m_Collider.enabled);
		}

		[Fact]
		public void The_garage_button_opens_the_buy_menu_over_the_map_closing_gives_control_back_and_back_returns_to_the_menu()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4");
			g.Do(FirstIsland);
			// The buy menu opens on top while the screen stays on the map.
			g.Do("tap but_Garage", "wait 2");
			GameObject board = g.W.buyMenu.m_Panel.m_Mover.gameObject;
			Assert.True(board.activeInHierarchy);
			Assert.Contains("screen: Map_Selection", g.State());
			// Island_1 is still listed, but marked as under something while the menu is open.
			Assert.Contains("Island_1 (under", g.S.List());
			// The close button is tapped by its object name, read from the scene.
			g.Do("tap " + g.W.buyMenu.m_CloseButton.name, "wait 3");
			Assert.False(board.activeInHierarchy);
			Assert.False(Blocked(g));
			// After closing, the map's own buttons and islands can be tapped again.
			Assert.Contains("tappable: but_BackToMenu, but_Garage, Coins, Island_1,", g.S.List());
			g.Do("tap but_BackToMenu", "wait 4");
			Assert.Contains("screen: MainMenu", g.State());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void A_sound_loop_plays_while_any_caller_wants_it_and_leaving_the_screen_stops_it_for_all()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4");
			SoundManager s = g.W.sound;
			AudioSource[] loops = { s.m_Sound_Loop, s.m_Sound_Loop_2, s.m_Sound_Loop_3 };
			// The map plane holds the first loop; other callers (engines in a level) want each loop twice and let go once.
			AudioClip engine = s.m_Sound_Loop.clip;
			s.PlaySoundLoop(engine); s.StopSoundLoop();
			s.PlaySoundLoop_2(engine); s.PlaySoundLoop_2(engine); s.StopSoundLoop_2();
			s.PlaySoundLoop_3(engine); s.PlaySoundLoop_3(engine); s.StopSoundLoop_3();
			// Each loop still plays: the first is held by the map plane, and each of the others by
			// its one remaining caller.
			Assert.All(loops, l => Assert.True(l.isPlaying));
			// Leaving the screen fades the sounds out and stops each loop, however many callers still want it.
			s.PlaySoundLoop(engine); s.PlaySoundLoop(engine); s.PlaySoundLoop_3(engine); s.PlaySoundLoop_3(engine);
			g.Do(FirstIsland);
			g.Do("tap but_BackToMenu", "wait 3");
			Assert.Contains("screen: MainMenu", g.State());
			// All three are stopped even though callers still wanted them.
			Assert.All(loops, l => Assert.False(l.isPlaying));
			// After the fade, the loop's volume is back at the sound setting for its next play.
			Assert.Equal(Global.f_Sound_volume, s.m_Sound_Loop.volume);
		}

		[Fact]
		public void The_play_button_pulses_until_stopped_then_ends_its_pulse_and_rests()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", OpenMap, "wait 4", "tap Island_1", "wait 1");
			Transform button = g.W.map.m_Play_button.transform;
			Vector3 a = button.localScale;
			g.Do("wait 0.3");
			// The button pulses, so its scale 0.3 s later differs.
			Assert.NotEqual(a, button.localScale);
			// Stop lets the pulse end before the button rests, so the scale is read after 1 s and
			// must then hold still.
			g.W.map.m_Play_button.Stop();
			g.Do("wait 1");
			Vector3 rest = button.localScale;
			g.Do("wait 0.5");
			Assert.Equal(rest, button.localScale);
		}

		[Fact]
		public void The_crystal_star_turns_at_least_its_least_angle_across_zero_and_a_range_too_narrow_for_that_still_turns()
		{
			using GameRun g = new GameRun();
			// Searched among all loaded objects, inactive ones included, because the map is not
			// shown yet.
			Random_Rotation star = Resources.FindObjectsOfTypeAll<Random_Rotation>().First(r => r.name == "Map_Crystal_Star");
			// Its range is set narrower than the least angle: the map opens all the same, the star within it.
			star.m_Offset = new Vector3(0f, 30f, 0f);
			// Run on a task with a 30 s limit, so that a star unable to find a far enough angle
			// fails the test instead of hanging it.
			Assert.True(Task.Run(() => g.Do("wait 3", OpenMap, "wait 4")).Wait(TimeSpan.FromSeconds(30)), "the map opens");
			// 0 to 30, with 0.01 of slack for float error.
			Assert.InRange(star.transform.eulerAngles.z, 0f, 30.01f);
			// A range either side of zero: each new angle is 60 degrees or more from the last.
			star.m_Offset = new Vector3(-90f, 90f, 0f);
			g.Do("wait 0.2");
			float last = star.transform.eulerAngles.z;
			int turns = 0;
			// Samples the star each frame for 3 s, since the condition never ends the wait early.
			// A change counts as a turn and must measure at least 60 degrees the short way round,
			// with 59.99 allowing for float error. DeltaAngle handles the wrap, so a turn from 350
			// to 50 counts as 60.
			Play.Until(3f, () => false, () =>
			{
				float z = star.transform.eulerAngles.z;
				if (z == last) return;
				Assert.True(Mathf.Abs(Mathf.DeltaAngle(last, z)) >= 59.99f, last + " to " + z);
				last = z;
				turns++;
			});
			// Ten or more turns in 3 s shows that the star keeps turning.
			Assert.True(turns >= 10);
		}
	}
}
