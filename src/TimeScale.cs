/*
 * Animates local scale with a curve: each enabled axis is the base scale times the curve value,
 * over m_TimeScale seconds. The StartScale overloads pick the curve and duration, set the first
 * frame and start ScalingTransf. At the end, ScalingTransf can disable the object, notify
 * callbacks when the curve ends on 0 or 1, and restart itself to loop. Play resets the loop
 * counter; Stop asks a running loop to end after its current pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeScale : GameObj_Base {
	public float			m_TimeScale = 0.25f;
	private float	currentScale;
	public 	AnimationCurve	m_curve;					
	public 	AnimationCurve	m_curve2;					
	public bool		b_X_axis=true,		b_Y_axis=true,		b_Z_axis=true;
	float f_timescale_default;
	public bool		m_AutoDisable;
	public bool		m_Loop;
	public int i_LoopCount_Disable;
		int i_Loop_count;
		bool b_worked;
		bool b_need_stop;
	public bool b_DisableObjAfterLoop=true;
	/// <summary>
	/// v_inited_Scale is the base that curve values multiply; InitScale replaces it for the next
	/// start.
	/// </summary>
	Vector3 v_Current_Scale, v_inited_Scale;
		bool b_main_curve;

    public bool b_use_only_at_Close = true;
	public GameObj_Base 	m_GameObj_at_start;
	public GameObj_Base 	m_GameObj_at_end;
	public Game_Manager 	m_GameManager_at_end;
	private bool b_send;
    public ESound a_StartSound;

    public override void Init (){
		base.Init ();
		v_inited_Scale = transf.localScale;
		b_worked = false;
		b_need_stop = false;
		b_main_curve = true;
		f_timescale_default = m_TimeScale;
	}
	public void Play(){
		i_Loop_count = 0;
		StartScale ();
	}
	public void Stop(){
		if (b_worked) {
			b_need_stop = true;
		}
	}
	public void Stop_Immediately(){
		StopAllCoroutines ();
	}
	public void InitScale(Vector3 _scale){
		v_inited_Scale = _scale;
	}
	public void NewTime(float _newTime){
		m_TimeScale = _newTime;
		// Sets both the current and the default duration, so later restarts keep the new time.
		f_timescale_default = m_TimeScale;
	}
	public void StartScale(){
		m_TimeScale = f_timescale_default;
		b_main_curve = true;
		b_worked = true;
		b_send = false;
		i_Loop_count = 0;
		v_Current_Scale = v_inited_Scale;
		currentScale=m_curve.Evaluate(0);
		// Example: base (2,2,2), a curve start of 0.5 and the Z axis off give (1,1,2).
		transform.localScale = new Vector3((b_X_axis? currentScale : 1)*v_Current_Scale.x, (b_Y_axis? currentScale : 1)*v_Current_Scale.y, (b_Z_axis? currentScale : 1)*v_Current_Scale.z);
		gameObject.SetActive(true);
		if(gameObject.activeSelf&&gameObject.activeInHierarchy)
			StartCoroutine(ScalingTransf (m_curve));
	}

	/// <summary>
	/// Unlike StartScale(), this keeps i_Loop_count and b_send, which lets the loop count its
	/// passes.
	/// </summary>
	public void StartScale(bool _mainCurve){
		m_TimeScale = f_timescale_default;
		b_main_curve = _mainCurve;
		b_worked = true;
		v_Current_Scale = v_inited_Scale;
		currentScale= _mainCurve? m_curve.Evaluate (0) : m_curve2.Evaluate (0);
		transform.localScale = new Vector3((b_X_axis? currentScale : 1)*v_Current_Scale.x, (b_Y_axis? currentScale : 1)*v_Current_Scale.y, (b_Z_axis? currentScale : 1)*v_Current_Scale.z);
		gameObject.SetActive(true);
		if(gameObject.activeSelf&&gameObject.activeInHierarchy)
			StartCoroutine(ScalingTransf (_mainCurve? m_curve : m_curve2));
	}
	public void StartScale(bool _mainCurve, float _timescale){
		// The given duration lasts one pass; a loop restart goes through StartScale(bool), which
		// restores the default.
		m_TimeScale = _timescale;
		b_main_curve = _mainCurve;
		b_worked = true;
		v_Current_Scale = v_inited_Scale;
		currentScale= _mainCurve? m_curve.Evaluate (0) : m_curve2.Evaluate (0);
		transform.localScale = new Vector3((b_X_axis? currentScale : 1)*v_Current_Scale.x, (b_Y_axis? currentScale : 1)*v_Current_Scale.y, (b_Z_axis? currentScale : 1)*v_Current_Scale.z);
		gameObject.SetActive(true);
		if(gameObject.activeSelf&&gameObject.activeInHierarchy)
			StartCoroutine(ScalingTransf (_mainCurve? m_curve : m_curve2));
	}
	IEnumerator ScalingTransf (AnimationCurve _curve ) {
        if (a_StartSound != ESound.none)
            SoundManager.insta.PlaySound(a_StartSound);

        // Shows the unscaled base before the first curve frame.
        transf.localScale = v_Current_Scale;
		for(float t=0; t<1; t+=Time.deltaTime/m_TimeScale) {
			currentScale = _curve.Evaluate (t);
			transf.localScale = new Vector3((b_X_axis? currentScale : 1)*v_Current_Scale.x, (b_Y_axis? currentScale : 1)*v_Current_Scale.y, (b_Z_axis? currentScale : 1)*v_Current_Scale.z);
			yield return null;
		}
		
		// Evaluated at exactly 1 because the loop stops short of it.
		currentScale = _curve.Evaluate (1);
		transf.localScale = new Vector3((b_X_axis? currentScale : 1)*v_Current_Scale.x, (b_Y_axis? currentScale : 1)*v_Current_Scale.y, (b_Z_axis? currentScale : 1)*v_Current_Scale.z);

		if (m_AutoDisable && currentScale == 0) {
			// Callbacks fire for the second curve, or for either curve when b_use_only_at_Close is
			// off; b_send prevents a second notice below.
			if(b_use_only_at_Close && !b_main_curve || !b_use_only_at_Close){// use script only at close
			if(m_GameObj_at_end!=null)
				m_GameObj_at_end.Complite ();
				if(m_GameManager_at_end != null)
					m_GameManager_at_end.Complite (Global.str_TimeScale, true);
				b_send = true;
			}
			gameObject.SetActive (false);
		}
		// A curve ending on exactly 1 counts as fully open and notifies m_GameObj_at_start.
		if (currentScale == 1 && m_GameObj_at_start != null) {
			m_GameObj_at_start.Complite ();
		}
		if (m_Loop && !b_need_stop) {
			// A zero i_LoopCount_Disable loops until Stop; otherwise the object stops after that many
			// passes.
			if (i_LoopCount_Disable == 0) {
				StartScale (b_main_curve);
			} else {
				i_Loop_count++;
				if (i_Loop_count < i_LoopCount_Disable) {
					// Restarting through StartScale(bool) keeps i_Loop_count, which only Play and
					// StartScale() reset.
					StartScale (b_main_curve);
				} else {
					b_need_stop = true;
					if (b_DisableObjAfterLoop) {
						gameObject.SetActive (false);
					} else {
						transf.localScale = v_inited_Scale;
					}
				}
			}
		}
		if (!m_AutoDisable && !m_Loop) {
			if(b_use_only_at_Close && !b_main_curve || !b_use_only_at_Close){// use script only at close
				if(!b_send){
					if(m_GameObj_at_end!=null)
						m_GameObj_at_end.Complite ();
					if(m_GameManager_at_end != null)
						m_GameManager_at_end.Complite (Global.str_TimeScale, false);
				}
			}
		}
		// A stop request ends here and marks the scaler idle, so Stop has no effect until the next
		// start.
		if (b_need_stop) {
            b_need_stop = false;
            b_worked = false;
        }
	}
	public override void Touched (){
		Play ();
	}
}
