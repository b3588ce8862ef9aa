/*
 * Lerps an object in world space between two given positions over f_move_time, then calls
 * m_script_at_end and can deactivate itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePosToPos : GameObj_Base {
	private Vector3 				m_Pos_start;
	private Vector3 				m_Pos_end;
	public float					f_move_time=2;
	public bool 					b_AutoDisable;
	//scripts
	public GameObj_Base				m_script_at_end;

	public void Play(Vector3 _point1, Vector3 _point2){
		// Both z values become m_Offset.z: Play((1,2,5),(3,4,7)) with m_Offset.z -1 runs from
		// (1,2,-1) to (3,4,-1).
		_point1.z = m_Offset.z;
		m_Pos_start = _point1;
		_point2.z = m_Offset.z;
		m_Pos_end = _point2;
		transf.position = m_Pos_start;
		if(!Obj.activeSelf)
			Obj.SetActive(true);
		if (Obj.activeInHierarchy)
			StartCoroutine ("I_Move");
	}

	IEnumerator I_Move (){
		for(float t=0; t<1; t+=Time.deltaTime/f_move_time) {
			transf.position = Vector3.Lerp (m_Pos_start, m_Pos_end, t);	
			yield return null;
		}
		transf.position = m_Pos_end;

		if(m_script_at_end!=null)
			m_script_at_end.Complite ();
		if (b_AutoDisable) {
			Obj.SetActive (false);
		} 
	}
}
