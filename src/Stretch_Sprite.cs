/*
 * Stretches chosen corners of a mesh so they reach a target height. Init gives the object its own
 * mesh copy and saves its vertices as defaults. Complite can restore those defaults, and it opens
 * a window of f_Active_Time seconds through IStickHeight. During that window LateUpdate moves the
 * flagged vertices and writes them back to the mesh.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Stretch_Sprite : GameObj_Base {
	public bool b_load = false;
	public bool b_default = false;
	public bool b_def_from_vertex = false;
	public bool b_height = false;

	public MeshFilter m_MeshFilter;

	public Vector3[] m_vertex;
	Vector3[] m_vertex_default;

	public bool b_0;
	public bool b_1;
	public bool b_2;
	public bool b_3;

	public bool b_StickHeight = true;
	public Transform m_TargetHeight;
	public float f_TargetHeight = -1;
	public float f_HeightOffset;
	public float f_Active_Time = 1;
	
	public override void Init () {
		base.Init();

		// Copying keeps vertex edits from changing the mesh asset that other renderers share.
		m_MeshFilter.sharedMesh = UnityEngine.Object.Instantiate(m_MeshFilter.sharedMesh);

		m_vertex_default = new Vector3[m_MeshFilter.sharedMesh.vertices.Length];

		for (int i = 0; i < m_MeshFilter.sharedMesh.vertices.Length; i ++ ){
			m_vertex_default[i] = new Vector3(m_MeshFilter.sharedMesh.vertices[i].x, m_MeshFilter.sharedMesh.vertices[i].y, m_MeshFilter.sharedMesh.vertices[i].z);
		}
	}

	public override void Complite (bool _value){
		if (_value){
			m_vertex = new Vector3[m_vertex_default.Length];

			for (int i = 0; i < m_vertex_default.Length; i ++ ){
				m_vertex[i] = new Vector3(m_vertex_default[i].x, m_vertex_default[i].y, m_vertex_default[i].z);
			}

			// m_vertex is first filled here, so Complite(true) must run before LateUpdate writes
			// to it.
			m_MeshFilter.sharedMesh.vertices = m_vertex;
			m_MeshFilter.sharedMesh.RecalculateBounds();
		}

		StopCoroutine ("IStickHeight");
		StartCoroutine ("IStickHeight");
	}

	 void LateUpdate () {
		if (m_enabled){
			if (b_StickHeight){
				if (m_TargetHeight != null)
					f_TargetHeight = m_TargetHeight.position.y;

				// Converts the target to local units: a target of 2, a position of 0.5 and a scale
				// of 1.5 give newY = 1.
				float newY = (f_TargetHeight - transform.position.y) / transform.localScale.y;

				// b_0 to b_3 choose which of the first four vertices follow the target; the others
				// keep their values.
				if (b_0)
					m_vertex[0] = new Vector3(m_vertex_default[0].x, newY + f_HeightOffset, m_vertex_default[0].z);
				if (b_1)
					m_vertex[1] = new Vector3(m_vertex_default[1].x, newY + f_HeightOffset, m_vertex_default[1].z);
				if (b_2)
					m_vertex[2] = new Vector3(m_vertex_default[2].x, newY + f_HeightOffset, m_vertex_default[2].z);
				if (b_3)
					m_vertex[3] = new Vector3(m_vertex_default[3].x, newY + f_HeightOffset, m_vertex_default[3].z);
			}

			m_MeshFilter.sharedMesh.vertices = m_vertex;
		}
	}

	/// <summary>
	/// Complite stops this coroutine before restarting it, so each call restarts the window instead
	/// of stacking timers.
	/// </summary>
	IEnumerator IStickHeight (){
		m_enabled = true;
		yield return new WaitForSeconds(f_Active_Time);
		m_enabled = false;	
	}

	void OnDrawGizmos() {
		if (m_vertex != null && m_vertex.Length > 0) {
			for (int i = 0; i < m_vertex.Length; i ++ ){
				Gizmos.color = Color.Lerp(Color.green, Color.red, ((float)i / (float)m_vertex.Length));

				// The spheres use position and scale but ignore rotation, and their color runs
				// from green to red by vertex index.
				Gizmos.DrawSphere(transform.position + new Vector3(m_vertex[i].x * transform.localScale.x, m_vertex[i].y * transform.localScale.y, 0), 0.02f);
			}
		}
	}
}
