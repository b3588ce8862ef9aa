/*
 * Makes an enemy vanish and reappear in a loop for as long as it stays active. After spawning,
 * IHide keeps it solid for a random delay. It then disables its collider, fades all blinker
 * sprites out, and hides effect points and the health bar. After a random hidden time it fades
 * back in and restores all of them before starting itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy7_Omega : Enemy_base
{
    public Collider2D m_Collider;
    public Vector2 v_Hide_Delay = new Vector2(2, 4);
    public Vector2 v_Hide_Time = new Vector2(2, 4);
    public float f_time_visible = 0.15f;

    public override void Spawn(Vector3 _pos, int _layer)
    {
        base.Spawn(_pos, _layer);
        StartCoroutine("IHide");
    }

    IEnumerator IHide()
    {
        m_Collider.enabled = true;
        m_activated = true;
        // Random.Range with floats can return either end, so the default gives 2 to 4 seconds
        // visible.
        yield return new WaitForSeconds(Random.Range(v_Hide_Delay.x, v_Hide_Delay.y));

        m_Collider.enabled = false;
        m_activated = false;
        // Each fade takes f_time_visible seconds; alpha is then forced to the end value because
        // the loop stops just short of it.
        for (float t = 0; t < 1; t += Find.dt / f_time_visible)
        {
            for (int i = 0; i < m_Blinker.m_render.Length; i++)
            {
                Color tC = m_Blinker.m_render[i].color;
                tC.a = 1 - t;
                m_Blinker.m_render[i].color = tC;
            }
            yield return null;
        }
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            Color tC = m_Blinker.m_render[i].color;
            tC.a = 0;
            m_Blinker.m_render[i].color = tC;
        }
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            // Only points holding children are toggled, so bare points stay hidden in both phases.
            if (m_DamagePoints[i].childCount > 0)
            {
                m_DamagePoints[i].gameObject.SetActive(false);
            }
        }
        if (b_HealthBar == true)
        {
            m_HealthMinibar.Off();
        }

        yield return new WaitForSeconds(Random.Range(v_Hide_Time.x, v_Hide_Time.y));

        for (float t = 0; t < 1; t += Find.dt / f_time_visible)
        {
            for (int i = 0; i < m_Blinker.m_render.Length; i++)
            {
                Color tC = m_Blinker.m_render[i].color;
                tC.a = t;
                m_Blinker.m_render[i].color = tC;
            }
            yield return null;
        }
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            Color tC = m_Blinker.m_render[i].color;
            tC.a = 1;
            m_Blinker.m_render[i].color = tC;
        }
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            if (m_DamagePoints[i].childCount > 0)
            {
                m_DamagePoints[i].gameObject.SetActive(true);
            }
        }
        m_Collider.enabled = true;
        m_activated = true;
        if (b_HealthBar == true)
        {
            // The bar went back to the pool while hidden, so a free one is taken.
            m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
        }
        // Restarts only while the object is active, since a killed enemy is deactivated and a
        // coroutine cannot start on an inactive object.
        if (Obj.activeSelf == true && Obj.activeInHierarchy == true)
        {
            StartCoroutine("IHide");
        }
    }
}
