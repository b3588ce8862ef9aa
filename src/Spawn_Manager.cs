using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CArrows
{
    // pool:
    public List<Spawn_arrow> _arrows = new List<Spawn_arrow>();

    public CArrows()
    {
    }

    // add new arrow and put it in the pool:
    public Spawn_arrow AddArrow(Transform _parent)
    {
        GameObject obj = Object.Instantiate(_arrows[0].gameObject, Vector3.zero, Quaternion.identity);
        Spawn_arrow _arrow = obj.GetComponent<Spawn_arrow>();
        _arrow.Init();
        _arrow.transf.SetParent(_parent);
        _arrows.Add(_arrow);

        return _arrow;
    }
}

[System.Serializable]
public class CLevel
{
    [HideInInspector]
    public string _name;
    public ELevel _level;
    public int _enemy_on_level;
    public CStageDelay[] _stage_delays;
    public CEnemyWave[] _enemyWaves;

    public CLevel()
    {
    }
}

[System.Serializable]
public class CEnemyWave
{
    [HideInInspector]
    public string _name;
    public EStage _stage;
    public EEnemyType _enemy;
    public int _enemy_counts;
    public float _spawn_delay = 2f;

    public CEnemyWave()
    { }
}

[System.Serializable]
public class CEnemyList
{
    public EEnemyType _enemy;
    public float _spawn_delay = 2f;

    public CEnemyList()
    { }
}

[System.Serializable]
public class CStageDelay
{
    [HideInInspector]
    public string _name;
    public EStage _stage;
    public float _delay = 5f;

    public CStageDelay()
    {
    }
}

[ExecuteInEditMode]
public class Spawn_Manager : MonoBehaviour
{
    // do rename:
    public bool b_Rename;

    // parent for objs in hierarchy:
    public Transform m_Parent;

    //manageer of arrows:
    public CArrows m_Spawn_Arrows;

    private int i_current_level = 0;

    // counting aircraft on level:
    private int i_current_aircrafts;
    private int i_aircrafts_spawned;

    // Boss In the game?:
    public bool b_last_boss = false;
    // list of aircrafts on every level with it's parameters:
    public CLevel[] m_Levels;

    // edges of screen & minimal distance between aircrafts:
    [HideInInspector]
    public Rect rect_Spawn_range;

    // allies on screen:
    public Allias_script[] m_Allias;

    // level enemy lists:
    private List<CEnemyList> m_EnemyLevelList = new List<CEnemyList>();
    private List<CEnemyList> m_EnemyTempList = new List<CEnemyList>();

    // last spawn enemi position:
    private Vector3 v_last_enemy_pos = new Vector3(888f, 888f, 888f);

    // Init resolution:
    public void Init_AtStart()
    {
        // stop spawning coroutines:
        StopAllCoroutines();
        // deactivate arrows for enemys:
        for (int i = 0; i < m_Spawn_Arrows._arrows.Count; i++)
        {
            m_Spawn_Arrows._arrows[i].Obj.SetActive(false);
        }
    }

    // spawn enemys until the and of alevel:
    public void Spawn(bool value)
    {
        // start spawning:
        if (value)
        {
            // extend player rect for spawn range:
            float _value = 1.05f;
            // Scales every field by 1.05, including x and y, so the rect grows and shifts outward
            // only when x and y are negative.
            rect_Spawn_range = new Rect(Scene_Manager.insta.m_current_manager.m_Player.rect_Screen_range.x * _value,
                Scene_Manager.insta.m_current_manager.m_Player.rect_Screen_range.y * _value,
                Scene_Manager.insta.m_current_manager.m_Player.rect_Screen_range.width * _value,
                Scene_Manager.insta.m_current_manager.m_Player.rect_Screen_range.height * _value);

            // current level from chosen island:
            i_current_level = (int)Global.player_choosed_island;
            i_current_aircrafts = 0;
            // counting aircraft spawned on level:
            i_aircrafts_spawned = 0;
            // is boss spawned:
            b_last_boss = false;
            // A far-off marker so the first spawn never fails the distance check against the last
            // enemy.
            v_last_enemy_pos = new Vector3(888f, 888f, 888f);

            // build the level list for spawning enemies:
            MakeLevelEnemyList();

            StartCoroutine("ILevelEnemySpawn");
        }
        // stop spawning:
        else
        {
            StopCoroutine("ILevelEnemySpawn");
        }
    }

    // make list from variables:
    private void MakeLevelEnemyList()
    {
        // clear list:
        m_EnemyLevelList.Clear();

        // Stages 0 to 8 are cast straight to EStage, so the enum needs at least nine values in
        // that order.
        for (int i = 0; i < 9; i++)
        {
            // Temp list for level:
            m_EnemyTempList.Clear();
            int _bosses = 0;

            // find all waves of enemies in current stage:
            for (int j = 0; j < m_Levels[i_current_level]._enemyWaves.Length; j++)
            {
                // if stage is right:
                if (m_Levels[i_current_level]._enemyWaves[j]._stage == (EStage)i)
                {
                    // create new wave of enemies for temp list:
                    for (int j_0 = 0; j_0 < m_Levels[i_current_level]._enemyWaves[j]._enemy_counts; j_0++)
                    {
                        CEnemyList _new = new CEnemyList();
                        _new._enemy = m_Levels[i_current_level]._enemyWaves[j]._enemy;
                        _new._spawn_delay = m_Levels[i_current_level]._enemyWaves[j]._spawn_delay;
                        // Inserted ahead of the bosses counted so far, so bosses stay at the end.
                        m_EnemyTempList.Insert(m_EnemyTempList.Count - _bosses, _new);

                        // count bosses:
                        bool _boss = m_Levels[i_current_level]._enemyWaves[j]._enemy.ToString()[0] != 'e';
                        if (_boss) _bosses++;
                    }
                }
            }

            // find delay in current stage and add it for temp list:
            for (int ii = 0; ii < m_Levels[i_current_level]._stage_delays.Length; ii++)
            {
                // if stage is right:
                if (m_Levels[i_current_level]._stage_delays[ii]._stage == (EStage)i)
                {
                    // make new delay in the list:
                    CEnemyList _new = new CEnemyList();
                    _new._enemy = EEnemyType.none;
                    _new._spawn_delay = m_Levels[i_current_level]._stage_delays[ii]._delay;
                    // The stage delay goes straight into the level list, ahead of its enemies, as
                    // a none entry that only waits.
                    m_EnemyLevelList.Add(_new);
                    // Only the first delay entry for a stage is used.
                    break;
                }
            }

            // take random enemies from the list and give to spawn level cycle:
            if (m_EnemyTempList.Count > 0)
            {
                // add enemies for strategy bar:
                Scene_Manager.insta.m_Level_Aircraft_Bar.Add_Stage(m_EnemyTempList.Count);

                // spawn not bosses first:
                // enemys from main list:
                while (m_EnemyTempList.Count > _bosses)
                {
                    // Picks only from the first Count - _bosses entries; since bosses are at the
                    // end, all non-bosses come out before them. Rounding makes the end indices
                    // half as likely as the middle ones.
                    int rnd = Mathf.RoundToInt(Random.value * (m_EnemyTempList.Count - 1 - _bosses));
                    m_EnemyLevelList.Add(m_EnemyTempList[rnd]);
                    m_EnemyTempList.RemoveAt(rnd);

                    i_current_aircrafts++;
                }

                while (m_EnemyTempList.Count > 0)
                {
                    int rnd = Mathf.RoundToInt(Random.value * (m_EnemyTempList.Count - 1));
                    m_EnemyLevelList.Add(m_EnemyTempList[rnd]);
                    m_EnemyTempList.RemoveAt(rnd);

                    // Also counts bosses, so the level only ends once every boss is killed.
                    i_current_aircrafts++;
                }
            }
        }

        // start progress bar:
        Scene_Manager.insta.m_Level_Aircraft_Bar.StartProgressBar();
    }

    // spawn enemies on current LEVEL:
    private IEnumerator ILevelEnemySpawn()
    {
        for (int i = 0; i < m_EnemyLevelList.Count; i++)
        {
            // The boss test here is a name starting with 'b' or 'B', which is not the same rule
            // used when counting bosses.
            bool _boss = m_EnemyLevelList[i]._enemy.ToString()[0] == 'b' || m_EnemyLevelList[i]._enemy.ToString()[0] == 'B';
            // delay for each IF Game is running:
            for (float t = 0f; t < 1f; t += (Scene_Manager.insta.m_Find.isGameSuspended || Scene_Manager.insta.m_current_manager.m_Player.b_Killed || (_boss && i_aircrafts_spawned != 0) || b_last_boss ? 0 : Time.deltaTime) / m_EnemyLevelList[i]._spawn_delay) yield return null;

            // spawn only enemies:
            if (m_EnemyLevelList[i]._enemy != EEnemyType.none)
            {
                // check boss or alliances...:
                b_last_boss = _boss;
                // Decides on the upcoming spawn: allies leave for a boss and come back afterwards.
                AlliasCheck(_boss);

                // spawn enemy (internal or outside of the screen):
                Scene_Manager.insta.m_Enemy_manager.SpawnEnemy(m_EnemyLevelList[i]._enemy, !_boss ? GetEnemyRandomPosition() : GetBossPosition(), true);
                i_aircrafts_spawned++;

                // Verify bar progress:
                Scene_Manager.insta.m_Level_Aircraft_Bar.Verify_progress(1);
            }
        }
    }

    // alliances behavior: done every new spawn:
    private void AlliasCheck(bool _boss)
    {
        // if boss is up - all alliances are going outside the game space:
        if (_boss)
        {
            // The first ally's enabled state stands for the whole group.
            if (m_Allias[0].m_enabled)
            {
                for (int i = 0; i < m_Allias.Length; i++)
                {
                    if (m_Allias[i].Obj.activeSelf)
                        m_Allias[i].ShellHiding(true);
                }
            }
        }
        else
        {
            if (!m_Allias[0].m_enabled)
            {
                for (int i = 0; i < m_Allias.Length; i++)
                {
                    if (m_Allias[i].Obj.activeSelf)
                        m_Allias[i].ShellHiding(false);
                }
            }
        }
    }

    // get position for spawning aircraft, far from player & enemy aircraft:
    private Vector3 GetEnemyRandomPosition()
    {
        // for calling metnod:
        Vector3 _pos = Vector3.zero;
        _pos.z = Global.enemy_Z_pos;

        // check position near player and last enemies:
        while (true)
        {
            float rnd = UnityEngine.Random.value;

            // from top:
            if (rnd < 0.25f)
            {
                // Width and height are used as the far x and y edges rather than as sizes.
                _pos.x = UnityEngine.Random.Range(rect_Spawn_range.x, rect_Spawn_range.width);
                _pos.y = rect_Spawn_range.y;
            }

            // from down:
            else if (rnd >= 0.25f && rnd < 0.5f)
            {
                _pos.x = UnityEngine.Random.Range(rect_Spawn_range.x, rect_Spawn_range.width);
                _pos.y = rect_Spawn_range.height;
            }

            // from left:
            else if (rnd >= 0.5f && rnd < 0.75f)
            {
                _pos.y = UnityEngine.Random.Range(rect_Spawn_range.y, rect_Spawn_range.height);
                _pos.x = rect_Spawn_range.x;
            }
            // frm right:
            else if (rnd >= 0.75f)
            {
                _pos.y = UnityEngine.Random.Range(rect_Spawn_range.y, rect_Spawn_range.height);
                _pos.x = rect_Spawn_range.width;
            }

             // Draws again until the point is at least 2 units from both the last enemy and the
             // player; if no point qualifies, this loops forever.
             bool inMinRange = ((Vector2)v_last_enemy_pos - (Vector2)_pos).magnitude < 2f; // last aircraft distance
             bool inPlayerRange = ((Vector2)Scene_Manager.insta.m_current_manager.m_Player.transf.position - (Vector2)_pos).magnitude < 2f; //from player
            // look aircraft closing:
             if (!inMinRange && !inPlayerRange)
                 break;
        }

        v_last_enemy_pos = _pos;

        return _pos;
    }

    // get position for Boss:
    private Vector3 GetBossPosition()
    {
        // Switches the player into boss mode as a side effect of asking for the position.
        Scene_Manager.insta.m_current_manager.m_Player.BossMode(true, true);
        Vector3 _cam = Camera.main.transform.position;
        // Placed slightly in front of the normal enemy depth, one unit above camera centre.
        return new Vector3(_cam.x, _cam.y + 1f, Global.enemy_Z_pos - 0.1f);
    }

    // get position for Present aircraft:
    public Vector3 GetPresentPosition()
    {
        Vector3 _pos = Vector3.zero;

        _pos.z = Global.enemy_Z_pos;
        //x:
        _pos.x = UnityEngine.Random.Range(-0.5f, 0.5f);
        //y:
        _pos.y = rect_Spawn_range.height;

        return _pos;
    }

    //  if point is inside of game zone:
    public bool InGameZone(Vector3 _pos)
    {
        return rect_Spawn_range.Contains(_pos);
    }

    // Spawn new arrow for enemy if enemy is outside of player screen:
    public void SpawnArrow(Enemy_base _enemy)
    {
        // Search for deactivated arrow in pool:
        bool b_found = false;
        for (int j = 0; j < m_Spawn_Arrows._arrows.Count; j++)
        {
            // if arrow is deactivated:
            if (!m_Spawn_Arrows._arrows[j].Obj.activeSelf)
            {
                b_found = true;
                m_Spawn_Arrows._arrows[j].Spawn(_enemy);
                break;
            }
        }

        // if no deactivated arrow was found:
        if (!b_found)
        {
            Spawn_arrow _arrow = m_Spawn_Arrows.AddArrow(m_Parent);
            _arrow.Spawn(_enemy);
        }
    }

    // count killed aircrafts every time:
    public void KilledAircraft()
    {
        // Both counters fall on every kill, including presents, when this is called.
        i_aircrafts_spawned--;
        i_current_aircrafts--;

        if (b_last_boss)
        {
            b_last_boss = false;
            // The delay lets the boss kill play out before boss mode is turned off.
            StartCoroutine(IDelayeKillBoss());
        }

        if (i_current_aircrafts == 0)
        {
            // next level!:
            i_current_level++;
        }
    }

    // call restore of main area size:
    private IEnumerator IDelayeKillBoss()
    {
        yield return new WaitForSeconds(0.5f);

        Scene_Manager.insta.m_current_manager.m_Player.BossMode(false, false);
    }
}
