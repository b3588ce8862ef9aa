using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Imba_Strike_Manager : GameObj_Base
{
    // Flag for triggering imba strike in game:
    public bool b_EMI;

    //EMP / Airstrike:
    public EAmmoType m_Airstrike_Ammo;
    public Vector2 v_Rocket_direction;
    public EAmmoType m_EMI_Ammo;

    public int i_Airstrike_rocket_count = 10;

    public void SpawnImba(CButton_Prm _prm)
    {
        // enable delay time for imba:
        if (_prm._upgrade == EUpgrade.imba_Air)
        {
            // Clearing the global flag and sending the button away lock the power-up until
            // something sets it again.
            Global.imba_Air = false;
            Scene_Manager.insta.m_UI_manager.but_Air.GetAway(false);
            // Started by name so StopAircraft can stop it by the same string.
            StartCoroutine("IAirstrike");
        }

        // spawn explosion of EMI:
        if (_prm._upgrade == EUpgrade.imba_EMP)
        {
            Global.imba_EMP = false;
            Scene_Manager.insta.m_UI_manager.but_EMP.GetAway(false);
            Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_EMI_Ammo, Scene_Manager.insta.m_current_manager.m_Player.transf, Vector2.zero);
        }
    }

    // Spawn rockets one after another:
    private IEnumerator IAirstrike()
    {
        // The fire delay of the airstrike ammo sets the spacing between rockets; a zero delay
        // makes each step infinite and the wait ends in one frame.
        float _delay = Scene_Manager.insta.m_Ammo_manager.GetAmmo(m_Airstrike_Ammo)._fire_delay;

        // spawn rockets:
        for (int i = 0; i < i_Airstrike_rocket_count; i++)
        {
            // Each rocket gets a new random start but the same fixed v_Rocket_direction.
            Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Airstrike_Ammo, GetEnemyRandomPosition(), v_Rocket_direction);
            // delay between rocket fires:
            for (float t = 0f; t < 1f; t += Find.dt / _delay)
            {
                yield return null;
            }
        }
    }

    // if user lost the game - don't need imba strike:
    public void StopAircraft()
    {
        // Only the airstrike coroutine stops; rockets already spawned keep flying.
        StopCoroutine("IAirstrike");
    }

    // get position for rocket start:
    private Vector3 GetEnemyRandomPosition()
    {
        Vector3 _pos = Vector3.zero;
        _pos.z = Global.imba_Z_pos;

        // 1. calculate the range for spawn:

        // left:
        float left = Scene_Manager.insta.m_AnchorLeft.position.x;
        //rigth:
        float right = Camera.main.transform.position.x + 0.25f;
        // top:
        float top = Scene_Manager.insta.m_AnchorLeft.position.y;
        // centre:
        float centre = Camera.main.transform.position.y;

        // calculate probability to spawn on LEFT or TOP on screen:
        float rnd = UnityEngine.Random.value;

        // to top:
        if (rnd < 0.5f)
        {
            // Half of the rockets start just above the top edge (the left anchor is the screen's
            // top-left corner), from the left anchor to 0.25 past camera centre.
            _pos.x = UnityEngine.Random.Range(left, right);
            _pos.y = top + 0.2f;
        }
        // to left:
        else
        {
            _pos.y = UnityEngine.Random.Range(top, centre);
            // The other half start just left of the left anchor, between the top edge and camera
            // height.
            _pos.x = left - 0.2f;
        }

        return _pos;
    }

    // draw rocket position in editor:
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Vector3 pos = this.transform.position;
        Vector3 target = this.transform.position + (Vector3)v_Rocket_direction;
        Gizmos.DrawLine(pos, target);
    }
}
