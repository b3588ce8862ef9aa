/*
 * Initialises the in-game UI buttons and panels, each a UI_Button_Move, by forwarding Init_AtStart
 * to every one of them.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.UI;

public class UI_Manager : GameObj_Base {

	public UI_Button_Move but_Options;

	public UI_Button_Move but_Garage;

	public UI_Button_Move but_Air;

	public UI_Button_Move but_EMP;

	public UI_Button_Move Level_Progress_Bar;

	public UI_Button_Move but_Pause;

	public UI_Button_Move but_BackToMenu;

	public UI_Button_Move m_coin_manager;

	public UI_Button_Move m_Hearts;

	public UI_Button_Move m_Joystick;

	public override void Init_AtStart () {
		but_Options.Init_AtStart();

		but_Garage.Init_AtStart();

		but_Air.Init_AtStart();

		but_EMP.Init_AtStart();

		Level_Progress_Bar.Init_AtStart();

		m_coin_manager.Init_AtStart();

		but_Pause.Init_AtStart();

		but_BackToMenu.Init_AtStart();

		m_Hearts.Init_AtStart();

		m_Joystick.Init_AtStart();
	}

	/// <summary>
	/// Runs the base Init, then forces the UI object active.
	/// </summary>
	public override void Init() {
		base.Init();
		gameObject.SetActive(true);
	}
}
