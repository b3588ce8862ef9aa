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
			garage.m_BG = B.Sprite("Garage_BG", garage.transform, 0.154f, 0f, 3.8f, 2f).transform;
			GameObject plane = B.Obj("Garage_Aircraft", garage.transform, 0f, -0.1f, -0.5f);
			garage.m_Aircraft = plane.AddComponent<Harrier_Menu>();
			Harrier_Menu h = garage.m_Aircraft;
			h.m_Button = B.Button(plane, garage, "StartGame", 0.6f, 0.4f);
			h.m_AirRender = B.Sprite("Garage_Air", plane.transform, 0f, 0f, 0.6f, 0.4f);
			h.m_AirRender_Shadow = B.Sprite("Garage_Air_Shadow", plane.transform, 0.05f, -0.1f, 0.6f, 0.4f);
			h.m_AirSprites = AirSprites();
			h.m_Fly_On_X = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_On_Y = B.Curve(0f, -1.5f, 1f, -0.1f);
			h.m_Fly_On_Angle = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_On_Scale = B.Curve(0f, 0.5f, 1f, 1f);
			h.m_Fly_Away_X = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_Away_Y = B.Curve(0f, -0.1f, 1f, 1.8f);
			h.m_Fly_Away_Angle = B.Curve(0f, 0f, 1f, 0f);
			h.m_Fly_Away_Scale = B.Curve(0f, 1f, 1f, 0.5f);
			h.f_Fly_On_time = 1.2f;
			garage.m_Lamp_Renders = new[] { B.Sprite("Lamp_1", garage.transform, -1f, 0.8f, 0.2f, 0.2f), B.Sprite("Lamp_2", garage.transform, 1f, 0.8f, 0.2f, 0.2f) };
			garage.a_GeneratorSound = B.Clip("garage_generator", 3f);
			BuildBuyMenu();
		}

		void BuildBuyMenu()
		{
			GameObject g = B.Obj("Aicrafts_buy_menu");
			buyMenu = g.AddComponent<Aicrafts_buy_menu>();
			buyMenu.m_Panel = Panel(g, out Transform board, 3f, 1.8f);
		}
	}
}
