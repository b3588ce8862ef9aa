/*
 * Turns the object every LateUpdate by a fixed Euler step taken from m_Offset, in local or world
 * space. The step is per frame, so the spin speed depends on frame rate.
 */
using UnityEngine;

public class Rotate_Obj : GameObj_Base
{
    public bool b_Local = true;
    Quaternion q_Rot;

    // Инициализация
    public override void Init()
    {
		base.Init();

        q_Rot = Quaternion.Euler(m_Offset);
    }

    void LateUpdate()
    {
        if (b_Local)
            transf.localRotation *= q_Rot;
        else
            transf.rotation *= q_Rot;
    }
}
