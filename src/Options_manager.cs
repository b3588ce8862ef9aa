/*
 * Single options panel that opens with the current volumes loaded into two sliders, and on closing
 * saves them to PlayerPrefs and to Global. OptionsPanel records the calling Game_Manager, which
 * Complite later reports back to under the label "Options".
 */
using UnityEngine;

public class Options_manager : GameObj_Base
{
    public static Options_manager insta;
    public FallDown_Panel m_Panel;
    private Game_Manager m_master_game_manager;
    public SlideBar_Horizontal m_Music_Slider;
    public SlideBar_Horizontal m_Sound_Slider;
    public Animator m_Animator;

    public override void Init()
    {
        base.Init();
        insta = this;
        // The object hides itself right after registering and waits for OptionsPanel.
        gameObject.SetActive(false);
    }

    public void OptionsPanel(Game_Manager _master, bool value)
    {
        // Must be set before Complite runs, because Complite calls straight into it.
        m_master_game_manager = _master;

        if (value)
        {
            m_Panel.EnablePanel(this);
            LoadVolume();
        }
        else
        {
            SaveVolume();
            m_Panel.DisablePanel();
        }
    }

    public override void Complite(bool _value)
    {
        m_master_game_manager.Complite("Options", _value);

        // Only a true result sets up the sliders and releases the control block.
        if (_value)
        {
            // Init
            m_Music_Slider.Initilization();
            m_Sound_Slider.Initilization();
            Scene_Manager.insta.BlockControlCollider(false, this);
        }

    }


    private void LoadVolume()
    {
        m_Music_Slider.SetVolume(Global.f_Music_volume);
        m_Sound_Slider.SetVolume(Global.f_Sound_volume);
    }

    public void DradetecSite()
    {
        YManager.OpenSite();
    }

    public void DradetecRate()
    {
        YManager.RateApp();
    }

    public void ExitGame()
    {
        YManager.AppTryExit();
    }

    /// <summary>
    /// Unlike closing through OptionsPanel, this also removes both sliders from InputClass's
    /// controllers.
    /// </summary>
    public void Close()
    {
        SaveVolume();
        InputClass.insta.RemoveController(m_Music_Slider);
        InputClass.insta.RemoveController(m_Sound_Slider);
        m_Panel.DisablePanel();
    }

    private void SaveVolume()
    {
        PlayerPrefs.SetFloat(Global.str_MusicVolume, m_Music_Slider.f_volume);
        PlayerPrefs.SetFloat(Global.str_SoundVolume, m_Sound_Slider.f_volume);

        // Global gets the same values just written to PlayerPrefs, so the current session uses
        // them without reloading.
        Global.f_Music_volume = m_Music_Slider.f_volume;
        Global.f_Sound_volume = m_Sound_Slider.f_volume;
    }
}
