/*
 * Shows a pulsing hint marker that waits for a gesture inside its zone. When it gets one, it sends
 * a named message to a sender object and, if auto-disable is on, hides and returns to its first
 * parent. Each start overload sets position, target and pulse limit, then calls the parameterless
 * Start_Finger. That method resets scale and touch state and starts the scale coroutine, whose
 * handle OnTapped later stops. The double variant also starts a coroutine that hops the marker
 * between two points. A nonzero pulse limit hides the marker once reached, without sending the
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Finger : TouchReceiver
{
    private Transform m_Parent;
    public float m_Time = 0.5f;
    public SpriteObjAnimation m_anim;
    public GameObject m_DisableOnStart;
    public AnimationCurve scaleCurve;
    public float f_TouchTime;
    public float start_Time_Offset = 0.25f;
    public bool m_loop = true;
    public CGesture.EType m_BreakType = CGesture.EType.tap;
    private bool m_toched = false;
    public bool m_AutoDisable = true;

    [SerializeField]
    public MonoBehaviour m_sender;
    [SerializeField]
    public string m_function;

    public override void Init()
    {
        base.Init();
        // Kept so the marker can be put back under this parent when it hides, since the first
        // start overload reparents it under its target.
        m_Parent = transf.parent;
    }

    public void Start_Finger()
    {
        Initilization();
        if (m_anim != null)
        {
            m_anim.Init_AtStart();
        }
        transf.localScale = Vector3.one;
        m_toched = false;
        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlaySound(ESound.s_FingerHelp);
        }
        if (m_DisableOnStart != null)
        {
            m_DisableOnStart.SetActive(false);
        }
        // The first pulse begins partway into the curve at start_Time_Offset; with m_Time 0.5 and
        // offset 0.25 it lasts about 0.375 seconds.
        m_Scale = StartCoroutine(DelayedScale(m_Time, start_Time_Offset));
    }

    private Coroutine m_Scale;
    private int i_DisableCountTarget;
    private int i_DisableCount;

    public void Start_Finger(Transform _start_pos, MonoBehaviour _sender, string _func, float _disableCounter)
    {
        transf.position = new Vector3(_start_pos.position.x, _start_pos.position.y, -3f);
        // Parenting to the target makes the marker follow it while the target moves.
        transf.SetParent(_start_pos);
        m_sender = _sender;
        m_function = _func;

        // Zero means pulse without limit; 2.5 rounds to 2 pulses, since RoundToInt rounds half to
        // even.
        i_DisableCountTarget = Mathf.RoundToInt(_disableCounter);
        i_DisableCount = 0;
        Start_Finger();
    }

    private Transform m_First_Pos;
    private Transform m_Second_Pos;
    private bool b_First;
    private float f_change_delay;

    public void Start_Finger_Double(Transform _first_pos, Transform _second_pos, float _change_pos_delay, MonoBehaviour _sender, string _func)
    {
        b_First = true;
        m_First_Pos = _first_pos;
        m_Second_Pos = _second_pos;
        f_change_delay = _change_pos_delay;
        transf.position = new Vector3(_first_pos.position.x, _first_pos.position.y, -3f);
        m_sender = _sender;
        m_function = _func;
        // Pulses without limit, whatever counter an earlier start left.
        i_DisableCountTarget = 0;
        i_DisableCount = 0;
        Start_Finger();

        // Started by name, and it keeps hopping until StopAllCoroutines in OnGesture or
        // deactivation of the object halts it.
        StartCoroutine("IDelayedChangePos");
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if (m_InZone == false) { return; }
        // With no touch time, a break-type gesture fires at once and only while not yet tapped.
        if (f_TouchTime == 0)
        {
            if ((m_toched == false) && (gesture.type == m_BreakType))
            {
                OnTapped();
            }
        }
        else
        {
            // Any tap fires after f_TouchTime; if m_BreakType is also tap, the delayed call just
            // started is cancelled straight away by StopAllCoroutines below and OnTapped runs at
            // once.
            if (gesture.type == CGesture.EType.tap)
            {
                StartCoroutine("IDelayedOnTapped");
            }
            if (gesture.type == m_BreakType)
            {
                StopAllCoroutines();
                OnTapped();
            }
        }
    }
    IEnumerator IDelayedOnTapped()
    {
        yield return new WaitForSeconds(f_TouchTime);
        OnTapped();
    }
    IEnumerator IDelayedChangePos()
    {
        yield return new WaitForSeconds(f_change_delay);
        b_First = !b_First;
        if (b_First == true)
        {
            transf.position = new Vector3(m_First_Pos.position.x, m_First_Pos.position.y, -3f);
        }
        else
        {
            transf.position = new Vector3(m_Second_Pos.position.x, m_Second_Pos.position.y, -3f); 
        }
        StartCoroutine("IDelayedChangePos");
    }

    private void OnTapped()
    {
        // Pending delayed taps and later gestures find the hint already tapped.
        if (m_toched) return;
        m_toched = true;
        StopCoroutine(m_Scale);
        
        // DontRequireReceiver keeps a method name with no receiver from raising an error.
        if ((m_sender != null) && (m_function != null))
        {
            m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
        }
        if (m_AutoDisable == true)
        {
            transf.SetParent(m_Parent);
            Obj.SetActive(false);
        }
    }

    IEnumerator DelayedScale(float aTime, float _startT)
    {
        // Scale lerps from the curve's start value toward curve(t) by t itself, so the curve shape
        // is damped early in a pulse; at t = 0.5 the scale sits halfway between curve(0) and
        // curve(0.5).
        float koef = scaleCurve.Evaluate(0);
        Vector3 scale_1 = new Vector3(koef, koef, koef);
        Vector3 scale_2 = scale_1;

        // t advances by deltaTime / aTime, so a full pulse from 0 takes aTime seconds.
        for (float t = _startT; t < 1; t += Time.deltaTime / aTime)
        {
            koef = scaleCurve.Evaluate(t);
            scale_2 = new Vector3(koef, koef, koef);
            transf.localScale = Vector3.Lerp(scale_1, scale_2, t);
            yield return null;
        }
        koef = scaleCurve.Evaluate(1);
        transf.localScale = new Vector3(koef, koef, koef);
        // Later pulses restart from t = 0, not from the start offset.
        if (i_DisableCountTarget == 0)
        {
            if ((m_toched == false) && (m_loop == true))
            {
                m_Scale = StartCoroutine(DelayedScale(m_Time, 0f));
            }
        }
        else
        {
            i_DisableCount++;
            // With a target of 3, the first two finished pulses restart and the third hides the
            // marker without calling OnTapped, so no message is sent.
            if (i_DisableCount >= i_DisableCountTarget)
            {
                transf.SetParent(m_Parent);
                Obj.SetActive(false);
            }
            else
            {
                if ((m_toched == false) && (m_loop == true))
                {
                    m_Scale = StartCoroutine(DelayedScale(m_Time, 0f));
                }
            }
        }
        
    }
}
