/*
 * Moves a hint finger along a chain of points, one segment at a time, until a gesture in its zone
 * sends a message to the sender and hides it. Start_Finger with points places it at the first
 * point and calls CalculatePoint, which picks the next segment and starts Mover. Mover glides over
 * that segment and calls CalculatePoint again, so the chain runs until the object is disabled.
 * _fingerOff shows during pauses and _fingerOn while moving, and _used tells callers the hint was
 * answered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_FingerFigure : TouchReceiver
{
    public float t_TimeMove = 0.5f;
    public bool m_BreakLoop = true;
    public float f_TouchTime;
    private float f_startTouchTime;
    public CGesture.EType m_BreakType;

    public Transform[] m_points;
    private int _pointNum;
    private Vector3 point1;
    private Vector3 point2;

    [SerializeField]
    public MonoBehaviour m_sender;
    [SerializeField]
    public string m_function;

    public GameObject _fingerOff;
    public GameObject _fingerOn;

    [HideInInspector]
    public bool _used;


    public void Start_Finger()
    {
        Initilization();
        _used = false;
        if (m_BreakLoop == true)
        {
            _fingerOff.SetActive(true);
        }
    }

    public void Start_Finger(Transform[] _points, MonoBehaviour _sender, string _func)
    {
        m_points = _points;
        m_sender = _sender;
        m_function = _func;

        _pointNum = 0;
        transform.position = m_points[_pointNum].position;

        Start_Finger();
        gameObject.SetActive(true);
        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlaySound(ESound.s_FingerHelp);
        }
        
        CalculatePoint();
    }

    private void CalculatePoint()
    {
        point1 = m_points[_pointNum].position;
        _pointNum++;
        // With three points and m_BreakLoop on, moves run 0 to 1, 1 to 2, then the finger jumps
        // back to point 0 and repeats 0 to 1; with it off the path closes as 2 to 0.
        if (_pointNum == m_points.Length)
        {
            if (m_BreakLoop == false)
            {
                _pointNum = 0;
            }
            else
            {
                point1 = m_points[0].position;
                _pointNum = 1;
                _fingerOff.SetActive(true);
                _fingerOn.SetActive(false);
            }
        }
        point2 = m_points[_pointNum].position;
        // Each fresh round of a broken loop pauses 0.25 seconds first; every other segment pauses
        // 0.05.
        if ((_pointNum == 1) && (m_BreakLoop == true))
        {
            StartCoroutine(Mover(0.25f));
        }
        else
        {
            StartCoroutine(Mover(0.05f));
        }
    }

    IEnumerator Mover(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        _fingerOff.SetActive(false);
        _fingerOn.SetActive(true);
        // One segment takes t_TimeMove seconds; z is kept from the current position so only x and
        // y move.
        for (float t = 0; t < 1; t+=Time.deltaTime/ t_TimeMove)
        {
            Vector3 tPos = Vector3.Lerp(point1, point2, t);
            tPos.z = transf.position.z;
            transf.position = tPos;
            yield return null;
        }
        CalculatePoint();
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if (m_InZone == false) { return; }

        if (f_TouchTime == 0)
        {
            if (gesture.type == m_BreakType)
            {
                OnTapped();
            }
        }
        else
        {
            // With a nonzero touch time only taps count, each one scheduling its own delayed
            // OnTapped; the break type is not checked in this branch.
            if (gesture.type == CGesture.EType.tap)
            {
                StartCoroutine(IDelayedOnTapped());
            }
        }
    }
    IEnumerator IDelayedOnTapped()
    {
        yield return new WaitForSeconds(f_TouchTime);
        OnTapped();
    }
    private void OnTapped()
    {
        if ((m_sender != null) && (m_function != null))
        {
            m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
        }
        Obj.SetActive(false);
        _used = true;
    }
}
