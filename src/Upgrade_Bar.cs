/*
 * Shows and sells levels of one upgrade kind. Init_Upgrade reads the cap from the aircraft info
 * and the owned level from the player's current stats. It then redraws the level sprites, fetches
 * the next level's cost and sets the buy button. AcceptBuyUpgrade charges that cost, raises the
 * level and runs Init_Upgrade again. The cached level, cap and cost are only as fresh as the last
 * Init_Upgrade call.
 */
using UnityEngine;

public class Upgrade_Bar : GameObj_Base
{
    public EUpgrade e_Upgrade;
    public ButtonBase m_Button;
    public TextMesh m_Cost_text;
    public TextMesh m_Button_text;
    public SpriteRenderer[] m_Bars;
    /// <summary>
    /// Built in Init with the same order and length as m_Bars; Init must run before UpdateBars or
    /// AcceptBuyUpgrade.
    /// </summary>
    GameObject[] m_Bars_obj;
    public GameObject[] m_Bars_max;

    CAircraft m_Aircraft;

    /// <summary>
    /// Owned level, cap and next-level cost, all cached by Init_Upgrade.
    /// </summary>
    int i_current_purchased;
    int i_current_max;
    int i_current_cost;
    public Color m_AccessColor;

    public override void Init()
    {
        m_Bars_obj = new GameObject[m_Bars.Length];
        for (int i = 0; i < m_Bars_obj.Length; i++)
        {
            m_Bars_obj[i] = m_Bars[i].gameObject;
        }
    }

    public void Init_Upgrade(EAircraftType _type)
    {
        m_Aircraft = Aircrafts_manager.insta.GetAircraftInfo(_type);
        // For an upgrade kind not listed, the previous level and cap stay in place.
        if (e_Upgrade == EUpgrade._FirePower)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent;
            i_current_max = m_Aircraft._FirePowerMax;
        }
        else if (e_Upgrade == EUpgrade._FireSpeed)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent;
            i_current_max = m_Aircraft._FireSpeedMax;
        }
        else if (e_Upgrade == EUpgrade._Armor)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent;
            i_current_max = m_Aircraft._ArmorMax;
        }
        else if (e_Upgrade == EUpgrade._Magnet)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent;
            i_current_max = m_Aircraft._MagnetMax;
        }
        else if (e_Upgrade == EUpgrade._Speed)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent;
            i_current_max = m_Aircraft._SpeedMax;
        }
        else if (e_Upgrade == EUpgrade._Rocket)
        {
            i_current_purchased = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent;
            i_current_max = m_Aircraft._RocketMax;
        }

        
            UpdateBars();
            SetUpgradeCost();
                  
        CheckBuyButton();
    }

    void UpdateBars()
    {
        // set maximum to current aircraft
        for (int i = 0; i < m_Bars_max.Length; i++)
        {
            // Marker i shows when i is below the cap, so a cap of 4 lights markers 0 to 3.
            m_Bars_max[i].SetActive(i < i_current_max);
        }

        // set bars to purchased
        for (int i = 0; i < m_Bars.Length; i++)
        {
            // Filled sprites show the owned levels but never go past the cap: a cap of 4 with 2
            // owned shows bars 0 and 1.
            if (i < i_current_max)
                m_Bars_obj[i].SetActive(i < i_current_purchased);
            else
                m_Bars_obj[i].SetActive(false);
        }
    }

    void SetUpgradeCost()
    {
        // The cost depends only on the upgrade kind and the owned level, not on the aircraft.
        i_current_cost = Aircrafts_manager.insta.GetUpgradeCost(e_Upgrade, i_current_purchased);

        m_Cost_text.text = i_current_cost.ToString();
    }

    public void CheckBuyButton()
    {
        // A bar without a button text skips the button logic entirely.
        if (m_Button_text == null)
            return;

        // At the cap the button is disabled whatever the coin balance; the test is equality, so a
        // level above the cap falls through to the coin check.
        if (i_current_purchased == i_current_max)
        {
            m_Button.b_activated = false;
            m_Button_text.color = Color.gray;
            m_Cost_text.gameObject.SetActive(false);
            return;
        }

        // The check uses >=, so having exactly the cost is enough.
        if (Global.player_gold_coins >= i_current_cost)
        {
            m_Button.b_activated = true;
            m_Button_text.color = m_AccessColor;
            m_Cost_text.gameObject.SetActive(true);
        }
        else
        {
            m_Button.b_activated = false;
            m_Button_text.color = Color.gray;
            m_Cost_text.gameObject.SetActive(false);
        }
    }

    public bool VerifyCost()
    {
        return (Global.player_gold_coins >= i_current_cost) ? true : false;
    }

    public void AcceptBuyUpgrade()
    {
        Player_Coins_manager.insta.Complite(-i_current_cost);

        if (e_Upgrade == EUpgrade._FirePower)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent++;
        }
        else if (e_Upgrade == EUpgrade._FireSpeed)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent++;
        }
        else if (e_Upgrade == EUpgrade._Armor)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent++;
        }
        else if (e_Upgrade == EUpgrade._Magnet)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent++;
        }
        else if (e_Upgrade == EUpgrade._Speed)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent++;
        }
        else if (e_Upgrade == EUpgrade._Rocket)
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent++;
        }
        // The effect appears at the bar for the level just bought, indexed by the count before the
        // increment: going from 2 to 3 uses bar 2.
        Scene_Manager.insta.ItemPlaced(m_Bars_obj[i_current_purchased].transform.position, ESound.s_Magic_1);
        // Re-reads the raised level, then redraws, reprices and updates the button.
        Init_Upgrade(m_Aircraft._type);
    }

}
