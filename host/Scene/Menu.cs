using UnityEngine;

namespace Host
{
	/// <summary>The main menu, the options and shop panels, and the finger hints.</summary>
	public partial class World
	{
		public MainMenu_Manager menu;
		public Options_manager options;
		public Shop_Panel shop;

		/// <summary>A screen: its root object and its Game_Manager, which Scene_Manager switches to.</summary>
		T Screen<T>(string name) where T : Game_Manager
		{
			GameObject g = B.Obj(name);
			return g.AddComponent<T>();
		}

		void BuildMenu()
		{
			menu = Screen<MainMenu_Manager>("m_MainMenu");
			sm.m_MainMenu = menu.gameObject;
			sm.m_MainMenu_manager = menu;
			menu.b_BackButtonAtStart = false;
			B.Sprite("Menu_BG", menu.transform, 0f, 0f, 3.6f, 2f);
			ui.but_Options.m_Button.m_receiver = menu;

			// The menu plane: tap it to take off for the map.
			Harrier_Menu h = menu.m_Harrier = Plane("Harrier_Menu", menu, 0.2f);
			h.m_Fly_On_X = B.Curve(0f, -3f, 1f, 0f);
			h.m_Fly_On_Y = B.Curve(0f, -0.4f, 1f, -0.1f);
			h.m_Fly_On_Angle = B.Curve(0f, -0.5f, 1f, 0f);
			h.m_Fly_On_Scale = B.Curve(0f, 0.6f, 1f, 1f);
			h.m_Fly_Away_X = B.Curve(0f, 0f, 1f, 3f);
			h.m_Fly_Away_Y = B.Curve(0f, -0.1f, 1f, 0.6f);
			h.m_Fly_Away_Angle = B.Curve(0f, 0f, 1f, -0.6f);
			h.m_Fly_Away_Scale = B.Curve(0f, 1f, 1f, 0.5f);
			h.f_Fly_On_time = 1.5f;
			h.m_FlyOn_sound = B.Clip("plane_fly_on", 1.5f);
		}

		/// <summary>A screen's plane: tap it to take off (the manager's StartGame); it shows the current aircraft.</summary>
		static Harrier_Menu Plane(string name, Game_Manager screen, float x)
		{
			GameObject plane = B.Obj(name, screen.transform, x, -0.1f, -0.5f);
			Harrier_Menu h = plane.AddComponent<Harrier_Menu>();
			h.m_Button = B.Button(plane, screen, "StartGame", 0.6f, 0.4f);
			h.m_AirRender = B.Sprite(name + "_Air", plane.transform, 0f, 0f, 0.6f, 0.4f);
			h.m_AirRender_Shadow = B.Sprite(name + "_Shadow", plane.transform, 0.05f, -0.1f, 0.6f, 0.4f);
			h.m_AirSprites = AirSprites();
			return h;
		}

		/// <summary>One picture and shadow for each of the five aircraft.</summary>
		static CAirSprite[] AirSprites()
		{
			EAircraftType[] types = (EAircraftType[])System.Enum.GetValues(typeof(EAircraftType));
			CAirSprite[] r = new CAirSprite[types.Length];
			for (int i = 0; i < r.Length; i++)
				r[i] = new CAirSprite { _type = types[i], _sprite = B.Art("air_" + types[i], 0.6f, 0.4f), _shadow = B.Art("shadow_" + types[i], 0.6f, 0.4f), _rotors = new GameObject[0] };
			return r;
		}

		/// <summary>
		/// A panel that drops onto the screen: the root carries the panel scripts, its board child
		/// moves between two points and holds the buttons; a blocker behind it catches stray taps.
		/// </summary>
		FallDown_Panel Panel(GameObject root, out Transform board, float boardW = 2.2f, float boardH = 1.5f)
		{
			FallDown_Panel p = root.AddComponent<FallDown_Panel>();
			GameObject b = B.Obj(root.name + "_Board", root.transform, 0f, 0f, 0f);
			B.Sprite(b, boardW, boardH);
			MovePointToPoint mover = b.AddComponent<MovePointToPoint>();
			mover.m_Point1 = B.Obj(root.name + "_Point_Off", camTr, 0f, 2.5f, 7f).transform;
			mover.m_Point2 = B.Obj(root.name + "_Point_On", camTr, 0f, 0f, 7f).transform;
			mover.f_move_time = 0.5f;
			mover.m_CurveX = B.Curve(0f, 0f, 1f, 0f);
			mover.m_CurveY = B.Curve(0f, 0f, 1f, 0f);
			mover.m_script_at_end = p;
			p.m_Mover = mover;
			GameObject blocker = B.Obj(root.name + "_Blocker", camTr, 0f, 0f, 7.5f);
			B.Box(blocker, 4f, 2.2f);
			p.m_Blocker = blocker;
			board = b.transform;
			// The board is laid out on screen, where its buttons and sliders measure themselves.
			root.transform.SetParent(camTr, false);
			root.transform.localPosition = new Vector3(0f, 0f, 7f);
			return p;
		}

		void BuildOptions()
		{
			GameObject g = B.Obj("Options");
			options = g.AddComponent<Options_manager>();
			options.m_Panel = Panel(g, out Transform board, 2f, 1.4f);
			options.m_Music_Slider = Slider("Music_Slider", board, 0.35f, "SetMusicVolume");
			options.m_Sound_Slider = Slider("Sound_Slider", board, 0f, "SetSoundVolume");
			options.m_Panel.m_childsButtons = new[]
			{
				B.Button("but_Site", board, -0.5f, -0.45f, options, "DradetecSite"),
				B.Button("but_Rate", board, 0f, -0.45f, options, "DradetecRate"),
				B.Button("but_Exit", board, 0.5f, -0.45f, options, "ExitGame"),
				B.Button("but_Close_Options", board, 0.85f, 0.55f, options, "Close"),
			};
		}

		/// <summary>A volume slider: drag along its bar; the value goes to the sound manager.</summary>
		SlideBar_Horizontal Slider(string name, Transform board, float y, string function)
		{
			GameObject g = B.Obj(name, board, 0f, y);
			SlideBar_Horizontal s = g.AddComponent<SlideBar_Horizontal>();
			s.activeZone = new Rect(0f, 0f, 1f, 1f);
			s.m_BoundsBar = B.Sprite(name + "_Bar", g.transform, 0f, 0f, 1.2f, 0.08f);
			s.m_Handler_tr = B.Obj(name + "_Handler", g.transform, 0.6f, 0f, -0.01f).transform;
			B.Sprite(s.m_Handler_tr.gameObject, 0.1f, 0.12f);
			s.n_Handler_On = B.Obj(name + "_Handler_On", s.m_Handler_tr);
			s.m_Icon_on = B.Obj(name + "_Icon_On", g.transform, -0.75f, 0f);
			s.m_Icon_off = B.Obj(name + "_Icon_Off", g.transform, -0.75f, 0f);
			s.m_Target_Script = sound;
			s.m_Function = function;
			return s;
		}

		void BuildShop()
		{
			GameObject g = B.Obj("Shop");
			shop = g.AddComponent<Shop_Panel>();
			shop.m_Panel = Panel(g, out Transform board, 2.6f, 1.6f);
			shop.but_Adv_5coins = B.Button("but_Adv_5coins", board, -0.9f, 0.3f, shop, "Buy5Coins");
			B.Button("but_1000coins", board, -0.3f, 0.3f, shop, "Buy1000Coins");
			B.Button("but_5000coins", board, 0.3f, 0.3f, shop, "Buy5000Coins");
			shop.but_NoAds = B.Button("but_NoAds", board, 0.9f, 0.3f, shop, "BuyNoAds");
			shop.but_Prophet = B.Button("but_Prophet", board, -0.5f, -0.3f, shop, "BuyProphet");
			shop.m_prophet_price_render = B.Text("Prophet_price", shop.but_Prophet.transform, 0f, -0.15f);
			shop.but_Allies = B.Button("but_Allies", board, 0.5f, -0.3f, shop, "BuyAllies");
			shop.m_allias_price_render = B.Text("Allies_price", shop.but_Allies.transform, 0f, -0.15f);
			ButtonBase close = B.Button("but_Close_Shop", board, 1.15f, 0.65f, shop, "ClosePanel");
			// The ad, no-ads, Prophet and allies buttons are switched by Shop_Panel from the saved state, not by the panel.
			shop.m_Panel.m_childsButtons = new[] { close, board.Find("but_1000coins").GetComponent<ButtonBase>(), board.Find("but_5000coins").GetComponent<ButtonBase>() };
			// The coin icons on the paid buttons pulse when the coins are too few.
			shop.m_Coin_Scalers = new[] { B.Pulse(B.Obj("Prophet_coin", shop.but_Prophet.transform, -0.1f, -0.15f)), B.Pulse(B.Obj("Allies_coin", shop.but_Allies.transform, -0.1f, -0.15f)) };
			// The dimming fader moves back between the screen and the shop.
			shop.fader_z_offset = 6.5f;
			ui.m_coin_manager.m_Button.m_gameObj_receiver_spawn = shop;
		}

		void BuildFingers()
		{
			GameObject g = B.Obj("Fingers_Manager", null, 0f, 0f, -3f);
			Fingers_Manager f = g.AddComponent<Fingers_Manager>();
			sm.m_Fingers_manager = f;

			// The tap finger pulses and plays its press frames; a tap anywhere ends it.
			GameObject touch = B.Obj("Finger_Touch", g.transform);
			SpriteRenderer tr = B.Sprite(touch, 0.2f, 0.3f, 95);
			f.m_Finger_Touch = touch.AddComponent<C_Finger>();
			f.m_Finger_Touch.activeZone = new Rect(0f, 0f, 1f, 1f);
			f.m_Finger_Touch.scaleCurve = B.Curve(0f, 1f, 0.5f, 0.8f, 1f, 1f);
			f.m_Finger_Touch.m_anim = touch.AddComponent<SpriteObjAnimation>();
			f.m_Finger_Touch.m_anim.m_render = tr;
			f.m_Finger_Touch.m_anim.m_Frames = new[] { B.Art("finger_up", 0.2f, 0.3f), B.Art("finger_down", 0.2f, 0.3f) };
			f.m_Finger_Touch.m_anim.f_Frame_time = 0.25f;

			// The slide finger presses, drags and lifts again; a swipe ends it.
			GameObject slide = B.Obj("Finger_Slide", g.transform);
			f.m_Finger_Slide = slide.AddComponent<C_FingerSlide>();
			f.m_Finger_Slide.activeZone = new Rect(0f, 0f, 1f, 1f);
			f.m_Finger_Slide.m_AutoDisable = true;
			f.m_Finger_Slide._fingerOff = FingerPose("Finger_Slide_Off", slide.transform, "finger_up");
			f.m_Finger_Slide._fingerOn = FingerPose("Finger_Slide_On", slide.transform, "finger_down");

			// The figure finger traces its points; a swipe along them ends it.
			GameObject figure = B.Obj("Finger_Figure", g.transform);
			f.m_Finger_Figure = figure.AddComponent<C_FingerFigure>();
			f.m_Finger_Figure.activeZone = new Rect(0f, 0f, 1f, 1f);
			f.m_Finger_Figure.m_BreakType = CGesture.EType.swipe;
			f.m_Finger_Figure._fingerOff = FingerPose("Finger_Figure_Off", figure.transform, "finger_up");
			f.m_Finger_Figure._fingerOn = FingerPose("Finger_Figure_On", figure.transform, "finger_down");
		}

		static GameObject FingerPose(string name, Transform parent, string art)
		{
			GameObject g = B.Obj(name, parent);
			B.Sprite(g, 0.2f, 0.3f, 95).sprite = B.Art(art, 0.2f, 0.3f);
			return g;
		}
	}
}
