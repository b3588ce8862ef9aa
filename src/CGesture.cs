/*
 * Holds one touch or mouse event as points, timing, tap count, id and phase, and classifies it: an
 * ended contact is a tap or swipe by how far it traveled, a moved one is a drag, and any other
 * phase is none.
 */
using UnityEngine;

public class CGesture
{
	public enum EType
	{
		none, tap, longTap, doubleTap, swipe, drag
	}
	
	public Vector2 startPoint;
	public Vector2 endPoint;
	public float timeTap;
	public int tapCount;
	public int id;
	public EType type;
	
	public TouchPhase phase;
	public Vector2 deltaPos;
	
	float minTouchDistance = 25;

	public CGesture ()
	{
		startPoint = Vector2.zero;
		endPoint = Vector2.zero;
		timeTap = 0f;
		tapCount = 0;
		id = -1;
		type = EType.none;
	}

	public CGesture (Vector2 start, Vector2 end, float time, int taps)
	{
		startPoint = start;
		endPoint = end;
		timeTap = time;
		tapCount = taps;
		// Start and end points make a finished gesture.
		phase = TouchPhase.Ended;

		SetType();
	}
	
	public bool SetType ()
	{
		if (phase == TouchPhase.Ended)
		{
			float _d = Vector2.Distance(startPoint, endPoint);
			if (_d <= minTouchDistance)
				type = EType.tap;
			else
				type = EType.swipe;
		}
		else if (phase == TouchPhase.Moved)
			type = EType.drag;
		else type = EType.none;

		// Only a tap returns true, which InputClass uses to check for a double tap.
		return type == EType.tap;
	}
}
