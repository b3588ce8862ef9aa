/*
 * Places pooled effects either at a world point or attached to a parent transform, then activates
 * them; only the attached form sets sorting order and plays a sound.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Explosion_base : GameObj_Base
{
    public bool b_collect = false;
    public EExplosion m_explosion;
    public SpriteRenderer[] m_sprite_renders;
    public ParticleSystemRenderer[] m_ps_renders;
    public ESound m_Explosion_sound;

    public override void Spawn(Vector3 _pos)
    {
        transf.position = _pos;
        Obj.SetActive(true);
    }

    public override void Spawn(Transform _parent, int _layer)
    {
        transf.SetParent(_parent);
        // Zeroed local position and rotation put the effect exactly on the parent's pivot and
        // align it with the parent.
        transf.localPosition = Vector3.zero;
        transf.localRotation = Quaternion.Euler(Vector3.zero);
        for (int i = 0; i < m_sprite_renders.Length; i++)
        {
            m_sprite_renders[i].sortingOrder = _layer;
        }
        for (int j = 0; j < m_ps_renders.Length; j++)
        {
            m_ps_renders[j].sortingOrder = _layer;
        }
        Obj.SetActive(true);
        if (m_Explosion_sound != ESound.none)
        {
            SoundManager.insta.PlaySound(m_Explosion_sound);
        }
    }
}
