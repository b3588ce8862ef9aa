using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CEnemy
{
    [HideInInspector]
    public string _name;
    public EEnemyType _type;
    [HideInInspector]
    public Sprite _sprite;
    public Enemy_base _prefab;
    // values:
    public int _Health;
    public CCoinRandom _Coins;
    public float _FlySpeed = 1f;

    // pool:
    public List<Enemy_base> _enemys = new List<Enemy_base>();

    public CEnemy()
    {
    }

    public void Init()
    {
        // create aircraft sprite for arrow:
        if (_sprite == null)
        {
            _sprite = Object.Instantiate(_prefab.m_Blinker.m_render[0].sprite);
        }
    }

    // add new aircraft and put it in the pool:
    public Enemy_base AddEnemy(Transform _parent)
    {
        GameObject obj = Object.Instantiate(_prefab.gameObject, Vector3.zero, Quaternion.identity);
        Enemy_base enemy = obj.GetComponent<Enemy_base>();
        enemy.transform.SetParent(_parent);
        enemy.Init();
        _enemys.Add(enemy);

        return enemy;
    }
}

[ExecuteInEditMode]
public class Enemy_Manager : MonoBehaviour
{
    public bool b_Rename;

    // parent for objs in hierarchy:
    public Transform m_Parent;

    //menus: prefabs of enemies:
    public CEnemy[] m_Enemys;

    // Active enemys list:
    public List<Enemy_base> m_Active_enemys = new List<Enemy_base>();

    // enemy layer counter:
    private int i_enemy_Layer = -24000;

    public void Init()
    {
        for (int i = 0; i < m_Enemys.Length; i++)
        {
            m_Enemys[i].Init();
        }
    }
    public void Init_AtStart()
    {
        for (int i = 0; i < m_Enemys.Length; i++)
        {
            for (int j = 0; j < m_Enemys[i]._enemys.Count; j++)
            {
                m_Enemys[i]._enemys[j].Init_AtStart();
            }
        }
        m_Active_enemys.Clear();
        // Resets the layer counter so rising values restart each game instead of growing across
        // restarts.
        i_enemy_Layer = -24000;
    }

    // Spawn enemy from cache or create new enemy:
    public Enemy_base SpawnEnemy(EEnemyType _type, Vector3 _pos, bool _activeEnemy)
    {
        // for calling method:
        Enemy_base _enemy = null;
        // Every pool whose _type matches is served, so a type listed twice in m_Enemys spawns two
        // aircraft and only the last one is returned.
        for (int i = 0; i < m_Enemys.Length; i++)
        {
            // spawn aircraft from local variable instancies:
            if (m_Enemys[i]._type == _type)
            {
                bool b_found = false;
                // Search for deactivated aircraft in pool:
                for (int j = 0; j < m_Enemys[i]._enemys.Count; j++)
                {
                    // if aircraft is desetive:
                    if (!m_Enemys[i]._enemys[j].Obj.activeSelf)
                    {
                        _enemy = m_Enemys[i]._enemys[j];
                        // Only aircraft flagged m_active_list get fresh stats, an arrow and a
                        // layer step; the others are respawned with whatever values they already
                        // hold. The stats come before Spawn, as for a new aircraft, so Spawn
                        // varies the new speed.
                        if (m_Enemys[i]._enemys[j].m_active_list)
                            m_Enemys[i]._enemys[j].NewParams(m_Enemys[i]._Health, m_Enemys[i]._FlySpeed, m_Enemys[i]._Coins);
                        // The current layer counter is passed to Spawn before it is incremented,
                        // so each listed aircraft gets its own, rising value starting at -24000.
                        m_Enemys[i]._enemys[j].Spawn(_pos, i_enemy_Layer);
                        if (m_Enemys[i]._enemys[j].m_active_list)
                        {
                            if (_activeEnemy) m_Active_enemys.Add(m_Enemys[i]._enemys[j]);
                            i_enemy_Layer++;

                            // spawn arrow and verify if aircraft is on screen:
                            Scene_Manager.insta.m_Spawn_manager.SpawnArrow(m_Enemys[i]._enemys[j]);
                        }

                        b_found = true;
                        break;
                    }
                }

                // if no deactivated aircraft was found:
                if (!b_found)
                {
                    // An empty pool or one with every aircraft active grows by one here, so the
                    // pool size ends at the peak number on screen.
                    _enemy = m_Enemys[i].AddEnemy(m_Parent);
                    _enemy.NewParams(m_Enemys[i]._Health, m_Enemys[i]._FlySpeed, m_Enemys[i]._Coins);
                    _enemy.Spawn(_pos, i_enemy_Layer);
                    if (_enemy.m_active_list)
                    {
                        if (_activeEnemy) m_Active_enemys.Add(_enemy);
                        i_enemy_Layer++;

                        // spawn arrow and verify if aircraft is on screen:
                        Scene_Manager.insta.m_Spawn_manager.SpawnArrow(_enemy);
                    }
                }
            }
        }
        // Stays null when no entry in m_Enemys has the requested type.
        return _enemy;
    }

    public CEnemy GetEnemyInfo(EEnemyType _type)
    {
        // Falls back to the first entry when the type is not listed, so an empty m_Enemys throws
        // here.
        CEnemy _info = m_Enemys[0];
        for (int i = 0; i < m_Enemys.Length; i++)
        {
            // spawn aircraft from local variable instancies:
            if (m_Enemys[i]._type == _type)
            {
                _info = m_Enemys[i];
                break;
            }
        }
        return _info;
    }

    // delete enemy in Active List:
    public void DeleteEnemy(Enemy_base _enemy)
    {
        for (int i = 0; i < m_Active_enemys.Count; i++)
        {
            // Removes only the first match; calling it for an aircraft not in the list does
            // nothing.
            if (m_Active_enemys[i] == _enemy)
            {
                m_Active_enemys.RemoveAt(i);
                break;
            }
        }
    }
}
