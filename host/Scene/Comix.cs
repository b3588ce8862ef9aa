using UnityEngine;

namespace Host
{
	/// <summary>The comic shown before the first map.</summary>
	public partial class World
	{
		public Comix_Manager comix;

		void BuildComix()
		{
			comix = Screen<Comix_Manager>("m_Comix");
			sm.m_Comix = comix.gameObject;
			sm.m_Comix_manager = comix;
			comix.m_Previous_GameManager = sm.m_MainMenu;
			comix.m_Button_Next = B.Button("but_Comix_Next", comix.transform, 1.4f, -0.75f, comix, "Next");
		}
	}
}
