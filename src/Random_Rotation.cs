using UnityEngine;

public class Random_Rotation: GameObj_Base
{
    public bool b_SystemTimer;
    public float f_delay = 0.1f;

    public float f_min_angle_difference = 60;

    CTimer t_delay;

    // Инициализация
    public override void Init()
    {
		base.Init();
        t_delay = new CTimer(f_delay, false);
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        t_delay.Start();
        transf.rotation = Quaternion.identity;
        RandomAngle();
    }

    void LateUpdate()
    {
        if (t_delay.active)
        {
            if (t_delay.Update(b_SystemTimer ? Time.deltaTime : Find.dt))
            {
                RandomAngle();
                t_delay.Start();
            }
        }
    }

    void RandomAngle()
    {
        // eulerAngles.z comes back in 0..360, so the difference is taken across the wrap. A range
        // with no angle far enough away takes the hundredth pick.
        float _last = transf.rotation.eulerAngles.z;
        float _new;
        int _tries = 0;
        do
        {
         // m_Offset.x and m_Offset.y serve as the minimum and maximum Z angle.
         _new = Random.Range(m_Offset.x, m_Offset.y);
        }
        while (Mathf.Abs(Mathf.DeltaAngle(_last, _new)) < f_min_angle_difference && ++_tries < 100);

        transf.rotation = Quaternion.Euler(new Vector3(0, 0, _new));
    }
}
