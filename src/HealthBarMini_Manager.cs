using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CHealthBar
{
    // pool:
    public List<HealthBarMini> _bars = new List<HealthBarMini>();

    public CHealthBar()
    {
    }

    // add new bar and put it in the pool:
    public HealthBarMini AddBar(Transform _parent)
    {
        // Copies the first bar, so the pool must start with one bar; an empty list throws here.
        GameObject obj = Object.Instantiate(_bars[0].gameObject, Vector3.zero, Quaternion.identity);
        HealthBarMini _bar = obj.GetComponent<HealthBarMini>();
        _bar.Init();
        _bar.transf.SetParent(_parent);
        _bars.Add(_bar);

        return _bar;
    }
}

public class HealthBarMini_Manager : MonoBehaviour
{
    //Bar manager:
    public Transform m_Parent;
    public CHealthBar m_Bars;

    public void Init_AtStart()
    {
        for (int i = 0; i < m_Bars._bars.Count; i++)
        {
            m_Bars._bars[i].Obj.SetActive(false);
        }
    }

    // Spawn bar from cache or create new bar:
    public HealthBarMini SpawnBar(Transform _master, Vector3 _offset)
    {
        // for calling method:
        HealthBarMini _bar = null;

        // Only inactive bars are reused, so a bar is free again once its object has been
        // deactivated.
        bool b_found = false;
        // Search for deactivated bar in pool:
        for (int j = 0; j < m_Bars._bars.Count; j++)
        {
            // if bar is deactivated:
            if (!m_Bars._bars[j].Obj.activeSelf)
            {
                b_found = true;
                _bar = m_Bars._bars[j];
                _bar.Spawn(_master, _offset);
                break;
            }
        }

        // if no deactivated bar was found:
        if (!b_found)
        {
            _bar = m_Bars.AddBar(m_Parent);
            _bar.Spawn(_master, _offset);
        }

        return _bar;
    }
}
