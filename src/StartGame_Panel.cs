/*
 * Drives the start menu panel. StartPanel blocks control colliders and opens m_Panel; DisablePanel
 * closes it with a sound. Complite(true) keeps controls blocked and plays the play button's scale;
 * Complite(false) reports "_start_menu" as false to the current manager and hides the object
 * through Init_AtStart.
 */
using UnityEngine;
using CodeAnim;

public class StartGame_Panel : GameObj_Base
{
    public FallDown_Panel m_Panel;
    public TimeScale m_Play_button;

    public override void Init()
    {
        base.Init();
        Obj.SetActive(false);
    }

    public override void Init_AtStart()
    {
        Obj.SetActive(false);
    }

    public void StartPanel()
    {
        SoundManager.insta.PlaySound(ESound.Panel_On_Screen);
        Scene_Manager.insta.BlockControlCollider(true, this);

        m_Panel.EnablePanel(this);
    }

    public void DisablePanel()
    {
        SoundManager.insta.PlaySound(ESound.Panel_Off_Screen);
        m_Panel.DisablePanel();
    }

    public override void Complite(bool _value)
    {
        if (!_value)
        {
            Scene_Manager.insta.m_current_manager.Complite("_start_menu", false);
            Init_AtStart();
        }
        else
        {
            Scene_Manager.insta.BlockControlCollider(true, this);
            m_Play_button.StartScale();
        }
    }
}
