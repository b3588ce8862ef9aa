/*
 * Bobs only the world Y coordinate around the Y held at the last Play, by m_Offset.y times a sine.
 * X and Z are left to other movers.
 */
using UnityEngine;

public class SinYMove : GameObj_Base
{
    public bool b_AutoStart;
    private Vector3 startPos;	// Стартовая координата

    float yAngle;       // Угол для синуса
    float sinAngle;     // Синус

    public Vector2 v_StartAngle = Vector2.zero;
    public float ySpeed = 1f;

    // Инициализация
    public override void Init()
    {
		base.Init();

        startPos = transf.position;
        yAngle = UnityEngine.Random.Range(v_StartAngle.x, v_StartAngle.y);
    }

    public override void Init_AtStart()
    {
        if (b_AutoStart)
            Play();
    }

    // Вкл/выкл, для запуска/остановки движения
    public void Play()
    {
        startPos = transf.position;
        yAngle = UnityEngine.Random.Range(v_StartAngle.x, v_StartAngle.y);

        SetEnable(true);
    }
    public void Stop()
    {
        SetEnable(false);
        yAngle = 0;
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

        // There is no system-timer option here, so the bob always freezes while Find.dt is 0
        // during a suspend.
        float d_t = Find.dt;

        yAngle += d_t * ySpeed;

        // сдвиг объекта
        sinAngle = Mathf.Sin(yAngle);

        // X and Z are re-read each frame so other movement on those axes is kept.
        transf.position = new Vector3(transf.position.x, startPos.y + m_Offset.y * sinAngle, transf.position.z);
    }
}
