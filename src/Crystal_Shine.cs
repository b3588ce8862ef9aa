/*
 * Plays one-shot effects when the value passed to SetFloat rises past a threshold. Crossing
 * f_target_angle plays the blinker; otherwise, crossing f_target_angle_PS plays the particles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class Crystal_Shine : GameObj_Base
{
    public SinColorBlinker m_Blinker;
    public ParticleSystem m_PS;
    public float f_target_angle = 0.9f;
    public float f_target_angle_PS = 0.95f;
    float f_last_angle;
    public override void Init_AtStart()
    {
        f_last_angle = 0f;
    }

    public override void SetFloat(float _value)
    {
        // Only an upward crossing counts: going from 0.85 to 0.92 plays the blinker, but staying
        // above 0.9 does not play it again. Because of the else-if, a single step from 0.8 to 1.0
        // crosses both thresholds yet plays only the blinker.
        if (f_last_angle < f_target_angle && _value >= f_target_angle)
        {
            m_Blinker.Play();
        } else if (f_last_angle < f_target_angle_PS && _value >= f_target_angle_PS)
        {
            m_PS.Play();
        }
        f_last_angle = _value;
    }
}
