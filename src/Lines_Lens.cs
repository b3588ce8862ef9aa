/*
 * Sets the Y scale of three line transforms from one input value, each as base + slope * value.
 */
using UnityEngine;

public class Lines_Lens : GameObj_Base
{
    public Transform m_Line_front;
    public Vector2 v_Line_front_Len = new Vector2(1, 0.05f);
    public Transform m_Line_back_1;
    public Vector2 v_Line_back_1_Len = new Vector2(0.88f, -0.05f);
    public Transform m_Line_back_2;
    public Vector2 v_Line_back_2_Len = new Vector2(0.88f, -0.05f);

    public override void SetFloat(float _value)
    {
        m_Line_front.localScale = new Vector3(m_Line_front.localScale.x, v_Line_front_Len.x + v_Line_front_Len.y * _value, m_Line_front.localScale.z);
        m_Line_back_1.localScale = new Vector3(m_Line_back_1.localScale.x, v_Line_back_1_Len.x + v_Line_back_1_Len.y * _value, m_Line_back_1.localScale.z);
        m_Line_back_2.localScale = new Vector3(m_Line_back_2.localScale.x, v_Line_back_2_Len.x + v_Line_back_2_Len.y * _value, m_Line_back_2.localScale.z);
    }
}
