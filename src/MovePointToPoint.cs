/*
 * Moves an object from one transform's position to another's over f_move_time, with optional curve
 * offsets on x and y. The Play and PlayY overloads set the endpoints, time and curve flags, snap
 * to the first point and start I_Move. I_Move lerps, snaps to the end, notifies m_script_at_end
 * and can then deactivate the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePointToPoint : GameObj_Base {
	public Transform	 	m_Point1;
	public Transform	 	m_Point2;
	public bool				b_nearestZ;
	float f_nearestZ;

	public float			f_move_time=1;
	public float 			f_time_delay;
	public bool b_use_X_curve;
	public bool b_use_Y_curve;
	public AnimationCurve 	m_CurveX;
	public float 			f_curveX_koef = 0.1f;
	public AnimationCurve 	m_CurveY;
	public float 			f_curveY_koef = 0.1f;
	public GameObj_Base		m_script_at_end;
	/// <summary>
	/// Normalized progress of the current move, from 0 to 1.
	/// </summary>
	[HideInInspector]
	public float t = 0;
	public bool b_AutoDisable;
    public ESound a_StartSound;
    public ESound a_EndSound;

    #region in out
    public void Play(Transform _point1, Transform _point2, bool _from1, float _time, bool _useX){
		m_Point1 = _point1;
		m_Point2 = _point2;
		f_move_time = _time;
		Play (_from1, _useX);
	}
	public void Play(Transform _point1, Transform _point2, bool _from1, bool _useX){
		m_Point1 = _point1;
		m_Point2 = _point2;
		Play (_from1, _useX);
	}
		
	public void Play(bool from1to2, bool _useX){
		b_use_X_curve = _useX;
		transf.position = m_Point1.position;
		if(!Obj.activeSelf)
			Obj.SetActive(true);
		if(Obj.activeInHierarchy)
			StartCoroutine("I_Move", from1to2);
	}

	public void Play(bool from1to2){
		Play (from1to2, b_use_X_curve);
	}

	public void PlayY(bool from1to2){
		transf.position = m_Point1.position;
		if(!Obj.activeSelf)
			Obj.SetActive(true);
		if (Obj.activeInHierarchy)
			StartCoroutine ("I_Move", from1to2);
	}
	/// <summary>
	/// Unlike the other overloads, this one does not activate the object, so it moves only if it is
	/// already active.
	/// </summary>
	public void PlayY(bool from1to2, bool _useY){
		b_use_Y_curve = _useY;
		transf.position = m_Point1.position;
		if (Obj.activeInHierarchy)
			StartCoroutine ("I_Move", from1to2);
	}
    #endregion

    IEnumerator I_Move (bool from1to2){
		if (f_time_delay != 0) {
			yield return new WaitForSeconds (f_time_delay);
		}
        if (a_StartSound != ESound.none)
            SoundManager.insta.PlaySound(a_StartSound);
        Vector3 pos_to;
		Vector3 pos_from;
		if (from1to2) {
			pos_from = m_Point1.position;
			pos_to = m_Point2.position;
		} else {
			pos_from = m_Point2.position;
			pos_to = m_Point1.position;
		}
		if (b_nearestZ) {
			// Both ends take the smaller z: Point1.z 2 and Point2.z -1 put both at -1.
			f_nearestZ = m_Point1.position.z < m_Point2.position.z ? m_Point1.position.z : m_Point2.position.z;
			pos_from.z = f_nearestZ;
			pos_to.z = f_nearestZ;
		}
		t=0;
		while(t<1){
			transf.position = Vector3.Lerp (pos_from + m_Offset, pos_to + m_Offset, t);	
            if (b_use_X_curve) {
				// The curve value times its factor is added on top; a value of 1 with factor 0.1
				// shifts x by 0.1.
				transf.position = transf.position + new Vector3 (m_CurveX.Evaluate (t) * f_curveX_koef, 0, 0);
			}
			if (b_use_Y_curve) {
				transf.position = transf.position + new Vector3 (0, m_CurveY.Evaluate (t) * f_curveY_koef, 0);
			}
			yield return null;
			// t grows after each frame, so a 0.5 s move at 60 fps takes about 30 frames. The loop
			// stops short of 1, hence the snap below.
			t += Time.deltaTime / f_move_time;
		}
		transf.position = pos_to + m_Offset;
        if (a_EndSound != ESound.none)
            SoundManager.insta.PlaySound(a_EndSound);
        if (m_script_at_end != null)
			m_script_at_end.Complite ();
		if (b_AutoDisable) {
			Obj.SetActive (false);
		} 
	}

	void OnDisable(){
		// Deactivating the object cancels a move in progress, so m_script_at_end is not called.
		StopAllCoroutines ();
	}

	public void Stop(){
		StopAllCoroutines ();
	}
}
