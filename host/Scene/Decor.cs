using UnityEngine;

namespace Host
{
	/// <summary>
	/// What moves, blinks or scrolls on each screen: the sea, clouds, ship, sun and windmill of the
	/// menu, the generator, lamps and hangar of the garage, the crystal, waves and gold cart of the
	/// map, the star of the comic, the clouds and lift of the level, and what hangs on the UI.
	/// </summary>
	public partial class World
	{
		public xCorrection menuWindmill;

		void BuildDecor()
		{
			MenuDecor(menu.transform);
			GarageDecor(garage.transform);
			MapDecor(map.transform);
			ComixDecor(comix.transform);
			LevelDecor(level.transform);
			UIDecor();
		}

		void MenuDecor(Transform root)
		{
			// The sea scrolls its texture; its mesh draws on the background layer.
			MeshRenderer sea = Quad("Menu_Sea", root, 0f, -0.8f, 3.6f, 0.4f);
			UVscroll scroll = sea.gameObject.AddComponent<UVscroll>();
			scroll.m_MeshRender = sea;
			scroll.scrollSpeedX = 0.05f;
			scroll.scrollSpeedY = 0f;
			MeshRenderSortLayer sort = sea.gameObject.AddComponent<MeshRenderSortLayer>();
			sort.m_render = sea;
			sort.m_layer = "Background";
			sort.m_sortLayer = 1;

			SinYMove cloud = Decor<SinYMove>("Menu_Cloud", root, -1.2f, 0.7f, 0.5f, 0.25f);
			cloud.b_AutoStart = true;
			cloud.m_Offset = new Vector3(0f, 0.04f, 0f);
			cloud.ySpeed = 1.5f;
			cloud.v_StartAngle = new Vector2(0f, 3f);

			// The ship sails to and fro; its smoke follows a little behind.
			SinMove ship = Decor<SinMove>("Menu_Ship", root, -0.8f, -0.7f, 0.3f, 0.15f);
			ship.b_AutoStart = true;
			ship.m_Offset = new Vector3(0.3f, 0f, 0f);
			ship.ySpeed = 0.4f;
			Follower_LocalPos smoke = Decor<Follower_LocalPos>("Menu_Ship_Smoke", root, -0.85f, -0.6f, 0.1f, 0.1f);
			smoke.b_AutoStart = true;
			smoke.m_Offset = new Vector3(0.3f, 0.02f, 0f);
			smoke.f_LerpSpeed = 3f;
			ship.m_Follower = smoke;

			// The sun's rays sway; its lens lines stretch with them.
			SinRotate2 sun = Decor<SinRotate2>("Menu_Sun", root, 1.3f, 0.7f, 0.4f, 0.4f);
			sun.b_Autostart = true;
			sun.zAmpl = 8f;
			sun.zSpeed = 1.15f;
			Lines_Lens lens = B.Add<Lines_Lens>("Menu_Sun_Lens", root, 1.3f, 0.7f, -0.06f);
			lens.m_Line_front = B.Sprite("Lens_Line_Front", lens.transform, 0f, 0f, 0.02f, 0.6f).transform;
			lens.m_Line_back_1 = B.Sprite("Lens_Line_Back_1", lens.transform, -0.05f, 0f, 0.02f, 0.5f).transform;
			lens.m_Line_back_2 = B.Sprite("Lens_Line_Back_2", lens.transform, 0.05f, 0f, 0.02f, 0.5f).transform;
			sun.m_Follower = lens;

			SinColorChanger star = Decor<SinColorChanger>("Menu_Star", root, -0.4f, 0.8f, 0.05f, 0.05f);
			star.m_render = star.GetComponent<SpriteRenderer>();
			star.b_Autostart = true;

			// The windmill stands at the right edge: on narrower screens it moves in with it.
			GameObject mill = B.Obj("Menu_Windmill", root, 1.55f, -0.35f, -0.2f);
			B.Sprite(mill, 0.15f, 0.4f);
			menuWindmill = mill.AddComponent<xCorrection>();
			menuWindmill.useAspectScale = true;
			Rotate_Obj blades = Decor<Rotate_Obj>("Menu_Windmill_Blades", mill.transform, 0f, 0.2f, 0.3f, 0.3f);
			blades.m_Offset = new Vector3(0f, 0f, -2f);

			// A wingman waits beside the menu plane; when the plane is tapped it flies a lap and parks again.
			MovePosOffset_Local wingman = Decor<MovePosOffset_Local>("Menu_Wingman", root, -1.1f, -0.25f, 0.3f, 0.2f);
			wingman.f_move_time = 1.2f;
			wingman.f_delay = 0.2f;
			wingman.b_use_X = wingman.b_use_Y = true;
			wingman.a_curve_X = B.Curve(0f, 0f, 0.5f, 0.6f, 1f, 0f);
			wingman.a_curve_Y = B.Curve(0f, 0f, 0.25f, 0.2f, 0.5f, 0.3f, 0.75f, 0.2f, 1f, 0f);
			menu.m_Harrier.m_Button.m_gameObj_receiver_spawn = wingman;
		}

		void GarageDecor(Transform root)
		{
			Shake_local generator = Decor<Shake_local>("Garage_Generator", root, -1.45f, -0.7f, 0.3f, 0.3f);
			generator.b_Autostart = true;
			generator.i_shake_count = 0;
			generator.v_X_range = new Vector2(0.003f, 0.008f);
			generator.v_Y_range = new Vector2(0.003f, 0.008f);
			generator.m_shake_curve = B.Line();

			SinColorBlinkers lamps = B.Add<SinColorBlinkers>("Garage_Warning_Lamps", root, 0.15f, 0.9f, -0.1f);
			lamps.m_render = new[] { B.Sprite("Warning_Lamp_1", lamps.transform, -0.4f, 0f, 0.08f, 0.08f), B.Sprite("Warning_Lamp_2", lamps.transform, 0.4f, 0f, 0.08f, 0.08f) };
			lamps.b_Autostart = true;
			lamps.m_Color1 = Color.white;
			lamps.m_Color2 = Color.red;
			lamps.m_Color3 = Color.yellow;
			lamps.f_ColorSpeed = 180f;

			// Tapping the hangar sign swings it and rolls a plane out of the hangar.
			GameObject hangar = B.Obj("Garage_Hangar_Plane", root, 1.2f, -0.55f, -0.2f);
			Garage_Aircraft plane = hangar.AddComponent<Garage_Aircraft>();
			plane.m_Type = EAircraftType.Aircraft_2;
			plane.m_Render = B.Sprite(hangar, 0.3f, 0.2f);
			plane.m_Mover = hangar.AddComponent<MovePointToPoint>();
			plane.m_Mover.m_Point1 = B.Obj("Garage_Hangar_Door", root, 1.2f, -1.3f, -0.2f).transform;
			plane.m_Mover.m_Point2 = B.Obj("Garage_Hangar_Stand", root, 1.2f, -0.55f, -0.2f).transform;
			plane.m_Mover.f_move_time = 1.5f;
			hangar.SetActive(false);
			ButtonBase sign = B.Button("Garage_Hangar_Sign", root, 1.2f, 0.55f, null, "Play", 0.3f, 0.15f);
			SinRotate swing = sign.gameObject.AddComponent<SinRotate>();
			swing.zAmplAngle = 10f;
			swing.f_work_time = 1.5f;
			swing.f_work_angle = 720f;
			sign.m_receiver = swing;
			sign.m_gameObj_receiver_spawn = plane;
		}

		void MapDecor(Transform root)
		{
			// The crystal bobs; at the top of each bob it flashes and sparkles, its star twitching.
			SinMove crystal = Decor<SinMove>("Map_Crystal", root, -1.3f, 0.5f, 0.12f, 0.2f);
			crystal.b_AutoStart = true;
			crystal.b_SystemTimer = true;
			crystal.m_Offset = new Vector3(0f, 0.05f, 0f);
			crystal.ySpeed = 2f;
			Crystal_Shine shine = B.Add<Crystal_Shine>("Map_Crystal_Shine", crystal.transform);
			shine.m_Blinker = Decor<SinColorBlinker>("Map_Crystal_Glow", shine.transform, 0f, 0f, 0.16f, 0.24f);
			shine.m_Blinker.m_render = shine.m_Blinker.GetComponent<SpriteRenderer>();
			shine.m_Blinker.m_Color1 = Color.white;
			shine.m_Blinker.m_Color2 = Color.cyan;
			shine.m_Blinker.f_ColorSpeed = 720f;
			shine.m_Blinker.i_disableBlinkCounter = 1;
			shine.m_PS = B.Add<ParticleSystem>("Map_Crystal_Sparkle", shine.transform);
			shine.m_PS.playOnAwake = false;
			crystal.m_Follower = shine;
			Random_Rotation star = Decor<Random_Rotation>("Map_Crystal_Star", crystal.transform, 0.05f, 0.1f, 0.08f, 0.08f);
			star.m_Offset = new Vector3(0f, 360f, 0f);
			star.f_delay = 0.15f;

			Wave_back wave = B.Add<Wave_back>("Map_Wave", root, 0.8f, -0.6f, -0.05f);
			wave.m_Wave_render = B.Sprite("Map_Wave_Crest", wave.transform, 0f, 0f, 0.4f, 0.05f);
			wave.m_Wave = wave.m_Wave_render.transform;
			wave.m_Offset = new Vector3(0f, -0.03f, 0f);
			wave.ySpeed = 60f;
			wave.v_StartAngle = new Vector2(0f, 180f);
			wave.m_Alfa = B.Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
			wave.b_AutoStart = true;

			// The cart runs empty one way and back with gold, resting two seconds at each end.
			Cart_with_Gold cart = Decor<Cart_with_Gold>("Map_Cart", root, -0.5f, -0.3f, 0.15f, 0.1f);
			cart.m_Gold = B.Sprite("Map_Cart_Gold", cart.transform, 0f, 0.06f, 0.12f, 0.05f).gameObject;
			cart.m_Mover = cart.gameObject.AddComponent<MovePointToPoint>();
			cart.m_Mover.m_Point1 = B.Obj("Map_Cart_Mine", root, -0.5f, -0.3f, -0.1f).transform;
			cart.m_Mover.m_Point2 = B.Obj("Map_Cart_Port", root, 0.3f, -0.3f, -0.1f).transform;
			cart.m_Mover.f_move_time = 2f;
			cart.m_Mover.m_script_at_end = cart;
		}

		void ComixDecor(Transform root)
		{
			Random_Rotation boom = Decor<Random_Rotation>("Comix_Boom_Star", root, 1.2f, 0.6f, 0.3f, 0.3f);
			boom.m_Offset = new Vector3(0f, 360f, 0f);
			boom.f_delay = 0.12f;
		}

		void LevelDecor(Transform root)
		{
			// Clouds drift over the level and come round again past the player's field.
			Cloud_Mass_Mover clouds = B.Add<Cloud_Mass_Mover>("Level_Clouds", root, 0f, 0f, -1f);
			clouds.m_Clouds = new[] { Cloud(clouds, -3f, 2f), Cloud(clouds, 1f, -1f), Cloud(clouds, 4f, 2.5f) };
			clouds.f_move_speed = new Vector3(0.15f, 0.02f, 0f);

			// The lift goes down and up on its rope; at the top the turtle walks out and back.
			Lift_With_Turtle lift = B.Add<Lift_With_Turtle>("Level_Lift", root, -2.5f, 1.5f, -0.05f);
			lift.m_Tros_tr = B.Sprite("Lift_Rope", lift.transform, 0f, 0f, 0.02f, 0.2f).transform;
			lift.v_Tros_Scale_Y = new Vector2(1f, 4f);
			lift.m_Lift_tr = B.Sprite("Lift_Cabin", lift.transform, 0f, -0.2f, 0.2f, 0.15f).transform;
			lift.v_Tros_Pos_Y = new Vector2(-0.2f, -0.8f);
			lift.m_turtle2_start_point = B.Obj("Turtle_Start", lift.m_Lift_tr).transform;
			lift.m_turtle2_end_point = B.Obj("Turtle_End", lift.transform, 0.5f, -0.2f).transform;
			lift.m_Turtle = B.Obj("Turtle", lift.transform).transform;
			lift.m_Turtle_1 = B.Sprite("Turtle_1", lift.m_Turtle, 0f, 0f, 0.1f, 0.06f).gameObject;
			lift.m_Turtle_2 = B.Sprite("Turtle_2", lift.m_Turtle, 0f, 0f, 0.1f, 0.06f).gameObject;
			lift.v_Down_Timer = new Vector2(1.5f, 1f);
			lift.v_Turtle2_Timer = new Vector2(1.5f, 0.5f);

			// A popup that scales in over the level; nothing in the scripts opens it, so it only takes the screen's reset.
			GameObject popup = B.Obj("Level_Popup", root, 0f, 0f, -2f);
			Popup_Panel_game panel = popup.AddComponent<Popup_Panel_game>();
			panel.m_TimeScale = B.Pulse(B.Sprite("Level_Popup_Board", popup.transform, 0f, 0f, 1.6f, 1f).gameObject, 0.3f, 1.1f);
			panel.m_Manager = level;
			// A marker that glides between two points when told to; nothing in the scripts tells it.
			MovePosToPos marker = Decor<MovePosToPos>("Level_Marker", root, 0f, 0f, 0.1f, 0.1f);
			marker.b_AutoDisable = true;

			// Each aircraft notices enemies coming into view, for its nearest target.
			foreach (CAircraft a in aircrafts.m_Aircrafts)
			{
				GameObject d = B.Obj("Enemy_Detector", a._Player_Aircraft.transform);
				d.AddComponent<Player_Enemy_Detector>().player_script = a._Player_Aircraft;
				CircleCollider2D c = d.AddComponent<CircleCollider2D>();
				c.radius = 1.5f;
				c.isTrigger = true;
			}
		}

		/// <summary>The UI's hanging parts: a rope holds the progress bar, a lamp lights the garage sign.</summary>
		void UIDecor()
		{
			UI_Button_Move bar = ui.Level_Progress_Bar;
			MeshRenderer rope = Quad("Progress_Bar_Rope", ui.transform, bar.transform.localPosition.x, 1f, 0.02f, 0.1f);
			rope.GetComponent<MeshFilter>().sharedMesh.vertices = new[] { new Vector3(-0.01f, 0f, 0f), new Vector3(0.01f, 0f, 0f), new Vector3(-0.01f, -0.1f, 0f), new Vector3(0.01f, -0.1f, 0f) };
			Stretch_Sprite stretch = rope.gameObject.AddComponent<Stretch_Sprite>();
			stretch.m_MeshFilter = rope.GetComponent<MeshFilter>();
			stretch.m_vertex = stretch.m_MeshFilter.sharedMesh.vertices;
			stretch.b_2 = stretch.b_3 = true;
			stretch.m_TargetHeight = bar.transform;
			stretch.f_Active_Time = 1f;
			bar.m_GameObjects = Append(bar.m_GameObjects, stretch);

			UI_Button_Move garageButton = ui.but_Garage;
			Lightbulb_script lamp = B.Add<Lightbulb_script>("Garage_Sign_Lamp", garageButton.transform, 0f, 0.12f, -0.01f);
			lamp.m_LightBulb = B.Sprite("Garage_Sign_Light", lamp.transform, 0f, 0f, 0.06f, 0.06f).gameObject;
			lamp.m_LightBulb.SetActive(false);
			garageButton.m_GameObjects = Append(garageButton.m_GameObjects, lamp);
		}

		static T Decor<T>(string name, Transform parent, float x, float y, float w, float h) where T : Component
		{
			GameObject g = B.Obj(name, parent, x, y, -0.1f);
			B.Sprite(g, w, h);
			return g.AddComponent<T>();
		}

		static Transform Cloud(Cloud_Mass_Mover m, float x, float y) => B.Sprite("Level_Cloud", m.transform, x, y, 1f, 0.5f).transform;

		/// <summary>A flat mesh of w by h: four corners, two triangles.</summary>
		static MeshRenderer Quad(string name, Transform parent, float x, float y, float w, float h)
		{
			GameObject g = B.Obj(name, parent, x, y, -0.05f);
			Mesh m = new Mesh();
			m.vertices = new[] { new Vector3(-w / 2, h / 2, 0f), new Vector3(w / 2, h / 2, 0f), new Vector3(-w / 2, -h / 2, 0f), new Vector3(w / 2, -h / 2, 0f) };
			m.uv = new[] { new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(0f, 0f), new Vector2(1f, 0f) };
			m.triangles = new[] { 0, 1, 2, 2, 1, 3 };
			m.RecalculateBounds();
			g.AddComponent<MeshFilter>().sharedMesh = m;
			return g.AddComponent<MeshRenderer>();
		}

		static GameObj_Base[] Append(GameObj_Base[] list, GameObj_Base item)
		{
			GameObj_Base[] r = new GameObj_Base[(list?.Length ?? 0) + 1];
			list?.CopyTo(r, 0);
			r[r.Length - 1] = item;
			return r;
		}
	}
}
