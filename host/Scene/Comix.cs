/*
 * Builds the comic screen under the scene manager: a background, a Next button that calls
 * NextFrame on the Comix_Manager, and two pages of frames that each slide in from a screen edge.
 * Each frame is moved by its own MovePointToPoint, which names the frame as its end script. Page
 * one holds three frames and page two holds two, each page with its own pair of dividing lines.
 */
using UnityEngine;

namespace Host
{
	/// <summary>The comic shown before the first map: two pages of frames that slide in one after another.</summary>
	public partial class World
	{
		public Comix_Manager comix;

		void BuildComix()
		{
			// Stored before any frame is built, since Frame, Lines and the Next button all parent
			// their objects to comix.transform.
			comix = Screen<Comix_Manager>("m_Comix");
			sm.m_Comix = comix.gameObject;
			sm.m_Comix_manager = comix;
			comix.m_Previous_GameManager = sm.m_MainMenu;
			B.Sprite("Comix_BG", comix.transform, 0f, 0f, 3.6f, 2f);
			comix.m_Button_Next = B.Button("but_Comix_Next", comix.transform, 1.4f, -0.75f, comix, "NextFrame");
			// B.Button always places at z 0, so this keeps x and y and sets the depth to -0.3. The
			// frames sit at -0.1 and the background at 0.
			comix.m_Button_Next.transform.localPosition = new Vector3(1.4f, -0.75f, -0.3f);
			// The glow is a child of the button with its own 0.3 by 0.25 sprite, larger than the
			// button's 0.25 by 0.2. Only the button carries a collider.
			SinColorBlinker glow = B.Add<SinColorBlinker>("Comix_Next_Glow", comix.m_Button_Next.transform);
			glow.m_render = B.Sprite(glow.gameObject, 0.3f, 0.25f);
			glow.m_Color1 = Color.white;
			glow.m_Color2 = Color.yellow;
			glow.f_ColorSpeed = 360f;
			comix.m_button_blinkers = new[] { glow };

			// Page one: the pilot, the enemy over the sea, the base.
			Comix_Frame pilot = Frame<Comix_Frame>("Comix_Frame_1", TextAnchor.MiddleLeft, -0.9f, 0.45f, 1.6f, 0.8f);
			SinRotate2 head = B.Add<SinRotate2>("Comix_Pilot_Head", pilot.transform, 0.2f, 0.1f, -0.01f);
			head.zAmpl = 5f;
			head.zSpeed = 2.9f;
			pilot.m_rotators = new[] { head };
			pilot.m_animations = new[] { B.Add<Animator>("Comix_Pilot", pilot.transform, -0.3f, 0f, -0.01f) };
			// Both fields refer to the same array instance, not a copy.
			pilot.m_animations_stop_next = pilot.m_animations;

			Comix_Frame enemy = Frame<Comix_Frame>("Comix_Frame_2", TextAnchor.MiddleRight, 0.9f, 0.45f, 1.6f, 0.8f);
			enemy.m_localMovers = new GameObj_Base[] { EnemyPlane(enemy.transform) };
			enemy.m_animations = new[] { B.Add<Animator>("Comix_Radar", enemy.transform, 0.5f, -0.2f, -0.01f) };
			enemy.m_animations_stop_end = enemy.m_animations;

			Comix_Frame bas = Frame<Comix_Frame>("Comix_Frame_3", TextAnchor.LowerCenter, 0f, -0.5f, 3.4f, 0.9f);
			bas.m_animations = new[] { B.Add<Animator>("Comix_Base", bas.transform, 0f, 0f, -0.01f) };
			bas.m_animations_stop_next = bas.m_animations;

			// Page two: the island calls for help, the hero takes off.
			Comix_Frame_Anims sos = Frame<Comix_Frame_Anims>("Comix_Frame_4", TextAnchor.UpperCenter, 0f, 0.45f, 3.4f, 0.9f);
			sos.m_Fire_ps = B.Add<Animation>("Comix_Fire", sos.transform, -0.8f, 0f, -0.01f);
			sos.m_Smoke_ps = new[] { B.Add<ParticleSystem>("Comix_Smoke_1", sos.transform, -0.9f, 0.2f, -0.01f), B.Add<ParticleSystem>("Comix_Smoke_2", sos.transform, -0.6f, 0.2f, -0.01f) };
			sos.m_Sos = new[] { B.Sprite("Comix_SOS_1", sos.transform, 0.6f, 0.1f, 0.4f, 0.2f), B.Sprite("Comix_SOS_2", sos.transform, 1f, 0.1f, 0.4f, 0.2f) };
			// B.Line rises linearly from 0 at time 0 to 1 at time 1.
			sos.m_Sos_alfa = B.Line();
			sos.f_anim_delay_watch = 1f;
			sos.f_anim_delay_happy = 0.5f;
			sos.m_animations = new[] { B.Add<Animator>("Comix_Islanders", sos.transform, 0.3f, -0.2f, -0.01f) };
			sos.m_animations_stop_next = sos.m_animations;

			Comix_Frame hero = Frame<Comix_Frame>("Comix_Frame_5", TextAnchor.MiddleLeft, 0f, -0.5f, 3.4f, 0.9f);
			hero.m_localMovers = new GameObj_Base[] { HeroPlane(hero.transform) };

			// Page two's array is typed Comix_Frame[] so the Comix_Frame_Anims frame can sit
			// beside a plain Comix_Frame.
			comix.m_Pages = new[]
			{
				new CCFrames { _Lines = Lines(1, 0.05f), _Frames = new[] { pilot, enemy, bas } },
				new CCFrames { _Lines = Lines(2, -0.05f), _Frames = new Comix_Frame[] { sos, hero } },
			};
		}

		/// <summary>A frame that slides from its screen edge to its place; it asks for the next frame a while after it lands.</summary>
		T Frame<T>(string name, TextAnchor from, float x, float y, float w, float h) where T : Comix_Frame
		{
			GameObject g = B.Obj(name, comix.transform, x, y, -0.1f);
			B.Sprite(g, w, h);
			T f = g.AddComponent<T>();
			f.m_Anchor = from;
			// Init sets the start just past the edge; the offset keeps the whole frame off screen there.
			f.m_Offset_HealthBar = from == TextAnchor.MiddleLeft ? new Vector3(-w / 2f, 0f, 0f) : from == TextAnchor.MiddleRight ? new Vector3(w / 2f, 0f, 0f)
				: new Vector3(x, from == TextAnchor.LowerCenter ? -h / 2f : h / 2f, 0f);
			f.f_delay_next_frame = 0.6f;
			f.v_animation_delays = new Vector2(0.3f, 1f);
			MovePointToPoint m = g.AddComponent<MovePointToPoint>();
			// Both points start at the frame's own place. Both curves are constant 0.
			m.m_Point1 = B.Obj(name + "_From", comix.transform, x, y, -0.1f).transform;
			m.m_Point2 = B.Obj(name + "_To", comix.transform, x, y, -0.1f).transform;
			m.f_move_time = 0.5f;
			m.m_CurveX = B.Curve(0f, 0f, 1f, 0f);
			m.m_CurveY = B.Curve(0f, 0f, 1f, 0f);
			m.m_script_at_end = f;
			f.m_Mover = m;
			return f;
		}

		/// <summary>The dividing lines of a page's panels.</summary>
		GameObject[] Lines(int page, float y)
		{
			// The horizontal line sits at the page's y, 0.05 for page one and -0.05 for page two.
			// The vertical line is always at x 0, spanning y 0 to 1.
			return new[]
			{
				B.Sprite("Comix_Line_" + page + "_H", comix.transform, 0f, y, 3.6f, 0.03f).gameObject,
				B.Sprite("Comix_Line_" + page + "_V", comix.transform, 0f, 0.5f, 0.03f, 1f).gameObject,
			};
		}

		/// <summary>The enemy that crosses page one, its smoke uncovered behind it and the skull coming up.</summary>
		Comix_Aircraft EnemyPlane(Transform frame)
		{
			GameObject g = B.Obj("Comix_Enemy_Plane", frame, 0f, 0f, -0.02f);
			Comix_Aircraft a = g.AddComponent<Comix_Aircraft>();
			a.m_render = B.Sprite(g, 0.3f, 0.15f);
			// The mask is a sibling of the plane under the frame, not its child, so it does not
			// inherit the plane's transform.
			a.m_Smoke_mask = B.Obj("Comix_Enemy_Smoke_Mask", frame, 0f, 0f, -0.02f).transform;
			a.m_Mask_X = B.Line();
			a.m_Mask_Y = B.One();
			a.m_Skull = B.Sprite("Comix_Skull", frame, 0.5f, 0.1f, 0.2f, 0.2f);
			a.m_Skull_alfa = B.Line();
			// The hider shares the skull's place and 0.2 size, and both take the same linear
			// curve.
			a.m_Skull_hider = B.Sprite("Comix_Skull_Hider", frame, 0.5f, 0.1f, 0.2f, 0.2f);
			a.m_Skull_hider_alfa = B.Line();
			a.f_Delay_time = 0.2f;
			a.f_Fly_time = 1.5f;
			// The curves run the plane from (-0.9, -0.2) to (0.9, 0.2) in the frame and its scale
			// from 0.6 to 1. The angle stays at -1, and the fly sound's clip length matches
			// f_Fly_time of 1.5.
			a.m_Fly_On_X = B.Curve(0f, -0.9f, 1f, 0.9f);
			a.m_Fly_On_Y = B.Curve(0f, -0.2f, 1f, 0.2f);
			a.m_Fly_On_Angle = B.Curve(0f, -1f, 1f, -1f);
			a.m_Fly_On_Scale = B.Curve(0f, 0.6f, 1f, 1f);
			a.m_FlyOn_sound = B.Clip("comix_enemy_fly", 1.5f);
			return a;
		}

		/// <summary>The hero's plane on page two, from the left edge, leaving a trail.</summary>
		Comix_Aircraft_2 HeroPlane(Transform frame)
		{
			GameObject g = B.Obj("Comix_Hero_Plane", frame, 0f, 0f, -0.02f);
			Comix_Aircraft_2 a = g.AddComponent<Comix_Aircraft_2>();
			a.m_Body_tr = B.Sprite("Comix_Hero_Body", g.transform, 0f, 0f, 0.4f, 0.2f).transform;
			// The body is 0.4 wide and centred, so the smoke sits just past its left end at -0.2.
			a.m_PS_smoke = B.Add<ParticleSystem>("Comix_Hero_Smoke", g.transform, -0.25f, 0f);
			a.m_Offset = new Vector3(-0.2f, 0f, 0f);
			a.f_Delay_time = 0.1f;
			a.f_Fly_time = 1.5f;
			a.m_Fly_On_X = B.Curve(0f, -1.8f, 1f, 1.2f);
			a.m_Fly_On_Y = B.Curve(0f, -0.2f, 1f, 0.1f);
			a.m_Fly_On_Angle = B.Curve(0f, 0f, 1f, 0f);
			// The y scale goes from 0.5 to 1.2 at the midpoint, then settles at 1.
			a.m_Fly_On_Y_Scale = B.Curve(0f, 0.5f, 0.5f, 1.2f, 1f, 1f);
			a.m_FlyOn_sound = B.Clip("comix_hero_fly", 1.5f);
			return a;
		}
	}
}
