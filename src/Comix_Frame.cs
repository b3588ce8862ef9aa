/*
 * Handles one panel of a comic page. Init moves its mover's start point just past the screen edge
 * named by m_Anchor, and Init_AtStart parks the panel there with its animators off. Spawn starts
 * the slide-in, the local movers, the rotators and a timed animator sequence. Complite stops the
 * rotators and, after f_delay_next_frame, asks the current manager for the next panel. Touched
 * switches off the animators listed in m_animations_stop_next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Comix_Frame : GameObj_Base 
{

    public TextAnchor m_Anchor;
    public MovePointToPoint m_Mover;

    public GameObj_Base[] m_localMovers;

    public SinRotate2[] m_rotators;
    public Animator[] m_animations;
    public Animator[] m_animations_stop_end;
    public Animator[] m_animations_stop_next;
    public Vector2 v_animation_delays = new Vector2(1,1);

    public float f_delay_next_frame = 1;


    public override void Init()
    {
        base.Init();
        // Side anchors sit 0.01 beyond the left or right anchor. Bottom and top use a fixed y of
        // -1.01 or 1.01 at x 0. Any other anchor leaves m_Point1 where it was placed in the
        // editor.
        if (m_Anchor == TextAnchor.MiddleLeft)
        {
            m_Mover.m_Point1.position = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x - 0.01f, m_Mover.m_Point1.position.y, m_Mover.m_Point1.position.z)+ m_Offset_HealthBar;
        }
        else if (m_Anchor == TextAnchor.MiddleRight)
        {
            m_Mover.m_Point1.position = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x + 0.01f, m_Mover.m_Point1.position.y, m_Mover.m_Point1.position.z) + m_Offset_HealthBar;
        }
        else if (m_Anchor == TextAnchor.LowerCenter)
        {
            m_Mover.m_Point1.position = new Vector3(0, -1.01f, m_Mover.m_Point1.position.z) + m_Offset_HealthBar;
        }
        else if (m_Anchor == TextAnchor.UpperCenter)
        {
            m_Mover.m_Point1.position = new Vector3(0, 1.01f, m_Mover.m_Point1.position.z) + m_Offset_HealthBar;
        }

    }
    public override void Init_AtStart()
    {
        transf.position = m_Mover.m_Point1.position;
        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].enabled = false;
        }
    }

    public override void Spawn()
    {
        if (m_Mover != null)
        {
            m_Mover.Play(true,false);
        }
        for (int i = 0; i < m_localMovers.Length; i++)
        {
            m_localMovers[i].Spawn();
        }
        for (int i = 0; i < m_rotators.Length; i++)
        {
            m_rotators[i].Play();
        }
        if (m_animations.Length > 0)
        {
            StartCoroutine("IDelayedAnims");
        }
    }
    public override void Complite()
    {
        for (int i = 0; i < m_rotators.Length; i++)
        {
            m_rotators[i].Stop();
        }
        StartCoroutine("IDelayedNext");

    }
    IEnumerator IDelayedAnims()
    {
        // Timing runs in two stages: after v_animation_delays.x every animator starts, and
        // v_animation_delays.y seconds later those in m_animations_stop_end are switched off. With
        // (1,1) that happens at 1 s and 2 s.
        yield return new WaitForSeconds(v_animation_delays.x);
        for (int i = 0; i < m_animations.Length; i++)
        {
            m_animations[i].enabled = true;
        }

        yield return new WaitForSeconds(v_animation_delays.y);
        for (int i = 0; i < m_animations_stop_end.Length; i++)
        {
            m_animations_stop_end[i].enabled = false;
        }

    }

    IEnumerator IDelayedNext()
    {
        yield return new WaitForSeconds(f_delay_next_frame);
        // With Comix_Manager as the current manager, this advances its panel counter and spawns
        // the next panel or brings up the Next button.
        Scene_Manager.insta.m_current_manager.Next();

    }

    public override void Touched()
    {
        for (int i = 0; i < m_animations_stop_next.Length; i++)
        {
            m_animations_stop_next[i].enabled = false;
        }

    }
}
