using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CExplosion
{
    [HideInInspector]
    public string _name;
    public EExplosion _type;

    // pool:
    public List<Explosion_base> _expl_cached;

    public CExplosion()
    {
    }

    // add new explosion and put it in the pool:
    public Explosion_base AddExplosion(Transform _parent)
    {
        // The first cached entry is the template, so each type needs at least one explosion placed
        // in the list beforehand.
        GameObject obj = Object.Instantiate(_expl_cached[0].gameObject, Vector3.zero, Quaternion.identity);
        Explosion_base _expl = obj.GetComponent<Explosion_base>();
        obj.transform.SetParent(_parent);
        // Made inactive before Spawn, so a new explosion and a recycled one both start hidden.
        obj.SetActive(false);
        _expl.Init();
        _expl_cached.Add(_expl);

        return _expl;
    }
}

[ExecuteInEditMode]
public class Explosions_Manager : MonoBehaviour
{
    public bool b_Rename;

    // parent for objs in hierarchy:
    public Transform m_Parent;

    //menus: prefabs of explosions:
    public CExplosion[] m_Explosions;

    public void Init_AtStart()
    {
        for (int i = 0; i < m_Explosions.Length; i++)
        {
            for (int j = 0; j < m_Explosions[i]._expl_cached.Count; j++)
            {
                m_Explosions[i]._expl_cached[j].Obj.SetActive(false);
            }
        }
    }

    // spawn explosion from cache or create new explosion:
    public void SpawnExplosion(EExplosion _type, Vector3 _pos)
    {
        // Every entry with a matching type spawns an explosion, so a duplicated type fires twice.
        for (int i = 0; i < m_Explosions.Length; i++)
        {
            if (m_Explosions[i]._type == _type)
            {
                bool b_found = false;
                // Search for deactivated explosion in pool:
                for (int j = 0; j < m_Explosions[i]._expl_cached.Count; j++)
                {
                    // if explosion is deactivated:
                    if (!m_Explosions[i]._expl_cached[j].Obj.activeSelf)
                    {
                        m_Explosions[i]._expl_cached[j].Spawn(_pos);
                        b_found = true;
                        break;
                    }
                }

                // if no deactivated explosion was found:
                if (!b_found)
                {
                    // New explosions always go under m_Parent.
                    Explosion_base expl = m_Explosions[i].AddExplosion(m_Parent);
                    expl.Spawn(_pos);
                }
            }
        }
    }

    // spawn explosion from cache or create new explosion:
    public void SpawnExplosion(EExplosion _type, Transform _parent, int _layer)
    {
        for (int i = 0; i < m_Explosions.Length; i++)
        {
            if (m_Explosions[i]._type == _type)
            {
                bool b_found = false;
                // Search for deactivated explosion in pool:
                for (int j = 0; j < m_Explosions[i]._expl_cached.Count; j++)
                {
                    // if explosion is deactivated:
                    if (!m_Explosions[i]._expl_cached[j].Obj.activeSelf)
                    {
                        m_Explosions[i]._expl_cached[j].Spawn(_parent, _layer);
                        b_found = true;
                        break;
                    }
                }

                // if no deactivated explosion was found:
                if (!b_found)
                {
                    // Uses the manager's m_Parent for hierarchy, while Spawn receives the target
                    // _parent and layer to follow.
                    Explosion_base expl = m_Explosions[i].AddExplosion(m_Parent);
                    expl.Spawn(_parent, _layer);
                }
            }
        }
    }
}
