/*
 * Shows the end-of-round panel for pause, win and lose, choosing which buttons appear and where,
 * and fills a kill summary from a list of destroyed enemies. FinalPanel sets the player's paused
 * flag, lays out the buttons and icon slots, then slides the FallDown_Panel in with this object as
 * master. Each button handler stores a stage in i_stage and slides the panel out. When the panel
 * reports back through Complite with false, that stage picks the follow-up; a report of true
 * starts the staggered pop-in of kill icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Final_Score_Panel : GameObj_Base {

	public static Final_Score_Panel insta;

	public FallDown_Panel	m_Panel;
	int	i_stage;
	/// <summary>
	/// The three components are alternative local y values, not a position: x when kills are shown,
	/// z when there are none, and y for Restart on a lose with no kills. With the defaults, buttons
	/// go to -0.08 with kills and 0.4 without.
	/// </summary>
	public Vector3			v_Button_Y_Pos=new Vector3 (-0.08f, -0.05f, 0.4f);
	public ButtonBase		but_AdvLife;
	public ButtonBase		but_ContinuePlay;
	public ButtonBase		but_Restart;
	public ButtonBase		but_ReturnToMap;
	/// <summary>
	/// The Return button's starting position, cached in Init so each layout starts from the same x
	/// and z.
	/// </summary>
	Vector3					v_defalt_Return_pos;

	public Shablon_Enemy_Panel[] m_Shablon_panels;

    public СShablonEnemy[] m_Shablons;

    /// <summary>
    /// Holds the slots filled by the last PlaceEnemyAicrafts call; Complite scales them in this
    /// order.
    /// </summary>
    List<Shablon_Enemy_Panel> m_panels_numbers = new List<Shablon_Enemy_Panel>();
	Vector3 v_need_scale;
	public override void Init (){
		base.Init ();
		insta = this;
		v_defalt_Return_pos = but_ReturnToMap.transform.localPosition;
		gameObject.SetActive (false);
	}

	public void FinalPanel(bool value, EFinalPanelState _state, List<CEnemyDestroyed> _enemyKilled){
		if (value) {
			Scene_Manager.insta.m_current_manager.m_Player.b_paused = true;
			// Hides every template slot first so icons from an earlier showing do not linger; the
			// chosen slots reappear when their TimeScale starts.
			for (int i = 0; i < m_Shablon_panels.Length; i++) {
				m_Shablon_panels [i].gameObject.SetActive (false);
			}
			m_panels_numbers.Clear ();
			if (_state != EFinalPanelState.pause) {
				but_ContinuePlay.Obj.SetActive (false);
				if (_state == EFinalPanelState.lose) {
					// PlaceEnemyAicrafts fills the icon slots and reports whether any enemy was
					// killed, so the button row sits lower under the icons and higher without
					// them.
					if (PlaceEnemyAicrafts (_enemyKilled)) {
						but_AdvLife.transf.localPosition 	= new Vector3 (but_AdvLife.transf.localPosition.x, v_Button_Y_Pos.x, but_AdvLife.transf.localPosition.z);
						but_Restart.transf.localPosition 	= new Vector3 (but_Restart.transf.localPosition.x, v_Button_Y_Pos.x, but_Restart.transf.localPosition.z);
						but_ReturnToMap.transf.localPosition= new Vector3 (v_defalt_Return_pos.x, v_Button_Y_Pos.x, v_defalt_Return_pos.z);
					} else {
						but_AdvLife.transf.localPosition 	= new Vector3 (but_AdvLife.transf.localPosition.x, v_Button_Y_Pos.z, but_AdvLife.transf.localPosition.z);
						but_Restart.transf.localPosition 	= new Vector3 (but_Restart.transf.localPosition.x, v_Button_Y_Pos.y, but_Restart.transf.localPosition.z);
						but_ReturnToMap.transf.localPosition= new Vector3 (v_defalt_Return_pos.x, v_Button_Y_Pos.z, v_defalt_Return_pos.z);
					}
					but_AdvLife.Obj.SetActive (true);
					but_Restart.Obj.SetActive (true);
					// The ad-life offer works once; after use the button stays visible but grayed
					// and inert.
					but_AdvLife.b_activated = !Global.button_Adv_Life_used;
					for (int i = 0; i < but_AdvLife.m_Spr_Renders.Length; i++) {
						but_AdvLife.m_Spr_Renders [i].color = Global.button_Adv_Life_used ? Color.gray : Color.white;
					}
				} else if (_state == EFinalPanelState.win) {
					if (PlaceEnemyAicrafts (_enemyKilled)) {
						// On a win only the Return button remains, and it takes Restart's x.
						but_ReturnToMap.transf.localPosition= new Vector3 (but_Restart.transf.localPosition.x, v_Button_Y_Pos.x, v_defalt_Return_pos.z);
					} else {
						but_ReturnToMap.transf.localPosition= new Vector3 (but_Restart.transf.localPosition.x, v_Button_Y_Pos.z, v_defalt_Return_pos.z);
					}
					but_AdvLife.Obj.SetActive (false);
					but_Restart.Obj.SetActive (false);
				}
				but_ContinuePlay.Obj.SetActive (false);
			} else {
				if (PlaceEnemyAicrafts (_enemyKilled)) {
					but_ContinuePlay.transf.localPosition= new Vector3 (but_ContinuePlay.transf.localPosition.x, v_Button_Y_Pos.x, but_ContinuePlay.transf.localPosition.z);
					but_ReturnToMap.transf.localPosition= new Vector3 (v_defalt_Return_pos.x, v_Button_Y_Pos.x, v_defalt_Return_pos.z);
				} else {
					but_ContinuePlay.transf.localPosition= new Vector3 (but_ContinuePlay.transf.localPosition.x, v_Button_Y_Pos.z, but_ContinuePlay.transf.localPosition.z);
					but_ReturnToMap.transf.localPosition= new Vector3 (v_defalt_Return_pos.x, v_Button_Y_Pos.z, v_defalt_Return_pos.z);
				}
				but_Restart.transf.localPosition 	= new Vector3 (but_Restart.transf.localPosition.x, v_Button_Y_Pos.x, but_Restart.transf.localPosition.z);
				but_AdvLife.Obj.SetActive (false);
				but_ContinuePlay.Obj.SetActive (true);
				but_Restart.Obj.SetActive (true);
			}
			SoundManager.insta.PlaySound (ESound.Panel_On_Screen);
			m_Panel.EnablePanel (this);
		} else {
			SoundManager.insta.PlaySound (ESound.Panel_Off_Screen);
			m_Panel.DisablePanel ();
		}
	}

	/// <summary>
	/// Counts the entries with a positive counter, finds the first template built for exactly that
	/// many, and fills its slots in list order with each enemy's sprite and count. For counters [3,
	/// 0, 2] the count is 2, so slot 0 shows "3" and slot 1 shows "2". If no template matches,
	/// nothing is placed, yet the result is still true. A template's _points must hold at least
	/// _count slots.
	/// </summary>
	bool PlaceEnemyAicrafts(List<CEnemyDestroyed> _enemyKilled){
		int _counter = 0;
		for (int i = 0; i < _enemyKilled.Count; i++) {
			if (_enemyKilled [i]._counter > 0)
				_counter++;
		}
		for (int i = 0; i < m_Shablons.Length; i++) {
			if (m_Shablons [i]._count == _counter) {
				v_need_scale = new Vector3 (m_Shablons [i]._scale, m_Shablons [i]._scale, m_Shablons [i]._scale);
				int _slot = 0;
				for (int e = 0; e < _enemyKilled.Count; e++) {
					if (_enemyKilled [e]._counter > 0) {
						// Enemy types whose enum name begins with 'B' get a half-size icon.
						bool _useShrink = _enemyKilled [e]._type.ToString () [0] == 'B';
						m_Shablons [i]._points [_slot]._render.transform.localScale = _useShrink ? new Vector3 (0.5f, 0.5f, 0.5f) : Vector3.one;				
						m_Shablons [i]._points [_slot]._render.sprite = Scene_Manager.insta.m_Enemy_manager.GetEnemyInfo (_enemyKilled [e]._type)._sprite;
						m_Shablons [i]._points [_slot]._text_counter.text = _enemyKilled [e]._counter.ToString ();
						m_panels_numbers.Add (m_Shablons [i]._points [_slot]);
						_slot++;
					}
				}
				break;
			}
		}
        return _counter != 0;
	}

	/// <summary>
	/// A false value means the panel has finished sliding out, and i_stage picks the follow-up: 0
	/// calls CheckBlock(false), 1 switches to m_Level_1, 2 switches from the current manager to
	/// m_Map_Selection, and 3 unpauses. i_stage keeps its value between showings.
	/// </summary>
	public override void Complite (bool _value){
		if (!_value) {
			if (i_stage == 0) {
				Scene_Manager.insta.m_current_manager.CheckBlock (false);
			} else if (i_stage == 1) {
				Scene_Manager.insta.m_fader.SetDefaultZ();
				Scene_Manager.insta.m_current_manager.BackButton ();
				Scene_Manager.insta.SwitchScene (Scene_Manager.insta.m_Level_1, Scene_Manager.insta.m_Level_1);
			} else if (i_stage == 2) {
				Scene_Manager.insta.m_fader.SetDefaultZ();
				Scene_Manager.insta.m_current_manager.BackButton ();
				Scene_Manager.insta.SwitchScene (Scene_Manager.insta.m_current_manager.gameObject, Scene_Manager.insta.m_Map_Selection);
			} else if (i_stage == 3) {
				Scene_Manager.insta.m_current_manager.UnPause ();
			}
		} else {
			if (m_panels_numbers.Count > 0)
				StartCoroutine ("IDelayShowEnemyKilled");
		}
	}

	IEnumerator IDelayShowEnemyKilled(){
		for (int i = 0; i < m_panels_numbers.Count; i++) {
			// Each slot grows to its template's scale, one every 0.15 s.
			m_panels_numbers [i]._timeScale.InitScale (v_need_scale);			
			m_panels_numbers [i]._timeScale.StartScale ();
			yield return new WaitForSeconds (0.15f);
		}
	}

	public void ContinuePlay(){
		i_stage = 3;
		SoundManager.insta.PlaySound (ESound.Panel_Off_Screen);
		m_Panel.DisablePanel ();
	}
	public void AdvertiseLife(){
		if (Global.button_Adv_Life_used){
			return;
		}
		Debug.LogError ("Get 1 life");
		// The reward call gets this object and the callback's name; AdvertiseLifeDone receives the
		// outcome.
		YManager.RewardShow (gameObject, "AdvertiseLifeDone", "rewardLife",string.Empty);
	}
    public void AdvertiseLifeDone(object[] _data) {
        Debug.LogError("AdvertiseLifeDone");
        // The first element's text must parse as a boolean; only true grants the life and closes
        // the panel.
        if (bool.Parse(_data[0].ToString())) {
            print("1 Life for advertise");
            Debug.LogError("AdvertiseLifeDone----");
            Scene_Manager.insta.m_Heart_progress_bar.AddHeart(1);
            i_stage = 0;
            Global.button_Adv_Life_used = true;
            but_AdvLife.b_activated = false;
            for (int i = 0; i < but_AdvLife.m_Spr_Renders.Length; i++) {
                but_AdvLife.m_Spr_Renders[i].color = Color.gray;
            }
            SoundManager.insta.PlaySound(ESound.Panel_Off_Screen);
            m_Panel.DisablePanel();
        }
    }
	public void Restart(){
		i_stage = 1;
		SoundManager.insta.PlaySound (ESound.Panel_Off_Screen);
		m_Panel.DisablePanel ();
	}
	public void Exit(){
		i_stage = 2;
		SoundManager.insta.PlaySound (ESound.Panel_Off_Screen);
		m_Panel.DisablePanel ();
	}
	/// <summary>
	/// Draws small wire spheres at the template slot positions when the object is selected in the
	/// editor.
	/// </summary>
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.cyan;
		for (int i = 0; i < m_Shablon_panels.Length; i++) {
			Gizmos.DrawWireSphere (m_Shablon_panels [i].transform.position, 0.025f);
		}
	}
}
