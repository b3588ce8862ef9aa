/*
 * Collects coins that enter a circle trigger, with the pickup range set through Complite.
 */
using UnityEngine;

public class Player_Coins_Detector : GameObj_Base
{
    public CircleCollider2D m_collider;
    float f_take_time_base = 0.1f;

    public override void Init_AtStart()
    {
        m_enabled = false;
    }

    public override void Complite(float _value)
    {
        m_collider.radius = _value;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Coin"))
        {
            SoundManager.insta.PlaySound(ESound.s_Coin_Take);
            // The time shrinks as the range grows: radius 0.5 gives 0.2, radius 2 gives 0.05.
            col.GetComponent<Coin_base>().Complite(f_take_time_base / m_collider.radius);
        }
    }
}
