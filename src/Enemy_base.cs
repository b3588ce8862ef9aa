/*
 * Drives a pooled enemy through its life. Init runs once to build fire timers and record default
 * health, speed and parent; NewParams can replace those defaults; Spawn resets per-life state and
 * places the enemy facing the player; Init_AtStart parks it inactive. While m_enabled is set,
 * LateUpdate flies it along its up axis, turns it toward the player and fires up to two ammo kinds
 * on their timers. Ammo hits reach Damaged, which updates the bar, adds smoke at half health and
 * fire at a quarter, and calls Killed at zero. Killed releases sounds, bar, arrow and effects, may
 * report the kill, and returns to Init_AtStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_base : GameObj_Base
{
    public bool b_Boss = false;
    [HideInInspector]
    public Transform m_parent;
    public SinColorBlinkers m_Blinker;
    public EEnemyType m_Type;
    public EExplosion m_Die_Explosion;
    public CCoinRandom m_Coins;

    protected Player_script m_Player;
    protected HealthBarMini m_HealthMinibar;
    [HideInInspector]
    public Spawn_arrow m_Arrow;
    protected Vector3 m_Spawn_Point;
    protected Vector2 m_dir;

    public bool m_active_list = true;
    public bool b_FireOnlyOnScreen = false;
    public bool m_activated = true;
    public bool b_KilledRegistration = true;
    public bool b_HealthBar = true;
    public bool b_Player_Direction = true;
    public float m_Fly_Speed = 1;
    public float f_Rotate_Speed = 2.5f;
    /// <summary>
    /// Random.Range on ints excludes the upper end, so the default (1, 2) always picks one point.
    /// </summary>
    public Vector2Int v_DamagersCount = new Vector2Int(1, 2);
    public EExplosion m_Smoke_damage = EExplosion.enemy_Smoked_1;
    public EExplosion m_Fire_damage = EExplosion.enemy_Fired_1;
    public int i_Health = 5;
    public Transform[] m_Fire_Points;
    public ESound m_Ammo_shoot_sound;
    public EAmmoType m_Ammo_type = EAmmoType.none;
    protected CTimer t_Shoot_delay;

    public Transform[] m_Fire_Points_sec;
    public EAmmoType m_Ammo_type_sec = EAmmoType.none;
    protected CTimer t_Shoot_delay_sec;
    public float f_Min_Fire_dist = 2f;

    public Transform[] m_DamagePoints;
    /// <summary>
    /// Set once each threshold has spawned its effect, so smoke and fire appear once per life;
    /// Spawn clears them.
    /// </summary>
    protected bool b_Less50 = false;
    protected bool b_Less25 = false;

    protected float f_default_speed;
    protected int i_default_health;
    protected int i_default_health50;
    protected int i_default_health25;

    public AudioClip m_enemy_Aircraft_fly_sound;
    public AudioClip m_enemy_Chopper_fly_sound;

    /// <summary>
    /// Reused for every candidate pick so each effect spawn does not build a new list.
    /// </summary>
    private List<int> m_temp_int = new List<int>();

    public override void Init()
    {
        base.Init();

        if (m_Ammo_type != EAmmoType.none)
        {
            // Timers exist only when an ammo type is set, so every later use checks the type first
            // and never touches a null timer.
            t_Shoot_delay = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay, false);
        }
        if (m_Ammo_type_sec != EAmmoType.none)
        {
            t_Shoot_delay_sec = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type_sec)._fire_delay, false);
        }
        i_default_health = i_Health;
        // Thresholds are rounded half to even, so with 5 health the smoke mark is 2 and the fire
        // mark is 1.
        i_default_health50 = Mathf.RoundToInt(i_Health * 0.5f);
        i_default_health25 = Mathf.RoundToInt(i_Health * 0.25f);
        f_default_speed = m_Fly_Speed;
        m_parent = transf.parent;
        m_Blinker.Init();
        m_activated = true;
    }

    public void NewParams(int _health, float _flySpeed, CCoinRandom _coins)
    {
        i_Health = _health;
        i_default_health = i_Health;
        // With 10 health the smoke mark is 5 and the fire mark 2, since 2.5 rounds to even.
        i_default_health50 = Mathf.RoundToInt(i_Health * 0.5f);
        i_default_health25 = Mathf.RoundToInt(i_Health * 0.25f);
        m_Fly_Speed = _flySpeed;
        f_default_speed = m_Fly_Speed;
        m_parent = transf.parent;
        m_Coins = _coins;
    }
    public override void Init_AtStart()
    {
        // Clearing m_enabled first stops LateUpdate and Damaged from acting while the enemy is
        // parked.
        m_enabled = false;
        if (m_Ammo_type != EAmmoType.none)
        {
            t_Shoot_delay.Stop();
        }
        if (m_Ammo_type_sec != EAmmoType.none)
        {
            t_Shoot_delay_sec.Stop();
        }
        Obj.SetActive(false);
    }
    public override void Spawn(Vector3 _pos, int _layer)
    {
        if (m_enemy_Aircraft_fly_sound != null)
        {
            SoundManager.insta.PlaySoundLoop_2(m_enemy_Aircraft_fly_sound);
        }
        if (m_enemy_Chopper_fly_sound != null)
        {
            SoundManager.insta.PlaySoundLoop_3(m_enemy_Chopper_fly_sound);
        }

        b_Less50 = false;
        b_Less25 = false;
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            m_DamagePoints[i].gameObject.SetActive(false);
        }

        m_Spawn_Point = _pos;

        m_Player = Scene_Manager.insta.m_current_manager.m_Player;
        // Speed is rerolled from the stored default each spawn, so it stays within 10 percent of
        // it rather than drifting over lives; a default of 1 gives 0.9 to 1.1.
        m_Fly_Speed = f_default_speed * Random.Range(0.9f, 1.1f);
        i_Health = i_default_health;
        transf.position = _pos;
        
        Vector2 tDir = (m_Player.transf.position - transf.position).normalized;
        // The angle runs clockwise from up, and the negative z rotation turns the up axis toward
        // the player. A player straight right gives 90 and z of -90; straight left compares with
        // down, gives 90 plus 180 and z of -270, pointing up toward -x. Mathf.Sign(0) is 1, so a
        // player straight below gives 180.
        float tAngle = Vector2.Angle(Mathf.Sign(tDir.x) * Vector2.up, new Vector2(tDir.x, tDir.y)) + (Mathf.Sign(tDir.x) == -1 ? 180 : 0);
        Quaternion angles = Quaternion.Euler(new Vector3(0, 0, -tAngle));

        transf.rotation = angles;
        m_Blinker.Init_AtStart();
        // Every blinker sprite takes the given sorting order; damage effects later reuse the first
        // sprite's value.
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            m_Blinker.m_render[i].sortingOrder = _layer;
        }
        Obj.SetActive(true);
        if (m_Ammo_type != EAmmoType.none)
        {
            // Timers start with the full fire delay, so the first shot comes one delay after
            // spawning.
            t_Shoot_delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay);
        }
        if (m_Ammo_type_sec != EAmmoType.none)
        {
            t_Shoot_delay_sec.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type_sec)._fire_delay);
        }
        if (b_HealthBar == true)
        {
            m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
        }
        m_Arrow = null;
        // Enabled last so movement and damage start only after every part of the spawn is set.
        m_enabled = true;
    }
    private void LateUpdate()
    {
        if (m_enabled)
        {
            Vector3 tPos = transf.position;
            // Moves along the local up axis, which the steering below keeps turning toward the
            // player; autopilot slows enemies to 75 percent.
            tPos += transf.up * Find.dt * m_Fly_Speed * (m_Player.b_autopilot ? 0.75f : 1);
            transf.position = tPos;

            if (!m_Player.b_Killed)
            {
                m_dir = (m_Player.transf.position - transf.position).normalized;
            }
            else
            {
                Vector2 tDir_Pl = (m_Player.transf.position - transf.position).normalized;
                m_dir = (m_Player.transf.position + (Vector3)tDir_Pl - transf.position).normalized;
            }
            float tAngle = Vector2.Angle(Mathf.Sign(m_dir.x) * Vector2.up, new Vector2(m_dir.x, m_dir.y)) + (Mathf.Sign(m_dir.x) == -1 ? 180 : 0);
            Quaternion t_angles = Quaternion.Euler(new Vector3(0, 0, -tAngle));
            
            // Lerp by Find.dt times f_Rotate_Speed closes a share of the remaining turn each
            // frame; with a step of 1/60 and 2.5 that is about 4 percent, so turns ease in rather
            // than snap.
            transf.rotation = Quaternion.Lerp(transf.rotation, t_angles, Find.dt * f_Rotate_Speed);

            // The timer restarts whenever it runs out, even if the player is dead, out of range or
            // off screen, so an enemy entering range waits for the next expiry before shooting.
            if (m_Ammo_type != EAmmoType.none && t_Shoot_delay.active && t_Shoot_delay.Update(Find.dt))
            {
                if (!m_Player.b_Killed)
                {
                    // Range is measured in x and y only; f_Min_Fire_dist is the farthest distance
                    // at which the enemy shoots.
                    if (((Vector2)m_Player.transf.position - (Vector2)transf.position).magnitude <= f_Min_Fire_dist)
                    {
                        if (b_FireOnlyOnScreen == false || (b_FireOnlyOnScreen == true && OnScreen() == true))
                        {
                            Vector2 tDir = Vector2.zero;
                            if (m_Ammo_shoot_sound != ESound.none)
                            {
                                SoundManager.insta.PlaySound(m_Ammo_shoot_sound);
                            }
                            for (int i = 0; i < m_Fire_Points.Length; i++)
                            {
                                if (b_Player_Direction == true)
                                {
                                    // Each fire point aims from its own position, so spread-out
                                    // points converge on the player.
                                    tDir = ((Vector2)m_Player.transf.position - (Vector2)m_Fire_Points[i].position).normalized;
                                }
                                else
                                {
                                    // The fire point's world rotation already holds the enemy's.
                                    Quaternion tRot = m_Fire_Points[i].rotation;
                                    float tAn = tRot.eulerAngles.z;
                                    // Fire direction comes from its z rotation, where 0 degrees
                                    // points along +x.
                                    tDir = new Vector2(Mathf.Cos(tAn * Mathf.Deg2Rad), Mathf.Sin(tAn * Mathf.Deg2Rad));
                                }
                                Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], tDir);
                            }
                        }
                    }
                }
                t_Shoot_delay.Start();
            }
            // Same firing rules as the main weapon, without a shot sound.
            if ((m_Ammo_type_sec != EAmmoType.none) && t_Shoot_delay_sec.active && t_Shoot_delay_sec.Update(Find.dt))
            {
                if (!m_Player.b_Killed)
                {
                    if (((Vector2)m_Player.transf.position - (Vector2)transf.position).magnitude <= f_Min_Fire_dist)
                    {
                        if (b_FireOnlyOnScreen == false || (b_FireOnlyOnScreen == true && OnScreen() == true))
                        {
                            Vector2 tDir = Vector2.zero;
                            for (int i = 0; i < m_Fire_Points_sec.Length; i++)
                            {
                                if (b_Player_Direction == true)
                                {
                                    tDir = ((Vector2)m_Player.transf.position - (Vector2)m_Fire_Points_sec[i].position).normalized;

                                }
                                else
                                {
                                    Quaternion tRot = m_Fire_Points_sec[i].rotation;
                                    float tAn = tRot.eulerAngles.z;
                                    tDir = new Vector2(Mathf.Cos(tAn * Mathf.Deg2Rad), Mathf.Sin(tAn * Mathf.Deg2Rad));
                                }
                                Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type_sec, m_Fire_Points_sec[i], tDir);
                            }
                        }
                    }
                }
                t_Shoot_delay_sec.Start();
            }
        }
    }
    private bool OnScreen()
    {
        bool tResult = false;
        // On screen means strictly between the left and right anchors in x and within a 2-unit
        // band below the left anchor's height in y.
        if (transf.position.x > Scene_Manager.insta.m_AnchorLeft.position.x)
        {
            if (transf.position.x < Scene_Manager.insta.m_AnchorRight.position.x)
            {
                if (transf.position.y < Scene_Manager.insta.m_AnchorLeft.position.y)
                {
                    if (transf.position.y > Scene_Manager.insta.m_AnchorLeft.position.y - 2)
                    {
                        tResult = true;
                    }
                }
            }
        }
        return tResult;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (m_enabled == false) { return; }
        if ((col.CompareTag("Ammo_P") == true) || (col.CompareTag("Ammo_A") == true))
        {
            // Hits count only while the scene is playing; the ammo is told it touched before
            // damage is applied.
            if ((m_enabled == true) && (Scene_Manager.insta.m_current_manager.b_Playing == true))
            {
                Ammo_base tAmmo = col.GetComponent<Ammo_base>();
                tAmmo.Touched();
                Damaged(tAmmo.m_Damage);
            }
        }
    }
    public virtual void Damaged(int _damage)
    {
        if (m_enabled == false)
        {
            return;
        }
        // Health never drops below zero, so an oversized hit still ends exactly at 0.
        i_Health = Mathf.Clamp(i_Health - _damage, 0, 2000000000);
        if (b_HealthBar == true)
        {
            // The bar shows the remaining fraction: 3 of 5 health gives 0.6.
            m_HealthMinibar.SetValue(i_Health / (float)i_default_health);
        }
        if (m_Blinker.m_enabled == false)
        {
            // The blink is started only when not already enabled, so rapid hits do not restart it.
            m_Blinker.Play(true);
        }
        if ((b_Less50 == false) && (i_Health <= i_default_health50))
        {
            SpawnSmoke(m_Smoke_damage);
            b_Less50 = true;
        }
        // A single heavy hit can pass both marks in one call; smoke is spawned first, so fire can
        // land on points the smoke just revealed.
        if ((b_Less25 == false) && (i_Health <= i_default_health25))
        {
            SpawnFire(m_Fire_damage);
            b_Less25 = true;
        }
        if (i_Health <= 0)
        {
            Killed();
        }
    }
    public virtual void Killed()
    {
        if (m_enemy_Aircraft_fly_sound != null)
        {
            SoundManager.insta.StopSoundLoop_2();
        }
        if (m_enemy_Chopper_fly_sound != null)
        {
            SoundManager.insta.StopSoundLoop_3();
        }

        if (m_Ammo_type != EAmmoType.none)
        {
            t_Shoot_delay.Stop();
        }
        if (m_Ammo_type_sec != EAmmoType.none)
        {
            t_Shoot_delay_sec.Stop();
        }

        SoundManager.insta.PlaySound(ESound.s_game_Destroyed);
        // Disabled before the bar and arrow are released so any hit arriving during teardown is
        // ignored by Damaged.
        m_enabled = false;
        if (b_HealthBar == true)
        {
            m_HealthMinibar.Off();
        }
        // The arrow may have gone on its own and been lent to another enemy since.
        if (m_Arrow != null && m_Arrow.m_Enemy == this)
        {
            m_Arrow.Deactivate();
        }

        Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(m_Die_Explosion, transf.position);
        SpawnCoins();
        Scene_Manager.insta.m_Enemy_manager.DeleteEnemy(this);
        if (b_KilledRegistration == true)
        {
            Scene_Manager.insta.m_current_manager.Aircraft_Destroyed(m_Type);
        }

        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            if (m_DamagePoints[i].childCount > 0)
            {
                // Children are walked from the end because reparenting removes each one from the
                // list and shifts the later indices.
                for (int j = m_DamagePoints[i].childCount - 1; j >= 0; j--)
                {
                    m_DamagePoints[i].GetChild(j).gameObject.SetActive(false);
                    m_DamagePoints[i].GetChild(j).localScale = Vector3.one;
                    m_DamagePoints[i].GetChild(j).SetParent(Scene_Manager.insta.m_Explosion_manager.m_Parent);
                }
            }
        }

        Init_AtStart();
    }

    private void SpawnSmoke(EExplosion _expl)
    {
        m_temp_int.Clear();
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            m_temp_int.Add(i);
        }
        // Picked indices stay in the list, so the same point can take two smoke effects.
        for (int j = Random.Range(v_DamagersCount.x, v_DamagersCount.y); j > 0; j--)
        {
            // With 4 points a value of 0.5 gives 1.5, which rounds to index 2.
            int tIndex = m_temp_int[Mathf.RoundToInt(Random.value * (m_temp_int.Count - 1))];
            // Effects take the first sprite's sorting order so they layer with the body they sit
            // on.
            Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(_expl, m_DamagePoints[tIndex], m_Blinker.m_render[0].sortingOrder);
            // Activated points mark where smoke is, and SpawnFire uses exactly these as its
            // candidates.
            m_DamagePoints[tIndex].gameObject.SetActive(true);
        }
    }

    private void SpawnFire(EExplosion _expl)
    {
        m_temp_int.Clear();
        for (int i = 0; i < m_DamagePoints.Length; i++)
        {
            if (m_DamagePoints[i].gameObject.activeSelf == true)
            {
                m_temp_int.Add(i);
            }
        }
        // The count is capped by the candidates, so with no smoked points no fire spawns.
        for (int j = Mathf.Min(m_temp_int.Count, Random.Range(v_DamagersCount.x, v_DamagersCount.y)); j > 0; j--)
        {
            int tIndex = m_temp_int[Mathf.RoundToInt(Random.value * (m_temp_int.Count - 1))];
            Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(_expl, m_DamagePoints[tIndex], m_Blinker.m_render[0].sortingOrder);
        }
    }
    public virtual void SpawnCoins()
    {
        for (int i = 0; i < m_Coins._count; i++)
        {
            // Each coin gets an x and y jitter within 0.075 and sits 0.02 deeper than the one
            // before: three coins take z offsets 0, 0.02 and 0.04.
            Scene_Manager.insta.m_Coin_Manager.SpawnCoin(m_Coins._type, transf.position + new Vector3(Random.Range(-0.075f, 0.075f), Random.Range(-0.075f, 0.075f), 0.02f * i));
        }
    }
}
