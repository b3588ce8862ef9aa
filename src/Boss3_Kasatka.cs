/*
 * Drives a boss that patrols sideways between two X limits, spinning its body sprite while it
 * moves, firing ordinary ammo on a shoot timer and running a separate beam attack on a random
 * timer. Spawn waits f_SpawnTime before starting the beam timer. LateUpdate then moves the boss
 * and ticks both timers, and each time the beam timer fires it launches IWeaponFire. That
 * coroutine runs in order: charge particles, orb fade-in, beam growth by scale, a random work
 * period, shrink, orb fade-out and hiding. Init sizes the beam delay so one attack ends before the
 * next starts, and Init_AtStart and Killed hide every effect object and stop the laser sound.
 */
using System.Collections;
using UnityEngine;

public class Boss3_Kasatka : Boss_base
{
    /// <summary>
    /// Beam objects that IWeaponFire drives together: it resets, grows, spawns, completes, shrinks
    /// and hides all of them at once.
    /// </summary>
    public Boss_3_Weapon[] m_Weapon;

    /// <summary>
    /// Orbs that fade in during the charge, blink while the beam is on and fade out afterwards.
    /// </summary>
    public SinColorBlinker[] m_Shar_Blinkers;

    public SinColorBlinker[] m_Weapon_Blinker;

    public GameObject[] m_preWeapon_PS;

    /// <summary>
    /// Charge length in seconds. Orb alpha rises by deltaTime divided by this each frame, so 0.75
    /// gives about 0.75 s.
    /// </summary>
    public float f_preWeapon_Delay = 0.75f;

    /// <summary>
    /// Duration of the beam's growth, and again of its shrink, which is why Init counts it twice.
    /// </summary>
    public float f_Time_OnOf = 0.25f;

    public float f_Shar_Off = 0.15f;

    /// <summary>
    /// Created stopped in Init and started only after the spawn wait. It is restarted with a new
    /// random length every time it fires.
    /// </summary>
    private CTimer t_Weapon_delay;

    public Vector2 v_WeaponDelay_Range = new Vector2(3f, 5f);

    private CTimer t_Weapon_work;

    public Vector2 v_WeaponWork_Range = new Vector2(2f, 3f);

    /// <summary>
    /// Only Y changes between start and end (0 to 25), so the beam stretches along its local Y axis
    /// from nothing.
    /// </summary>
    public Vector3 v_Scale_end = new Vector3(1f, 25f, 1f);

    public Vector3 v_Scale_start = new Vector3(1f, 0f, 1f);

    public SinRotate m_ShootGunRotator;

    public Transform m_Body_sprite;

    /// <summary>
    /// Captured in Init so that Init_AtStart can undo the spin LateUpdate adds to the body sprite.
    /// </summary>
    private Quaternion q_Body_default_rotation;

    public float f_ShipRotateSpeed = 25f;

    public AudioSource m_Laser_sound;

    public override void Init()
    {
        base.Init();
        // The next beam may not start before this one ends: longest work time plus charge, grow,
        // shrink and fade-out plus one second. With the defaults, 3 + 0.75 + 0.5 + 0.15 + 1 = 5.4,
        // so the range becomes 5.4 to 6.4 and the field's initial values are overwritten.
        float _cycle = v_WeaponWork_Range.y + f_preWeapon_Delay + f_Time_OnOf * 2f + f_Shar_Off + 1f;
        v_WeaponDelay_Range = new Vector2(_cycle, _cycle + 1f);
        t_Weapon_delay = new CTimer(UnityEngine.Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y), need_start: false);
        q_Body_default_rotation = m_Body_sprite.rotation;
    }

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        if (m_Shar_Blinkers.Length > 0)
        {
            for (int i = 0; i < m_Shar_Blinkers.Length; i++)
            {
                m_Shar_Blinkers[i].Obj.SetActive(false);
            }
        }
        for (int j = 0; j < m_preWeapon_PS.Length; j++)
        {
            m_preWeapon_PS[j].SetActive(false);
        }
        for (int k = 0; k < m_Weapon.Length; k++)
        {
            m_Weapon[k].Obj.SetActive(false);
        }
        m_Body_sprite.rotation = q_Body_default_rotation;
        m_Laser_sound.Stop();
    }

    public override void Spawn(Vector3 _pos, int _layer)
    {
        base.Spawn(_pos, _layer);
        // Delays the first beam attack by f_SpawnTime seconds after spawning.
        StartCoroutine("IDealyedWeaponStart");
    }

    public override void Spawned()
    {
        base.Spawned();
        if (m_ShootGunRotator != null)
        {
            m_ShootGunRotator.Init_AtStart();
            m_ShootGunRotator.Play();
        }
    }

    private IEnumerator IDealyedWeaponStart()
    {
        yield return new WaitForSeconds(f_SpawnTime);
        t_Weapon_delay.Start();
    }

    private void LateUpdate()
    {
        if (!m_enabled)
        {
            return;
        }
        if (b_move)
        {
            Vector3 _pos = transf.position;
            // f_dir is +1 or -1, so the boss moves along its right axis, one way or the other.
            Vector3 _step = transf.right * Find.dt * m_Fly_Speed * f_dir;
            _pos += _step;
            // A step is applied only if it stays strictly inside v_X_range; otherwise the step is
            // dropped and the direction flips, so the boss bounces. Example: range (-5, 5), x =
            // 4.98, step 0.05 gives 5.03, which is rejected, and f_dir becomes -1.
            if (_pos.x > v_X_range.x && _pos.x < v_X_range.y)
            {
                transf.position = _pos;
                if (f_ShipRotateSpeed != 0f)
                {
                    // The spin sign follows f_dir, so the body turns one way moving right and the
                    // other way moving left. It does not spin on the frame of a bounce.
                    float _angle = m_Body_sprite.rotation.eulerAngles.z + f_ShipRotateSpeed * f_dir * Find.dt;
                    m_Body_sprite.rotation = Quaternion.Euler(new Vector3(0f, 0f, _angle));
                }
            }
            else
            {
                f_dir *= -1f;
                // Unity cannot start a coroutine on an inactive GameObject, hence the activity
                // checks.
                if (b_random_dir && Obj.activeSelf && Obj.activeInHierarchy)
                {
                    StopCoroutine("IRandomDir");
                    StartCoroutine("IRandomDir", true);
                }
            }
        }
        if (t_Shoot_delay.active && t_Shoot_delay.Update(Find.dt))
        {
            for (int i = 0; i < m_Fire_Points.Length; i++)
            {
                // The Z angle of the combined rotation becomes a unit direction; for example, 90°
                // gives (0, 1).
                Quaternion _q = transf.rotation * m_Fire_Points[i].rotation;
                float _angle = _q.eulerAngles.z;
                Vector2 _dir = new Vector2(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad));
                Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], _dir);
            }
            t_Shoot_delay.Start();
        }
        // The delay restarts right away, but Init sized the range beyond a full attack, so the
        // next IWeaponFire begins after the current one finishes.
        if (t_Weapon_delay.active && t_Weapon_delay.Update(Find.dt) && Obj.activeSelf && Obj.activeInHierarchy)
        {
            StartCoroutine("IWeaponFire");
            t_Weapon_delay.Start(UnityEngine.Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y));
        }
    }

    private IEnumerator IWeaponFire()
    {
        for (int index = 0; index < m_preWeapon_PS.Length; index++)
            m_preWeapon_PS[index].SetActive(true);
        if (m_Shar_Blinkers.Length > 0)
        {
            for (int index = 0; index < m_Shar_Blinkers.Length; index++)
            {
                Color color = m_Shar_Blinkers[index].m_render.color;
                // Alpha is zeroed before the orbs are activated so they do not show at full
                // opacity for a frame.
                m_Shar_Blinkers[index].m_render.color = new Color(color.r, color.g, color.b, 0.0f);
                m_Shar_Blinkers[index].Obj.SetActive(true);
            }
        }
        // t runs from 0 to 1 over f_preWeapon_Delay seconds. The last value stays below 1, so the
        // loop that follows sets alpha to exactly 1.
        for (float t = 0f; t < 1f; t += Time.deltaTime / f_preWeapon_Delay)
        {
            if (m_Shar_Blinkers.Length > 0)
            {
                for (int index = 0; index < m_Shar_Blinkers.Length; index++)
                {
                    Color color = m_Shar_Blinkers[index].m_render.color;
                    m_Shar_Blinkers[index].m_render.color = new Color(color.r, color.g, color.b, t);
                }
            }
            yield return null;
        }
        if (m_Shar_Blinkers.Length > 0)
        {
            for (int index = 0; index < m_Shar_Blinkers.Length; index++)
            {
                Color color = m_Shar_Blinkers[index].m_render.color;
                m_Shar_Blinkers[index].m_render.color = new Color(color.r, color.g, color.b, 1f);
            }
        }
        for (int index = 0; index < m_preWeapon_PS.Length; index++)
            m_preWeapon_PS[index].SetActive(false);
        // One random value is shared by every beam's SinRotate and by the wait below, so the
        // rotation and the beam's lifetime stay in step.
        float random_work_time = UnityEngine.Random.Range(v_WeaponWork_Range.x, v_WeaponWork_Range.y);
        for (int index = 0; index < m_Weapon_Blinker.Length; index++)
            m_Weapon_Blinker[index].Stop();
        for (int index = 0; index < m_Weapon.Length; index++)
        {
            // The beams are collapsed to start scale before activation so they appear to grow from
            // nothing.
            m_Weapon[index].transf.localScale = v_Scale_start;
            m_Weapon[index].Init_AtStart();
            m_Weapon[index].m_SinRotate.f_work_time = random_work_time;
        }
        for (int index = 0; index < m_Weapon_Blinker.Length; index++)
        {
            Color color = m_Weapon_Blinker[index].m_render.color;
            color.a = 1f;
            m_Weapon_Blinker[index].m_render.color = color;
        }
        if (m_Shar_Blinkers.Length > 0)
        {
            for (int index = 0; index < m_Shar_Blinkers.Length; index++)
                m_Shar_Blinkers[index].Play();
        }
        m_Laser_sound.Play();
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].Obj.SetActive(true);
        // Growth takes about f_Time_OnOf seconds (0.25 s is roughly 15 frames at 60 fps). The
        // scale is then snapped to v_Scale_end because t never reaches 1.
        for (float t = 0f; t < 1f; t += Time.deltaTime / f_Time_OnOf)
        {
            for (int index = 0; index < m_Weapon.Length; index++)
                m_Weapon[index].transf.localScale = Vector3.Lerp(v_Scale_start, v_Scale_end, t);
            yield return null;
        }
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].transf.localScale = v_Scale_end;
        for (int index = 0; index < m_Weapon_Blinker.Length; index++)
            m_Weapon_Blinker[index].Play();
        // Spawn is called only once the beams are at full length.
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].Spawn();
        yield return new WaitForSeconds(random_work_time);
        for (int index = 0; index < m_Weapon_Blinker.Length; index++)
            m_Weapon_Blinker[index].Stop();
        // Complite is called before the shrink starts.
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].Complite();
        for (float t = 0f; t < 1f; t += Time.deltaTime / f_Time_OnOf)
        {
            for (int index = 0; index < m_Weapon.Length; index++)
                m_Weapon[index].transf.localScale = Vector3.Lerp(v_Scale_end, v_Scale_start, t);
            yield return null;
        }
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].transf.localScale = v_Scale_start;
        if (m_Shar_Blinkers.Length > 0)
        {
            for (int index = 0; index < m_Shar_Blinkers.Length; index++)
                m_Shar_Blinkers[index].Stop();
        }
        m_Laser_sound.Stop();
        // The fade-out runs only when orbs exist; otherwise the coroutine goes straight to hiding
        // the beams.
        if (m_Shar_Blinkers.Length > 0)
        {
            for (float t = 0f; t < 1f; t += Time.deltaTime / f_Shar_Off)
            {
                for (int index = 0; index < m_Shar_Blinkers.Length; index++)
                {
                    Color color = m_Shar_Blinkers[index].m_render.color;
                    m_Shar_Blinkers[index].m_render.color = new Color(color.r, color.g, color.b, 1f - t);
                }
                yield return null;
            }
            for (int index = 0; index < m_Shar_Blinkers.Length; index++)
            {
                Color color = m_Shar_Blinkers[index].m_render.color;
                m_Shar_Blinkers[index].m_render.color = new Color(color.r, color.g, color.b, 0.0f);
                m_Shar_Blinkers[index].Obj.SetActive(false);
            }
        }
        for (int index = 0; index < m_Weapon.Length; index++)
            m_Weapon[index].transf.localScale = v_Scale_start;
        for (int index = 0; index < m_Weapon.Length; index++)
        {
            m_Weapon[index].Touched();
            m_Weapon[index].Obj.SetActive(false);
        }
    }

    public override void Killed()
    {
        base.Killed();
        if (t_Weapon_delay != null)
        {
            t_Weapon_delay.Stop();
        }
        if (t_Weapon_work != null)
        {
            t_Weapon_work.Stop();
        }
        // Stopping the coroutine mid-attack skips its own cleanup, so the lines below hide the
        // particles, orbs and beams and stop the sound.
        StopCoroutine("IWeaponFire");
        for (int i = 0; i < m_preWeapon_PS.Length; i++)
        {
            m_preWeapon_PS[i].SetActive(false);
        }
        for (int j = 0; j < m_Shar_Blinkers.Length; j++)
        {
            m_Shar_Blinkers[j].Obj.SetActive(false);
        }
        for (int k = 0; k < m_Weapon.Length; k++)
        {
            m_Weapon[k].Obj.SetActive(false);
        }
        m_Laser_sound.Stop();
    }
}
