/*
 * Placed by the base Spawn, then waits f_Time_live seconds and explodes. On exploding it damages
 * the player if they are within f_damage_radius in 2D and spawns an explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ammo_9_Boom : Ammo_base
{
    WaitForSeconds w_time_live;
    public float f_Time_live = 0.5f;
    public float f_damage_radius = 2f;

    public override void Init()
    {
        base.Init();
        // The wait is built once from f_Time_live, so later changes to that field do not affect
        // it.
        w_time_live = new WaitForSeconds(f_Time_live);
    }

    public override void Spawn(Transform _firepoint, Vector2 _dir)
    {
        base.Spawn(_firepoint, _dir);
        // The coroutine is started by name, so renaming IDelayedLive breaks it. Unity stops the
        // coroutine if the object is deactivated first, and in that case Boom never runs.
        StartCoroutine("IDelayedLive");
    }

    IEnumerator IDelayedLive()
    {
        yield return w_time_live;
        Boom();
    }

    void Boom()
    {
        if (!Scene_Manager.insta.m_current_manager.m_Player.b_Killed)
        {
            if (((Vector2)Scene_Manager.insta.m_current_manager.m_Player.transf.position - (Vector2)transf.position).magnitude <= f_damage_radius)
            {
                Scene_Manager.insta.m_current_manager.m_Player.Damaged(m_Damage);
            }
        }
        
        Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(m_explosion, transf.position);
        Obj.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {

    }
        
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(this.transform.position, f_damage_radius);
    }
}
