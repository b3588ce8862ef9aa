/*
 * Garage_Aircraft places the aircraft at its mover's start point before showing it, so the
 * vertical move starts from there.
 */
using UnityEngine;

public class Garage_Aircraft : GameObj_Base 
{
    public EAircraftType m_Type;
    public MovePointToPoint m_Mover;
    public SpriteRenderer m_Render;

    public override void Spawn()
    {
        transf.position = m_Mover.m_Point1.position;
        Obj.SetActive(true);
        m_Mover.PlayY(true);
    }

}
