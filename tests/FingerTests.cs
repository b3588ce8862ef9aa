/*
 * Checks the finger hints the fingers manager shows over the menu: Start waits for the menu, then
 * passes the manager a CFingerPrms with a finger kind, world points made by Point, a sender script
 * and the name of a method on it. Each test then lets game time run with typed commands and checks
 * where the finger is, whether its object is still active, and which screen the callback opened.
 * Point only has to supply a transform whose position becomes one of the hint's points.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Finger hints as a screen starts them: the finger shows and moves, and the right gesture calls the sender back.</summary>
	public class FingerTests
	{
		/// <summary>
		/// Creates a bare scene object at a world position; only its transform is used, as one
		/// point of a hint.
		/// </summary>
		static Transform Point(float x, float y)
		{
			Transform t = new GameObject("Hint_Point").transform;
			t.position = new Vector3(x, y, 0f);
			return t;
		}

		/// <summary>
		/// Waits three seconds first so the menu is ready to take a hint. Returns the manager so
		/// the caller can pick the finger object of the kind it started.
		/// </summary>
		static Fingers_Manager Start(GameRun g, EFinger kind, MonoBehaviour sender, string function, params Transform[] points)
		{
			g.Do("wait 3");
			Fingers_Manager f = g.W.sm.m_Fingers_manager;
			f.StartFinger(new CFingerPrms { _finger = kind, _points = points, _senderScript = sender, _function = function });
			return f;
		}

		[Fact]
		public void Touch_hint_pulses_on_its_point_until_a_tap_calls_the_sender()
		{
			using GameRun g = new GameRun();
			// The menu's Options method is the callback: a finished hint should open the options
			// panel, which shows as its close button in the tappable list.
			C_Finger f = Start(g, EFinger.Touch, g.W.menu, "Options", Point(-1f, -0.6f)).m_Finger_Touch;
			g.Do("wait 0.3");
			Assert.True(f.gameObject.activeInHierarchy);
			Assert.Equal(-1f, f.transform.position.x, 3);
			// A scale other than one means the pulse is running at this moment.
			Assert.NotEqual(Vector3.one, f.transform.localScale);
			Assert.Equal("finger_down", f.m_anim.m_render.sprite.name);
			Assert.Contains("[sound] s_FingerHelp", g.Log.ToString());
			// The 1.5 seconds after the tap give the finger time to hide and the options panel
			// time to open.
			g.Do("tap Finger_Touch", "wait 1.5");
			Assert.False(f.gameObject.activeSelf);
			Assert.Contains("but_Close_Options", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void Double_touch_hint_moves_between_its_two_points()
		{
			using GameRun g = new GameRun();
			C_Finger f = Start(g, EFinger.Touch, g.W.menu, "Options", Point(-1f, -0.6f), Point(1f, -0.6f)).m_Finger_Touch;
			// With two points the finger is on the first at 0.05 s and on the second by 0.2 s.
			g.Do("wait 0.05");
			Assert.Equal(-1f, f.transform.position.x, 3);
			g.Do("wait 0.15");
			Assert.Equal(1f, f.transform.position.x, 3);
			g.Do("tap Finger_Touch", "wait 1.5");
			Assert.False(f.gameObject.activeSelf);
			Assert.Contains("but_Close_Options", g.S.List());
		}

		[Fact]
		public void Slide_hint_drags_along_its_way_and_only_a_swipe_ends_it()
		{
			using GameRun g = new GameRun();
			C_FingerSlide f = Start(g, EFinger.Slide, g.W.menu, "StartGame", Point(-1f, -0.5f), Point(-0.2f, -0.5f)).m_Finger_Slide;
			g.Do("wait 0.45");
			// Partway along the drag from x -1 to -0.2, so it sits at neither end.
			Assert.InRange(f.transform.position.x, -0.9f, -0.3f);
			Assert.True(f._fingerOn.activeSelf);
			// A tap is not a swipe, so the slide hint stays up.
			g.Do("tap Finger_Slide");
			Assert.True(f.gameObject.activeSelf);
			// The drag is in screen pixels, 288 to the right over 0.3 s. StartGame then leads to
			// the map selection.
			g.Do("drag 280,180 568,180 0.3", "wait 4");
			Assert.False(f.gameObject.activeSelf);
			Assert.Contains("screen: Map_Selection", g.State());
		}

		/// <summary>
		/// Counts calls of Done, the callback name the next test gives both hints.
		/// </summary>
		class Calls : MonoBehaviour { public int n; void Done() { n++; } }

		[Fact]
		public void A_hint_with_a_touch_time_calls_its_sender_once_however_many_touches_follow()
		{
			using GameRun g = new GameRun();
			Calls slid = new GameObject("slid").AddComponent<Calls>(), tapped = new GameObject("tapped").AddComponent<Calls>();
			C_FingerSlide s = Start(g, EFinger.Slide, slid, "Done", Point(-1f, -0.5f), Point(-0.2f, -0.5f)).m_Finger_Slide;
			s.f_TouchTime = 0.5f;
			// With AutoDisable off the finger stays active after its gesture, so later touches
			// still reach it. A count of one then shows the callback is not repeated.
			s.m_AutoDisable = false;
			g.Do("tap Finger_Slide", "tap Finger_Slide", "wait 1", "drag 280,180 568,180 0.3", "wait 1");
			Assert.Equal(1, slid.n);
			// Hides the slide hint before the touch hint is started on the same manager.
			s.gameObject.SetActive(false);
			C_Finger t = Start(g, EFinger.Touch, tapped, "Done", Point(-1f, -0.6f)).m_Finger_Touch;
			t.f_TouchTime = 0.5f;
			t.m_AutoDisable = false;
			g.Do("tap Finger_Touch", "tap Finger_Touch", "wait 1");
			Assert.Equal(1, tapped.n);
		}

		[Fact]
		public void A_double_touch_hint_keeps_pulsing_after_a_single_one_that_hid_itself_after_one_pulse()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3");
			Fingers_Manager m = g.W.sm.m_Fingers_manager;
			m.StartFinger(new CFingerPrms { _finger = EFinger.Touch, _points = new[] { Point(-1f, -0.6f) }, _time = new Vector3(0.15f, 0.6f, 1f) });
			g.Do("wait 1");
			Assert.False(m.m_Finger_Touch.gameObject.activeSelf);
			// The same touch finger object is started again, now with two points and no _time. It
			// must still be active two seconds later.
			m.StartFinger(new CFingerPrms { _finger = EFinger.Touch, _points = new[] { Point(-1f, -0.6f), Point(1f, -0.6f) } });
			g.Do("wait 2");
			Assert.True(m.m_Finger_Touch.gameObject.activeSelf);
		}

		[Fact]
		public void Figure_hint_traces_its_points_until_a_swipe()
		{
			using GameRun g = new GameRun();
			C_FingerFigure f = Start(g, EFinger.Figure, g.W.menu, "Garage", Point(-1f, -0.5f), Point(-0.5f, -0.2f), Point(0f, -0.5f)).m_Finger_Figure;
			g.Do("wait 0.5");
			Vector3 p = f.transform.position;
			// After half a second it is past the first point, heading toward (-0.5, -0.2).
			Assert.True(p.x > -1f && p.y > -0.5f, "between its first two points");
			g.Do("wait 0.5");
			Assert.True(f.transform.position.x > p.x, "on to the third");
			// A swipe up and to the right, given in screen pixels; Garage is the callback, which
			// opens the garage screen.
			g.Do("drag 280,180 640,252 0.3", "wait 2");
			Assert.False(f.gameObject.activeSelf);
			Assert.Contains("screen: Garage", g.State());
		}
	}
}
