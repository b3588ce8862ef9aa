/*
 * Applies a timed player power-up. Spawn hangs the object under the current player and, for
 * firePower or fireSpeed, saves each main ammo point's damage or fire delay and writes it back
 * multiplied by m_Value. When m_Active_Time is nonzero, Spawn starts a timer that LateUpdate
 * ticks; when it runs out, Complite puts the saved values back and Init_AtStart returns the object
 * to its first parent and hides it. Init has to run first, since it records that parent and builds
 * the timer.
 */
using UnityEngine;
using CodeAnim;

public class Player_Bonus : GameObj_Base
{
    public EPlayerBonus m_bonus;
    public SpriteRenderer m_render;

    public float m_Value = 1f;
    public float m_Active_Time;
    CTimer t_Active;
    Transform m_parent;

    float f_default_value;
    float[] f_default_values;
    public SinColorBlinker m_Blinker;
    public TimeScale m_TimeScale;

    public override void Init()
    {
        base.Init();
        // Kept so Init_AtStart can put the object back under its scene parent once the bonus has
        // ended.
        m_parent = transf.parent;
        // With m_Active_Time 0 no timer is built, and Spawn neither starts one nor sets m_enabled.
        if (m_Active_Time != 0)
        {
            t_Active = new CTimer(m_Active_Time, false);
        }
    }

    public override void Init_AtStart()
    {
        transf.SetParent(m_parent);
        transf.localPosition = Vector3.zero;
        // Hidden here, so the next Spawn sees the object inactive and saves fresh values.
        Obj.SetActive(false);
    }

    public override void Spawn()
    {
        transf.SetParent(Scene_Manager.insta.m_current_manager.m_Player.transf);
        transf.localPosition = Vector3.zero;

        if (m_Active_Time != 0)
        {
            t_Active.Start();
            m_enabled = true;
        }

        // Taken again while it runs, only the timer restarts, so the values from before it are kept.
        if (m_bonus == EPlayerBonus.firePower && !Obj.activeSelf)
        {
            // Index i of the saved values matches m_Ammo_points[i]; Complite restores by the same
            // index.
            f_default_values = new float[Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points.Length];
            for (int i = 0; i < f_default_values.Length; i++)
            {
                f_default_values[i] = Scene_Manager.insta.m_Ammo_manager.GetAmmo(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i])._damage;
                int _Ammo_number = Scene_Manager.insta.m_Ammo_manager.GetAmmoNumber(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i]);
                // Damage is rounded half to even: with 3 damage and m_Value 1.5, 4.5 becomes 4.
                Scene_Manager.insta.m_Ammo_manager.m_Ammos[_Ammo_number]._damage = Mathf.RoundToInt(f_default_values[i] * m_Value);
            }
        }
        else if (m_bonus == EPlayerBonus.fireSpeed && !Obj.activeSelf)
        {
            f_default_values = new float[Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points.Length];
            for (int i = 0; i < f_default_values.Length; i++)
            {
                f_default_values[i] = Scene_Manager.insta.m_Ammo_manager.GetAmmo(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i])._fire_delay;
                int _Ammo_number = Scene_Manager.insta.m_Ammo_manager.GetAmmoNumber(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i]);
                // Not rounded: a 0.4 delay with m_Value 0.5 becomes 0.2, so values below 1 fire
                // faster.
                Scene_Manager.insta.m_Ammo_manager.m_Ammos[_Ammo_number]._fire_delay = f_default_values[i] * m_Value;
            }
        }

        // Activated only after the checks above, which is what marks it as running for a repeat
        // Spawn.
        Obj.SetActive(true);
        if (m_TimeScale != null)
        {
            m_TimeScale.StartScale();
        }
    }

    public override void Complite()
    {
        if (m_bonus == EPlayerBonus.firePower)
        {
            for (int i = 0; i < f_default_values.Length; i++)
            {
                int _Ammo_number = Scene_Manager.insta.m_Ammo_manager.GetAmmoNumber(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i]);
                Scene_Manager.insta.m_Ammo_manager.m_Ammos[_Ammo_number]._damage = Mathf.RoundToInt(f_default_values[i]);
            }
        }
        else if (m_bonus == EPlayerBonus.fireSpeed)
        {
            for (int i = 0; i < f_default_values.Length; i++)
            {
                int _Ammo_number = Scene_Manager.insta.m_Ammo_manager.GetAmmoNumber(Scene_Manager.insta.m_current_manager.m_Player.main_Ammos.m_Ammo_points[i]);
                Scene_Manager.insta.m_Ammo_manager.m_Ammos[_Ammo_number]._fire_delay = f_default_values[i];
            }
        }
        // Runs after the restore, so the object is hidden only once its stat changes are undone.
        Init_AtStart();
    }

    void LateUpdate()
    {
        if (m_enabled && t_Active.active)
        {
            // Update is fed Find.dt each frame; a true result ends the bonus.
            if (t_Active.Update(Find.dt))
            {
                Complite();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A defense bonus absorbs the first enemy ammo that touches it and switches off;
        // unlimDefense stays and only blinks.
        if (m_bonus == EPlayerBonus.defense)
            if (col.CompareTag("Ammo_E"))
            {
                Obj.SetActive(false);
            }

        if (m_bonus == EPlayerBonus.unlimDefense)
            if (col.CompareTag("Ammo_E"))
            {
                m_Blinker.Play();
            }
    }
}
