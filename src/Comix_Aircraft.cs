/*
 * Plays a one-shot fly-in for a sprite. Spawn hides the sprite, puts it at the start pose of its
 * curves, activates the object and starts IMove. After f_Delay_time seconds IMove plays a sound,
 * shows the sprite, and then for f_Fly_time seconds drives position, Z rotation, scale, the smoke
 * mask and the two skull alphas from AnimationCurves sampled at t from 0 to 1. Init must run
 * before Spawn.
 */
using UnityEngine;
using System.Collections;

public class Comix_Aircraft : GameObj_Base
{
    public SpriteRenderer m_render;
    public Transform m_Smoke_mask;

    public AnimationCurve m_Mask_X;
    public AnimationCurve m_Mask_Y;

    public SpriteRenderer m_Skull;
    public AnimationCurve m_Skull_alfa;

    public SpriteRenderer m_Skull_hider;
    public AnimationCurve m_Skull_hider_alfa;

    public float f_Delay_time;
    public float f_Fly_time = 3f;
    public AnimationCurve m_Fly_On_X;
    public AnimationCurve m_Fly_On_Y;
    public AnimationCurve m_Fly_On_Angle;
    /// <summary>
    /// Multiplies the angle curve's value into degrees of Z rotation, so a curve value of 0.5 gives
    /// 0.5 * 34 = 17 degrees.
    /// </summary>
    public float f_angle_koef = 34;
    public AnimationCurve m_Fly_On_Scale;
    Vector3 v_default_scale;

    float _startX;

    public override void Init()
    {
        base.Init();
        // Captured once here, and every pose multiplies the scale curve by it. A curve value of 1
        // means this scale, and calling Spawn before Init would scale the object to zero.
        v_default_scale = transf.localScale;
        _startX = 0;
    }

    public AudioClip m_FlyOn_sound;
    public override void Spawn()
    {
        m_render.enabled = false;
        transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(0) + _startX,
                                        m_Fly_On_Y.Evaluate(0),
                                        transf.localPosition.z);
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(0) * f_angle_koef));
        transf.localScale = m_Fly_On_Scale.Evaluate(0) * v_default_scale;
        Obj.SetActive(true);

        StartCoroutine(IMove(true));
    }

    IEnumerator IMove(bool _On)
    {
        m_Skull.color = new Color(1, 1, 1, m_Skull_alfa.Evaluate(0));
        // The hider is sampled at 1 - t, so its starting alpha comes from the end of its curve.
        m_Skull_hider.color = new Color(1, 1, 1, m_Skull_hider_alfa.Evaluate(1));

        yield return new WaitForSeconds(f_Delay_time);
        SoundManager.insta.PlaySound(m_FlyOn_sound);
        m_render.enabled = true;

        //анимация разгона
        for (float t = 0; t < 1; t += Time.deltaTime / f_Fly_time)
        {
            // t grows by deltaTime / f_Fly_time each frame. With f_Fly_time = 3 at 60 fps each
            // step is about 0.0056, so the loop lasts about 180 frames.
            transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(t) + _startX,
                                            m_Fly_On_Y.Evaluate(t),
                                            transf.localPosition.z);
            transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(t) * f_angle_koef));
            transf.localScale = m_Fly_On_Scale.Evaluate(t) * v_default_scale;
            m_Smoke_mask.localScale = new Vector3(m_Mask_X.Evaluate(t), m_Mask_Y.Evaluate(t), 1);
            m_Skull.color = new Color(1, 1, 1, m_Skull_alfa.Evaluate(t));
            m_Skull_hider.color = new Color(1, 1, 1, m_Skull_hider_alfa.Evaluate(1-t));

            yield return null;
        }

        // The loop stops with t just under 1, so the end pose is set explicitly to land exactly on
        // the curves' final values.
        transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(1) + _startX,
                                          m_Fly_On_Y.Evaluate(1),
                                          transf.localPosition.z);
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(1) * f_angle_koef));
        transf.localScale = m_Fly_On_Scale.Evaluate(1) * v_default_scale;
        m_Skull.color = new Color(1, 1, 1, m_Skull_alfa.Evaluate(1));
        m_Skull_hider.color = new Color(1, 1, 1, m_Skull_hider_alfa.Evaluate(0));
    }
}
