/*
 * Animates a lift on a rope in an endless cycle. The rope stretches while the lift goes down, the
 * lift pauses, then both go back up; a turtle then walks from a start point to an end point,
 * pauses, walks back, and the cycle repeats. Both pauses stop advancing while the spawn manager
 * reports b_last_boss. The coroutines chain into one another, and each one checks that the object
 * is still active before starting the next.
 */
using UnityEngine;
using System.Collections;

public class Lift_With_Turtle : GameObj_Base
{
    public Transform m_Tros_tr;
    public Vector2 v_Tros_Scale_Y;
    public Transform m_Lift_tr;
    public Vector2 v_Tros_Pos_Y;
    public Transform m_Turtle;
    public GameObject m_Turtle_1;
    public GameObject m_Turtle_2;
    public Transform m_turtle2_start_point;
    public Transform m_turtle2_end_point;
    public Vector2 v_Down_Timer = new Vector2(1, 1);
    public Vector2 v_Turtle2_Timer = new Vector2(1, 1);

    public override void Init_AtStart()
    {
        if (Obj.activeInHierarchy)
        {
            // Parenting the turtle to the lift makes it ride the lift's vertical movement.
            m_Turtle.SetParent(m_Lift_tr);
            m_Turtle.position = m_turtle2_start_point.position;
            m_Turtle_1.SetActive(true);
            m_Turtle_2.SetActive(false);
            StartCoroutine(IDownMove(true));
        }
    }

    /// <summary>
    /// Going down, the rope's Y scale moves from v_Tros_Scale_Y.x to .y and the lift's local Y
    /// moves from v_Tros_Pos_Y.x to .y over v_Down_Timer.x seconds; going up swaps both ends. For
    /// example, a 2 s timer at 60 fps takes about 120 frames, and the final values are set exactly
    /// afterwards.
    /// </summary>
    IEnumerator IDownMove(bool _down)
    {
        Vector3 _scale1 = _down ? new Vector3(m_Tros_tr.localScale.x, v_Tros_Scale_Y.x, m_Tros_tr.localScale.z) : new Vector3(m_Tros_tr.localScale.x, v_Tros_Scale_Y.y, m_Tros_tr.localScale.z);
        Vector3 _scale2 = _down ? new Vector3(m_Tros_tr.localScale.x, v_Tros_Scale_Y.y, m_Tros_tr.localScale.z) : new Vector3(m_Tros_tr.localScale.x, v_Tros_Scale_Y.x, m_Tros_tr.localScale.z);
        Vector3 _pos1 = _down ? new Vector3(m_Lift_tr.localPosition.x, v_Tros_Pos_Y.x, m_Lift_tr.localPosition.z) : new Vector3(m_Lift_tr.localPosition.x, v_Tros_Pos_Y.y, m_Lift_tr.localPosition.z);
        Vector3 _pos2 = _down ? new Vector3(m_Lift_tr.localPosition.x, v_Tros_Pos_Y.y, m_Lift_tr.localPosition.z) : new Vector3(m_Lift_tr.localPosition.x, v_Tros_Pos_Y.x, m_Lift_tr.localPosition.z);
        for(float t = 0; t < 1; t += Time.deltaTime / v_Down_Timer.x)
        {
            m_Tros_tr.localScale = Vector3.Lerp(_scale1, _scale2, t);
            m_Lift_tr.localPosition = Vector3.Lerp(_pos1, _pos2, t);
            yield return null;
        }
        m_Tros_tr.localScale = _scale2;
        m_Lift_tr.localPosition = _pos2;
        if (_down)
        {
            // Waits v_Down_Timer.y seconds at the bottom. While b_last_boss is true the step is 0,
            // so the wait holds until that flag clears.
            for (float t = 0; t < 1; t += (Scene_Manager.insta.m_Spawn_manager.b_last_boss ? 0 : Time.deltaTime) / v_Down_Timer.y)
            {
                yield return null;
            }
            if (Obj.activeInHierarchy)
            {
                StartCoroutine(IDownMove(false));
            }
        }
        else
        {
            if (Obj.activeInHierarchy)
            {
                StartCoroutine("ITurtleMove");
            }
        }
    }

    /// <summary>
    /// Shows the second turtle sprite while it walks to the end point over v_Turtle2_Timer.x
    /// seconds. It pauses for v_Turtle2_Timer.y seconds (frozen during b_last_boss), switches back
    /// to the first sprite for the walk home, and then starts a new descent.
    /// </summary>
    IEnumerator ITurtleMove()
    {
        m_Turtle_1.SetActive(false);
        m_Turtle_2.SetActive(true);
        for (float t = 0; t < 1; t += Time.deltaTime / v_Turtle2_Timer.x)
        {
            m_Turtle.position = Vector3.Lerp(m_turtle2_start_point.position, m_turtle2_end_point.position, t);
            yield return null;
        }
        m_Turtle.position = m_turtle2_end_point.position;
        for (float t = 0; t < 1; t += (Scene_Manager.insta.m_Spawn_manager.b_last_boss ? 0 : Time.deltaTime) / v_Turtle2_Timer.y)
        {
            yield return null;
        }

        m_Turtle_2.SetActive(false);
        m_Turtle_1.SetActive(true);
        for (float t = 0; t < 1; t += Time.deltaTime / v_Turtle2_Timer.x)
        {
            m_Turtle.position = Vector3.Lerp(m_turtle2_end_point.position, m_turtle2_start_point.position, t);
            yield return null;
        }
        m_Turtle.position = m_turtle2_start_point.position;
        m_Turtle_2.SetActive(false);
        m_Turtle_1.SetActive(true);
        if (Obj.activeInHierarchy)
        {
            StartCoroutine(IDownMove(true)); 
        }
    }

    void OnDisable()
    {
        // Stops only the coroutine that was started by name.
        StopCoroutine("ITurtleMove");
    }
}
