/*
 * Plays a hint finger that loops from startPos to startPos + m_Offset until a gesture inside the
 * active zone ends it. It then calls the sender's named method by SendMessage and can deactivate
 * itself. OnGesture and the optional timed tap both lead to OnSwiped, which acts once per start.
 */
using UnityEngine;
using System.Collections;

public class C_FingerSlide : TouchReceiver
{
	Vector3 startPos;
	bool m_swiped;
	/// <summary>
	/// x is the pause with the finger up, y is the move duration and z is the pause after it, all
	/// in seconds.
	/// </summary>
	public Vector3 m_Time = new Vector3(0.15f, 1.0f, 0.25f);
	/// <summary>
	/// Zero means only an m_BreakType gesture counts. Otherwise a none-type gesture, which is a
	/// touch not yet moved or ended, also finishes the hint after this many seconds.
	/// </summary>
	public float f_TouchTime;
	public MonoBehaviour m_sender;
	public string m_function;
	public CGesture.EType m_BreakType = CGesture.EType.swipe;
	public bool m_AutoDisable;
	public bool m_StartFromCurrentPo = true;

	public GameObject _fingerOff;
	public GameObject _fingerOn;

	public void Start_Finger()
	{
		Initilization();

		if (m_StartFromCurrentPo)
		{
			transform.position = startPos;
		}
		m_swiped = false;

		if (SoundManager.insta != null)
		{
			SoundManager.insta.PlaySound(ESound.s_FingerHelp);
		}

		StartCoroutine("DelayedSwipe");
	}

	public void Start_Finger(Transform _start_pos, Transform _end_pos, Vector3 _time, MonoBehaviour _sender, string _func)
	{
		// Both ends get z = -3, so m_Offset has no depth part.
		startPos = new Vector3(_start_pos.position.x, _start_pos.position.y, -3);
		m_Offset = new Vector3(_end_pos.position.x, _end_pos.position.y, -3) - startPos;
		m_Time = _time;
		this.m_sender = _sender;
		this.m_function = _func;

		Start_Finger();
	}

	public override void OnGesture(CGesture gesture)
	{
		base.OnGesture(gesture);
		if (!m_InZone) return;

		if (f_TouchTime == 0)
		{
			if (!m_swiped && gesture.type == m_BreakType)
			{
				OnSwiped();
			}
		}
		else
		{
			if (gesture.type == CGesture.EType.none)
			{
				StartCoroutine(IDelayedOnTapped());
			}
			if (gesture.type == m_BreakType)
			{
				StopAllCoroutines();
				OnSwiped();
			}
		}
	}

	IEnumerator IDelayedOnTapped()
	{
		yield return new WaitForSeconds(f_TouchTime);
		OnSwiped();
	}

	void OnSwiped()
	{
		// Pending delayed taps and later gestures find the hint already ended.
		if (m_swiped) return;
		m_swiped = true;
		StopCoroutine("DelayedSwipe");

		if (m_sender != null && m_function != null)
		{
			m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
		}

		if (m_AutoDisable)
		{
			Obj.SetActive(false);
		}
	}

	IEnumerator DelayedSwipe()
	{
		transf.position = startPos;

		Vector3 tPos = startPos + m_Offset;

		_fingerOff.SetActive(true);
		_fingerOn.SetActive(false);

		yield return new WaitForSeconds(m_Time.x);

		_fingerOff.SetActive(false);
		_fingerOn.SetActive(true);

		// t grows by the frame time over m_Time.y, so with y = 1 the move spans about one second
		// whatever the frame rate.
		for (float t = 0; t < 1f; t += Time.deltaTime / m_Time.y)
		{
			transf.position = Vector3.Lerp(startPos, tPos, t);
			yield return null;
		}
		transf.position = tPos;

		_fingerOff.SetActive(true);
		_fingerOn.SetActive(false);

		yield return new WaitForSeconds(m_Time.z);

		if (!m_swiped) StartCoroutine("DelayedSwipe");
	}
}
