/*
 * Mirrors a fire effect sprite back and forth on the chosen axes at a fixed interval while it is
 * active. Spawn applies one flip, hands placement to the base class, then starts the timer that
 * LateUpdate uses to flip again and restart.
 */
using UnityEngine;

public class Explosion_Fire_Flip : Explosion_base
{
    public SpriteRenderer m_sprite_render;
    public bool X_axis = true;
    public bool Y_axis = false;
    public bool b_NeedFlip = true;
    public float f_flip_time = 0.25f;
    private CTimer t_Flip;
    private bool b_Flip = false;

    public override void Init()
    {
        base.Init();
        if (b_NeedFlip == true)
        {
            t_Flip = new CTimer(f_flip_time, false);
        }
    }

    public override void Spawn(Transform _parent, int _layer)
    {
        // Cleared during setup so LateUpdate does not flip mid-spawn; b_Flip carries over from
        // earlier spawns, so the first orientation depends on the flips that came before.
        m_enabled = false;
        Flip();
        base.Spawn(_parent, _layer);
        transf.localScale = Vector3.one;
        m_enabled = true;
        if (b_NeedFlip == true)
        {
            t_Flip.Start();
        }
    }

    private void LateUpdate()
    {
        if ((b_NeedFlip == true) && m_enabled == true)
        {
            if ((t_Flip.active == true) && (t_Flip.Update(Find.dt) == true))
            {
                Flip();
                t_Flip.Start();
            }
        }
    }

    private void Flip()
    {
        if (b_NeedFlip == true)
        {
            if (X_axis == true)
            {
                m_sprite_render.flipX = b_Flip;
            }
            if (Y_axis == true)
            {
                m_sprite_render.flipY = b_Flip;
            }
            // Applying before toggling means the first flip after Init leaves the sprite
            // unmirrored.
            b_Flip = !b_Flip;
        }
        
    }
}
