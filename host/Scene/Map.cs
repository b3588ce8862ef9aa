using UnityEngine;

namespace Host
{
	/// <summary>The map of islands and its start panel.</summary>
	public partial class World
	{
		public Map_Selection_Manager map;

		void BuildMap()
		{
			map = Screen<Map_Selection_Manager>("m_Map_Selection");
			sm.m_Map_Selection = map.gameObject;
			sm.m_Map_Select_manager = map;
			map.m_Previous_GameManager = sm.m_MainMenu;
			map.m_Camera_tr = camTr;
		}
	}
}
