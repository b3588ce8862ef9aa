/*
 * Hands the transform of each enemy entering its trigger to the player script.
 */
using UnityEngine;

public class Player_Enemy_Detector : GameObj_Base
{
    public Player_script player_script;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            player_script.FindNearestEnemy(col.transform);
        }
    }
}
