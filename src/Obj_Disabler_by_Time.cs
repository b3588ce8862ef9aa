/*
 * Deactivates its GameObject f_Time_Off seconds after each enable, first reparenting it under
 * m_parent if one is set.
 */
using UnityEngine;

using System.Collections;
public class Obj_Disabler_by_Time : MonoBehaviour
{
    public Transform m_parent;
    public float f_Time_Off = 3.1f;

    void OnEnable()
    {
        // Cancels a countdown left from an earlier enable, so every enable restarts the full
        // delay.
        StopAllCoroutines();
        StartCoroutine(IDelayedOff());
    }

    IEnumerator IDelayedOff()
    {
        yield return new WaitForSeconds(f_Time_Off);

        if (m_parent != null)
            transform.SetParent(m_parent);

        gameObject.SetActive(false);
    }
}
