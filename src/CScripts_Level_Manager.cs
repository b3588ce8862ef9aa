/*
 * Runs one level of the game: it prepares the chosen island, resets the shared scene managers,
 * picks the player aircraft and spawns allies. It then drives the flow of play: a 3-2-1 countdown,
 * kill counting, a bonus spawn at each stage threshold, and the win, loss, pause and back-button
 * transitions. b_Playing, b_First_Time and the kill counters are shared between these paths, and
 * Init_AtStart must run before ActivateControl starts the countdown. A background coroutine keeps
 * placing shine particles at random points for as long as the manager runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kill tally for one enemy type. Init builds one per type listed by the enemy manager,
/// Init_AtStart zeroes _counter, and the whole list goes to the final score panel on win, loss and
/// pause.
/// </summary>
[System.Serializable]
public class CEnemyDestroyed
{
    public EEnemyType _type;
    public int _counter;

    public CEnemyDestroyed(EEnemyType _enemyType)
    {
        _type = _enemyType;
        _counter = 0;
    }
}

[System.Serializable]
public class CAliasSide
{
    public GameObject m_Side_obj;
    public Transform m_FirePoint;
    public Vector2 m_Angle;
}

public class Level_Manager : Game_Manager
{
    /// <summary>
    /// Holds one entry per enemy type, in enemy-manager order. Aircraft_Destroyed only counts kills
    /// whose type has an entry here.
    /// </summary>
    public List<CEnemyDestroyed> m_enemy_counter = new List<CEnemyDestroyed>();

    public Rect map_Bound;
    public TimeScale m_Text_Scale;
    public TextMesh m_Text_text;
    public AudioClip a_321_sound;
    /// <summary>
    /// Running total of counted kills for this attempt. It is compared with the stage thresholds
    /// and with the level's enemy target, so it must rise by exactly one per counted kill.
    /// </summary>
    private int i_enemy_killed = 0;
    /// <summary>
    /// Seconds used for the pause fade, the suspend and resume easing, and the wait in IUnpause,
    /// which keeps all three in step.
    /// </summary>
    private float f_pause_time = 0.35f;
    public float fader_z_offset;
    public Allias_script[] m_Allias;
    public Allias_script[] m_Allias_add;
    public ParticleSystem[] m_PS_Shine;
    public Transform[] m_Shine_points;
    /// <summary>
    /// Index of the shine point used last, or -1 when none has been used yet, so IShine can skip it
    /// on the next pick.
    /// </summary>
    private int i_last_shine_point;
    private List<int> m_shine_points_temp = new List<int>();
    /// <summary>
    /// Range in seconds, from x to y, of the random wait before each shine placement.
    /// </summary>
    public Vector2 v_Shine_time = new Vector2(1, 2);
    public Transform[] m_Islands;
    public bool b_Player_vulnerable = true;
    public AudioClip[] m_Win_sounds;
    public AudioClip[] m_Lost_sounds;
    public m_Joystick_script m_Joystick;
    private bool b_First_Time = true;

    /// <summary>
    /// Rebuilds the kill list from the enemy manager, so the list always matches the current set of
    /// enemy types.
    /// </summary>
    public override void Init()
    {
        base.Init();
        CalculateMapSpriteBounds();
        m_enemy_counter.Clear();
        for (int i = 0; i < Scene_Manager.insta.m_Enemy_manager.m_Enemys.Length; i++)
        {
            m_enemy_counter.Add(new CEnemyDestroyed(Scene_Manager.insta.m_Enemy_manager.m_Enemys[i]._type));
        }
    }

    public void CalculateMapSpriteBounds()
    {
        map_Bound = new Rect(boundsMapSprite.bounds.min.x, boundsMapSprite.bounds.min.y, boundsMapSprite.bounds.max.x, boundsMapSprite.bounds.max.y);
    }

    public override void Init_AtStart(MonoBehaviour _script)
    {
        base.Init_AtStart(_script);
        // The chosen island's index also sets the damage of allias_1 ammo. For example, island 0
        // gives damage 1 and island 2 gives damage 3.
        int _i_level = (int)Global.player_choosed_island;
        Scene_Manager.insta.m_Ammo_manager.GetAmmo(EAmmoType.allias_1)._damage = _i_level + 1;
        // Only the chosen island stays active. Its first four children are read in order as
        // positions for the two main allies and then the two extra allies, so each island needs at
        // least four children and each ally array needs at least two entries.
        for (int i = 0; i < m_Islands.Length; i++)
        {
            if (i == _i_level)
            {
                m_Islands[i].gameObject.SetActive(true);
                m_Allias[0].transform.position = m_Islands[i].transform.GetChild(0).position;
                m_Allias[1].transform.position = m_Islands[i].transform.GetChild(1).position;
                m_Allias_add[0].transform.position = m_Islands[i].transform.GetChild(2).position;
                m_Allias_add[1].transform.position = m_Islands[i].transform.GetChild(3).position;
            }
            else
            {
                m_Islands[i].gameObject.SetActive(false);
            }
        }

        base.Init_AtStart(_script);
        for (int i = 0; i < m_enemy_counter.Count; i++)
        {
            m_enemy_counter[i]._counter = 0;
        }
        Scene_Manager.insta.m_Enemy_manager.Init_AtStart();
        Scene_Manager.insta.m_Ammo_manager.Init_AtStart();
        Scene_Manager.insta.m_Explosion_manager.Init_AtStart();
        Scene_Manager.insta.m_Coin_Manager.Init_AtStart();
        Scene_Manager.insta.m_HealthBarMini_manager.Init_AtStart();
        Scene_Manager.insta.m_Spawn_manager.Init_AtStart();
        Scene_Manager.insta.m_Level_Aircraft_Bar.Init_AtStart();
        // The game starts suspended, and play stays off until the countdown finishes in
        // IStartText.
        Scene_Manager.insta.m_Find.SuspendGame(0);
        b_Playing = false;
        b_First_Time = true;
        m_Text_Scale.Obj.SetActive(false);
        // The player becomes the aircraft whose type matches Global.player_current_aircraft. Every
        // other aircraft object is hidden.
        for (int i = 0; i < Aircrafts_manager.insta.m_Aircrafts.Length; i++)
        {
            if(Aircrafts_manager.insta.m_Aircrafts[i]._type == Global.player_current_aircraft)
            {
                m_Player = Aircrafts_manager.insta.m_Aircrafts[i]._Player_Aircraft;
                m_Player.Init_AtStart();
                m_Player.Obj.SetActive(true);
            }
            else
            {
                Aircrafts_manager.insta.m_Aircrafts[i]._Player_Aircraft.Obj.SetActive(false);
            }
        }
        // The coin button is switched off for the level; DisableManager switches it back on when
        // the level is left.
        Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = false;
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetOn(true);
        Scene_Manager.insta.m_UI_manager.m_Hearts.GetOn(false);
        Scene_Manager.insta.m_UI_manager.but_Pause.m_Button.b_activated = true;
        if (Global.imba_Air)
        {
            Scene_Manager.insta.m_UI_manager.but_Air.GetOn(true);
        }
        if (Global.imba_EMP)
        {
            Scene_Manager.insta.m_UI_manager.but_EMP.GetOn(true);
        }

        for (int i = 0; i < m_Allias.Length; i++)
        {
            m_Allias[i].Spawn();
        }

        // The extra allies spawn only when Global.imba_Allias is set. DisableManager resets them
        // under the same flag.
        if (Global.imba_Allias)
        {
            for (int i = 0; i < m_Allias_add.Length; i++)
            {
                m_Allias_add[i].Spawn();
            }
        }
        Global.button_Adv_Life_used = false;
        i_enemy_killed = 0;
        b_Playing = false;
        // Copies the inspector setting onto the chosen player, so invulnerability can be toggled
        // per level from this manager.
        m_Player.b_Player_vulnerable = b_Player_vulnerable;

        for (int i = 0; i < m_PS_Shine.Length; i++)
        {
            m_PS_Shine[i].gameObject.SetActive(false);
        }
        // Hides every shine particle and clears the last point before starting the shine loop, so
        // the first pick may use any point.
        i_last_shine_point = -1;
        StartCoroutine("IShine");
    }
    
    public override void StartGame()
    {
        // A full start: ResumedStart(true) initialises the player and joystick and starts
        // spawning.
        ResumedStart(true);
    }


    public override void ActivateControl()
    {
        // Every countdown started here passes true, so control is handed over as a fresh start
        // rather than a restart.
        StartCoroutine(IStartText(true));
    }

    /// <summary>
    /// Shows 3, 2 and 1 in front of the camera, each step lasting m_Text_Scale.m_TimeScale seconds,
    /// and then turns play on. On the first run of a level it always takes the full StartGame path.
    /// Later runs call ResumedStart with _first, so a continue after a loss restarts the player
    /// without spawning again.
    /// </summary>
    IEnumerator IStartText(bool _first)
    {
        SoundManager.insta.PlaySound(a_321_sound);
        // Keeps the text's own z and moves only x and y to the camera, so the countdown is centred
        // on screen wherever the camera is.
        m_Text_text.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y, m_Text_text.transform.position.z);
        m_Text_text.text = "3";
        m_Text_Scale.Obj.SetActive(true);
        m_Text_Scale.StartScale();
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_text.text = "2";
        m_Text_Scale.StartScale();
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_text.text = "1";
        m_Text_Scale.StartScale();
        Scene_Manager.insta.m_UI_manager.m_Joystick.GetOn(false);
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_Scale.Obj.SetActive(false);
        b_Playing = true;
        Scene_Manager.insta.m_UI_manager.but_Pause.GetOn(true);
        Scene_Manager.insta.SetNewTrack(EMusic.game1);
        // b_First_Time is set back to true in Init_AtStart, so each new level attempt gets the
        // extra 0.25 s wait and the spawn start.
        if (b_First_Time)
        {
            yield return new WaitForSeconds(0.25f);
            StartGame();
            Scene_Manager.insta.BlockControlCollider(false, this);
            b_First_Time = false;
        }
        else
        {
            ResumedStart(_first);
            Scene_Manager.insta.BlockControlCollider(false, this);
        }
    }

    IEnumerator IShine()
    {
        // Repeats forever: it waits a random time between v_Shine_time.x and v_Shine_time.y and
        // places one shine. It then starts itself again instead of looping.
        yield return new WaitForSeconds(Random.Range(v_Shine_time.x, v_Shine_time.y));
        m_shine_points_temp.Clear();
        // Collects every point except the last one used, so the same point is never picked twice
        // in a row.
        for (int i = 0; i < m_Shine_points.Length; i++)
        {
            if (i != i_last_shine_point)
            {
                m_shine_points_temp.Add(i);
            }
        }
        // Only the first inactive particle is placed. If every particle is already active, this
        // round places nothing and just waits for the next one.
        for (int i = 0; i < m_PS_Shine.Length; i++)
        {
            if (!m_PS_Shine[i].gameObject.activeSelf)
            {
                // Rounds a random fraction of the list's last index. For example, with 4 points
                // and last = 2, the list is {0,1,3}; Random.value 0.7 gives 0.7*2 = 1.4, which
                // rounds to 1, so point 1 is picked. The first and last entries get half the
                // chance of the middle ones.
                int _i_rndm = Mathf.RoundToInt(Random.value * (m_shine_points_temp.Count - 1));
                i_last_shine_point = m_shine_points_temp[_i_rndm];
                m_PS_Shine[i].transform.position = m_Shine_points[i_last_shine_point].position;
                m_PS_Shine[i].gameObject.SetActive(true);
                break;
            }
        }

        StartCoroutine("IShine");
    }

    /// <summary>
    /// Resumes the game if it is suspended, then does a full initialisation and spawn when _first
    /// is true, or only a player restart and joystick reset otherwise.
    /// </summary>
    void ResumedStart(bool _first)
    {
        if (Scene_Manager.insta.m_Find.isGameSuspended)
        {
            Scene_Manager.insta.m_Find.ResumeGame(0.25f);
        }
        if (_first)
        {
            m_Player.Initilization();
            m_Joystick.Initilization();
            Scene_Manager.insta.m_Spawn_manager.Spawn(true);
        }
        else
        {
            m_Player.PlayerRestart(false);
            m_Joystick.Initilization();
        }
    }

    /// <summary>
    /// A value of true ends the attempt as a loss. A value of false continues after a loss: the
    /// player is put back at the default position and a new countdown is run.
    /// </summary>
    public override void CheckBlock(bool value)
    {
        if (value)
        {
            b_Playing = false;
            Scene_Manager.insta.m_Find.SuspendGame(0.25f);
            // Picks a random loss sound the same way IShine picks a point. For example, with 3
            // clips and Random.value 0.6, 0.6*2 = 1.2 rounds to index 1.
            SoundManager.insta.PlaySound(m_Lost_sounds[Mathf.RoundToInt(Random.value * (m_Lost_sounds.Length - 1))]);
            // Turns off b_Find_timer on every pooled ammo object, in every ammo type, before the
            // result panel appears.
            for (int i = 0; i < Scene_Manager.insta.m_Ammo_manager.m_Ammos.Length; i++)
            {
                for (int j = 0; j < Scene_Manager.insta.m_Ammo_manager.m_Ammos[i]._ammos.Count; j++)
                {
                    Scene_Manager.insta.m_Ammo_manager.m_Ammos[i]._ammos[j].b_Find_timer = false;
                }
            }
            Final_Score_Panel.insta.FinalPanel(true, EFinalPanelState.lose, m_enemy_counter);
            Scene_Manager.insta.m_UI_manager.Level_Progress_Bar.GetAway(false);
        }
        else
        {
            b_Playing = true;
            Scene_Manager.insta.m_current_manager.m_Player.b_paused = false;
            Scene_Manager.insta.m_UI_manager.Level_Progress_Bar.GetOn(false);
            m_Player.SetDefaultPosition(false);
            StartCoroutine(IStartText(false));
        }
    }

    /// <summary>
    /// Tells the spawn manager about every kill. Only kills of a type in m_enemy_counter count
    /// toward the totals and the win check, but the stage check runs after every kill.
    /// </summary>
    public override void Aircraft_Destroyed(EEnemyType _enemyType)
    {
        Scene_Manager.insta.m_Spawn_manager.KilledAircraft();
        for (int i = 0; i < m_enemy_counter.Count; i++)
        {
            if (m_enemy_counter[i]._type == _enemyType)
            {
                m_enemy_counter[i]._counter++;
                i_enemy_killed++;
                Verify_KilledAll();
                break;
            }
        }
        Verify_StageComplited();
    }

    /// <summary>
    /// Spawns a Present for each stage threshold the kill total equals, except the last stage and
    /// except at or past the last threshold. For example, with stages {5,10,20}, kills 5 and 10
    /// each spawn a Present, and kill 20 spawns none.
    /// </summary>
    void Verify_StageComplited()
    {
        for (int i = 0; i < Scene_Manager.insta.m_Level_Aircraft_Bar.m_stages.Count; i++)
        {
            if (i_enemy_killed == Scene_Manager.insta.m_Level_Aircraft_Bar.m_stages[i] 
                && i != Scene_Manager.insta.m_Level_Aircraft_Bar.m_stages.Count - 1
                && i_enemy_killed < Scene_Manager.insta.m_Level_Aircraft_Bar.m_stages[Scene_Manager.insta.m_Level_Aircraft_Bar.m_stages.Count - 1])
            {
                Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(EEnemyType.Present, Scene_Manager.insta.m_Spawn_manager.GetPresentPosition(), true);
            }
        }
    }

    void Verify_KilledAll()
    {
        // Kills are counted one at a time, so only the kill that reaches the target starts IWin;
        // a later one (once b_Playing is back, after a life won by an ad) starts nothing.
        if (i_enemy_killed == Scene_Manager.insta.m_Spawn_manager.m_Levels[(int)Global.player_choosed_island]._enemy_on_level)
        {
            b_Playing = false;
            StartCoroutine("IWin");

            // Progress advances only when the chosen island is the highest one unlocked. For
            // example, a level value of 2 with island 2 chosen becomes 3 and is saved to
            // PlayerPrefs; replaying island 1 changes nothing.
            if ((int)Global.player_choosed_island == Global.player_island_level)
            {
                Global.player_island_level++;
                PlayerPrefs.SetInt(Global.str_player_island_level, Global.player_island_level);
            }
        }
    }

    /// <summary>
    /// Removes the HUD and makes the player invulnerable, then waits 3 s while play continues. Only
    /// then does it stop the ammo timers, send the player away, play a random win sound and show
    /// the win panel.
    /// </summary>
    IEnumerator IWin()
    {
        Scene_Manager.insta.m_Imba_Strike_manager.StopAircraft();
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_Hearts.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Pause.GetAway(false);
        Scene_Manager.insta.m_UI_manager.Level_Progress_Bar.GetAway(false);
        if (Global.imba_Air)
        {
            Scene_Manager.insta.m_UI_manager.but_Air.GetAway(false);
        }
        if (Global.imba_EMP)
        {
            Scene_Manager.insta.m_UI_manager.but_EMP.GetAway(false);
        }
        m_Player.Invulnerability();
        yield return new WaitForSeconds(3);
        for (int i = 0; i < Scene_Manager.insta.m_Ammo_manager.m_Ammos.Length; i++)
        {
            for (int j = 0; j < Scene_Manager.insta.m_Ammo_manager.m_Ammos[i]._ammos.Count; j++)
            {
                Scene_Manager.insta.m_Ammo_manager.m_Ammos[i]._ammos[j].b_Find_timer = false;
            }
        }
        m_Player.WinGoAway();
        SoundManager.insta.PlaySound(m_Win_sounds[Mathf.RoundToInt(Random.value * (m_Win_sounds.Length - 1))]);
        Final_Score_Panel.insta.FinalPanel(true, EFinalPanelState.win, m_enemy_counter);
        // Suspends the game with a 1 s easing while the win panel is up.
        Scene_Manager.insta.m_Find.SuspendGame(1);
    }

    /// <summary>
    /// Removes the joystick from input and hides all level HUD and the strike aircraft before the
    /// base class handles leaving.
    /// </summary>
    public override void BackButton()
    {
        InputClass.insta.RemoveController(m_Joystick);
        Scene_Manager.insta.m_UI_manager.m_Joystick.GetAway(false);
        Scene_Manager.insta.m_UI_manager.Level_Progress_Bar.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_Hearts.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Pause.GetAway(false);
        if (Global.imba_Air)
        {
            Scene_Manager.insta.m_UI_manager.but_Air.GetAway(false);
        }
        if (Global.imba_EMP)
        {
            Scene_Manager.insta.m_UI_manager.but_EMP.GetAway(false);
        }
        Scene_Manager.insta.m_Imba_Strike_manager.StopAircraft();
        base.BackButton();
    }

    /// <summary>
    /// Freezes the player and fades the music, then dims the screen and suspends the game over
    /// f_pause_time. It ends by opening the panel in its pause state with the current kill list.
    /// </summary>
    public override void Pause()
    {
        m_Player.Paused(true);
        SoundManager.insta.MusicFade(false);
        InputClass.insta.RemoveController(m_Joystick);
        Scene_Manager.insta.m_UI_manager.m_Joystick.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Pause.GetAway(false);
        // Clears any callbacks left on the fader before starting the pause fade.
        Scene_Manager.insta.m_fader.ClearCB();
        Scene_Manager.insta.m_fader.StartFade(0.5f, f_pause_time, fader_z_offset);
        Scene_Manager.insta.m_Find.SuspendGame(f_pause_time);
        Final_Score_Panel.insta.FinalPanel(true, EFinalPanelState.pause, m_enemy_counter);
    
    }

    /// <summary>
    /// Brings the HUD back at once. The fade-out, the resume and the re-enabling of control are
    /// left to IUnpause, so they finish together.
    /// </summary>
    public override void UnPause()
    {
        m_Player.Paused(false);
        SoundManager.insta.MusicFade(true);
        Scene_Manager.insta.m_UI_manager.m_Joystick.GetOn(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetOn(false);
        Scene_Manager.insta.m_UI_manager.but_Pause.GetOn(false);
        StartCoroutine("IUnpause");
    }

    /// <summary>
    /// Reverses the pause fade and resumes the game over the same f_pause_time. It waits for that
    /// time before resetting the joystick and unblocking controls, so input returns only once the
    /// screen is clear.
    /// </summary>
    IEnumerator IUnpause()
    {
        Scene_Manager.insta.m_fader.StartFade(0, f_pause_time, -fader_z_offset);
        Scene_Manager.insta.m_Find.ResumeGame(f_pause_time);
        yield return new WaitForSeconds(f_pause_time);
        m_Joystick.Initilization();
        Scene_Manager.insta.m_current_manager.m_Player.b_paused = false;
        Scene_Manager.insta.BlockControlCollider(false, this);
    }

    /// <summary>
    /// Clears the per-level imba flags and hides the player. It then resets the allies and the
    /// shared scene managers so the next level starts from a clean state.
    /// </summary>
    public override void DisableManager()
    {
        Global.imba_Air = false;
        Global.imba_EMP = false;
        if (m_Player != null)
        {
            m_Player.Obj.SetActive(false);
        }
        for (int i = 0; i < m_Allias.Length; i++)
        {
            m_Allias[i].Init_AtStart();
        }

        if (Global.imba_Allias)
        {
            for (int i = 0; i < m_Allias_add.Length; i++)
            {
                m_Allias_add[i].Init_AtStart();
            }
        }
        Scene_Manager.insta.m_Enemy_manager.Init_AtStart();
        Scene_Manager.insta.m_Ammo_manager.Init_AtStart();
        Scene_Manager.insta.m_Coin_Manager.Init_AtStart();
        Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = true;
        Scene_Manager.insta.m_HealthBarMini_manager.Init_AtStart();
        Scene_Manager.insta.m_Level_Aircraft_Bar.Init_AtStart();
        Scene_Manager.insta.m_Spawn_manager.Init_AtStart();
        Scene_Manager.insta.m_Heart_progress_bar.Init_AtStart();
    }
}
