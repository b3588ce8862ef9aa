/*
 * Builds the level's end panel: four buttons registered as the panel's child buttons, then seven
 * rows of tally slots on its board, where row n holds n slots. Each slot is stored both in its row
 * and in one flat list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>The level's pause, loss and win panel, with a row of kill tallies for each number of enemy types killed.</summary>
	public partial class World
	{
		public Final_Score_Panel finalPanel;

		void BuildFinalPanel()
		{
			GameObject g = B.Obj("Final_Score_Panel");
			finalPanel = g.AddComponent<Final_Score_Panel>();
			Final_Score_Panel f = finalPanel;
			f.m_Panel = Panel(g, out Transform board, 2.4f, 1.6f);
			f.but_ContinuePlay = B.Button("but_ContinuePlay", board, -0.55f, -0.05f, f, "ContinuePlay");
			// Sits at the same spot as the continue button.
			f.but_AdvLife = B.Button("but_AdvLife", board, -0.55f, -0.05f, f, "AdvertiseLife");
			f.but_Restart = B.Button("but_Restart", board, 0f, -0.05f, f, "Restart");
			f.but_ReturnToMap = B.Button("but_ReturnToMap", board, 0.55f, -0.05f, f, "Exit");
			f.m_Panel.m_childsButtons = new[] { f.but_ContinuePlay, f.but_AdvLife, f.but_Restart, f.but_ReturnToMap };

			const int rows = 7;
			List<Shablon_Enemy_Panel> all = new List<Shablon_Enemy_Panel>();
			f.m_Shablons = new СShablonEnemy[rows];
			for (int n = 1; n <= rows; n++)
			{
				СShablonEnemy row = new СShablonEnemy { _count = n, _scale = 0.85f, _points = new Shablon_Enemy_Panel[n] };
				for (int k = 0; k < n; k++)
				{
					// Centres row n around x = 0 in 0.3 steps; for n = 3, k = 0, 1, 2 gives x =
					// -0.3, 0, 0.3.
					GameObject slot = B.Obj("Tally_" + n + "_" + (k + 1), board, (k - (n - 1) * 0.5f) * 0.3f, 0.4f, -0.01f);
					Shablon_Enemy_Panel s = slot.AddComponent<Shablon_Enemy_Panel>();
					s._render = B.Sprite(slot, 0.2f, 0.2f, 5);
					s._text_counter = B.Text("Tally_Count", slot.transform, 0f, -0.15f);
					s._timeScale = B.Pulse(slot, 0.25f, 1.2f);
					s._timeScale.m_curve = B.Curve(0f, 0f, 0.7f, 1.2f, 1f, 1f);
					row._points[k] = s;
					all.Add(s);
				}
				// The row with n slots is stored at index n - 1.
				f.m_Shablons[n - 1] = row;
			}
			f.m_Shablon_panels = all.ToArray();
		}
	}
}
