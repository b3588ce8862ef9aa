/*
 * Adds extra effects to a comic panel. Besides the slide-in and local movers, it starts a fire
 * animation and smoke particles. It then runs a scripted sequence in which the m_Sos sprites fade
 * in while the animators receive the _idle, _watch and _happy triggers. Touching the panel stops
 * the fire and freezes the smoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Comix_Frame_Anims : Comix_Frame 
{
    public SpriteRenderer[] m_Sos;
    public AnimationCurve m_Sos_alfa;

    public Animation m_Fire_ps;
    public ParticleSystem[] m_Smoke_ps;

    public float f_anim_delay_watch = 3;
    public float f_anim_delay_happy = 1;


    public override void Spawn()
    {
        if (m_Mover != null)
        {
            m_Mover.Play(true, false);
        }

        m_Fire_ps.Play();
        for (int i = 0; i < m_Smoke_ps.Length; i++)
        {
            m_Smoke_ps[i].Play();
        }

        for (int i = 0; i < m_localMovers.Length; i++)
        {
            m_localMovers[i].Spawn();
        }
        if (m_animations.Length > 0)
        {
            StartCoroutine("IDelayedAnims2");
        }
    }

    IEnumerator IDelayedAnims2()
    {
        // The m_Sos sprites are made transparent at once, so they stay hidden during the first
        // delay.
        for (int i = 0; i < m_Sos.Length; i++)
        {
            m_Sos[i].color = new Color(1, 1, 1, 0);
        }
        yield return new WaitForSeconds(v_animation_delays.x);
        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].enabled = true;
            m_animations[i].SetTrigger("_idle");
        }


        // The fade takes f_anim_delay_watch seconds, with alpha read from m_Sos_alfa at each step.
        for (float t = 0; t < 1f; t += Time.deltaTime / f_anim_delay_watch)
        {
            for (int i = 0; i < m_Sos.Length; i++)
            {
                m_Sos[i].color = new Color(1, 1, 1, m_Sos_alfa.Evaluate(t));
            }
            yield return null;
        }

        // After the fade the sprites are forced fully opaque, whatever value m_Sos_alfa ends on.
        for (int i = 0; i < m_Sos.Length; i++)
        {
            m_Sos[i].color = new Color(1, 1, 1, 1);
        }

        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].SetTrigger("_watch");
        }

        yield return new WaitForSeconds(f_anim_delay_happy);
        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].SetTrigger("_happy");
        }

    }

    public override void Touched()
    {
        base.Touched();
        m_Fire_ps.Stop();
        for (int i = 0; i < m_Smoke_ps.Length; i++)
        {
            // Pause, unlike Stop, keeps the smoke particles frozen where they are.
            m_Smoke_ps[i].Pause();
        }
    }


}
