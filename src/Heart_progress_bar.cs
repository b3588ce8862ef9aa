/*
 * Shows a row of heart icons. SetHearts hides them all and then pops in the first count of them
 * one by one every 0.15 seconds; AddHeart scales a single heart in or out at the end of the row.
 */
using UnityEngine;
using System.Collections;

public class Heart_progress_bar : GameObj_Base
{
	public TimeScale[] m_Hearts;
	public int m_Hearts_count;

	public override void Init()
	{
		base.Init();
		for (int i = 0; i < m_Hearts.Length; i++)
		{
			m_Hearts[i].gameObject.SetActive(false);
		}
	}

	public override void Init_AtStart()
	{
		for (int i = 0; i < m_Hearts.Length; i++)
		{
			m_Hearts[i].Obj.SetActive(false);
		}
		Obj.SetActive(false);
	}

	public void SetHearts(int _count)
	{
		Init_AtStart();
		m_Hearts_count = _count;
		Obj.SetActive(true);
		StartCoroutine("IDelayedHearts");
	}

	IEnumerator IDelayedHearts()
	{
		for (int i = 0; i < m_Hearts_count; i++)
		{
			m_Hearts[i].StartScale(true);
			yield return new WaitForSeconds(0.15f);
		}
	}

	public void AddHeart(int value)
	{
		m_Hearts_count += value;
		// With 2 hearts, +1 makes the count 3 and scales in index 2; -1 from 3 makes the count 2
		// and scales out index 2.
		if (value > 0 && m_Hearts_count <= m_Hearts.Length)
			m_Hearts[m_Hearts_count - 1].StartScale(true);
		else if (value < 0 && m_Hearts_count >= 0)
		{
			m_Hearts[m_Hearts_count].StartScale(false);
		}
	}
}
