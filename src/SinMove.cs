/*
 * Moves the object in world space along m_Offset, scaled by the sine of an angle that grows by
 * ySpeed per second. The motion is centred on the position the object had at the last Play. Each
 * frame it can pass the same sine value, -1 to 1, to a follower's SetFloat, for example a
 * Follower_LocalPos, so another object mirrors the swing.
 */
using UnityEngine;

public class SinMove : GameObj_Base
{
    public bool b_AutoStart;
    private Vector3 startPos;	// Стартовая координата

    float yAngle;       // Угол для синуса
    float sinAngle;     // Синус

    public bool b_SystemTimer;
    public GameObj_Base m_Follower;
    bool b_follower;
    
    public Vector2 v_StartAngle = Vector2.zero;
    public float ySpeed = 1f;

    // Инициализация
    public override void Init()
    {
		base.Init();

        startPos = transf.position;
        yAngle = UnityEngine.Random.Range(v_StartAngle.x, v_StartAngle.y);

        b_follower = m_Follower != null;
    }

    public override void Init_AtStart()
    {
        if (b_AutoStart)
            Play();
    }

    // Вкл/выкл, для запуска/остановки движения
    public void Play()
    {
        // The centre is re-read here, so Stop followed by Play in mid-swing moves the centre to
        // the displaced point.
        startPos = transf.position;
        yAngle = UnityEngine.Random.Range(v_StartAngle.x, v_StartAngle.y);

        SetEnable(true);
    }
    public void Stop()
    {
        SetEnable(false);
    }

    public void SetEnable(bool value)
    {
        m_enabled = value;
    }

    // Обновление на кадру
    void LateUpdate()
    {
        if (!m_enabled)
            return;

        // Find.dt is 0 during a suspend, so the motion freezes unless b_SystemTimer is set.
        float d_t = b_SystemTimer ? Time.deltaTime : Find.dt;

        yAngle += d_t * ySpeed;

        // сдвиг объекта
        sinAngle = Mathf.Sin(yAngle);

        transf.position = startPos + m_Offset * sinAngle;

        if (b_follower)
            m_Follower.SetFloat(sinAngle);
    }
}
