/*
 * Moves a wave sprite back and forth around its rest position and fades its alpha along a curve.
 * One cycle takes yAngle from 0 to 180 degrees. At the end of each cycle Play resets it, and with
 * an animator and several renderers it picks a new random renderer.
 */
using UnityEngine;

public class Wave_back : GameObj_Base
{
    public Vector2 v_StartAngle = Vector2.zero;
    public float ySpeed = 1.0f;
    public SpriteObjAnimation m_Animator;
    public Transform m_Wave;
    Vector3 m_resp_point;
    public SpriteRenderer m_Wave_render;
    bool b_one_render;
    public SpriteRenderer[] m_Wave_renders;

    Color c_Wave_color;
    public bool b_AutoStart;

    float yAngle;
    float sinAngle;

    public bool b_SystemTimer;
    public AnimationCurve m_Alfa;

    /// <summary>
    /// Records the rest position and the base colour. A single renderer is used when m_Wave_render
    /// is set; otherwise the array is used and its first entry gives the colour.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_resp_point = m_Wave.localPosition;
        yAngle = 0;
        if(m_Wave_render != null)
        {
            b_one_render = true;
        }
        else
        if(m_Wave_renders != null)
        {
            b_one_render = false;
        }

        if(b_one_render)
        {
            c_Wave_color = m_Wave_render.color;
        }
        else
        {
            c_Wave_color = m_Wave_renders[0].color;
        }
    }

    public override void Init_AtStart()
    {
        if(b_AutoStart && Obj.activeSelf && Obj.activeInHierarchy)
        {
            // Starting at a random angle staggers waves that start in the same frame.
            yAngle = Random.Range(v_StartAngle.x, v_StartAngle.y);
            Play();
        }
    }

    public void Play()
    {
        m_Wave.localPosition = m_resp_point;
        SetEnable(true);
        if (m_Animator != null && !b_one_render)
        {
            // Random.Range with ints excludes the upper bound, so exactly one renderer, with an
            // index from 0 to Length-1, is left active.
            int _i_rndm = Random.Range(0, m_Wave_renders.Length);
            for(int i = 0; i < m_Wave_renders.Length; i++)
            {
                m_Wave_renders[i].gameObject.SetActive(i == _i_rndm);
            }
        }
    }

    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value)
    {
        m_enabled = value;
    }

    Color _color;
    void LateUpdate()
    {
        if (!m_enabled)
        {
            return;
        }
        // Uses real frame time when b_SystemTimer is set, otherwise Find.dt, so the wave can
        // either keep moving or follow the game's own time scale.
        float _dt = b_SystemTimer ? Time.deltaTime : Find.dt;
        yAngle += _dt * ySpeed;
        sinAngle = Mathf.Cos(yAngle * Mathf.Deg2Rad);
        // Position is the rest point plus m_Offset times the cosine of yAngle. For example, 0°
        // gives +m_Offset, 90° gives the rest point and 180° gives -m_Offset.
        m_Wave.localPosition = m_resp_point + m_Offset * sinAngle;
        _color = c_Wave_color;
        // A negative m_Offset.y reads the alpha curve forward over the cycle; otherwise it reads
        // it backward. For example, at 45° the curve is read at 0.25 or at 0.75.
        if(m_Offset.y < 0)
        {
            _color.a = m_Alfa.Evaluate(Mathf.Clamp01(yAngle / 180));
            if (b_one_render)
            {
                m_Wave_render.color = _color;
            }
            else
            {
                for (int i = 0; i < m_Wave_renders.Length; i++)
                {
                    m_Wave_renders[i].color = _color;
                }
            }
        }
        else
        {
            _color.a = m_Alfa.Evaluate(Mathf.Clamp01(1 - yAngle / 180));
            if (b_one_render)
            {
                m_Wave_render.color = _color;
            }
            else
            {
                for (int i = 0; i < m_Wave_renders.Length; i++)
                {
                    m_Wave_renders[i].color = _color;
                }
            }
        }
        if (yAngle > 180)
        {
            yAngle = 0;
            Play();
        }
    }
}
