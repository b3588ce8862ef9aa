/*
 * Eases the object's local position toward a target set by another component through SetFloat. The
 * target is the position recorded at Init plus m_Offset times the value, and motion happens in
 * LateUpdate only while enabled.
 */
using UnityEngine;

public class Follower_LocalPos : GameObj_Base
{
    public bool b_AutoStart;

    Vector3 v_Start_pos, v_Target_pos;
    
    public float f_LerpSpeed = 1f;
    
    // Инициализация
    public override void Init()
    {
		base.Init();

        v_Start_pos = transf.localPosition;
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        if (b_AutoStart)
            Play();
        else
            Stop();
    }

    public void Play()
    {
        SetEnable(true);
    }

    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value)
    {
        m_enabled = value;
    }

    public override void SetFloat(float _value)
    {
        // For example, a value of -1 with m_Offset (0,2,0) aims two units below the start. Before
        // the first call the target is the zero vector.
        v_Target_pos = v_Start_pos + m_Offset * _value;
    }

    void LateUpdate()
    {
        if (!m_enabled)
            return;

        // Lerping by deltaTime times speed closes a fixed fraction of the gap each frame, so the
        // approach slows near the target and never lands exactly on it.
        transf.localPosition = Vector3.Lerp(transf.localPosition, v_Target_pos, Time.deltaTime * f_LerpSpeed);
    }
}
