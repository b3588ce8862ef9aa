/*
 * Runs a boss that flies side to side, fires its regular shots, and periodically sweeps a growing
 * beam attack while releasing minions through a sliding two-part hatch. LateUpdate drives
 * everything from three timers: the shot timer from Boss_base, t_Weapon_delay, which launches the
 * IWeaponFire coroutine, and t_Enemy_Delay, which spawns a minion and hands it to
 * IDelayedSpawnEnemy. Init must run before Spawned, since Spawned starts timers that Init creates.
 * The field m_enemy is shared by the spawn check, the hatch coroutine and Killed, and Killed
 * switches off whatever an interrupted beam cycle left visible or sounding.
 */
using UnityEngine;
using System.Collections;

public class Boss2_Gloriya : Boss_base
{

  /// <summary>
  /// Beam objects; IWeaponFire scales each from v_Scale_start to v_Scale_end and calls
  /// Init_AtStart, Spawn, Complite and Touched on it in that order.
  /// </summary>
  public Boss2_Weapon[] m_Weapon; 
  /// <summary>
  /// Bubble sprites whose alpha IWeaponFire fades in before the beam and out after it; only alpha
  /// is changed, their RGB is kept.
  /// </summary>
  public SinColorBlinker[] m_Shar_Blinkers; 
  public SinColorBlinker[] m_Weapon_Blinker;
  public GameObject[] m_preWeapon_PS;
  public float f_preWeapon_Delay = 0.75f;
  public float f_Time_OnOf = 0.25f;
  public float f_Shar_Off = 0.15f;
  /// <summary>
  /// Overwritten by Init, so the inspector value has no effect here.
  /// </summary>
  public Vector2 v_WeaponDelay_Range = new Vector2(3f, 5f);
  public Vector2 v_WeaponWork_Range = new Vector2(2f, 3f);
  /// <summary>
  /// Only y differs between start and end, so the beam grows along its local y axis from scale 0 to
  /// 25.
  /// </summary>
  public Vector3 v_Scale_start = new Vector3(1f, 0f, 1f);
  public Vector3 v_Scale_end = new Vector3(1f, 25f, 1f);
  
  // enemy
  public EEnemyType m_Enemy_Spawn;
  public Transform m_Enemy_Spawn_Point;
  CTimer t_Enemy_Delay;
  /// <summary>
  /// x and y bound the random interval between minions in seconds; z is the duration of each hatch
  /// phase (opening, holding open, closing).
  /// </summary>
  public Vector3 m_Enemy_Spawn_Delay = new Vector3(2f, 4f, 0.2f);
  Enemy_base m_enemy;
  /// <summary>
  /// Sorting order of the minion's first renderer, saved before the minion is drawn at the boss's
  /// order and restored on release.
  /// </summary>
  int i_enemy_order;
  /// <summary>
  /// How far each hatch half slides sideways from the spawn point when opening.
  /// </summary>
  public float f_Luk_X_offset = 0.25f;
  public Transform m_Luk_left;
  public Transform m_Luk_right;

  CTimer t_Weapon_delay;
  CTimer t_Weapon_work;

  public AudioSource m_Laser_sound;

  //--------------------------------------------------------------

  public override void Init()
  {
    base.Init();
    // The beam cycle lasts about f_preWeapon_Delay + two f_Time_OnOf + the longest work time +
    // f_Shar_Off; one spare second is added. With defaults 3 + 0.75 + 0.5 + 0.15 + 1 = 5.4, so the
    // attack delay becomes 5.4 to 6.4 s, sized to outlast the previous cycle.
    float _work = v_WeaponWork_Range.y + f_preWeapon_Delay + f_Time_OnOf * 2 + f_Shar_Off + 1f;
    v_WeaponDelay_Range = new Vector2(_work, _work + 1f);
    t_Weapon_delay = new CTimer(Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y), false);
    // A zero enum value turns minion spawning off; t_Enemy_Delay is then never created, which is
    // why every later use repeats this test.
    if (m_Enemy_Spawn > 0)
      t_Enemy_Delay = new CTimer(Random.Range(m_Enemy_Spawn_Delay.x, m_Enemy_Spawn_Delay.y), false);
  }

  public override void Init_AtStart()
  {
    
    base.Init_AtStart();
    if (m_Shar_Blinkers.Length > 0)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
        m_Shar_Blinkers[i].Obj.SetActive(false);
    }
    for (int i = 0; i < m_preWeapon_PS.Length; i++)
      m_preWeapon_PS[i].SetActive(false);

    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].Obj.SetActive(false);

    m_Laser_sound.Stop();
  }

  /// <summary>
  /// Called by Boss_base once the entry slide ends, so the attack and minion timers only begin
  /// counting from then, alongside the shot timer base.Spawned starts.
  /// </summary>
  public override void Spawned()
  {
    base.Spawned();
    t_Weapon_delay.Start();
    if (m_Enemy_Spawn > 0)
      t_Enemy_Delay.Start();

  }
  //------------------------------------------------
  void LateUpdate()
  {
    if (!m_enabled)
      return;
    // b_move is not consulted here, so this boss keeps flying through the pauses IRandomDir makes
    // by clearing it; only that coroutine's direction pick and SinYMove toggle take effect.
    Vector3 _pos = transf.position;
    Vector3 _dir = transf.right * Find.dt * m_Fly_Speed * f_dir;
    _pos += _dir;
    // A step that would leave the open x range is dropped and the direction flips instead, and
    // IRandomDir restarts with its full delay.
    if (_pos.x > v_X_range.x && _pos.x < v_X_range.y)
      transf.position = _pos;
    else
    {
      f_dir = -f_dir;
      // StartCoroutine fails on an inactive GameObject, so the restart is skipped while the boss
      // or a parent is inactive.
      if (b_random_dir && Obj.activeSelf && Obj.activeInHierarchy)
      {
        StopCoroutine("IRandomDir");
        StartCoroutine("IRandomDir", true);
      }
    }

    // проверка стрельбы
    if ((t_Shoot_delay.active) && (t_Shoot_delay.Update(Find.dt)))
    {
      for (int i = 0; i < m_Fire_Points.Length; i++)
      {
        Quaternion _q = transf.rotation * m_Fire_Points[i].rotation;
        // The fire point's world z angle becomes a unit vector: 270 degrees gives (cos 270, sin
        // 270) = (0, -1), straight down. Unlike the base class, this volley plays no sound and
        // ignores b_Player_Direction.
        float _angle = _q.eulerAngles.z;
        Vector2 _shot_dir = new Vector2(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad));        
        Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], _shot_dir);
      }
      t_Shoot_delay.Start();
    }

    // проверка атаки
    if (t_Weapon_delay.active && t_Weapon_delay.Update(Find.dt) && Obj.activeSelf && Obj.activeInHierarchy)
    {
      StartCoroutine("IWeaponFire");
      // The next attack delay is drawn from the range Init derived and counts from the moment this
      // cycle starts.
      t_Weapon_delay.Start(Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y));
    }

    // проверка спавна приспашников
    if (m_Enemy_Spawn > 0 && t_Enemy_Delay.active && t_Enemy_Delay.Update(Find.dt))
    {
      // m_enemy must be set before the coroutine starts, because IDelayedSpawnEnemy reads the
      // field on its first frame. With default z = 0.2 a hatch run takes about 0.6 s, well inside
      // the 2 to 4 s between spawns.
      m_enemy = Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(m_Enemy_Spawn, m_Enemy_Spawn_Point.position, false);
      StartCoroutine("IDelayedSpawnEnemy");
      t_Enemy_Delay.Start(Random.Range(m_Enemy_Spawn_Delay.x, m_Enemy_Spawn_Delay.y));
    }
  }

 

  //----------------------------------------------

  IEnumerator IDelayedSpawnEnemy()
  {
    // Only the first renderer's order is saved; on release every renderer gets that single value
    // back.
    i_enemy_order = m_enemy.m_Blinker.m_render[0].sortingOrder;
    for (int i = 0; i < m_enemy.m_Blinker.m_render.Length; i++)
      m_enemy.m_Blinker.m_render[i].sortingOrder = m_renders[0].sortingOrder;
    m_enemy.m_enabled = false;
    // While parented to the spawn point the minion moves with the boss; Killed uses this parent to
    // tell that a minion is still inside the hatch.
    m_enemy.transf.SetParent(m_Enemy_Spawn_Point);
    m_enemy.transf.localPosition = Vector3.zero;
    m_enemy.transf.rotation = m_Enemy_Spawn_Point.rotation;
    // Both hatch halves use the left half's z and the spawn point's local x and y, which treats
    // the spawn point and hatches as sharing one parent space. Closed is the spawn point itself;
    // open is f_Luk_X_offset to either side.
    Vector3 _pos1 = new Vector3(m_Enemy_Spawn_Point.localPosition.x, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    Vector3 _pos2left = new Vector3(m_Enemy_Spawn_Point.localPosition.x - f_Luk_X_offset, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    Vector3 _pos2right = new Vector3(m_Enemy_Spawn_Point.localPosition.x + f_Luk_X_offset, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    m_Luk_left.localPosition = _pos1;
    m_Luk_right.localPosition = _pos1;
    // t gains Find.dt / z per frame; with z = 0.2 and a 0.02 s frame that is 0.1, so the doors
    // open in about ten frames, and the assignments after the loop snap them exactly open.
    for (float t = 0; t < 1f; t += Find.dt / m_Enemy_Spawn_Delay.z)
    {
      m_Luk_left.localPosition = Vector3.Lerp(_pos1, _pos2left, t);
      m_Luk_right.localPosition = Vector3.Lerp(_pos1, _pos2right, t);
      yield return null;
    }
    m_Luk_left.localPosition = _pos2left;
    m_Luk_right.localPosition = _pos2right;
    // The doors stay open another z seconds before the minion is let out.
    yield return new WaitForSeconds(m_Enemy_Spawn_Delay.z);
    // The minion joins m_Active_enemys and is enabled only now, then reparented so it no longer
    // follows the boss.
    Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Add(m_enemy);
    m_enemy.m_enabled = true;
    m_enemy.transf.SetParent(m_enemy.m_parent);
    for (int i = 0; i < m_enemy.m_Blinker.m_render.Length; i++)
      m_enemy.m_Blinker.m_render[i].sortingOrder = i_enemy_order;
    for (float t = 0; t < 1f; t += Find.dt / m_Enemy_Spawn_Delay.z)
    {
      m_Luk_left.localPosition = Vector3.Lerp(_pos2left, _pos1, t);
      m_Luk_right.localPosition = Vector3.Lerp(_pos2right, _pos1, t);
      yield return null;
    }
    m_Luk_left.localPosition = _pos1;
    m_Luk_right.localPosition = _pos1;
  }
  /// <summary>
  /// Runs one beam attack: bubbles fade in while the pre-weapon particles play, beams grow, hold
  /// for a random work time, shrink, and bubbles fade out. With defaults it takes about 0.75 + 0.25
  /// + 2 to 3 + 0.25 + 0.15, roughly 3.4 to 4.4 s. Its fades advance on Time.deltaTime, while the
  /// timer that starts it uses Find.dt.
  /// </summary>
  IEnumerator IWeaponFire()
  {
    // включаем предварительный эффект
    for (int i = 0; i < m_preWeapon_PS.Length; i++)
      m_preWeapon_PS[i].SetActive(true);
    
    // активируем изображение пузырей
    if (m_Shar_Blinkers.Length > 0)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
      {
        // Alpha is zeroed before activation so the bubbles do not show at their previous opacity
        // on the first frame.
        m_Shar_Blinkers[i].m_render.color = new Color(m_Shar_Blinkers[i].m_render.color.r, 

          m_Shar_Blinkers[i].m_render.color.g, m_Shar_Blinkers[i].m_render.color.b, 0f);
        m_Shar_Blinkers[i].Obj.SetActive(true);
      }
    }
    // This loop runs even with no bubbles, so it still supplies the f_preWeapon_Delay wait for the
    // particle effect.
    for (float t = 0; t < 1f; t += Time.deltaTime / f_preWeapon_Delay)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
      {
        m_Shar_Blinkers[i].m_render.color = new Color(m_Shar_Blinkers[i].m_render.color.r, m_Shar_Blinkers[i].m_render.color.g, m_Shar_Blinkers[i].m_render.color.b, t);
      }
      yield return null;
    }
    if (m_Shar_Blinkers.Length > 0)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
      {
        // The fade loop exits before t reaches 1, so alpha is forced to full here.
        m_Shar_Blinkers[i].m_render.color = new Color(m_Shar_Blinkers[i].m_render.color.r, m_Shar_Blinkers[i].m_render.color.g, m_Shar_Blinkers[i].m_render.color.b, 1f);
      }
    }

    // выключаем предварительный эффект
    for (int i = 0; i < m_preWeapon_PS.Length; i++)
      m_preWeapon_PS[i].SetActive(false);
    for (int i = 0; i < m_Weapon_Blinker.Length; i++) 
      m_Weapon_Blinker[i].Stop();
    
    // сбрасываем масштаб оружия
    for (int i = 0; i < m_Weapon.Length; i++)
    {
      // Beams are reset to the collapsed scale and reinitialized while still hidden, before they
      // are activated below.
      m_Weapon[i].transf.localScale = v_Scale_start;
      m_Weapon[i].Init_AtStart();
    }
    // активируем сферы свечения
    for (int i = 0; i < m_Weapon_Blinker.Length; i++)     
      m_Weapon_Blinker[i].m_render.color = new Color(m_Weapon_Blinker[i].m_render.color.r, m_Weapon_Blinker[i].m_render.color.g, m_Weapon_Blinker[i].m_render.color.b, 1f);
    
    // активируем луч свечения
    if (m_Shar_Blinkers.Length > 0)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
        m_Shar_Blinkers[i].Play();
    }
    m_Laser_sound.Play();
    // активируем свечение оружия
    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].Obj.SetActive(true);
    // оружие начинает расти
    for (float t = 0; t < 1f; t += Time.deltaTime / f_Time_OnOf)
    {
      for (int i = 0; i < m_Weapon.Length; i++)
        m_Weapon[i].transf.localScale = Vector3.Lerp(v_Scale_start, v_Scale_end, t);
      yield return null;
    }
    for (int i = 0; i < m_Weapon.Length; i++)    
      m_Weapon[i].transf.localScale = v_Scale_end;

    // интенсифицируем свечение оружия
    for (int i = 0; i < m_Weapon_Blinker.Length; i++)
      m_Weapon_Blinker[i].Play();
    
    // Spawn is called only once the beams reach full length; Complite follows when the work time
    // ends, before they shrink.
    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].Spawn();

    // The work time's upper bound is the value Init adds into the attack delay.
    yield return new WaitForSeconds(Random.Range(v_WeaponWork_Range.x, v_WeaponWork_Range.y));
    for (int i = 0; i < m_Weapon_Blinker.Length; i++)
      m_Weapon_Blinker[i].Stop();
    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].Complite();

    for (float t = 0; t < 1f; t += Time.deltaTime / f_Time_OnOf)
    {
      for (int i = 0; i < m_Weapon.Length; i++)      
        m_Weapon[i].transf.localScale = Vector3.Lerp(v_Scale_end, v_Scale_start, t);
      yield return null;
    }
    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].transf.localScale = v_Scale_start;

    // выключаем луч
    if (m_Shar_Blinkers.Length > 0)
    {
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
        m_Shar_Blinkers[i].Stop();
    }
    m_Laser_sound.Stop();

    // выключаем сферы свечения
    if (m_Shar_Blinkers.Length > 0)
    {
      // Bubbles fade out over f_Shar_Off, then are hidden with alpha left at 0.
      for (float t = 0; t < 1f; t += Time.deltaTime / f_Shar_Off)
      {
        for (int i = 0; i < m_Shar_Blinkers.Length; i++)
          m_Shar_Blinkers[i].m_render.color = new Color(m_Shar_Blinkers[i].m_render.color.r, m_Shar_Blinkers[i].m_render.color.g, m_Shar_Blinkers[i].m_render.color.b, 1f - t);
        yield return null;
      }
      for (int i = 0; i < m_Shar_Blinkers.Length; i++)
      {
        m_Shar_Blinkers[i].m_render.color = new Color(m_Shar_Blinkers[i].m_render.color.r, m_Shar_Blinkers[i].m_render.color.g, m_Shar_Blinkers[i].m_render.color.b, 0f);
        m_Shar_Blinkers[i].Obj.SetActive(false);
      }
    }
    // выключаем свечение оружия
    for (int i = 0; i < m_Weapon.Length; i++)
    {
      m_Weapon[i].transf.localScale = v_Scale_start;
      // Touched is called on each beam after it has shrunk, just before it is hidden.
      m_Weapon[i].Touched();
      m_Weapon[i].Obj.SetActive(false);
    }

  }
  //-----------------------------------------------
  public override void Killed()
  {
    // base.Killed runs first; it stops all coroutines and starts IKilled, which the name-based
    // stops below leave running.
    base.Killed();
    if (t_Weapon_delay != null)
      t_Weapon_delay.Stop();
    if (t_Weapon_work != null)
      t_Weapon_work.Stop();
    if (m_Enemy_Spawn > 0)
      t_Enemy_Delay.Stop();
    StopCoroutine("IWeaponFire");
    StopCoroutine("IDelayedSpawnEnemy");
    // A minion still in the opening hatch is let out, as the hatch would have done.
    if (m_enemy != null && m_enemy.transf.parent == m_Enemy_Spawn_Point)
    {
      Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Add(m_enemy);
      m_enemy.m_enabled = true;
      m_enemy.transf.SetParent(m_enemy.m_parent);
      for (int i = 0; i < m_enemy.m_Blinker.m_render.Length; i++)
        m_enemy.m_Blinker.m_render[i].sortingOrder = i_enemy_order;
    }
    // An attack cut off mid-cycle never reaches its own teardown, so particles, bubbles, beams and
    // the laser sound are switched off here.
    for (int i = 0; i < m_preWeapon_PS.Length; i++)
      m_preWeapon_PS[i].SetActive(false);
    for (int i = 0; i < m_Shar_Blinkers.Length; i++)
      m_Shar_Blinkers[i].Obj.SetActive(false);

    for (int i = 0; i < m_Weapon.Length; i++)
      m_Weapon[i].Obj.SetActive(false);
    m_Laser_sound.Stop();

  }
}
