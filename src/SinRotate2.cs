/*
 * Rocks local Z around the starting angle by zAmpl degrees, with the phase advancing zSpeed
 * radians per second. Each frame it eases toward that target. The starting phase comes from the
 * x..y range of m_Offset or, with b_Random_Angle, from a random value. A reset restores speed and
 * amplitude to their Init values. The target angle in degrees can be passed to a follower's
 * SetFloat.
 */
using UnityEngine;

using System;

// Скрипт, разворачивающий объект по синусу
public class SinRotate2 : GameObj_Base
{
    public bool b_Autostart;

    public bool b_Random_Angle;
    float f_rnd_angle;

    Vector3 startRot;
    float zAmpl_def, zSpeed_def;
    public float zAmpl = 1, zSpeed = 1;

    float zAngle;
    Quaternion tRot;

    public GameObj_Base m_Follower;
    bool b_follower;

    public bool b_SystemTimer;

    // Инициализация
    public override void Init()
    {
        base.Init();

        startRot = transf.localRotation.eulerAngles;
        // A zero offset gives phase 0; otherwise the phase is a whole number drawn from x to y.
        zAngle = m_Offset == Vector3.zero ? 0 : Mathf.Round(UnityEngine.Random.Range(m_Offset.x, m_Offset.y));

        if (b_Random_Angle)
        {
            // This value is used as a phase in radians, so it simply gives each object a different
            // start in the cycle.
            f_rnd_angle = UnityEngine.Random.Range(0f, 359f);
            zAngle = f_rnd_angle;
        }


        // These copies let other code change zSpeed and zAmpl at runtime, with each reset undoing
        // the change.
        zSpeed_def = zSpeed;
        zAmpl_def = zAmpl;

        b_follower = m_Follower != null;
    }

    public override void Init_AtStart()
    {
        zAmpl = zAmpl_def;
        zSpeed = zSpeed_def;

        if (b_Random_Angle)
        {
            zAngle = f_rnd_angle;
            // Setting the rotation directly on reset skips the eased approach LateUpdate would
            // otherwise make from the previous pose.
            float _z = startRot.z + Mathf.Sin(f_rnd_angle) * zAmpl;
            transf.localRotation = Quaternion.Euler(new Vector3(0, 0, _z));
        }

        m_enabled = b_Autostart;
    }

    // Запуск работы скрипта
    public void Play()
    {
        SetEnable(true);
    }

    // Отмена работы скрипта
    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value)
    {
        m_enabled = value;
    }

    // Обновление на кадру
    void LateUpdate()
    {
        if (!m_enabled)
            return;

        zAngle += (b_SystemTimer ? Time.deltaTime : Find.dt) * zSpeed;

        float _z = startRot.z + Mathf.Sin(zAngle) * zAmpl;

        // The follower gets the absolute angle in degrees, startRot.z included, not a -1..1 value
        // as SinMove passes.
        if (b_follower)
            m_Follower.SetFloat(_z);

		tRot = Quaternion.Euler(new Vector3(0, 0, _z));
        // Lerping by deltaTime times 5 makes the rotation trail its target. At 60 fps it covers
        // about 8% of the remaining gap each frame.
        transf.localRotation = Quaternion.Lerp(transf.localRotation, tRot, Time.deltaTime*5f);
    }
}
