/*
 * Slides an object in local space between its starting position and that position plus m_Offset,
 * optionally adding curve values to x and y. Spawn places it at the start of the chosen direction
 * and runs the coroutine. b_ToStartPos picks whether it travels back to the cached start or out to
 * the offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePosOffset_Local : GameObj_Base {
	public float f_move_time=1;					
	public float f_delay;					
    Vector3 v_init_pos;
    Vector3 v_offset_pos;
    public bool b_use_X;
	public AnimationCurve 	a_curve_X;
	public bool b_use_Y;
	public AnimationCurve 	a_curve_Y;
	public bool b_ToStartPos = true;

    public override void Init() {
        base.Init();
        v_init_pos = transf.localPosition;
        // Both ends are cached once, so a later change to m_Offset takes effect only after Init
        // runs again.
        v_offset_pos = v_init_pos + m_Offset;
    }

    public override void Spawn (){
		transf.localPosition = b_ToStartPos ? v_offset_pos : v_init_pos;
		if (!Obj.activeSelf)
			Obj.SetActive (true);
		if (Obj.activeInHierarchy)
			StartCoroutine ("I_Move");
	}

	IEnumerator I_Move (){
		yield return new WaitForSeconds (f_delay);
		float t=0;
		Vector3 tPos=transf.localPosition;
		while(t<1){
			if (b_ToStartPos) {
				tPos = Vector3.Lerp (v_offset_pos, v_init_pos, t);
			} else {
				tPos = Vector3.Lerp (v_init_pos, v_offset_pos, t);			
			}
			if (b_use_X) {
				// The curve values are added as raw local units; unlike MovePointToPoint, no scale
				// factor is applied.
				tPos += new Vector3 (a_curve_X.Evaluate (t), 0, 0);
			}
			if (b_use_Y) {
				tPos += new Vector3 (0, a_curve_Y.Evaluate (t), 0);
			}
			transf.localPosition = tPos;
			yield return null;
			t += Time.deltaTime / f_move_time;
		}
		// Snaps to the exact end, since t stops short of 1.
		transf.localPosition = b_ToStartPos ? v_init_pos : v_offset_pos;
	}
}
