/*
 * Runs the garage screen, where the player buys or equips aircraft and buys upgrade levels.
 * AircraftsBuyPanel refreshes the slot labels and upgrade bars, turns off input and slides the
 * main panel in. Complite(true) then slides the upgrade sub-panel out, stretches the spring and
 * starts the sparks after a delay. The parameterless Complite reads where the sub-panel has
 * stopped: at its far point input comes back, and at its start point the main panel closes.
 * Purchases read and write the Global gold and current-aircraft fields and save through
 * Aircrafts_manager, while each Upgrade_Bar caches its own level and cost.
 */
using UnityEngine;
using System.Collections;

public class Aicrafts_buy_menu : GameObj_Base
{
    /// <summary>
    /// Set in Init, so it stays null until Init has run.
    /// </summary>
    public static Aicrafts_buy_menu insta;
    public FallDown_Panel m_Panel;
    public MovePointToPoint m_UpgradeSubPanel_Mover;
    public Upgrade_Bar[] m_UpgradeBars;

    public Transform m_Spring_middle;
    public Transform m_Spring_endPoint;

    public ParticleSystem m_Sparks_PS;
    public GameObject m_Sparks;

    /// <summary>
    /// Each time Complite(true) opens the sub-panel, Init_AtStart is run on every object in this
    /// list.
    /// </summary>
    public GameObj_Base[] m_For_Init;

    public GameObject m_CloseButton;

    /// <summary>
    /// Stored by AircraftsBuyPanel and used later by BuyUse and Complite(false), so the panel must
    /// be opened through AircraftsBuyPanel first.
    /// </summary>
    Game_Manager m_master_game_manager;
    /// <summary>
    /// These are parallel arrays indexed by aircraft slot; the loops assume the label arrays and
    /// Aircrafts_manager.insta.m_Aircrafts have at least m_Aircraft_used.Length entries.
    /// </summary>
    public GameObject[] m_Aircraft_used;
    public TextMesh[] m_Aircraft_used_buy;
    public TextMesh[] m_Aircraft_cost;
    public ButtonBase[] m_buy_buttons;

    public GameObject[] m_upgrade_buttons;

    public Color m_AccessColor;

    public AudioClip[] a_UpgradeSounds;

    public override void Init()
    {
        base.Init();
        insta = this;

        // Moves the panel's start point to the scene's left anchor plus m_Offset on x only,
        // keeping its y and z.
        m_Panel.m_Mover.m_Point1.transform.position = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x + m_Offset.x, m_Panel.m_Mover.m_Point1.transform.position.y, m_Panel.m_Mover.m_Point1.transform.position.z);

        // Stays hidden until opened; Init must run before AircraftsBuyPanel because it sets insta
        // and the start point.
        gameObject.SetActive(false);
    }

    void Buttons(bool _value)
    {
        // Switches the whole input component on or off: opening and Close turn it off, and the
        // sub-panel arriving or the garage closing turns it back on.
        InputClass.insta.enabled = _value;
    }

    public void AircraftsBuyPanel(Game_Manager _master, bool value)
    {
        m_master_game_manager = _master;

        if (value)
        {
            // Passing true also rewrites the price labels, which the refreshes after a purchase
            // skip.
            Used_Purchased(true);
            UpdateBars(Global.player_current_aircraft);
            Buttons(false);
            // The sub-panel and spring start hidden; Complite(true) shows them as they animate in.
            m_UpgradeSubPanel_Mover.gameObject.SetActive(false);
            m_Spring_middle.gameObject.SetActive(false);
            m_CloseButton.SetActive(true);

            m_Panel.EnablePanel(this);

            m_Sparks.SetActive(false);
            m_Sparks_PS.Stop();
        }
        else
            m_Panel.DisablePanel();
    }

    public void Used_Purchased(bool _price)
    {
        for (int i = 0; i < m_Aircraft_used.Length; i++)
        {
            bool v = Aircrafts_manager.insta.m_Aircrafts[i]._purchased;
            m_Aircraft_used_buy[i].text = v ? "used" : "buy";
            // A label is highlighted when the slot can be acted on: the aircraft is unowned but
            // affordable, or owned but not equipped. With 300 coins, an unowned aircraft priced
            // 250 shows "buy" in m_AccessColor, and the equipped aircraft shows "used" in grey.
            m_Aircraft_used_buy[i].color = (v == false && Aircrafts_manager.insta.m_Aircrafts[i]._price <= Global.player_gold_coins) || (v == true && Global.player_current_aircraft != Aircrafts_manager.insta.m_Aircrafts[i]._type) ? m_AccessColor : Color.grey;
            m_Aircraft_used[i].SetActive(Global.player_current_aircraft == Aircrafts_manager.insta.m_Aircrafts[i]._type);

            if (_price)
            {
                m_Aircraft_cost[i].text = Aircrafts_manager.insta.m_Aircrafts[i]._price.ToString();
                // The cost shows only for aircraft not yet owned.
                m_Aircraft_cost[i].gameObject.SetActive(!Aircrafts_manager.insta.m_Aircrafts[i]._purchased);
            }        
        }
    }

    /// <summary>
    /// _prm._int is the slot index. An owned aircraft is equipped if it is not already; an unowned,
    /// affordable one is bought and equipped in one step; otherwise only Touched is called on the
    /// coin manager.
    /// </summary>
    public void BuyUse(CButton_Prm _prm)
    {
        bool v = Aircrafts_manager.insta.m_Aircrafts[_prm._int]._purchased;

        if (v)
        {
            // chenge  aircraft 
            if (Global.player_current_aircraft != Aircrafts_manager.insta.m_Aircrafts[_prm._int]._type)
            {
                // Besides equipping, the loop moves the "used" marker onto the tapped slot.
                for (int i = 0; i < m_Aircraft_used.Length; i++)
                {
                    m_Aircraft_used[i].SetActive(_prm._int == i);

                    if (_prm._int == i)
                    {
                        Global.player_current_aircraft = Aircrafts_manager.insta.m_Aircrafts[i]._type;
                        Aircrafts_manager.insta.Save_Progress();

                        m_master_game_manager.SetAircraft(_prm._int);
                    }
                }
            }
            // Runs even when the tapped aircraft was already equipped, which brings back the
            // equipped aircraft's bars after SelectAir showed another one.
            UpdateBars(Global.player_current_aircraft);

            Used_Purchased(false);
        }
        else if (Aircrafts_manager.insta.m_Aircrafts[_prm._int]._price <= Global.player_gold_coins)
        {
            // The aircraft is marked purchased before the coins are taken; the flag, the balance and
            // the newly equipped aircraft are saved together afterwards.
            Aircrafts_manager.insta.m_Aircrafts[_prm._int]._purchased = true;
            m_Aircraft_cost[_prm._int].gameObject.SetActive(false);

            Player_Coins_manager.insta.Complite(-Aircrafts_manager.insta.m_Aircrafts[_prm._int]._price);

            Global.player_current_aircraft = Aircrafts_manager.insta.m_Aircrafts[_prm._int]._type;
            Aircrafts_manager.insta.Save_Progress();
            m_master_game_manager.SetAircraft(_prm._int);
            // Runs after the coin deduction and the equip, so the label colours and markers take
            // both into account.
            Used_Purchased(false);
            UpdateBars(Global.player_current_aircraft);
        }
        else
        {
            Player_Coins_manager.insta.Touched();
            // not enough coins
        }

        // Every branch ends here, so each "used" marker matches the equipped type.
        for (int i = 0; i < m_Aircraft_used.Length; i++)
        {
            m_Aircraft_used[i].SetActive(Global.player_current_aircraft == Aircrafts_manager.insta.m_Aircrafts[i]._type);
       

        }
    }


    /// <summary>
    /// Buys one level of _prm._upgrade for the equipped aircraft. The cap comes from the aircraft
    /// info and the current level from the player's current stats. A level is bought only when it
    /// is below the cap and the equipped aircraft is owned; the matching bar checks and charges the
    /// cost.
    /// </summary>
    public void BuyUpgrade(CButton_Prm _prm)
    {
        // Both stay 0 for an upgrade kind not listed below, so the max > current test fails and
        // nothing is bought.
        int f_power_max = 0;
        int f_power_current = 0;

        if (_prm._upgrade == EUpgrade._FirePower)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._FirePowerMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent;          
        }
        else if (_prm._upgrade == EUpgrade._FireSpeed)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._FireSpeedMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent;
        }
        else if (_prm._upgrade == EUpgrade._Armor)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._ArmorMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent;
        }
        else if (_prm._upgrade == EUpgrade._Magnet)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._MagnetMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent;
        }
        else if (_prm._upgrade == EUpgrade._Speed)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._SpeedMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent;
        }
        else if (_prm._upgrade == EUpgrade._Rocket)
        {
            f_power_max = Aircrafts_manager.insta.GetAircraftInfo(Global.player_current_aircraft)._RocketMax;
            f_power_current = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent;
        }

        // Casting the aircraft type to int as a list index requires the enum values to match
        // positions in m_Aircrafts.
        if (f_power_max > f_power_current && Aircrafts_manager.insta.m_Aircrafts[(int)Global.player_current_aircraft]._purchased)
        {
            for (int i = 0; i < m_UpgradeBars.Length; i++)
            {
                if (m_UpgradeBars[i].e_Upgrade == _prm._upgrade)
                {
                    // The cost checked here is the one the bar cached at its last Init_Upgrade.
                    if (m_UpgradeBars[i].VerifyCost())
                    {
                        // Random.value is scaled to the last index and rounded. With 3 clips this
                        // gives indices 0, 1 and 2 at about 25%, 50% and 25%.
                        SoundManager.insta.PlaySound(a_UpgradeSounds[Mathf.RoundToInt(Random.value * (a_UpgradeSounds.Length - 1))]);
                        m_UpgradeBars[i].AcceptBuyUpgrade();
                        Aircrafts_manager.insta.Save_Progress();
                    }
                    else
                    {
                        Player_Coins_manager.insta.Touched();
                        // not enough coins
                    }
                    // Only the first bar for this upgrade kind is used.
                    break;

                }
            }           
        }
        else
        {
            // cant upgrade
        }
        // Runs on every outcome, so each bar's button state follows the current coin balance.
        CheckGarageButtons();
    }

    public void CheckGarageButtons()
    {
        for (int i = 0; i < m_UpgradeBars.Length; i++)
        {
            m_UpgradeBars[i].CheckBuyButton();
        }
    }

    /// <summary>
    /// Shows another slot's bars without equipping it; the upgrade buttons hide if that aircraft is
    /// not owned.
    /// </summary>
    public void SelectAir(CButton_Prm _prm)
    {
        UpdateBars(Aircrafts_manager.insta.m_Aircrafts[_prm._int]._type);

    }

    public override void Complite(bool _value)
    {
        if (_value)
        {
            m_UpgradeSubPanel_Mover.Play(true);
            // The spring animates for as long as the sub-panel moves, so its scale follows the
            // moving end point.
            StartCoroutine(ISpring(m_UpgradeSubPanel_Mover.f_move_time, true));
            
            for (int i = 0; i < m_For_Init.Length; i++)
            {
                m_For_Init[i].Init_AtStart();
            }
            StartCoroutine(IDelayeSparks(true));
        }
        else
        {
            m_master_game_manager.Complite(Global.str_Garage, false);
            Buttons(true);
        }
    }

    IEnumerator IDelayeSparks(bool _value)
    {
        // The sparks change at 70% of the sub-panel move time; a 1 s move switches them after 0.7
        // s.
        yield return new WaitForSeconds(m_UpgradeSubPanel_Mover.f_move_time * 0.7f);

        if (_value)
            m_Sparks_PS.Play();
        else
            m_Sparks_PS.Stop();

        m_Sparks.SetActive(_value);
    }

    /// <summary>
    /// Only x and y are compared, and the test is exact equality, so the mover must stop exactly on
    /// Point2 or Point1 or neither branch runs.
    /// </summary>
    public override void Complite()
    {
        if ((Vector2)m_UpgradeSubPanel_Mover.transf.position == (Vector2)m_UpgradeSubPanel_Mover.m_Point2.position)
        {
            Buttons(true);
        }
        else if ((Vector2)m_UpgradeSubPanel_Mover.transf.position == (Vector2)m_UpgradeSubPanel_Mover.m_Point1.position)
        {
            m_CloseButton.SetActive(false);
            m_Panel.DisablePanel();
        }                                     
    }

    /// <summary>
    /// Each frame sets the spring's x scale to twice the x distance from its middle to the end
    /// point, so an end point 1.5 units right gives scale 3. i rises by deltaTime/_time, so the
    /// loop lasts about _time seconds; with _time 0 it runs once.
    /// </summary>
    IEnumerator ISpring(float _time, bool _on)
    {
        if (_on)
            m_Spring_middle.gameObject.SetActive(true);
        for (float i = 0; i < 1.0f; i += Time.deltaTime / _time)
        {
            m_Spring_middle.localScale = new Vector3((m_Spring_endPoint.position.x - m_Spring_middle.position.x)*2, m_Spring_middle.localScale.y, m_Spring_middle.localScale.z);
            yield return null;
        }
        // One more write after the loop picks up the end point's final position.
        m_Spring_middle.localScale = new Vector3((m_Spring_endPoint.position.x - m_Spring_middle.position.x) * 2, m_Spring_middle.localScale.y, m_Spring_middle.localScale.z);
        if (!_on)
            m_Spring_middle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the upgrade buttons only if the given aircraft is owned, then re-initialises every bar
    /// for it.
    /// </summary>
    public void UpdateBars(EAircraftType _selectedAir)
    {
        bool b_buy = Aircrafts_manager.insta.GetAircraftInfo(_selectedAir)._purchased;
        for (int i = 0; i < m_upgrade_buttons.Length; i++)
        {
            m_upgrade_buttons[i].SetActive(b_buy);
        }
        for (int i = 0; i < m_UpgradeBars.Length; i++)
        {
            m_UpgradeBars[i].Init_Upgrade(_selectedAir);
        }
    }

    public void UpadateLastChoosedAircraft()
    {       
        UpdateBars(Global.player_current_aircraft);
    }

    /// <summary>
    /// Starts the closing sequence; the main panel closes only when the parameterless Complite
    /// finds the sub-panel back at Point1.
    /// </summary>
    public void Close()
    {
        Buttons(false);
        m_UpgradeSubPanel_Mover.Play(false);
        StartCoroutine(ISpring(m_UpgradeSubPanel_Mover.f_move_time, false));
        StartCoroutine(IDelayeSparks(false));
    }
}
