/*
 * Small health bar that follows a master transform and fades in when its value changes, stays
 * visible for f_TimeToHide seconds, then fades out. i_stage tracks where it is in that cycle so
 * SetValue can restart or reverse it. m_enabled lets LateUpdate follow the master only while the
 * bar is showing or fading.
 */
using UnityEngine;
using System.Collections;

public class HealthBarMini : GameObj_Base
{
	public Transform m_Master;
	public Transform m_LifeBar;
	public SpriteRenderer[] m_SpriteRenders;

	public float f_TimeToHide = 3f;
	public float f_TimeHide = 0.5f;

	Vector3 m_add_offset;
	float f_Alfa = 1f;

	[HideInInspector]
	public float f_value = 1;

	float f_Full_Bar_Xscale;

	WaitForSeconds w_wait;

	public override void Init()
	{
		base.Init();
		// Full-health width; SetValue scales it by the value.
		f_Full_Bar_Xscale = m_LifeBar.localScale.x;
		// Cached once, since f_TimeToHide is read only here.
		w_wait = new WaitForSeconds(f_TimeToHide);
	}

	public void Spawn(Transform _master, Vector3 _offset)
	{
		m_Master = _master;
		m_add_offset = _offset;
		m_LifeBar.localScale = new Vector3(f_Full_Bar_Xscale, m_LifeBar.localScale.y, m_LifeBar.localScale.z);
		transf.position = m_Master.position + m_Offset + m_add_offset;
		m_enabled = false;
		f_Alfa = 0;
		f_value = 1;
		SetAlfaToRenders();
		Obj.SetActive(true);
	}

	public void SetValue(float _value)
	{
		f_value = _value;
		// The value is a 0 to 1 fraction of full health: 0.5 halves the width.
		m_LifeBar.localScale = new Vector3(f_Full_Bar_Xscale * _value, m_LifeBar.localScale.y, m_LifeBar.localScale.z);

		// UnHiding
		if (i_stage == 0 && Obj.activeInHierarchy)
			StartCoroutine("IUnHide");
		// While the bar is shown, restart the hide delay so it stays up for the full delay after
		// the latest change.
		if (i_stage == 1)
		{
			StopCoroutine("IDelayedHide");
			if (Obj.activeInHierarchy)
				StartCoroutine("IDelayedHide");
		}
		// While the bar is fading out, cancel the fade and fade back in from the current alpha.
		if (i_stage == 2)
		{
			StopCoroutine("IDelayedHide");
			if (Obj.activeInHierarchy)
				StartCoroutine("IUnHide");
		}
	}

	void LateUpdate()
	{
		if (m_enabled)
			transf.position = m_Master.position + m_Offset + m_add_offset;
	}

	void SetAlfaToRenders()
	{
		for (int i = 0; i < m_SpriteRenders.Length; i++)
		{
			Color c = m_SpriteRenders[i].color;
			c.a = f_Alfa;
			m_SpriteRenders[i].color = c;
		}
	}

	/// <summary>
	/// 0 hidden, 10 fading in, 1 shown until the hide delay ends, 2 fading out.
	/// </summary>
	int i_stage = 0;
	IEnumerator IDelayedHide()
	{
		i_stage = 1;
		m_enabled = true;
		yield return w_wait;
		i_stage = 2;

		// Hiding
		for (float t = 0; t < 1; t += Find.dt / f_TimeHide)
		{
			f_Alfa = Mathf.Lerp(1, 0, t);
			SetAlfaToRenders();
			yield return null;
		}
		f_Alfa = 0;
		SetAlfaToRenders();
		i_stage = 0;
		m_enabled = false;
	}

	public void ForceHide() { StopCoroutine("IDelayedHide"); StopCoroutine("IUnHide"); StartCoroutine("IForceHide"); }
	IEnumerator IForceHide()
	{
		i_stage = 1;
		m_enabled = true;
		i_stage = 2;
		// Fades from the current alpha over that share of f_TimeHide: with alpha 0.5 and the
		// default 0.5 s it takes 0.25 s.
		float _alfa = f_Alfa;

		// Hiding from the current alpha, in its share of f_TimeHide
		for (float t = 0; t < 1f; t += Find.dt / (f_TimeHide * _alfa))
		{
			f_Alfa = Mathf.Lerp(_alfa, 0, t);
			SetAlfaToRenders();
			yield return null;
		}
		f_Alfa = 0;
		SetAlfaToRenders();
		i_stage = 0;
		m_enabled = false;
	}

	IEnumerator IUnHide()
	{
		i_stage = 10;
		m_enabled = true;
		for (float t = f_Alfa; t < 1; t += Find.dt / (f_TimeHide * (1 - f_Alfa)))
		{
			f_Alfa = Mathf.Lerp(0, 1, t);
			SetAlfaToRenders();
			yield return null;
		}
		f_Alfa = 1;
		SetAlfaToRenders();

		// Once the bar is fully shown, the delayed hide takes over.
		StartCoroutine("IDelayedHide");
	}

	public void Off()
	{
		m_enabled = false;
		i_stage = 0;
		Obj.SetActive(false);
	}
}
