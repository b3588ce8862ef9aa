/*
 * Runs a boss that flies side to side with pauses, fires regular volleys, fires a single heavy
 * shot after a particle warning, and releases minions through a sliding two-part hatch. LateUpdate
 * checks three timers each frame: the shot timer from Boss_base, t_Weapon_delay for the heavy shot
 * and t_Enemy_Delay for minions. Init creates the timers that Spawned starts, and m_enemy links
 * the minion spawn, the hatch coroutine and Killed.
 */
using UnityEngine;
using System.Collections;

public class Boss_8 : Boss_base
{
  // weapon
  public EAmmoType m_Weapon_type;
  public ESound a_Weapon_Sound = ESound.s_game_Cannon;
  CTimer t_Weapon_delay;
  public Transform m_Weapon_Point;
  public GameObject m_preWeapon_PS;
  /// <summary>
  /// Seconds the warning particles play before the heavy shot leaves.
  /// </summary>
  public float f_preWeapon_Delay = 1f;

  // enemy
  public EEnemyType m_Enemy_Spawn;
  public Transform m_Enemy_Spawn_Point;
  CTimer t_Enemy_Delay;
  /// <summary>
  /// x and y bound the random interval between minions in seconds; z is the duration of each hatch
  /// phase.
  /// </summary>
  public Vector3 m_Enemy_Spawn_Delay = new Vector3(2f, 4f, 0.25f);
  Enemy_base m_enemy;
  int i_enemy_order;
  public float f_Luk_X_offset = 0.25f;
  public Transform m_Luk_left;
  public Transform m_Luk_right;


  //--------------------------------------------------------------

  public override void Init()
  {
    base.Init();
    // The heavy shot repeats at the fire delay of its ammo type, with no random spread.
    t_Weapon_delay = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Weapon_type)._fire_delay, false);
    if (m_Enemy_Spawn > 0)
      t_Enemy_Delay = new CTimer(Random.Range(m_Enemy_Spawn_Delay.x, m_Enemy_Spawn_Delay.y), false);
  }

  public override void Init_AtStart()
  {
    m_preWeapon_PS.SetActive(false);
    base.Init_AtStart();
    // Cleared on reset so the hatch check in Killed starts with no minion.
    m_enemy = null;
  }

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
    // Movement is skipped while IRandomDir has cleared b_move, which gives the boss its pauses;
    // the timers below keep running.
    if (b_move)
    {
      Vector3 _pos = transf.position;
      Vector3 _dir = transf.right * Find.dt * m_Fly_Speed * f_dir;
      _pos += _dir;
      if (_pos.x > v_X_range.x && _pos.x < v_X_range.y)
        transf.position = _pos;
      else
      {
        f_dir = -f_dir;
        // Restarts IRandomDir with a full delay after a wall turn, where Boss_base uses a halved
        // one.
        if (b_random_dir)
        {
          StopCoroutine("IRandomDir");
          StartCoroutine("IRandomDir", true);
        }
      }
    }
    // проверка стрельбы
    if ((t_Shoot_delay.active) && (t_Shoot_delay.Update(Find.dt)))
    {
      Vector2 _dir = Vector2.zero;
      for (int i = 0; i < m_Fire_Points.Length; i++)
      {
        // если "стрелец" всегда направлен в игрока - находим направление в его сторону
        if (b_Player_Direction)
          _dir = ((Vector2)m_Player.transf.position - (Vector2)m_Fire_Points[i].position).normalized;
        // если нет - направляем вперед с учетом отклонения
        else
        {
          Quaternion _q = transf.rotation * m_Fire_Points[i].rotation;
          float _angle = _q.eulerAngles.z;
          _dir = new Vector2(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad));
        }
        Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], _dir);
      }
      t_Shoot_delay.Start();
    }
    // проверка атаки
    if (t_Weapon_delay.active && t_Weapon_delay.Update(Find.dt))
    {
      StartCoroutine("IWeaponFire");
      t_Weapon_delay.Start();
    }

    // проверка спавна приспашников
    if (m_Enemy_Spawn > 0 && t_Enemy_Delay.active && t_Enemy_Delay.Update(Find.dt))
    {
      // m_enemy is set before the coroutine starts because IDelayedSpawnEnemy reads it on its
      // first frame.
      m_enemy = Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(m_Enemy_Spawn, m_Enemy_Spawn_Point.position, false);
      StartCoroutine("IDelayedSpawnEnemy");
      t_Enemy_Delay.Start(Random.Range(m_Enemy_Spawn_Delay.x, m_Enemy_Spawn_Delay.y));
    }
  }



  //----------------------------------------------

  IEnumerator IDelayedSpawnEnemy()
  {
    // Hides the new minion inside the boss at the boss's sorting order, slides the hatch halves
    // apart over z seconds, holds z seconds, releases the minion with its order restored, then
    // closes the hatch over z seconds. Only the first renderer's order is saved and written back
    // to all of them.
    i_enemy_order = m_enemy.m_Blinker.m_render[0].sortingOrder;
    for (int i = 0; i < m_enemy.m_Blinker.m_render.Length; i++)
      m_enemy.m_Blinker.m_render[i].sortingOrder = m_renders[0].sortingOrder;
    m_enemy.m_enabled = false;
    m_enemy.transf.SetParent(m_Enemy_Spawn_Point);
    m_enemy.transf.localPosition = Vector3.zero;
    m_enemy.transf.rotation = m_Enemy_Spawn_Point.rotation;
    Vector3 _pos1 = new Vector3(m_Enemy_Spawn_Point.localPosition.x, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    Vector3 _pos2left = new Vector3(m_Enemy_Spawn_Point.localPosition.x - f_Luk_X_offset, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    Vector3 _pos2right = new Vector3(m_Enemy_Spawn_Point.localPosition.x + f_Luk_X_offset, m_Enemy_Spawn_Point.localPosition.y, m_Luk_left.localPosition.z);
    m_Luk_left.localPosition = _pos1;
    m_Luk_right.localPosition = _pos1;
    // With default z = 0.25 and a 0.02 s frame, t gains 0.08 per frame, so the doors open in about
    // 13 frames.
    for (float t = 0; t < 1f; t += Find.dt / m_Enemy_Spawn_Delay.z)
    {
      m_Luk_left.localPosition = Vector3.Lerp(_pos1, _pos2left, t);
      m_Luk_right.localPosition = Vector3.Lerp(_pos1, _pos2right, t);
      yield return null;
    }
    m_Luk_left.localPosition = _pos2left;
    m_Luk_right.localPosition = _pos2right;
    yield return new WaitForSeconds(m_Enemy_Spawn_Delay.z);
    // Only from here is the minion in m_Active_enemys and enabled; until then Killed can find it
    // by its parent.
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
  /// Shows the warning particles for f_preWeapon_Delay, then reads the weapon point's rotation and
  /// fires one shot along it with its sound. The direction is taken after the wait, so it follows
  /// where the point faces when the shot leaves.
  /// </summary>
  IEnumerator IWeaponFire()
  {
    // включаем предварительный эффект
    m_preWeapon_PS.SetActive(true);
    //ждем
    yield return new WaitForSeconds(f_preWeapon_Delay);
    // выключаем предварительный эффект
    m_preWeapon_PS.SetActive(false);
    // определяем направление
    Quaternion _rot = m_Weapon_Point.rotation;
    float _angle = _rot.eulerAngles.z;
    // A z angle of 270 degrees gives (0, -1), straight down.
    Vector2 _dir = new Vector2(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad));    
    // запускаем выстрел
    SoundManager.insta.PlaySound(a_Weapon_Sound);
    Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Weapon_type, m_Weapon_Point, _dir);
  }
  //-----------------------------------------------
  public override void Killed()
  {
    // Timers stop and any minion in the hatch is released before base.Killed, whose
    // StopAllCoroutines then ends the hatch and weapon coroutines.
    if (t_Weapon_delay != null)
      t_Weapon_delay.Stop();
    if (m_Enemy_Spawn > 0)
      t_Enemy_Delay.Stop();
    // A minion still in the opening hatch is let out, as the hatch would have done.
    if (m_enemy != null && m_enemy.transf.parent == m_Enemy_Spawn_Point)
    {
      Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Add(m_enemy);
      m_enemy.m_enabled = true;
      m_enemy.transf.SetParent(m_enemy.m_parent);
      for (int i = 0; i < m_enemy.m_Blinker.m_render.Length; i++)
        m_enemy.m_Blinker.m_render[i].sortingOrder = i_enemy_order;
    }
    base.Killed();
  }

}
