/*
 * Runs the garage screen. Init_AtStart stops leftover coroutines, places the background by
 * b_SwitchScene, hides the aircraft, blocks input and fades in the generator loop. ActivateControl
 * flies the aircraft in, then either opens the aircraft buy panel or hands the options and garage
 * buttons to this manager, shows the first-time tutorial and unblocks input. Button and flight
 * events come back through Complite. StartGame flies the aircraft away, and its landing report
 * switches to the comic on the first run and to map selection afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Garage_Manager : Game_Manager 
{
    public Transform m_BG;
    /// <summary>
    /// This is the background x position: the first value is used when b_SwitchScene is false and
    /// the second otherwise. IFromGarage slides from the first to the second, from 0.154 to -0.154
    /// by default.
    /// </summary>
    public Vector2 v_BG_X_pos = new Vector2(0.154f, -0.154f);

    public Harrier_Menu m_Aircraft;
    public Transform[] m_Air_markers_off;
    public SpriteRenderer[] m_Lamp_Renders;

    public float f_SwitchToGarageTime = 0.75f;

    private int i_current_aircraft;
   
    public AudioClip[] a_UpgradeSounds;
    public AudioClip a_GeneratorSound;

    private bool b_Tutor;


    public override void Init_AtStart(MonoBehaviour _script)
    {
        // Coroutines from a previous visit, such as a lamp fade or a delayed activation, are
        // stopped before any state is reset.
        StopAllCoroutines();
        base.Init_AtStart(_script);
        Scene_Manager.insta.m_fader.m_render.sortingLayerName = "Shop";

        if (!b_SwitchScene)
        {
            m_BG.position = new Vector3(v_BG_X_pos.x, m_BG.position.y, m_BG.position.z);
        }
        else
        {
            m_BG.position = new Vector3(v_BG_X_pos.y, m_BG.position.y, m_BG.position.z);
        }

        b_Tutor = false;
        m_Aircraft.Obj.SetActive(false);
        Scene_Manager.insta.BlockControlCollider(true, this);

        // Kept as an index into Aircrafts_manager.insta.m_Aircrafts.
        i_current_aircraft = (int)Global.player_current_aircraft;
        StartCoroutine("IDelayedGenerator");
    }

    public override void ActivateControl()
    {

        StartCoroutine("IDelayedActivated");

    }

    IEnumerator IDelayedGenerator()
    {
        // Volume is zeroed before the loop starts, so the generator fades in over 0.25 s to the
        // player's sound volume instead of starting loud.
        SoundManager.insta.m_Sound_Loop_2.volume = 0;
        SoundManager.insta.PlaySoundLoop_2(a_GeneratorSound);
        for (float t = 0; t< 1f; t+= Time.deltaTime/0.25f)
        {
            SoundManager.insta.m_Sound_Loop_2.volume = Mathf.Lerp(0, Global.f_Sound_volume, t);
            yield return null;
        }
        SoundManager.insta.m_Sound_Loop_2.volume = Global.f_Sound_volume;

    }


    IEnumerator IDelayedActivated()
    {

        m_Aircraft.FlyOn();
        // f_Fly_On_time also sets the aircraft's fly-in duration, so the next step starts as the
        // flight ends.
        yield return new WaitForSeconds(m_Aircraft.f_Fly_On_time);

        if (b_SwitchScene)
        {
            Garage();
        }
        else
        {
            Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.m_receiver = this;
            Scene_Manager.insta.m_UI_manager.but_Options.m_Button.m_receiver = this;
            Scene_Manager.insta.m_UI_manager.but_Options.GetOn(false);
            Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(false);
        }
        yield return new WaitForSeconds(0.6f);
        Tutorial1();
        yield return new WaitForSeconds(0.1f);
        Scene_Manager.insta.BlockControlCollider(false, this);

        yield return new WaitForSeconds(0.1f);
    }

    void Tutorial1()
    {
        // The tutorial shows only while the Tutor1 key is absent from PlayerPrefs, and the options
        // and garage buttons stay disabled while it is up.
        if (!PlayerPrefs.HasKey("Tutor1"))
        {
            b_Tutor = true;
            Scene_Manager.insta.m_UI_manager.but_Options.m_Button.b_activated = false;
            Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.b_activated = false;
            Scene_Manager.insta.Tutor1On(m_Aircraft.transf.position, null);
        }
    }

    public override void SetAircraft(int value)
    {
        // The value is an index into the aircraft's m_AirSprites, not an aircraft type.
        m_Aircraft.SetSprite(value);
    }

    public override void CheckGarageButtons()
    {
        Aicrafts_buy_menu.insta.CheckGarageButtons();
    }


    IEnumerator IDelayedLampOnOff(bool _rise)
    {
        Color col1 = m_Lamp_Renders[0].color;
        // col1 is set twice, so with _rise the lerp runs from alpha 0 to 1.
        col1.a = (_rise) ? 1 : 0;
        Color col2 = col1;
        col1.a = (_rise) ? 0 : 1;
        for (float t = 0; t < 1f; t += Time.deltaTime / 0.25f)
        {
            for (int i = 0; i < m_Lamp_Renders.Length; i++)
            {
                m_Lamp_Renders[i].color = Color.Lerp(col1, col2, t);
            }
            yield return null;
        }
        for (int i = 0; i < m_Lamp_Renders.Length; i++)
        {
            m_Lamp_Renders[i].color = col2;
        }

    }

    /// <summary>
    /// Back from a garage opened on its own screen: the menu buttons leave, the lamps flash and
    /// the background slides across over f_SwitchToGarageTime, then the base back action returns
    /// to m_Previous_GameManager.
    /// </summary>
    IEnumerator IFromGarage()
    {
        Scene_Manager.insta.BlockControlCollider(true, this);
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(true);
        StartCoroutine(IDelayedLampOnOff(true));
        for (float t = 0; t < 1f; t += Time.deltaTime / f_SwitchToGarageTime)
        {
            m_BG.position = new Vector3(Mathf.Lerp(v_BG_X_pos.x, v_BG_X_pos.y, t), m_BG.position.y, m_BG.position.z);
            yield return null;
        }
        m_BG.position = new Vector3(v_BG_X_pos.y, m_BG.position.y, m_BG.position.z);
        base.BackButton();
    }

    /// <summary>
    /// Back from a garage opened over another screen: the lamps flash just before the base back
    /// action switches the scene.
    /// </summary>
    IEnumerator IDelayBack()
    {
        // The lamp fade lasts 0.25 s, so starting it that much earlier makes it end at time_back.
        // With time_back 1 it starts at 0.75 s, and a time_back below 0.25 starts it at once.
        yield return new WaitForSeconds(Mathf.Max(0f, time_back - 0.25f));
        StartCoroutine(IDelayedLampOnOff(true));
    }

    public override void BackButton()
    {
        // IFromGarage slides the background before calling the base back action. The other path
        // calls the base action at once and flashes the lamps on a timer.
        if (!b_SwitchScene)
            StartCoroutine("IFromGarage");
        else
        {
            Scene_Manager.insta.m_fader.m_render.maskInteraction = SpriteMaskInteraction.None;
            Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);

            Scene_Manager.insta.m_fader.m_render.sortingOrder = 10;
            Scene_Manager.insta.m_fader.m_render.sortingLayerName = "Shop";
            base.BackButton();
            StartCoroutine("IDelayBack");
        }

    }

    public override void StartGame()
    {
        // This runs only when this visit showed the tutorial and its key is still unset. The
        // tutorial is closed and the buttons it disabled are enabled again.
        if (b_Tutor && !PlayerPrefs.HasKey("Tutor1"))
        {
            b_Tutor = false;
            StartCoroutine(Scene_Manager.insta.ITutor1Off("Tutor1"));
            Scene_Manager.insta.m_UI_manager.but_Options.m_Button.b_activated = true;
            Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.b_activated = true;
        }
        // FlyAway ends with Complite("Fly", false), which performs the scene switch.
        m_Aircraft.FlyAway();
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(true);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(true);
    }


    public override void Complite(string _string, bool _value)
    {
        // Events that reach this manager while its object is inactive are ignored.
        if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
            return;

    Debug.Log("1111_"+_string+"_"+ _value);
        if (_string == "Fly") //Взлет
        {
            if (_value)  //Взлетел
            {
                // This is the report sent when the fly-in ends: input opens and the aircraft
                // becomes tappable.
                Scene_Manager.insta.BlockControlCollider(false, this);
                m_Aircraft.m_Button.b_activated = true;
            }
            else         //Приземлился, переключаем на следующую игру
            {
                m_Aircraft.m_Button.b_activated = false;
                // The first-start key decides the destination. If it is absent this is the first
                // run, so the key is stored and the comic opens; if present, map selection opens.
                if (PlayerPrefs.HasKey(Global.str_FirstStart))
                {
                    Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Map_Selection);
                }
                else
                {
                    PlayerPrefs.SetInt(Global.str_FirstStart, 1);
                    Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Comix);
                }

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
        else if (_string == Global.Prophet_string)
        {
            // Marks that aircraft as purchased, plays the placement effect at the aircraft and
            // saves progress.
            Aircrafts_manager.insta.GetAircraftInfo(EAircraftType.Prothet)._purchased = true;
            CButton_Prm btn = new CButton_Prm();
            btn._int = 4 - i_current_aircraft;
            Scene_Manager.insta.ItemPlaced_Big(m_Aircraft.transf.position, ESound.s_Magic_1);
            Aicrafts_buy_menu.insta.Used_Purchased(true);
            Aircrafts_manager.insta.Save_Progress();
        }
        else if (_string == Global.str_Garage)       
        {
            // When the garage panel closes, the menu buttons return, the coin display leaves, the
            // aircraft becomes tappable again and input is unblocked.
            if (!_value)
            {
                Scene_Manager.insta.m_UI_manager.but_Options.GetOn(false);
                Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(false);
                Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
                m_Aircraft.m_Button.b_activated = true;
                Scene_Manager.insta.BlockControlCollider(false, this);
            }
        }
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
        // Input is unblocked only after the options button's return move time, f_MoveTime.y.
        yield return new WaitForSeconds(Scene_Manager.insta.m_UI_manager.but_Options.f_MoveTime.y);
        Scene_Manager.insta.BlockControlCollider(false, this);
    }

    public void Garage()
    {
        m_Aircraft.m_Button.b_activated = false;
        Scene_Manager.insta.m_UI_manager.but_Options.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetOn(true);
        // The aircraft button stays disabled while the buy panel is open; the Global.str_Garage
        // branch of Complite enables it again.
        Aicrafts_buy_menu.insta.AircraftsBuyPanel(this, true);
    }

   

}
