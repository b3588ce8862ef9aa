/*
 * Stage-based progress bar. Add_Stage stores cumulative thresholds, and Verify_progress adds to a
 * running total and finds the first stage not yet passed. IUpdateProgress then scales the bar's x
 * to that point over 0.2 seconds, with each stage taking f_stage_offset of width.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Level_Aircraft_Bar : GameObj_Base
{
    public Transform progress_bar;
    public List<int> m_stages = new List<int>();
	public float f_stage_offset = 1f;

    int i_current_value;
	
	public override void Init()
	{
		base.Init();
		Init_Bars();
	}
	
	public override void Init_AtStart()
	{
		Init_Bars();
		Obj.SetActive(false);
	}
	
	void Init_Bars()
	{
		progress_bar.localScale = new Vector3(0, 1, 1);
		m_stages.Clear();
	}
	
	public void Add_Stage(int _value)
	{
		if (m_stages.Count == 0)
		{
			m_stages.Add(_value);
		}
		else
		{
			// Thresholds are cumulative: adding 10 then 20 stores 10 and 30.
			m_stages.Add(m_stages[m_stages.Count - 1] + _value);
		}
	}
	
	public void StartProgressBar()
	{
		i_current_value = 0;
		Scene_Manager.insta.m_UI_manager.Level_Progress_Bar.GetOn(false);
	}
	
	public void Verify_progress(int _value)
	{
		i_current_value += _value;
		// A total above the last threshold leaves the bar where it is.
		for (int i = 0; i < m_stages.Count; i++)
		{
			if (i_current_value <= m_stages[i])
			{
				if (Obj.activeInHierarchy)
					StartCoroutine(IUpdateProgress(i));
				break;
			}
		}
	}
	
	IEnumerator IUpdateProgress(int _stage)
	{
		// prms
		Vector3 scale1 = progress_bar.localScale;
		// With stages 10 and 30 and a total of 15, stage 1 is chosen and the fraction is (15 - 10)
		// / 20 = 0.25; with offset 1 the bar goes to x = 1.25.
		float _fraction = (_stage == 0) ? (float)i_current_value / m_stages[_stage] : 
									(float)(i_current_value - m_stages[_stage - 1]) / (m_stages[_stage] - m_stages[_stage - 1]);
		Vector3 scale2 = new Vector3(_stage * f_stage_offset + f_stage_offset * _fraction, progress_bar.localScale.y, progress_bar.localScale.z);
		
		for (float t = 0; t < 1f; t += Find.dt / 0.2f)
		{
			progress_bar.localScale = Vector3.Lerp(scale1, scale2, t);
			yield return null;
		}
		progress_bar.localScale = scale2;
	}
}
