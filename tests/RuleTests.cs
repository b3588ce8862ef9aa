/*
 * Checks how a touch is classed by its distance and phase, and how a held touch reports its time
 * each frame, which needs a running game. Also covers how timers count down and lerp, and how
 * upgrade prices are picked from entries.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Rules the jobs rest on that need no scene: gestures, timers, upgrade prices.</summary>
	public class RuleTests
	{
		/// <summary>
		/// A gesture moved the given number of pixels to the right of (100,100).
		/// </summary>
		static CGesture Gesture(TouchPhase phase, float moved) => new CGesture { phase = phase, startPoint = new Vector2(100f, 100f), endPoint = new Vector2(100f + moved, 100f) };

		[Fact]
		public void A_touch_is_a_tap_up_to_25_pixels_a_swipe_beyond_and_a_drag_while_it_moves()
		{
			CGesture tap = Gesture(TouchPhase.Ended, 25f), swipe = Gesture(TouchPhase.Ended, 26f), drag = Gesture(TouchPhase.Moved, 40f), down = Gesture(TouchPhase.Began, 0f);
			// 25 pixels still counts as a tap, and SetType returns true only for a tap.
			Assert.True(tap.SetType());
			Assert.Equal(CGesture.EType.tap, tap.type);
			Assert.False(swipe.SetType());
			Assert.Equal(CGesture.EType.swipe, swipe.type);
			Assert.False(drag.SetType());
			Assert.Equal(CGesture.EType.drag, drag.type);
			// A touch that has only begun is classed as none.
			down.SetType();
			Assert.Equal(CGesture.EType.none, down.type);
		}

		/// <summary>
		/// Records the held time that each gesture reports.
		/// </summary>
		class Seen : TouchReceiver { public float time; public override void OnGesture(CGesture g) => time = g.timeTap; }

		[Fact]
		public void A_held_mouse_button_reports_how_long_it_is_held_in_every_frame_and_at_release()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3");
			Seen seen = new GameObject("seen").AddComponent<Seen>();
			InputClass.insta.AddController(seen);
			float down = 0f;
			foreach (TouchPhase p in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Ended })
			{
				// Feeds one touch per frame through the phases; every frame after Began must
				// report the time since Began, to 4 places.
				Input.SetTouches(new Touch { position = new Vector2(20f, 20f), phase = p });
				Engine.Frame();
				Assert.True(InputClass.insta.MouseCheck());
				if (p == TouchPhase.Began) down = Time.time;
				else Assert.Equal(Time.time - down, seen.time, 4);
			}
			// Clears the touches so later frames see none.
			Input.SetTouches();
		}

		[Fact]
		public void A_timer_counts_down_once_and_a_negative_time_never_starts()
		{
			CTimer t = new CTimer(1f, true);
			Assert.False(t.Update(0.25f));
			Assert.Equal(0.25f, t.w, 3);
			// 0.25 plus 0.8 is 1.05, which passes 1: Update returns true, w is held at 1 and the
			// timer stops, so the next update returns false.
			Assert.True(t.Update(0.8f));
			Assert.Equal(1f, t.w);
			Assert.False(t.active);
			Assert.False(t.Update(1f));
			CTimer idle = new CTimer(-1f, false);
			idle.Start();
			Assert.False(idle.active);
			CTimer resumed = new CTimer();
			// Starting 0.3 of the way through 10 s leaves 7 s to run.
			resumed.StartContinue(10f, 0.3f);
			Assert.Equal(7f, resumed.GetCurTime, 3);
		}

		[Fact]
		public void A_lerp_timer_runs_its_value_from_a_to_b()
		{
			CLerpTimer t = new CLerpTimer(2f, 4f, 1f, true);
			t.Update(0.5f);
			// Half of 1 s puts the value halfway from 2 to 4, at 3; passing the end holds it at 4.
			Assert.Equal(3f, t.val, 3);
			t.Update(0.6f);
			Assert.Equal(4f, t.val);
		}

		[Fact]
		public void An_upgrade_costs_its_level_price_from_the_first_long_enough_entry_and_nothing_past_the_end()
		{
			Aircrafts_manager m = new GameObject("costs").AddComponent<Aircrafts_manager>();
			m.m_UpgradeCosts = new[]
			{
				new CUpgradeCost { _upgrade_type = EUpgrade._Armor, _costs = new[] { 10 } },
				new CUpgradeCost { _upgrade_type = EUpgrade._Armor, _costs = new[] { 100, 200, 300 } },
			};
			// The first entry has one price, so level 0 takes 10 from it. Level 2 needs three
			// prices and comes from the second entry. Level 3 lies past every entry, and an
			// upgrade with no entry also costs 0.
			Assert.Equal(10, m.GetUpgradeCost(EUpgrade._Armor, 0));
			Assert.Equal(300, m.GetUpgradeCost(EUpgrade._Armor, 2));
			Assert.Equal(0, m.GetUpgradeCost(EUpgrade._Armor, 3));
			Assert.Equal(0, m.GetUpgradeCost(EUpgrade._Speed, 0));
		}
	}
}
