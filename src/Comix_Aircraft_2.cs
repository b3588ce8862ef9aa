/*
 * Flies a comic-page aircraft once along editor curves. Init pins the X curve's first key to the
 * screen's left anchor. Spawn places the plane at the curve start, starts the smoke and shows it.
 * After f_Delay_time, IMove plays the fly sound, drives the position and the body's height scale
 * over f_Fly_time seconds, and then stops the smoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Comix_Aircraft_2 : GameObj_Base 
{
    public float f_Delay_time;

    public AnimationCurve m_Fly_On_X;
    public AnimationCurve m_Fly_On_Y;
    public AnimationCurve m_Fly_On_Angle;
    public AnimationCurve m_Fly_On_Y_Scale;

    public Transform m_Body_tr;

    private float _startX;

    public AudioClip m_FlyOn_sound;

    public float f_Fly_time = 3;
    public float f_angle_koef = 34;

    public ParticleSystem m_PS_smoke;

    public override void Init()
    {
        base.Init();
        _startX = 0;

        // AnimationCurve.keys returns a copy, so the edited array has to be assigned back for the
        // new first key to take effect.
        Keyframe[] kfs = m_Fly_On_X.keys;
        kfs[0].value = Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.x;
        m_Fly_On_X.keys = kfs;
    }

    public override void Spawn()
    {
        m_PS_smoke.Play();

        transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(0) + _startX, m_Fly_On_Y.Evaluate(0), transf.localPosition.z);
        m_Body_tr.localScale = new Vector3(m_Body_tr.localScale.x, m_Fly_On_Y_Scale.Evaluate(0), m_Body_tr.localScale.z);

        Obj.SetActive(true);
        StartCoroutine(IMove(true));
    }
    IEnumerator IMove(bool _On)
    {
        yield return new WaitForSeconds(f_Delay_time);
        SoundManager.insta.PlaySound(m_FlyOn_sound);
        // t grows by the frame's share of f_Fly_time; with 3 s at 60 fps each step is about
        // 0.0056, so the flight takes roughly 180 frames.
        for (float t = 0; t < 1f; t += Time.deltaTime / f_Fly_time)
        {
            transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(t) + _startX, m_Fly_On_Y.Evaluate(t), transf.localPosition.z);
            m_Body_tr.localScale = new Vector3(m_Body_tr.localScale.x, m_Fly_On_Y_Scale.Evaluate(t), m_Body_tr.localScale.z);
            yield return null;
        }
        // The loop ends on the last t below 1, so the end pose is set explicitly from the curves
        // at 1.
        transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(1f) + _startX, m_Fly_On_Y.Evaluate(1f), transf.localPosition.z);
        m_Body_tr.localScale = new Vector3(m_Body_tr.localScale.x, m_Fly_On_Y_Scale.Evaluate(1f), m_Body_tr.localScale.z);
        m_PS_smoke.Stop();
    }
}
