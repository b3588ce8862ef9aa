/*
 * Provides the shared boss behaviour: entry from above the camera, side-to-side flight within the
 * field with random pauses and turns, regular volleys, and a delayed teardown on death. Spawn
 * resets state and starts ISpawnMove; when the slide ends the boss is enabled, the virtual Spawned
 * hook lets subclasses start their own timers, and the IRandomDir loop begins. Killed stops
 * everything, pays out coins, deregisters the boss and starts IKilled, which after two seconds
 * hides it and calls Init_AtStart, returning it to the inactive state Spawn expects.
 * ExecuteInEditMode lets its Unity callbacks also run in the editor.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Boss_base : Enemy_base
{
  public SinYMove m_SinYMove;
  public bool b_Collect_Renders = false;
  public SpriteRenderer[] m_renders;
  public SinColorChanger[] m_CororChangers;
  
  public Vector2 v_Explosions_count = new Vector2(3f, 0.5f);
  public float f_SpawnTime = 1f;
  protected Vector2 v_X_range; // расстояние от черной границы поля
  protected float f_dir = 1f; // направление полета
  /// <summary>
  /// Cleared by IRandomDir during its pauses; LateUpdate moves the boss only while it is set.
  /// </summary>
  protected bool b_move = false;
  public Vector2 f_ChangeDir_Time = new Vector2(2f, 4f); // время работы в одном направлении
  public Vector2 f_Wait_Time = new Vector2(1.5f, 2.5f); // время ожидания в случайном направлении
  public bool b_random_dir = true;


  public override void Init()
  {
    base.Init();
    t_Shoot_delay = new CTimer(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay, false);
    // Configured health and speed are kept so every Spawn can restore them.
    i_default_health = i_Health;
    f_default_speed = m_Fly_Speed;
    m_Blinker.Init();
  }

  public override void Init_AtStart()
  {
    // IKilled calls this through the override after death, and Spawn expects the boss in this
    // state.
    m_enabled = false;
    b_move = false;
    t_Shoot_delay.Stop();
    Obj.SetActive(false);
  }
  
  public override void Spawn(Vector3 _pos, int _layer)
  {
    m_enabled = false;
    if (m_SinYMove != null)
      m_SinYMove.Stop();    
    Scene_Manager.insta.SetNewTrack(EMusic.superboss);
    m_Blinker.i_disableBlinkCounter = 1;
    for (int i = 0; i < m_renders.Length; i++)
      m_renders[i].enabled = true;
    m_Fly_Speed = f_default_speed;
    i_Health = i_default_health;
    b_Less50 = false;
    b_Less25 = false;
    for (int i = 0; i < m_CororChangers.Length; i++)
      m_CororChangers[i].Play();
    // The boss starts above the camera by m_Offset.z and ISpawnMove slides it to m_Offset.y: with
    // camera y 0, z 5 and y 3 it moves from y 6 to y 4 over f_SpawnTime. The start reads the
    // camera through Scene_Manager, the target through Camera.main.
    transf.position = new Vector3(_pos.x, Scene_Manager.insta.m_Camera_tr.position.y + 1f + m_Offset.z, _pos.z);
    f_dir = Random.value > 0.5f ? 1 : -1;
    // The allowed x range is the field between the two anchors, inset by m_Offset.x on each side.
    v_X_range = new Vector2(Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.x, Scene_Manager.insta.m_AnchorRight.position.x - m_Offset.x);
    m_Player = Scene_Manager.insta.m_current_manager.m_Player;
    m_Blinker.Init_AtStart();
    for (int i = 0; i < m_renders.Length; i++)
      m_renders[i].sortingOrder = _layer;
    // The object is activated before the coroutine starts, since Unity cannot start a coroutine on
    // an inactive GameObject.
    Obj.SetActive(true);
    StartCoroutine("ISpawnMove");
    m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
  }

  /// <summary>
  /// m_enabled stays false during the slide, so LateUpdate neither moves nor shoots; once in place
  /// the boss is enabled and Spawned runs.
  /// </summary>
  IEnumerator ISpawnMove()
  {
    Vector3 pos1 = transf.position;
    Vector3 pos2 = new Vector3(pos1.x, Camera.main.transform.position.y + 1f + m_Offset.y, pos1.z);
    for (float t = 0; t < 1f; t += Find.dt / f_SpawnTime)
    {
      transf.position = Vector3.Lerp(pos1, pos2, t);
      yield return null;
    }
    transf.position = pos2;
    m_enabled = true;
    b_move = true;
    Spawned();
    if (m_SinYMove != null)
      m_SinYMove.Play();   
      // IRandomDir is started by name so that a StopCoroutine call with the same name can end the
      // loop.
      if (b_random_dir)
      StartCoroutine("IRandomDir", true);
  }
  IEnumerator IRandomDir(bool _full)
  {
    // _full false halves the wait: the default 2 to 4 s range becomes 1 to 2 s.
    float _delay = Random.Range(f_ChangeDir_Time.x, f_ChangeDir_Time.y) / (_full ? 1 : 2);
    yield return new WaitForSeconds(_delay);
    b_move = false;
    if (m_SinYMove != null)
      m_SinYMove.SetEnable(false);
    f_dir = Random.value > 0.5f ? 1 : -1;
    // если здоровья меньше трех четвертей и направление от игрока противоположно - направляем в него.
    float _playerDir = Mathf.Sign(Scene_Manager.insta.m_current_manager.m_Player.transf.position.x - transf.position.x);
    // The cast avoids integer division: 70 of 100 health gives 0.7, below 0.75, so the boss turns
    // toward the player.
    if ((_playerDir != f_dir) && ((float)i_Health / i_default_health < 0.75f))
      f_dir = _playerDir;

    yield return new WaitForSeconds(Random.Range(f_Wait_Time.x, f_Wait_Time.y));
    b_move = true;
    if (m_SinYMove != null)
      m_SinYMove.SetEnable(true);
    // Restarts itself, so turns and pauses repeat until the coroutine is stopped by name.
    StartCoroutine("IRandomDir", true);
  }


  /// <summary>
  /// Hook called when the entry slide ends; subclasses extend it to start their own timers after
  /// this starts the shot timer.
  /// </summary>
  public virtual void Spawned()
  {
    t_Shoot_delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Ammo_type)._fire_delay);


  }
  //------------------------------------------------
  void LateUpdate()
  {
    if (!m_enabled)
      return;
    if (b_move)
    {
      Vector3 _pos = transf.position;
      Vector3 _dir = transf.right * Find.dt * m_Fly_Speed * f_dir;
      _pos += _dir;
      // A step outside the open range is dropped and the direction flips; IRandomDir restarts with
      // a halved delay so the next random turn comes sooner.
      if (_pos.x > v_X_range.x && _pos.x < v_X_range.y)
        transf.position = _pos;
      else
      {
        f_dir = -f_dir;
        if (b_random_dir)
        {
          StopCoroutine("IRandomDir");
          StartCoroutine("IRandomDir", false);
        }
      }
    }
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
        // The sound plays once per fire point, so a volley from three points plays it three times.
        SoundManager.insta.PlaySound(m_Ammo_shoot_sound);
        Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], _dir);
      }
      t_Shoot_delay.Start();
    }
  }
  //-----------------------------------------------
  public override void Killed()
  {
    if (m_Ammo_type != EAmmoType.none)
      t_Shoot_delay.Stop();
    if (m_Ammo_type_sec != EAmmoType.none)
      t_Shoot_delay_sec.Stop();
    if (m_CororChangers.Length > 0)
    {
      for (int i = 0; i < m_CororChangers.Length; i++)
        m_CororChangers[i].Stop();
    }
    SoundManager.insta.PlaySound(ESound.s_game_Destroyed);
    m_enabled = false;
    StopCoroutine("ISpawnMove");
    StopCoroutine("IRandomDir");
    StopCoroutine("ISpawnMove");
    // StopAllCoroutines covers the named stops above; IKilled is started afterwards so it
    // survives.
    StopAllCoroutines();
    if (m_SinYMove != null)
      m_SinYMove.Stop();
    m_HealthMinibar.Off();
    m_Blinker.i_disableBlinkCounter = 10000;
    m_Blinker.Play(false);
    SpawnCoins();
    Scene_Manager.insta.m_Enemy_manager.DeleteEnemy(this);
    Scene_Manager.insta.m_current_manager.Aircraft_Destroyed(m_Type);
    m_Player.DeleteEnemy(this);
    // The explosion is placed 0.1 lower in z than the boss.
    Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(m_Die_Explosion, transf.position + new Vector3(0, 0, -0.1f));
    StartCoroutine("IKilled");
  }

  /// <summary>
  /// Waits two seconds, then stops blinking, hides every blinker renderer, detaches damage-point
  /// children to the explosion manager's parent, and calls Init_AtStart so the boss can be spawned
  /// again.
  /// </summary>
  IEnumerator IKilled()
  {
    // Надо подождать, чтобы успели доотработать ПС-ы.
    yield return new WaitForSeconds(2f);
    m_Blinker.StopBlinking();
    for (int i = 0; i < m_Blinker.m_render.Length; i++)
      m_Blinker.m_render[i].enabled = false;
    for (int i = 0; i < m_DamagePoints.Length; i++)
    {
      if (m_DamagePoints[i].childCount > 0)
      {
        // Children are walked from last to first because SetParent removes each from this
        // transform and shifts the indices of those after it.
        for (int b = m_DamagePoints[i].childCount - 1; b >= 0; b--)
        {
          m_DamagePoints[i].GetChild(b).gameObject.SetActive(false);
          m_DamagePoints[i].GetChild(b).localScale = Vector3.one;
          m_DamagePoints[i].GetChild(b).SetParent(Scene_Manager.insta.m_Explosion_manager.m_Parent);
        }
      }
    }


    Init_AtStart();
  }

  public override void SpawnCoins()
  {
    for (int i = 0; i < m_Coins._count; i++)
      Scene_Manager.insta.m_Coin_Manager.SpawnCoin(m_Coins._type, transf.position + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0.02f * i));
  }


  public override void Damaged(int _damage)
  {
    // Hits of 10000 or more are discarded whole, not capped; 9999 still reaches base.Damaged.
    if (_damage >= 10000)
      return;
    base.Damaged(_damage);
  }

}
