/*
 * Slides an object along x or y between an end position and its on-screen position, tracked by the
 * EState machine. Init records the placed position. Init_AtStart rebuilds both positions from the
 * anchors and m_Offset and stores them as local positions. GetOn and GetAway start the move
 * coroutines and call Complite on the linked objects. The state starts at none, so AtEndPos or
 * b_startAtEndPos must set Away before GetOn has any effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_Button_Move : GameObj_Base {

	public ButtonBase m_Button;
	public GameObj_Base[] m_GameObjects;
	public bool b_startAtEndPos = false;

	Vector3 screenPos;
	Vector3 endPos;

	public bool b_X = false;
	public bool b_Y = false;
	public bool b_disableAfterAway = true;

	public float f_On_Delay = 0.25f;
	public float f_Away_Delay = 0.25f;
	public Vector2 f_MoveTime = new Vector2(0.75f, 0.75f);
	public float f_dir = 1;

	public AnimationCurve anim_curve;
	public GameObject[] Object_disabled_at_start;

	Collider m_col;

	public enum EState {
		none,
		GetOn,
		On,
		GetAway,
		Away
	}

	EState e_State;

	public float f_time_moveOn_snd = 0.85f;
	bool b_snd_moveOn;
	public ESound a_On_sound = ESound.s_SideButton_On;
	public ESound a_Off_sound = ESound.s_SideButton_Off;
	public AudioClip a_On_sound_2;
	public AudioClip a_Off_sound_2;

	public override void Init () {
		// The guard makes repeated calls keep the first recorded screenPos.
		if (m_inited)
			return;
		// else
		base.Init ();
		screenPos = transf.position;

		m_col = GetComponent<Collider>();
	}

	public override void Init_AtStart () {
		base.Init_AtStart ();

				if (b_X) {
						// In x mode, m_Offset.x and m_Offset.y are offsets from the nearer anchor.
						// Example: a left anchor at -3 with offsets -1 and 0.5 gives end -4,
						// screen -2.5 and f_dir 1.5.
						if (m_Offset.x < 0) {
								endPos = new Vector3 (Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.x, screenPos.y, screenPos.z); 
				screenPos = new Vector3 (Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.y, screenPos.y, screenPos.z); 
								f_dir = screenPos.x - endPos.x;
						} else if (m_Offset.x > 0) {
				endPos = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + m_Offset.x, screenPos.y, screenPos.z); 
				screenPos = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + m_Offset.y, screenPos.y, screenPos.z); 
								f_dir = screenPos.x - endPos.x;
						}
				}

		if (b_Y) {
			// When set, m_Offset.z moves x inward from the right anchor (positive) or from the
			// left anchor (negative).
			if (m_Offset.z != 0){
				if (m_Offset.z > 0)
					screenPos.x = Scene_Manager.insta.m_AnchorRight.position.x - m_Offset.z; 
				else
					screenPos.x = Scene_Manager.insta.m_AnchorLeft.position.x - m_Offset.z; 



			}


			if (m_Offset.x > 0) {
				endPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.x, screenPos.z); 
				screenPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.y, screenPos.z); 
				f_dir = screenPos.y - endPos.y;
			} else if (m_Offset.x < 0) {
				endPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.x - 2, screenPos.z); 
				screenPos = new Vector3(screenPos.x, Scene_Manager.insta.m_AnchorCenterUp.position.y + m_Offset.y - 2, screenPos.z); 
				f_dir = screenPos.y - endPos.y;
			}
		}

		// Each position is set in world space and read back as a local one; the transform is left
		// at screenPos.
		transf.position = endPos;
		endPos = transf.localPosition;
		transf.position = screenPos;
		screenPos = transf.localPosition;

		e_State = EState.none;

		if (b_startAtEndPos){
			AtEndPos ();
		}
	}

	public void AtEndPos () {
		transf.localPosition = endPos;
		
		if (m_col != null)
			m_col.enabled = false;

		e_State = EState.Away;
	}

	public void GetOn ( bool _delay) {
		// Only an away or leaving object can come on; any other state ignores the call.
		if (e_State == EState.Away || e_State == EState.GetAway){
			// Coroutines need an active object, so an inactive one is activated, while an active
			// one has its running move stopped.
			if (!Obj.activeSelf)
				Obj.SetActive(true);
			else
				StopAllCoroutines();

			if (Object_disabled_at_start != null && Object_disabled_at_start.Length > 0){
				for (int i = 0; i < Object_disabled_at_start.Length; i ++ ){
					Object_disabled_at_start[i].SetActive(false);
				}
			}

			StartCoroutine(IMoveOn(_delay));

			if (m_GameObjects.Length > 0){
				for (int i = 0; i < m_GameObjects.Length; i ++ ){
					m_GameObjects[i].Complite(true);
				}
			}
		}
	}

	IEnumerator IMoveOn (bool _delay) {
		if (e_State == EState.Away)
			transf.localPosition = endPos;
		// A leaving or coming button waits where it was stopped.
		if (e_State == EState.GetAway)
			transf.localPosition = transf.localPosition;
		
		e_State = EState.GetOn;
		b_snd_moveOn = false;

		if (_delay)
			yield return new WaitForSeconds(f_On_Delay);

		// t advances by deltaTime/f_MoveTime.x, so the slide lasts about f_MoveTime.x seconds.
		// Adding f_dir to endPos reaches screenPos when the curve ends at 1.
		for (float t = 0F; t < 1F; t += Time.deltaTime / f_MoveTime.x ){
			if (b_X)
				transf.localPosition = endPos + new Vector3(anim_curve.Evaluate(t) * f_dir, 0, 0);
			else if (b_Y)
				transf.localPosition = endPos + new Vector3(0, anim_curve.Evaluate(t) * f_dir, 0);

			// The on sound plays once, when progress passes f_time_moveOn_snd, and never if the
			// loop ends first. ESound.none selects the AudioClip instead.
			if (!b_snd_moveOn && t >= f_time_moveOn_snd){
				b_snd_moveOn = true;

				if (a_On_sound != ESound.none){
					SoundManager.insta.PlaySound(a_On_sound);
				} else {
					SoundManager.insta.PlaySound(a_On_sound_2);
				}
			}

			yield return null;
		}

		// Snapping covers any shortfall left by the last frame's step.
		transf.localPosition = screenPos;
		e_State = EState.On;
		if (m_col != null)
			m_col.enabled = true;
	}

	public void GetAway ( bool _delay) {
		if (!Obj.activeSelf)
			return;
		// else
		if (e_State == EState.On || e_State == EState.GetOn){
			StopAllCoroutines();
			StartCoroutine(IMoveAway(_delay));
			
			if (m_GameObjects.Length > 0){
				for (int i = 0; i < m_GameObjects.Length; i ++ ){
					m_GameObjects[i].Complite(false);
				}
			}
		}
	}

	IEnumerator IMoveAway ( bool _delay) {
		// The collider goes off before the move, so the object cannot be pressed while it leaves.
		if (m_col != null)
			m_col.enabled = false;

		if (e_State == EState.On)
			transf.localPosition = screenPos;
		// A leaving or coming button waits where it was stopped.
		if (e_State == EState.GetOn)
			transf.localPosition = transf.localPosition;
		
		e_State = EState.GetAway;
		if (_delay)
			yield return new WaitForSeconds(f_Away_Delay);

		// Unlike the on sound, the off sound plays at the start of the slide.
		if (a_Off_sound != ESound.none){
			SoundManager.insta.PlaySound(a_Off_sound);
		} else {
			SoundManager.insta.PlaySound(a_Off_sound_2);
		}

		for (float t = 0F; t < 1F; t += Time.deltaTime / f_MoveTime.y ){
			if (b_X)
				transf.localPosition = screenPos + new Vector3(anim_curve.Evaluate(t) * -f_dir, 0, 0);
			else if (b_Y)
				transf.localPosition = screenPos + new Vector3(0, anim_curve.Evaluate(t) * -f_dir, 0);

			yield return null;
		}
		
		transf.localPosition = endPos;
		e_State = EState.Away;
		
		// GetOn reactivates an object that was deactivated here.
		if (b_disableAfterAway)
			Obj.SetActive(false);
	}

	public bool OnScreen (){
		// True only while the object rests at screenPos, as after IMoveOn finishes.
		return transf.localPosition == screenPos;
	}
}
