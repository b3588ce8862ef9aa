/*
 * Keeps one of several facing objects active and, while enabled, shoots its ammo type at the
 * nearest live enemy within f_Min_Enemy_Range each time the weapon timer finishes. Init builds the
 * timer from the ammo's fire delay, and it must run before Init_AtStart or Spawn, because both of
 * them use the timer. For each shot, LateUpdate picks a side from the angle to the target, spawns
 * ammo through the scene's ammo manager from that side's fire point, and plays the muzzle
 * particles there. ShellHiding toggles m_enabled, so while the unit is hidden the timer is not
 * advanced and nothing fires.
 */
using UnityEngine;

public class Allias_script : GameObj_Base
{
    public ParticleSystem[] m_PS_shoot;
    public CAliasSide[] m_Sides;
    public GameObject m_Shadow;
    public Shake_local m_Shell_shaker;

    /// <summary>
    /// Index of the only m_Sides entry whose object is active. Keeping it lets a turn swap just two
    /// objects and lets ShellHiding restore the facing.
    /// </summary>
    int i_last_side;
    public ESound m_Ammo_shoot_sound;
    public EAmmoType m_Ammo_type;
    public float f_Min_Enemy_Range = 2f;

    CTimer m_Weapon_Timer;
    /// <summary>
    /// Current target, reused between shots while it stays active, alive and in range; it is null
    /// when there is none.
    /// </summary>
    Enemy_base m_Enemy;

    public override void Init()
    {
        base.Init();
        // The delay is read once here, so m_Ammo_type must be set before Init, and changing it
        // later keeps the old delay.
        m_Weapon_Timer = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay, false);
    }

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_PS_shoot.Length; i++)
        {
            m_PS_shoot[i].Stop();
        }

        // Random.value is between 0 and 1 and is multiplied by the last index, then rounded. With
        // 4 sides this gives 0 to 3, and the two end indices are half as likely as the middle
        // ones.
        i_last_side = Mathf.RoundToInt(Random.value * (m_Sides.Length - 1));

        for (int i = 0; i < m_Sides.Length; i++)
        {
            m_Sides[i].m_Side_obj.SetActive(i == i_last_side);
        }

        m_enabled = false;
        m_Weapon_Timer.Stop();
        Obj.SetActive(false);
    }

    public override void Spawn()
    {
        for (int i = 0; i < m_PS_shoot.Length; i++)
        {
            m_PS_shoot[i].Stop();
        }

        m_Shell_shaker.Obj.SetActive(false);
        m_Shadow.SetActive(true);
        Obj.SetActive(true);

        // With no ammo type the timer stays stopped, so LateUpdate never fires.
        if (m_Ammo_type != EAmmoType.none)
        {
            m_Weapon_Timer.Start();
        }

        // Clearing the target forces a fresh search on the first shot.
        m_Enemy = null;
        m_enabled = true;
    }

    void LateUpdate()
    {
        if (m_enabled && m_Weapon_Timer.active)
        {
            if (m_Ammo_type != EAmmoType.none)
            {
                // Targeting and firing run only on the tick where the timer reports true. The
                // restart at the end of this block happens whether or not a shot was fired.
                if (m_Weapon_Timer.Update(Find.dt))
                {
                    // A target that was deactivated, died or walked out of range is dropped and a
                    // new one searched.
                    if (m_Enemy == null || (m_Enemy != null && !m_Enemy.Obj.activeSelf) || m_Enemy.i_Health <= 0
                        || ((Vector2)m_Enemy.transf.position - (Vector2)transf.position).magnitude > f_Min_Enemy_Range)
                    {
                        FindEnemy();
                    }
                    if (m_Enemy != null && m_Enemy.Obj.activeSelf)
                    {
                        // With no enemy in range nothing fires, but the timer still restarts.
                        if (((Vector2)m_Enemy.transf.position - (Vector2)transf.position).magnitude <= f_Min_Enemy_Range)
                        {
                            //find direction
                            Vector2 _dir = ((Vector2)m_Enemy.transf.position - (Vector2)transf.position).normalized;
                            // Clockwise angle from straight up, in degrees. For x >= 0 it is
                            // measured from up; for x < 0 it is measured from down, plus 180. For
                            // example, dir (1,0) gives 90, dir (-1,0) gives 90 + 180 = 270, and
                            // dir (0,-1) gives 180 because Mathf.Sign(0) is 1.
                            float _angle = Vector2.Angle(Mathf.Sign(_dir.x) * Vector2.up, new Vector2(_dir.x, _dir.y)) + ((Mathf.Sign(_dir.x) == -1) ? 180 : 0);
                            // Keeps the angle within 0 to 360; a direction just left of straight
                            // up comes out close to 360.
                            if (_angle > 360)
                            {
                                _angle -= 360;
                            }
                            if (_angle < 0)
                            {
                                _angle += 360;
                            }

                            for (int i = 0; i < m_Sides.Length; i++)
                            {
                                // Side 0 owns the 45 degree wedge around up, from 337.5 to 22.5.
                                // Every other side is matched by its m_Angle range, from x
                                // inclusive to y exclusive. If no side matches, the previous side
                                // stays active and still shoots.
                                if ((_angle < 337.5 && i > 0 && m_Sides[i].m_Angle.x <= _angle && _angle < m_Sides[i].m_Angle.y)
                                    || ((_angle >= 337.5f || _angle < 22.5f) && i == 0))

                                {
                                    //activate
                                    if (i != i_last_side)
                                    {
                                        m_Sides[i_last_side].m_Side_obj.SetActive(false);
                                        m_Sides[i].m_Side_obj.SetActive(true);
                                        i_last_side = i;
                                    }
                                    break;
                                }
                            }

                            SoundManager.insta.PlaySound(m_Ammo_shoot_sound);

                            // The shot leaves from the facing side's fire point along the exact
                            // direction to the target, not along the centre of that side's sector.
                            Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Sides[i_last_side].m_FirePoint, _dir);

                            for (int i = 0; i < m_PS_shoot.Length; i++)
                            {
                                m_PS_shoot[i].transform.position = m_Sides[i_last_side].m_FirePoint.position;
                                m_PS_shoot[i].Play();
                            }
                        }
                    }

                    m_Weapon_Timer.Start();
                }
            }
        }
    }

    public void FindEnemy()
    {
        m_Enemy = null;
        // This is only a start value. The range test also applies, so the result is the closest
        // active, living enemy within f_Min_Enemy_Range, or null.
        float mins = 888f;
        for (int i = 0; i < Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Count; i++)
        {
            if (Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].Obj.activeSelf)
            {
                if (Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].i_Health > 0)
                {
                    float dist = ((Vector2)Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].transf.position - (Vector2)transf.position).magnitude;
                    if (dist <= f_Min_Enemy_Range && dist < mins)
                    {
                        m_Enemy = Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i];
                        mins = dist;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passing true hides the unit in its shell: the facing objects and the shadow are switched
    /// off, the shaker is shown and played, and firing is paused. Passing false shows only
    /// i_last_side again and restores the shadow. The weapon timer keeps whatever state it had.
    /// </summary>
    public void ShellHiding(bool _value)
    {
        //1 - hide
        m_enabled = !_value;

        if (_value)
        {
            for (int i = 0; i < m_Sides.Length; i++)
            {
                if (m_Sides[i].m_Side_obj.activeSelf)
                {
                    m_Sides[i].m_Side_obj.SetActive(false);
                }
            }
            m_Shadow.SetActive(false);
            m_Shell_shaker.Obj.SetActive(true);
            m_Shell_shaker.Play();
        }
        else
        {
            for (int i = 0; i < m_Sides.Length; i++)
            {
                m_Sides[i].m_Side_obj.SetActive(i == i_last_side);
            }
            m_Shell_shaker.Obj.SetActive(false);
            m_Shadow.SetActive(true);
        }
    }
}
