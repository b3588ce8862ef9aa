/*
 * Flies in a straight line toward the point where the player's camera was at spawn time, and
 * explodes on arrival, damaging the player if they are within f_damage_radius.
 */
using UnityEngine;

public class Ammo_8_boom : Ammo_base
{
    public SinColorBlinker m_Blinker;

    Vector3 m_TargetPoint;
    /// <summary>
    /// Arrival threshold: the shell explodes once it is within 0.25 units of the target point.
    /// </summary>
    float f_min_distance = 0.25f;
    public float f_damage_radius = 2f;

    public override void Spawn(Transform _firepoint, Vector2 _dir)
    {
        transf.position = _firepoint.position;
        m_TargetPoint = Scene_Manager.insta.m_current_manager.m_Player.m_Camera.transform.position;
        // The target takes the fire point's depth, so both the movement and the distance test stay
        // in the shot's plane.
        m_TargetPoint.z = _firepoint.position.z;
        move_Dir = (m_TargetPoint - transf.position).normalized;
        move_Dir.z = 0;
        m_Blinker.Play();
        m_enabled = true;
        Obj.SetActive(true);
    }

    void LateUpdate()
    {
        if (m_enabled)
        {
            Vector3 _newpos = transf.position;
            _newpos += move_Dir * Find.dt * f_Speed;
            transf.position = _newpos;

            float d = (transf.position - m_TargetPoint).magnitude;
            if (d <= f_min_distance)
            {
                Boom();
            }
        }
    }

    void Boom()
    {
        // A killed player takes no damage, but the explosion still spawns and the shot is still
        // disabled.
        if (!Scene_Manager.insta.m_current_manager.m_Player.b_Killed)
        {
            if (((Vector2)Scene_Manager.insta.m_current_manager.m_Player.transf.position - (Vector2)transf.position).magnitude <= f_damage_radius)
            {
                Scene_Manager.insta.m_current_manager.m_Player.Damaged(m_Damage);
            }
        }
       
        m_Blinker.Stop();
        Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(m_explosion, transf.position);
        Obj.SetActive(false);
    }

    /// <summary>
    /// Draws the damage radius in the editor while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(this.transform.position, f_damage_radius);
    }
}
