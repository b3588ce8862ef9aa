/*
 * Shakes the object around its starting local position with a coroutine. Each pass picks a random
 * offset, eases out to it over half of f_TimeShake along m_shake_curve, eases back, then starts
 * the next pass. After i_shake_count passes, Stoped resets the position; with a count of 0 the
 * passes repeat until stopped. Timing uses either Unity's delta or the pausable Find.dt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Shake_local : GameObj_Base
{
    public bool b_Autostart;

    public bool b_X_rand_sign = true;
    public bool b_Y_rand_sign = true;
    public Vector2 v_X_range;
    public Vector2 v_Y_range;
    private Vector3 _start_pos, _last_offset = Vector3.one;

    public bool b_rnd_at_other_side;
    private int i_count;

    public float f_TimeShake = 0.1f;
    public int i_shake_count = 2;
    public AnimationCurve m_shake_curve;

    public bool b_SystemTimer;

    // Инициализация
    public override void Init()
    {
        // Skipped outside play mode, so _start_pos is recorded only while playing.
        if (!Application.isPlaying)
            return;

        base.Init();

        _start_pos = transf.localPosition;
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        if (b_Autostart)
            Play();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void Play()
    {
        i_count = 0;
        transf.localPosition = _start_pos;

        // Coroutines cannot start on an inactive object, so in that case Play only resets the
        // position.
        if (Obj.activeSelf && Obj.activeInHierarchy)
            StartCoroutine(IShake());
    }

    public void Stoped()
    {
        StopAllCoroutines();
        transf.localPosition = _start_pos;

    }

    IEnumerator IShake()
    {
        // Each pass starts at _start_pos, because Play and every finished pass leave the object
        // there.
        Vector3 _pos1 = transf.localPosition;
        Vector3 _offset;
        // With b_rnd_at_other_side set, a pick is redrawn while both its axis signs match the
        // previous offset. _last_offset starts at one, so the first offset must leave the positive
        // quadrant.
        do
        {
            _offset = new Vector3(
                UnityEngine.Random.Range(v_X_range.x, v_X_range.y) * (b_X_rand_sign ? Mathf.Sign(UnityEngine.Random.value - 0.5f) : 1f), 
                UnityEngine.Random.Range(v_Y_range.x, v_Y_range.y) * (b_Y_rand_sign ? Mathf.Sign(UnityEngine.Random.value - 0.5f) : 1f),
                0);
        }
        while (b_rnd_at_other_side && Mathf.Sign(_offset.x) == Mathf.Sign(_last_offset.x) && Mathf.Sign(_offset.y) == Mathf.Sign(_last_offset.y));

        _last_offset = _offset;
        Vector3 _pos2 = _start_pos + _offset;

        // Each half takes f_TimeShake / 2 seconds. With 0.1 seconds and 0.02 second frames, t
        // grows by 0.4 per frame, so it takes the values 0, 0.4 and 0.8.
        for (float t = 0; t < 1; t += (b_SystemTimer ? Time.deltaTime : Find.dt) / (f_TimeShake / 2f))
        {
            transf.localPosition = Vector3.Lerp(_pos1, _pos2, m_shake_curve.Evaluate(t));
            yield return null;
        }
        transf.localPosition = _pos2;

        for (float t = 0; t < 1; t += (b_SystemTimer ? Time.deltaTime : Find.dt) / (f_TimeShake / 2f))
        {
            transf.localPosition = Vector3.Lerp(_pos2, _pos1, m_shake_curve.Evaluate(t));
            yield return null;
        }
        transf.localPosition = _start_pos;

        // зацикленный шейк
        if (i_shake_count == 0)
            StartCoroutine(IShake());
        else
        {
            // i_count counts finished passes. With i_shake_count 2, the second pass raises it to 2
            // and calls Stoped, which stops all coroutines.
            ++i_count;

            if (i_count < i_shake_count)
                StartCoroutine(IShake());
            else
                Stoped();
        }
    }
}
