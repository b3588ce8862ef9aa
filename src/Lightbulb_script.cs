/*
 * Keeps a bulb object's active state in b_On. Complite sets it to a given value and Touched flips
 * it.
 */
using UnityEngine;

public class Lightbulb_script : GameObj_Base 
{
    public GameObject m_LightBulb;
    public bool b_On;

    public override void Complite(bool _value)
    {
        b_On = _value;
        m_LightBulb.SetActive(b_On);
    }

    public override void Touched()
    {
        b_On = !b_On;
        m_LightBulb.SetActive(b_On);
    }

}
