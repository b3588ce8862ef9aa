/*
 * Singleton that turns touches each frame into CGesture events and hands them to every registered
 * TouchReceiver in list order. Each event rewrites one shared CGesture, gets its type from SetType
 * and may be upgraded to a double tap. Receivers register through AddController, and
 * BlockReceivers can move all but one of them into m_block_this until they are unblocked.
 * MouseCheck builds the same events from the left mouse button.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputClass : MonoBehaviour 
{
	public static InputClass insta;
	
	public int i_MaxTouches = 2;
	public List<TouchReceiver> m_TouchReceivers = new List<TouchReceiver>();

	CGesture _gesture = new CGesture();
	float m_TouchTime = 0;
	/// <summary>
	/// When the mouse button went down; SendGesture overwrites _gesture.timeTap with each event's time.
	/// </summary>
	float m_MouseDownTime = 0;
	/// <summary>
	/// This is the longest gap in seconds between two taps that still counts as a double tap.
	/// </summary>
	float doubleTouchTime = 0.25f;

	public float m_double_time { get { return doubleTouchTime; } }
	
	public void Init()
	{
		insta = this;
		// With this on, Unity also reports touches as mouse events.
		Input.simulateMouseWithTouches = true;
	}
	
	void Update ()
	{
		TouchCheck();
	}

	public bool MouseCheck()
	{
		bool _verify = false;

		if (Input.GetMouseButtonDown(0))	// mouse pressed
			{
			_gesture.startPoint = Input.mousePosition;
			_gesture.deltaPos = Vector2.zero;
			_gesture.phase = TouchPhase.Began;
			_gesture.timeTap = Time.time;
			m_MouseDownTime = Time.time;
			// Passing the press point as the end as well sets _gesture.endPoint, so the first held
			// frame measures deltaPos from the press point.
			SendGesture(_gesture.startPoint, _gesture.startPoint, _gesture.timeTap, 1, _gesture.phase, _gesture.deltaPos, 0);
			_verify = true;
			}
		else if (Input.GetMouseButton(0))
			{
			_gesture.deltaPos = (Vector2)Input.mousePosition - _gesture.endPoint;
			_gesture.endPoint = Input.mousePosition;
			_gesture.phase = TouchPhase.Moved;
			SendGesture (_gesture.startPoint, _gesture.endPoint, Time.time - m_MouseDownTime, 1, _gesture.phase, _gesture.deltaPos, 0);
			_verify = true;
			}
		else if (Input.GetMouseButtonUp(0))
			{
			_gesture.deltaPos = (Vector2)Input.mousePosition - _gesture.endPoint;
			_gesture.endPoint = Input.mousePosition;
			_gesture.SetType();
			_gesture.phase = TouchPhase.Ended;
			_gesture.timeTap = Time.time - m_MouseDownTime;
			SendGesture (_gesture.startPoint, _gesture.endPoint, _gesture.timeTap, 1, _gesture.phase, _gesture.deltaPos, 0);
			_verify = true;
			}

		return _verify;
	}
	
	public List<TouchReceiver> m_block_this;
	public void BlockReceivers(bool _block, TouchReceiver _receiiver)
	{
		if (_block)
		{
			// Loops backwards so that RemoveAt does not skip the next receiver.
			for (int i = m_TouchReceivers.Count - 1; i >= 0; i--)
			{
					if (m_TouchReceivers[i] != _receiiver) 
					{
						m_block_this.Add(m_TouchReceivers[i]);
						m_TouchReceivers.RemoveAt(i);
					}
			}
		}
		else
		{
			// Blocked receivers return after the kept one in their earlier relative order:
			// blocking with B kept out of A, B, C and then unblocking gives B, A, C.
			for (int i = m_block_this.Count - 1; i >= 0; i--)
			{
				m_TouchReceivers.Add(m_block_this[i]);
				m_block_this.RemoveAt(i);
			}
		}
	}
	
	void SendTouchToControllers(CGesture _gesture)
	{
		
		for (int i = 0; i < m_TouchReceivers.Count; i++)
		{
			if (m_TouchReceivers[i] != null)
				m_TouchReceivers[i].OnGesture(_gesture);
		}
	}
	
	public void AddController(TouchReceiver _touch)
	{
		bool _issetted = false;
		for (int i = 0; i < m_TouchReceivers.Count; i++)
		{
			if (m_TouchReceivers[i] == _touch) 
			{
				_issetted = true;
				break;
			}
		}
		if (!_issetted) 
			m_TouchReceivers.Add(_touch);
	}
	
	public void RemoveController(TouchReceiver _touch)
	{
		for (int i = 0; i < m_TouchReceivers.Count; i++)
		{
			if (m_TouchReceivers[i] == _touch) 
			{
				m_TouchReceivers.RemoveAt(i);
				break;
			}
		}
		
		for (int i = 0; i < m_block_this.Count; i++)
		{
			if (m_block_this[i] == _touch) 
			{
				m_block_this.RemoveAt(i);
				break;
			}
		}
	}

	void TouchCheck()
	{
		if (Input.touches != null && Input.touches.Length > 0)
		{
		// Only the first i_MaxTouches touches are sent, and the timer passed is each touch's
		// deltaTime.
		int count = Input.touches.Length <= i_MaxTouches ? Input.touches.Length : i_MaxTouches;
		for (int i = 0; i < count; i++)
			SendGesture(Input.touches[i].rawPosition, Input.touches[i].position, Input.touches[i].deltaTime, Input.touches[i].tapCount, Input.touches[i].phase, Input.touches[i].deltaPosition, Input.touches[i].fingerId);
		}
	}

	void SendGesture(Vector2 _start, Vector2 _end, float timer, int tapCount, TouchPhase phase, Vector2 _deltaPos, int _id)
	{
		_gesture.startPoint = _start;
		_gesture.endPoint = _end;
		_gesture.deltaPos = _deltaPos;
		_gesture.timeTap = timer;
		_gesture.tapCount = tapCount;
		_gesture.phase = phase;
		_gesture.id = _id;
		
		if (_gesture.SetType())
		{
			// With the default 0.25 s, a tap at 1.0 s stores 1.0 and a tap at 1.2 s becomes a
			// double tap that resets the time to 0. A third tap at 1.4 s is then a plain tap
			// again.
			if (Time.time - m_TouchTime <= doubleTouchTime) 
			{
				_gesture.type = CGesture.EType.doubleTap; 
				m_TouchTime = 0;
			} else m_TouchTime = Time.time;
		}
		SendTouchToControllers(_gesture);
	}
}
