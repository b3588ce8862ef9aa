/*
 * Runs a cart that alternates between empty and loaded. Init_AtStart starts it empty and moving,
 * and each Complite toggles the load after 2 seconds, showing or hiding the gold and replaying the
 * mover with its first flag true when empty and false when loaded.
 */
using UnityEngine;
using System.Collections;

public class Cart_with_Gold : GameObj_Base
{
    public GameObject m_Gold;
    public MovePointToPoint m_Mover;
    bool b_Empty;
    /// <summary>
    /// Created once and reused for each IComplite, so every toggle waits the same 2 seconds.
    /// </summary>
    WaitForSeconds w_delay = new WaitForSeconds(2);

    public override void Init_AtStart()
    {
        if (Obj.activeInHierarchy)
        {
            b_Empty = true;
            m_Gold.SetActive(false);
            m_Mover.Play(true, false);
        }
    }

    public override void Complite()
    {
        if (Obj.activeInHierarchy)
        {
            StartCoroutine("IComplite");
        }
    }

    IEnumerator IComplite()
    {
        yield return w_delay;
        b_Empty = !b_Empty;
        if (!b_Empty)
        {
            m_Gold.SetActive(true);
            m_Mover.Play(false, false);
        }
        else
        {
            m_Gold.SetActive(false);
            m_Mover.Play(true, false);
        }
    }
}
