using UnityEngine;

namespace Host
{
	/// <summary>The map of islands and its start panel.</summary>
	public partial class World
	{
		public Map_Selection_Manager map;

		/// <summary>The islands lie left to right, this far apart; the map sprite reaches past the first and the last.</summary>
		const float IslandStep = 1.1f;

		void BuildMap()
		{
			map = Screen<Map_Selection_Manager>("m_Map_Selection");
			sm.m_Map_Selection = map.gameObject;
			sm.m_Map_Select_manager = map;
			map.m_Previous_GameManager = sm.m_MainMenu;
			map.m_Camera_tr = camTr;
			// A swipe's x in pixels, times this, moves the camera in units.
			map.f_Camera_Speed = 0.001f;
			map.boundsMapSprite = B.Sprite("Map_BG", map.transform, IslandStep * 4.5f, 0f, IslandStep * 9f + 3.6f, 2f);
			map.a_OpenIsland_Magik = B.Clip("map_open_island", 1f);

			map.m_Island_Levels = new Map_Island[10];
			for (int i = 0; i < map.m_Island_Levels.Length; i++) map.m_Island_Levels[i] = Island(i);

			// The plane enters from below the first island and circles the island it flies to.
			map.m_Aircraft_start_point = B.Obj("Map_Aircraft_Start", map.transform, -0.2f, -1.3f, -0.3f).transform;
			GameObject plane = B.Obj("Map_Aircraft", map.transform, -0.2f, -1.3f, -0.3f);
			Map_Island_Aircraft a = plane.AddComponent<Map_Island_Aircraft>();
			map.m_Aircraft = a;
			a.activeZone = new Rect(0f, 0f, 1f, 1f);
			a.m_SpawnPoint = map.m_Aircraft_start_point;
			a.m_SprRender = B.Sprite("Map_Aircraft_Art", plane.transform, 0f, 0f, 0.2f, 0.15f);
			a.m_AirSprites = AirSprites();
			a.curve_new_Target = B.Line();
			a.m_fly_sound = B.Clip("map_plane_loop", 2f);
			SphereCollider body = plane.AddComponent<SphereCollider>();
			body.radius = 0.06f;
			body.isTrigger = true;

			BuildStartPanel();
		}

		/// <summary>An island: its button (the tap chooses it), the collider the plane meets, and the smoke that hides it until it is open.</summary>
		Map_Island Island(int i)
		{
			GameObject g = B.Obj("Island_" + (i + 1), map.transform, i * IslandStep, i % 2 == 0 ? -0.2f : 0.25f);
			ButtonBase b = B.Button(g, map, "Island_Select", 0.5f, 0.4f);
			b.m_send_params = true;
			b.m_params = B.Prm(i);
			g.tag = "GameController";
			BoxCollider c = g.GetComponent<BoxCollider>();
			// Deep enough to meet the plane flying above it.
			c.size = new Vector3(0.5f, 0.4f, 1f);
			Map_Island island = g.AddComponent<Map_Island>();
			island.m_Level = (ELevel)i;
			island.m_Collider = c;
			island.m_Smoke = new ParticleSystem[2];
			for (int s = 0; s < 2; s++)
			{
				ParticleSystem p = B.Add<ParticleSystem>("Smoke_" + (i + 1) + "_" + (s + 1), g.transform, s * 0.2f - 0.1f, 0f, -0.2f);
				ParticleSystem.MainModule m = p.main;
				m.maxParticles = 40;
				island.m_Smoke[s] = p;
			}
			return island;
		}

		/// <summary>The panel before a level: play, the Air and EMP strikes with their prices, close.</summary>
		void BuildStartPanel()
		{
			GameObject g = B.Obj("StartGame_Panel");
			StartGame_Panel p = g.AddComponent<StartGame_Panel>();
			map.m_StartGame_panel = p;
			p.m_Panel = Panel(g, out Transform board, 2.4f, 1.5f);
			// It stays in front of the fader, which blocks the map behind it while it is shown.
			g.transform.localPosition = new Vector3(0f, 0f, 0.5f);
			p.m_Panel.m_Mover.m_Point1.localPosition = new Vector3(0f, 2.5f, 0.5f);
			p.m_Panel.m_Mover.m_Point2.localPosition = new Vector3(0f, 0f, 0.5f);
			p.m_Panel.m_Blocker.transform.localPosition = new Vector3(0f, 0f, 0.6f);

			ButtonBase play = B.Button("but_Play", board, 0f, -0.4f, map, "StartGame", 0.5f, 0.3f);
			TimeScale pulse = B.Pulse(play.gameObject, 0.8f, 1.1f);
			pulse.m_Loop = true;
			p.m_Play_button = pulse;
			map.m_Play_button = pulse;
			map.but_Air = B.Button("but_Buy_Air", board, -0.5f, 0.2f, map, "Buy_Imba", B.Prm(0, EUpgrade.imba_Air), 0.4f, 0.4f);
			map.m_Air_Price = B.Text("Air_Price", map.but_Air.transform, 0f, -0.28f);
			map.but_EMP = B.Button("but_Buy_EMP", board, 0.5f, 0.2f, map, "Buy_Imba", B.Prm(0, EUpgrade.imba_EMP), 0.4f, 0.4f);
			map.m_EMP_Price = B.Text("EMP_Price", map.but_EMP.transform, 0f, -0.28f);
			ButtonBase close = B.Button("but_Close_Start", board, 1.05f, 0.6f, map, "ClosePopUp");
			p.m_Panel.m_childsButtons = new[] { play, map.but_Air, map.but_EMP, close };
		}

		/// <summary>What the Air and EMP strikes cost before each island's level; the upgrade cost table lives on Aircrafts_manager.</summary>
		void BuildStrikeCosts()
		{
			CUpgradeCost[] costs = aircrafts.m_UpgradeCosts;
			System.Array.Resize(ref costs, costs.Length + 2);
			costs[costs.Length - 2] = new CUpgradeCost { _name = "imba_Air", _upgrade_type = EUpgrade.imba_Air, _costs = new[] { 30, 45, 60, 80, 100, 130, 160, 200, 250, 300 } };
			costs[costs.Length - 1] = new CUpgradeCost { _name = "imba_EMP", _upgrade_type = EUpgrade.imba_EMP, _costs = new[] { 50, 70, 90, 120, 150, 190, 230, 280, 340, 400 } };
			aircrafts.m_UpgradeCosts = costs;
		}
	}
}
