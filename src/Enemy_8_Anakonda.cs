using System;
using System.Collections;
using UnityEngine;

public class Enemy_8_Anakonda : Enemy_base
{
    /// <summary>
    /// States run moveOn to drop to moveAway; none means waiting to respawn.
    /// </summary>
    public enum eState
    {
        moveOn,
        drop,
        moveAway,
        none
    }

    public int m_Dron_count;

    public float f_Dron_Spawn_delay;

    public Transform m_Island_drop_point;

    public EEnemyType m_DnoneType;

    public float m_Drop_Speed;

    private WaitForSeconds w_Dron_Spawn_delay;

    private Vector3 temp_Point;

    private eState m_state;

    public Enemy_8_Anakonda()
    {
        m_Dron_count = 10;
        f_Dron_Spawn_delay = 2f;
        m_Drop_Speed = 1f;
    }

    public override void Init()
    {
        base.Init();
        w_Dron_Spawn_delay = new WaitForSeconds(f_Dron_Spawn_delay);
        // The drop target set on the prefab is replaced by the scene's island center.
        m_Island_drop_point = Scene_Manager.insta.m_Island_Center_Point;
    }

    public override void Init_AtStart()
    {
        // Base start setup is left out; the craft stays hidden until Spawn.
        m_enabled = false;
        Obj.SetActive(false);
    }

    public override void Spawn(Vector3 _pos, int _layer)
    {
        b_Less50 = false;
        b_Less25 = false;
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            m_DamagePoints[i].gameObject.SetActive(false);
        }
        m_Player = Scene_Manager.insta.m_current_manager.m_Player;
        m_Spawn_Point = _pos;
        m_Fly_Speed = f_default_speed * UnityEngine.Random.Range(0.9f, 1.1f);
        i_Health = i_default_health;
        transf.position = _pos;
        Vector2 vector = (m_Island_drop_point.position - transf.position).normalized;
        // Angle from the up axis to the island, mirrored for the left side, so the craft's up axis
        // points at the island right away.
        float num = Vector2.Angle((float)Mathf.Sign(vector.x) * Vector2.up, new Vector2(vector.x, vector.y)) + ((Mathf.Sign(vector.x) == -1f) ? 180 : 0);
        Quaternion rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f - num));
        transf.rotation = rotation;
        m_Blinker.Init_AtStart();
        for (int j = 0; j < m_Blinker.m_render.Length; j++)
        {
            m_Blinker.m_render[j].sortingOrder = _layer;
        }
        Obj.SetActive(true);
        // Overwritten below before the object starts updating; the state it flies in is moveOn.
        m_state = eState.drop;
        if (m_Ammo_type != EAmmoType.none)
        {
            t_Shoot_delay = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay, need_start: true);
        }
        if (b_HealthBar)
        {
            m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
        }
        m_state = eState.moveOn;
        m_enabled = true;
    }

    private void LateUpdate()
    {
        if (!m_enabled)
        {
            return;
        }
        if (m_state == eState.moveOn || m_state == eState.drop)
        {
            if (t_Shoot_delay.active && m_Ammo_type != EAmmoType.none && t_Shoot_delay.Update(Find.dt))
            {
                Vector2 m_dir = Vector2.zero;
                for (int i = 0; i < m_Fire_Points.Length; i++)
                {
                    Quaternion quaternion = m_Fire_Points[i].rotation;
                    float z = quaternion.eulerAngles.z;
                    m_dir = new Vector2(Mathf.Cos(z * ((float)Math.PI / 180f)), Mathf.Sin(z * ((float)Math.PI / 180f)));
                    Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], m_dir);
                }
                t_Shoot_delay.Start();
            }
        }
        if (m_state == eState.moveOn || m_state == eState.moveAway)
        {
            Vector3 position = transf.position;
            // Flies along its own up axis and steers by turning, so it bends toward the target and
            // does not slide.
            position += transf.up * Find.dt * m_Fly_Speed;
            transf.position = position;
            if (m_state == eState.moveOn)
            {
                if (!m_Player.b_Killed)
                {
                    m_dir = m_Island_drop_point.position - transf.position;
                }
                else
                {
                    // If the player is dead it turns back to its spawn point and does not drop
                    // drones.
                    m_dir = (m_Spawn_Point - transf.position).normalized;
                }
            }
            else
            {
                m_dir = (m_Spawn_Point - transf.position).normalized;
            }
            float num = Vector2.Angle((float)Mathf.Sign(m_dir.x) * Vector2.up, new Vector2(m_dir.x, m_dir.y)) + ((Mathf.Sign(m_dir.x) == -1f) ? 180 : 0);
            Quaternion b = Quaternion.Euler(new Vector3(0f, 0f, 0f - num));
            // Turning is smoothed, at f_Rotate_Speed per second.
            transf.rotation = Quaternion.Lerp(transf.rotation, b, Find.dt * f_Rotate_Speed);
            if (m_state == eState.moveOn)
            {
                // Only X and Y count, so depth does not block arrival; within 0.25 units the drop
                // starts.
                if (((Vector2)m_Island_drop_point.position - (Vector2)transf.position).magnitude <= 0.25f)
                {
                    StartDropDrones();
                }
            }
            else if (((Vector2)m_Spawn_Point - (Vector2)transf.position).magnitude <= 0.35f && !Scene_Manager.insta.m_Spawn_manager.InGameZone(transf.position))
            {
                Returned();
            }
        }
        else if (m_state == eState.drop)
        {
            Vector3 position2 = transf.position;
            // While dropping it moves and turns at a quarter speed, circling a random point near
            // the island.
            position2 += transf.up * Find.dt * m_Fly_Speed * 0.25f;
            transf.position = position2;
            m_dir = (temp_Point - transf.position).normalized;
            float num2 = Vector2.Angle((float)Mathf.Sign(m_dir.x) * Vector2.up, new Vector2(m_dir.x, m_dir.y)) + ((Mathf.Sign(m_dir.x) == -1f) ? 180 : 0);
            Quaternion b2 = Quaternion.Euler(new Vector3(0f, 0f, 0f - num2));
            transf.rotation = Quaternion.Lerp(transf.rotation, b2, Find.dt * f_Rotate_Speed * 0.25f);
        }
    }

    private void Returned()
    {
        if (base.Obj.activeSelf && base.Obj.activeInHierarchy)
        {
            StartCoroutine("IReturned");
        }
    }

    private IEnumerator IReturned()
    {
        // Hidden and frozen for two seconds, then spawned again at the same point with fresh
        // stats, which starts the loop over.
        m_enabled = false;
        m_state = eState.none;
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            m_Blinker.m_render[i].enabled = false;
        }
        yield return new WaitForSeconds(2f);
        CEnemy enemyInfo = Scene_Manager.insta.m_Enemy_manager.GetEnemyInfo(m_Type);
        NewParams(enemyInfo._Health, enemyInfo._FlySpeed, enemyInfo._Coins);
        // The layer is read back from the first renderer, so m_render must not be empty.
        Spawn(m_Spawn_Point, m_Blinker.m_render[0].sortingOrder);
        Scene_Manager.insta.m_Spawn_manager.SpawnArrow(this);
        for (int j = 0; j < m_Blinker.m_render.Length; j++)
        {
            m_Blinker.m_render[j].enabled = true;
        }
    }

    private void StartDropDrones()
    {
        if (base.Obj.activeSelf && base.Obj.activeInHierarchy)
        {
            StartCoroutine("ISpawnDrones");
        }
    }

    private IEnumerator ISpawnDrones()
    {
        // Random point within half of m_Offset on each side of the island center.
        this.temp_Point = this.m_Island_drop_point.position + new Vector3(UnityEngine.Random.value * this.m_Offset.x - this.m_Offset.x / 2f, UnityEngine.Random.value * this.m_Offset.y - this.m_Offset.y / 2f, this.transf.position.z);
        this.m_state = eState.drop;
        for (int i = 0; i < this.m_Dron_count; ++i)
        {
            // Drones come out at the first fire point, one every f_Dron_Spawn_delay seconds; ten
            // at 2 seconds take about 20 seconds.
            Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(this.m_DnoneType, this.m_Fire_Points[0].position, true);
            yield return (object)this.w_Dron_Spawn_delay;
        }
        this.m_state = eState.moveAway;
    }

    public override void Killed()
    {
        // Stopped first so no drones are spawned by a dead craft.
        StopCoroutine("ISpawnDrones");
        base.Killed();
    }
}
