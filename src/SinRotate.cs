/*
 * Swings local Z away from the default rotation by up to zAmplAngle degrees over f_work_time
 * seconds in a coroutine. The swing repeats while b_Loop is set and the object is active. Play can
 * randomise the swing direction. Stop cancels the coroutine by name and leaves the rotation where
 * it is.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

// Скрипт, разворачивающий объект по синусу
public class SinRotate : GameObj_Base
{
    Quaternion zDefault_rotation;
    public bool b_Loop;

    public float zAmplAngle = 1f;
    public float f_work_time = 2f;
    public float f_work_angle = 180f;

    public bool b_RandomDir;

    // Инициализация
    public override void Init()
    {
		base.Init();

        zDefault_rotation = transf.localRotation;
    }

    public override void Init_AtStart()
    {
        transf.localRotation = zDefault_rotation;
    }

    // Запуск разворота
    public void Play()
    {
        // The random sign only flips the direction; the magnitude is kept.
        if (b_RandomDir)
            zAmplAngle = Mathf.Abs(zAmplAngle) * Mathf.Sign(UnityEngine.Random.value - 0.5f);

        transf.localRotation = zDefault_rotation;

        // Coroutines cannot start on an inactive object, so Play then only resets the rotation.
        if (Obj.activeInHierarchy)
            StartCoroutine("IRotate");
    }

    // Прерывание разворота
    public void Stop()
    {
        StopCoroutine("IRotate");
    }

    // Корутина, отвечающая за анимацию
    IEnumerator IRotate()
    {
        m_enabled = true;

        for (float t = 0f; t < 1f; t += Time.deltaTime / f_work_time)
        {
            // The sine's argument runs from 0 to f_work_angle degrees. At 180 the object goes out,
            // peaks at t = 0.5 and returns toward the default; at 90 it ends at full deflection.
            float _z = zDefault_rotation.eulerAngles.z + Mathf.Sin(t * f_work_angle * Mathf.Deg2Rad) * zAmplAngle;
            transf.localRotation = Quaternion.Euler(new Vector3(0, 0, _z));

            yield return null;
        }

        // The restart also uses the string name, so Stop can end looped runs too.
        if (b_Loop && Obj.activeInHierarchy)
            StartCoroutine("IRotate");
    }
}
