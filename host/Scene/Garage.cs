using UnityEngine;

namespace Host
{
	/// <summary>The garage screen and the aircraft buy menu.</summary>
	public partial class World
	{
		public Garage_Manager garage;
		public Aicrafts_buy_menu buyMenu;

		void BuildGarage()
		{
			garage = Screen<Garage_Manager>("m_Garage");
			sm.m_Garage = garage.gameObject;
			sm.m_Garage_manager = garage;
			garage.m_Previous_GameManager = sm.m_MainMenu;
			// Opened from the menu as a screen of its own: its buttons come on and the garage button opens the buy menu.
			garage.b_SwitchScene = false;
			garage.m_BG = B.Sprite("Garage_BG", garage.transform, 0.154f, 0f, 3.8f, 2f).transform;
			Harrier_Menu h = garage.m_Aircraft = Plane("Garage_Aircraft", garage, 0f);
			h.m_Fly_On_X = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_On_Y = B.Curve(0f, -1.5f, 1f, -0.1f);
			h.m_Fly_On_Angle = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_On_Scale = B.Curve(0f, 0.5f, 1f, 1f);
			h.m_Fly_Away_X = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_Away_Y = B.Curve(0f, -0.1f, 1f, 1.8f);
			h.m_Fly_Away_Angle = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_Away_Scale = B.Curve(0f, 1f, 1f, 0.5f);
			h.f_Fly_On_time = 1.2f;
			h.m_FlyOn_sound = B.Clip("garage_plane_in", 1.2f);
			garage.m_Lamp_Renders = new[] { B.Sprite("Lamp_1", garage.transform, -1f, 0.8f, 0.2f, 0.2f), B.Sprite("Lamp_2", garage.transform, 1f, 0.8f, 0.2f, 0.2f) };
			garage.a_GeneratorSound = B.Clip("garage_generator", 3f);
			garage.a_UpgradeSounds = new[] { B.Clip("upgrade_1", 0.5f), B.Clip("upgrade_2", 0.5f), B.Clip("upgrade_3", 0.5f) };
			BuildBuyMenu();
		}

		/// <summary>
		/// The buy menu: a board of five aircraft rows slides in from the left; then the upgrade
		/// panel slides out of it to the right on a spring, with sparks, holding the six upgrade bars.
		/// </summary>
		void BuildBuyMenu()
		{
			GameObject g = B.Obj("Aicrafts_buy_menu");
			buyMenu = g.AddComponent<Aicrafts_buy_menu>();
			FallDown_Panel p = buyMenu.m_Panel = Panel(g, out Transform board, 1.5f, 1.8f);
			// Init pins the off point to the left anchor plus m_Offset.x.
			buyMenu.m_Offset = new Vector3(-1.2f, 0f, 0f);
			// In depth (nearest first): the shop, the coin counter that opens it, this board, its
			// blocker, then the side buttons it keeps from being pressed.
			g.transform.localPosition = new Vector3(0f, 0f, 7.7f);
			p.m_Mover.m_Point1.localPosition = p.m_Mover.m_Point2.localPosition = new Vector3(-0.95f, 0f, 7.7f);
			p.m_Blocker.transform.localPosition = new Vector3(0f, 0f, 7.9f);
			ui.m_coin_manager.transform.localPosition += new Vector3(0f, 0f, -0.4f);
			buyMenu.m_AccessColor = Color.green;
			buyMenu.a_UpgradeSounds = garage.a_UpgradeSounds;

			int n = System.Enum.GetValues(typeof(EAircraftType)).Length;
			buyMenu.m_Aircraft_used = new GameObject[n];
			buyMenu.m_Aircraft_used_buy = new TextMesh[n];
			buyMenu.m_Aircraft_cost = new TextMesh[n];
			buyMenu.m_buy_buttons = new ButtonBase[n];
			ButtonBase[] childs = new ButtonBase[n * 2 + 1];
			for (int i = 0; i < n; i++)
			{
				float y = 0.64f - 0.32f * i;
				// The aircraft's picture previews it (and hops up); the button beside it buys or equips it.
				ButtonBase pic = B.Button("but_Air_" + (i + 1), board, -0.35f, y, buyMenu, "SelectAir", B.Prm(i), 0.5f, 0.28f);
				Garage_Aircraft air = B.Add<Garage_Aircraft>(B.Obj("Air_" + (i + 1), board, -0.35f, y, -0.01f));
				air.m_Type = (EAircraftType)i;
				air.m_Render = B.Sprite(air.gameObject, 0.45f, 0.25f);
				air.m_Mover = air.gameObject.AddComponent<MovePointToPoint>();
				air.m_Mover.m_Point1 = B.Obj("Air_" + (i + 1) + "_Low", board, -0.35f, y - 0.06f, -0.01f).transform;
				air.m_Mover.m_Point2 = B.Obj("Air_" + (i + 1) + "_Up", board, -0.35f, y, -0.01f).transform;
				air.m_Mover.f_move_time = 0.2f;
				pic.m_gameObj_receiver_spawn = air;
				buyMenu.m_buy_buttons[i] = B.Button("but_Buy_" + (i + 1), board, 0.4f, y + 0.04f, buyMenu, "BuyUse", B.Prm(i), 0.4f, 0.18f);
				buyMenu.m_Aircraft_used_buy[i] = B.Text("Used_Buy_" + (i + 1), buyMenu.m_buy_buttons[i].transform, 0f, 0f);
				buyMenu.m_Aircraft_cost[i] = B.Text("Cost_" + (i + 1), board, 0.4f, y - 0.1f);
				buyMenu.m_Aircraft_used[i] = B.Sprite("Used_" + (i + 1), board, -0.68f, y, 0.08f, 0.08f).gameObject;
				childs[i * 2] = pic;
				childs[i * 2 + 1] = buyMenu.m_buy_buttons[i];
			}
			ButtonBase close = B.Button("but_Close_Garage", board, 0.62f, 0.8f, buyMenu, "Close", 0.2f, 0.2f);
			buyMenu.m_CloseButton = close.gameObject;
			childs[n * 2] = close;
			p.m_childsButtons = childs;

			// The upgrade panel: hidden behind the board, it slides out to the right.
			GameObject sub = B.Obj("Upgrade_SubPanel", board, 0f, 0f, 0.05f);
			B.Sprite(sub, 1.7f, 1.6f);
			MovePointToPoint m = buyMenu.m_UpgradeSubPanel_Mover = sub.AddComponent<MovePointToPoint>();
			m.m_Point1 = B.Obj("SubPanel_In", board, 0f, 0f, 0.05f).transform;
			m.m_Point2 = B.Obj("SubPanel_Out", board, 1.75f, 0f, 0.05f).transform;
			m.f_move_time = 0.5f;
			m.m_script_at_end = buyMenu;
			buyMenu.m_Spring_middle = B.Sprite("Spring", board, 0.75f, 0f, 1f, 0.1f).transform;
			buyMenu.m_Spring_middle.localPosition += new Vector3(0f, 0f, 0.02f);
			buyMenu.m_Spring_endPoint = B.Obj("Spring_End", sub.transform, -0.85f, 0f).transform;
			GameObject sparks = B.Obj("Sparks", board, 0.8f, 0f, -0.02f);
			buyMenu.m_Sparks = sparks;
			buyMenu.m_Sparks_PS = sparks.AddComponent<ParticleSystem>();
			Random_Rotation spin = sparks.AddComponent<Random_Rotation>();
			spin.m_Offset = new Vector3(0f, 360f, 0f);
			buyMenu.m_For_Init = new GameObj_Base[] { spin };

			EUpgrade[] stats = { EUpgrade._FirePower, EUpgrade._FireSpeed, EUpgrade._Armor, EUpgrade._Magnet, EUpgrade._Speed, EUpgrade._Rocket };
			buyMenu.m_UpgradeBars = new Upgrade_Bar[stats.Length];
			buyMenu.m_upgrade_buttons = new GameObject[stats.Length];
			for (int i = 0; i < stats.Length; i++)
			{
				Upgrade_Bar u = buyMenu.m_UpgradeBars[i] = B.Add<Upgrade_Bar>("Upgrade" + stats[i], sub.transform, -0.1f, 0.3f - 0.2f * i);
				u.e_Upgrade = stats[i];
				u.m_AccessColor = buyMenu.m_AccessColor;
				u.m_Bars = new SpriteRenderer[10];
				u.m_Bars_max = new GameObject[10];
				for (int k = 0; k < 10; k++)
				{
					u.m_Bars_max[k] = B.Sprite("Frame" + stats[i] + "_" + k, u.transform, -0.45f + 0.1f * k, 0f, 0.09f, 0.12f).gameObject;
					u.m_Bars[k] = B.Sprite("Bar" + stats[i] + "_" + k, u.m_Bars_max[k].transform, 0f, 0f, 0.07f, 0.1f);
				}
				u.m_Button = B.Button("but_Up" + stats[i], u.transform, 0.72f, 0f, buyMenu, "BuyUpgrade", B.Prm(0, stats[i]), 0.25f, 0.16f);
				u.m_Button_text = B.Text("Up_Text" + stats[i], u.m_Button.transform, 0f, 0f, "+");
				u.m_Cost_text = B.Text("Up_Cost" + stats[i], u.m_Button.transform, 0f, -0.06f);
				buyMenu.m_upgrade_buttons[i] = u.m_Button.gameObject;
			}
		}
	}
}
