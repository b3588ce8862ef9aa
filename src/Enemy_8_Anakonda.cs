/*
 * Drives an enemy that flies to the island centre point, lingers there releasing drones one at a
 * time, then flies back to its spawn point. Once it is back there and outside the game zone, it
 * hides for two seconds and respawns at the same point with fresh parameters. m_state selects what
 * LateUpdate does: moveOn and drop allow shooting, moveOn and moveAway fly at full speed while
 * steering, and drop drifts slowly around a random point near the island. ISpawnDrones moves the
 * state from drop to moveAway, and Killed stops drone spawning.
 */
using System.Collections;
using UnityEngine;

public class Enemy_8_Anakonda : Enemy_base
{
    /// <summary>
    /// none is used while hidden in IReturned and matches no branch in LateUpdate, so nothing moves
    /// or shoots.
    /// </summary>
    public enum eState
    {
        moveOn,
        drop,
        moveAway,
        none
    }

    public int m_Dron_count = 10;

    public float f_Dron_Spawn_delay = 2f;

    public Transform m_Island_drop_point;

    public EEnemyType m_DronType;

    public float m_Drop_Speed = 1f;

    /// <summary>
    /// Built once in Init and reused for every drone, so later changes to f_Dron_Spawn_delay have
    /// no effect.
    /// </summary>
    private WaitForSeconds w_Dron_Spawn_delay;

    /// <summary>
    /// The random point near the island that the enemy steers toward during drop; it is chosen in
    /// ISpawnDrones.
    /// </summary>
    private Vector3 temp_Point;

    private eState m_state;

    public override void Init()
    {
        base.Init();
        w_Dron_Spawn_delay = new WaitForSeconds(f_Dron_Spawn_delay);
        // Replaced by the scene's island centre point, so any inspector value is ignored.
        m_Island_drop_point = Scene_Manager.insta.m_Island_Center_Point;
    }

    /// <summary>
    /// Does not call the base method; it only hides and disables the enemy until Spawn.
    /// </summary>
    public override void Init_AtStart()
    {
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
        // ±10% speed jitter: a default of 4 gives 3.6 to 4.4.
        m_Fly_Speed = f_default_speed * UnityEngine.Random.Range(0.9f, 1.1f);
        i_Health = i_default_health;
        transf.position = _pos;
        Vector2 tDir = (m_Island_drop_point.position - transf.position).normalized;
        // The Z rotation points transf.up along tDir. For (1, 0): angle 90, Z -90, and up turns
        // right. For (-1, 0): the reference is down, angle 90 plus 180 gives 270, Z -270 (that is
        // 90), and up turns left.
        float tAngle = Vector2.Angle(Mathf.Sign(tDir.x) * Vector2.up, new Vector2(tDir.x, tDir.y)) + ((Mathf.Sign(tDir.x) == -1f) ? 180 : 0);
        Quaternion rotation = Quaternion.Euler(new Vector3(0f, 0f, -tAngle));
        transf.rotation = rotation;
        m_Blinker.Init_AtStart();
        for (int j = 0; j < m_Blinker.m_render.Length; j++)
        {
            m_Blinker.m_render[j].sortingOrder = _layer;
        }
        Obj.SetActive(true);
        m_state = eState.drop;
        if (m_Ammo_type != EAmmoType.none)
        {
            // A new shoot timer is made on each spawn, using the ammo type's fire delay.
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
                Vector2 tDir = Vector2.zero;
                for (int i = 0; i < m_Fire_Points.Length; i++)
                {
                    Quaternion tRot = m_Fire_Points[i].rotation;
                    float tAn = tRot.eulerAngles.z;
                    tDir = new Vector2(Mathf.Cos(tAn * Mathf.Deg2Rad), Mathf.Sin(tAn * Mathf.Deg2Rad));
                    Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], tDir);
                }
                t_Shoot_delay.Start();
            }
        }
        if (m_state == eState.moveOn || m_state == eState.moveAway)
        {
            Vector3 tPos = transf.position;
            tPos += transf.up * Find.dt * m_Fly_Speed;
            transf.position = tPos;
            if (m_state == eState.moveOn)
            {
                if (!m_Player.b_Killed)
                {
                    // If the player is dead, the enemy steers back toward its spawn point while
                    // its state stays moveOn.
                    m_dir = m_Island_drop_point.position - transf.position;
                }
                else
                {
                    m_dir = (m_Spawn_Point - transf.position).normalized;
                }
            }
            else
            {
                m_dir = (m_Spawn_Point - transf.position).normalized;
            }
            float tAngle = Vector2.Angle(Mathf.Sign(m_dir.x) * Vector2.up, new Vector2(m_dir.x, m_dir.y)) + ((Mathf.Sign(m_dir.x) == -1f) ? 180 : 0);
            Quaternion t_angles = Quaternion.Euler(new Vector3(0f, 0f, -tAngle));
            // The rotation eases toward the target and motion always follows transf.up, so the
            // path curves instead of snapping.
            transf.rotation = Quaternion.Lerp(transf.rotation, t_angles, Find.dt * f_Rotate_Speed);
            if (m_state == eState.moveOn)
            {
                // StartCoroutine runs until the first yield, so the state becomes drop right away
                // and this check triggers only once.
                if (((Vector2)m_Island_drop_point.position - (Vector2)transf.position).magnitude <= 0.25f)
                {
                    StartDropDrones();
                }
            }
            else if (((Vector2)m_Spawn_Point - (Vector2)transf.position).magnitude <= 0.35f && !Scene_Manager.insta.m_Spawn_manager.InGameZone(transf.position))
            {
                // Returning requires being within 0.35 units of the spawn point and also outside
                // the game zone.
                Returned();
            }
        }
        else if (m_state == eState.drop)
        {
            Vector3 tPos = transf.position;
            // Quarter speed and a quarter turn rate make the enemy circle slowly around temp_Point
            // while it releases drones.
            tPos += transf.up * Find.dt * m_Fly_Speed * 0.25f;
            transf.position = tPos;
            m_dir = (temp_Point - transf.position).normalized;
            float tAngle = Vector2.Angle(Mathf.Sign(m_dir.x) * Vector2.up, new Vector2(m_dir.x, m_dir.y)) + ((Mathf.Sign(m_dir.x) == -1f) ? 180 : 0);
            Quaternion t_angles = Quaternion.Euler(new Vector3(0f, 0f, -tAngle));
            transf.rotation = Quaternion.Lerp(transf.rotation, t_angles, Find.dt * f_Rotate_Speed * 0.25f);
        }
    }

    private void Returned()
    {
        if (Obj.activeSelf && Obj.activeInHierarchy)
        {
            StartCoroutine("IReturned");
        }
    }

    private IEnumerator IReturned()
    {
        // Renderers are disabled instead of the GameObject, because deactivating the object would
        // stop this coroutine.
        m_enabled = false;
        m_state = eState.none;
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            m_Blinker.m_render[i].enabled = false;
        }
        yield return new WaitForSeconds(2f);
        CEnemy enemyInfo = Scene_Manager.insta.m_Enemy_manager.GetEnemyInfo(m_Type);
        NewParams(enemyInfo._Health, enemyInfo._FlySpeed, enemyInfo._Coins);
        // The sorting layer is read from the first renderer, so at least one renderer is required.
        Spawn(m_Spawn_Point, m_Blinker.m_render[0].sortingOrder);
        Scene_Manager.insta.m_Spawn_manager.SpawnArrow(this);
        for (int j = 0; j < m_Blinker.m_render.Length; j++)
        {
            m_Blinker.m_render[j].enabled = true;
        }
    }

    private void StartDropDrones()
    {
        if (Obj.activeSelf && Obj.activeInHierarchy)
        {
            StartCoroutine("ISpawnDrones");
        }
    }

    private IEnumerator ISpawnDrones()
    {
        // Each axis is offset within ±m_Offset/2; for example, m_Offset (2, 1) gives x in [-1, 1]
        // and y in [-0.5, 0.5].
        temp_Point = m_Island_drop_point.position + new Vector3(UnityEngine.Random.value * m_Offset.x - m_Offset.x / 2f, UnityEngine.Random.value * m_Offset.y - m_Offset.y / 2f, transf.position.z);
        m_state = eState.drop;
        // Drones are spawned at the first fire point, one every f_Dron_Spawn_delay; ten drones at
        // 2 s take 20 s before the enemy turns away.
        for (int i = 0; i < m_Dron_count; ++i)
        {
            Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(m_DronType, m_Fire_Points[0].position, true);
            yield return w_Dron_Spawn_delay;
        }
        m_state = eState.moveAway;
    }

    public override void Killed()
    {
        // Stops drone spawning so a killed enemy releases no more drones.
        StopCoroutine("ISpawnDrones");
        base.Killed();
    }
}
