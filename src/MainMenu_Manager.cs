/*
 * Main menu manager. Init_AtStart hides the aircraft and blocks input. ActivateControl routes the
 * garage and options buttons here, brings them on screen and flies the aircraft in; its arrival
 * report unblocks input and enables the aircraft button. StartGame flies the aircraft away, and
 * that report switches to map selection. Options and Garage first move the buttons off screen,
 * then open the options panel or the garage scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class MainMenu_Manager : Game_Manager 
{
    public Harrier_Menu m_Harrier;

    public override void Init_AtStart(MonoBehaviour _script)
    {
        base.Init_AtStart(_script);
        m_Harrier.Obj.SetActive(false);
        Scene_Manager.insta.BlockControlCollider(true,this);
    }

    public override void ActivateControl()
    {

        // Garage and options button presses go to this manager while the menu is active.
        Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.m_receiver = this;
        Scene_Manager.insta.m_UI_manager.but_Options.m_Button.m_receiver = this;
        Scene_Manager.insta.m_UI_manager.but_Options.GetOn(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(true);
        m_Harrier.FlyOn();
    }

    public override void Complite(string _string, bool _value)
    {
        if (_string == "Fly")
        {
            if (_value)
            {
                Scene_Manager.insta.BlockControlCollider(false, this);
                m_Harrier.m_Button.b_activated = true;
            }
            else
            {

                m_Harrier.m_Button.b_activated = false;
                // Here the fly-away report always leads to map selection, whereas the garage can
                // open the comic first.
                Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Map_Selection);

            }
        }
        else if (_string == "Options")
        {
            if (!_value)
            {
                Scene_Manager.insta.m_UI_manager.but_Options.GetOn(false);
                Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(false);
                StartCoroutine("IOptionsOff");
            }
        }
        
    }


    public override void StartGame()
    {
        m_Harrier.FlyAway();
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
    }

    public void Options()
    {
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(true);
        StartCoroutine("IOptionsOn");
    }

    IEnumerator IOptionsOn()
    {
        yield return new WaitForSeconds(0.5f);
        Options_manager.insta.OptionsPanel(this, true);
    }
    IEnumerator IOptionsOff()
    {
        // Like the 0.5 s wait in IOptionsOn, this wait gives the buttons time to finish moving
        // before input returns.
        yield return new WaitForSeconds(Scene_Manager.insta.m_UI_manager.but_Options.f_MoveTime.y);
        Scene_Manager.insta.BlockControlCollider(false, this);
    }
    public void Garage()
    {
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(true);
        // Recording this manager gives the garage's back action a way to return to the main menu.
        Scene_Manager.insta.m_Garage_manager.m_Previous_GameManager = this.gameObject;
        StartCoroutine("IGarage");
    }

    IEnumerator IGarage()
    {
        // This waits for the garage button's move time, so the scene switches only after the
        // buttons have left.
        yield return new WaitForSeconds(Scene_Manager.insta.m_UI_manager.but_Garage.f_MoveTime.y);
        Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Garage);
    }

}
