/*
 * Runs the shop as a single panel reachable through insta, set in Init. Spawn pauses the level 1
 * player, fades the screen, suspends the game, syncs the four buttons with their Global flags and
 * opens m_Panel; ClosePanel closes it and, after a wait, undoes the fade and the pause. Sales go
 * three ways: a rewarded ad for 5 coins, store purchases of coin packs and no-ads through
 * YPurchase, and coin spending that unlocks the Prophet aircraft or allies. Each button method
 * sets its Global flag and its colors together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeAnim;

public class Shop_Panel : GameObj_Base
{
    public static Shop_Panel insta;

    public FallDown_Panel m_Panel;

    public ButtonBase but_Adv_5coins;
    public ButtonBase but_NoAds;
    public ButtonBase but_Prophet;
    public TextMesh m_prophet_price_render;
    public ButtonBase but_Allies;
    public TextMesh m_allias_price_render;
    public TimeScale[] m_Coin_Scalers;

    float f_pause_time = 0.35f;
    float f_unpause_time = 1f;
    public float fader_z_offset;

    public override void Init()
    {
        base.Init();

        // Set only here, so Shop_Panel.insta gets no value from this class until Init has run.
        insta = this;

        // Prices are written once, so later changes to the Global costs are not shown.
        m_prophet_price_render.text = Global.Prophet_cost.ToString();
        m_allias_price_render.text = Global.Allias_cost.ToString();

        gameObject.SetActive(false);
    }

    public override void Spawn()
    {
        SoundManager.insta.PlaySound(ESound.Panel_On_Screen);
        // Only the level 1 player is paused; on other screens the player's flag is left alone, and
        // IClose checks the same condition.
        if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_Level_1_manager)
            Scene_Manager.insta.m_current_manager.m_Player.b_paused = true;

        Scene_Manager.insta.m_fader.ClearCB();
        // Fades to 0.5 with +fader_z_offset; IClose fades to 0 with -fader_z_offset, so the two
        // offsets cancel.
        Scene_Manager.insta.m_fader.StartFade(0.5f, f_pause_time, fader_z_offset);
        Scene_Manager.insta.m_Find.SuspendGame(f_pause_time);

        // Reapplied on each opening, so the buttons follow the current Global flags and, for
        // no-ads, YSupport.m_isAds.
        Adv_5coins_button(Global.Adv_5coin_enable);
        NoAds_button(YSupport.m_isAds);
        Prophet_button(Global.Prophet_button_enable);
        Allies_button(Global.Allias_button_enable);

        m_Panel.EnablePanel(this);
    }

    public void ClosePanel()
    {
        SoundManager.insta.PlaySound(ESound.Panel_Off_Screen);
        m_Panel.DisablePanel();
        // Started by name, so renaming IClose breaks the close without a compile error.
        StartCoroutine("IClose");
    }
    IEnumerator IClose()
    {
        // The fade back and resume begin 1 second after DisablePanel and then take 0.35 seconds.
        yield return new WaitForSeconds(f_unpause_time);
        Scene_Manager.insta.m_fader.StartFade(0, f_pause_time, -fader_z_offset);
        Scene_Manager.insta.m_Find.ResumeGame(f_pause_time);
        if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_Level_1_manager)
            Scene_Manager.insta.m_current_manager.m_Player.b_paused = false;
    }

    public override void Complite(bool _value)
    {
        // False unblocks control colliders and true blocks them, the same as passing _value
        // straight through.
        if (!_value)
        {
            Scene_Manager.insta.BlockControlCollider(false, this);
        }
        else
        {
            Scene_Manager.insta.BlockControlCollider(true, this);
        }
    }

    public void Adv_5coins_button(bool value)
    {
        if (value)
        {
            but_Adv_5coins.b_activated = true;
            Global.Adv_5coin_enable = true;
            but_Adv_5coins.m_Spr_Render.color = Color.white;
        }
        else
        {
            but_Adv_5coins.b_activated = false;
            Global.Adv_5coin_enable = false;
            but_Adv_5coins.m_Spr_Render.color = Color.gray;

        }
    }
    public void NoAds_button(bool value)
    {
        print("NOAds_button_" + value);
        if (value)
        {
            but_NoAds.b_activated = true;
            Global.noAds_button_enable = true;
            but_NoAds.m_Spr_Render.color = Color.white;
        }
        else
        {
            but_NoAds.b_activated = false;
            Global.noAds_button_enable = false;
            but_NoAds.m_Spr_Render.color = Color.gray;

        }
    }
    public void Prophet_button(bool value)
    {
        if (value)
        {
            but_Prophet.b_activated = true;
            Global.Prophet_button_enable = true;
            but_Prophet.m_Spr_Render.color = Color.white;
            m_prophet_price_render.color = Color.white;
        }
        else
        {
            but_Prophet.b_activated = false;
            Global.Prophet_button_enable = false;
            but_Prophet.m_Spr_Render.color = Color.gray;
            m_prophet_price_render.color = Color.black;

        }
    }
    public void Allies_button(bool value)
    {
        if (value)
        {
            but_Allies.b_activated = true;
            Global.Allias_button_enable = true;
            // imba_Allias is always the opposite of the button state, so buying allies, which
            // disables the button, sets it true.
            Global.imba_Allias = false;
            but_Allies.m_Spr_Render.color = Color.white;
            m_allias_price_render.color = Color.white;
            
        }
        else
        {
            but_Allies.b_activated = false;
            Global.Allias_button_enable = false;
            Global.imba_Allias = true;
            but_Allies.m_Spr_Render.color = Color.gray;
            m_allias_price_render.color = Color.black;
        }
    }

    public void Buy5Coins()
    {
        Debug.LogError("Get 5 Coins");
        // Names Buy5CoinsDone, the handler below, as a string; renaming it needs this string
        // changed too.
        YManager.RewardShow(gameObject, "Buy5CoinsDone", "rewardMoney", string.Empty);
    }
    public void Buy5CoinsDone(object[] _data)
    {
        // _data[0] holds whether the ad was watched in full; no coins otherwise.
        if(bool.Parse(_data[0].ToString()))
        {
            // Complite takes a signed amount: +5 here, while BuyProphet passes -cost to spend.
            Player_Coins_manager.insta.Complite(5);

            // Stores the current time under Adv_5coin_string and starts the 5-coin ad restore
            // countdown.
            PlayerPrefs.SetInt(Global.Adv_5coin_string, Scene_Manager.insta.GetCurrentTimeInt());
            Scene_Manager.insta.m_Time_manager.Start_Adv_5coin(Global.Adv_5coin_restore_time);
            if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_Garage_manager)
                Scene_Manager.insta.m_Garage_manager.CheckGarageButtons();
            Aicrafts_buy_menu.insta.UpadateLastChoosedAircraft();
        }
        
    }

    public void Buy1000Coins()
    {
        Debug.Log("Get 1000 Coins");
        YPurchase.getInstance.BuyConsumable(YPurchase.Consumable.moneysmall);
    }
    public void Buy5000Coins()
    {
        Debug.Log("Get 5000 Coins");
        YPurchase.getInstance.BuyConsumable(YPurchase.Consumable.moneybig);
    }
    public void Buy1000CoinsDone()
    {
        BuyCoinsDone(1000);
    }
    public void Buy5000CoinsDone()
    {
        BuyCoinsDone(5000);
    }
    /// <summary>
    /// Unlike the ad reward, this does not update the aircraft buy menu.
    /// </summary>
    void BuyCoinsDone(int _addCoints)
    {
        Player_Coins_manager.insta.Complite(_addCoints);
        if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_Garage_manager)
            Scene_Manager.insta.m_Garage_manager.CheckGarageButtons();
    }

    public void BuyNoAds()
    {
        YPurchase.getInstance.BuyNonConsumable(YPurchase.NonConsumable.disableads);
    }

    public void BuyProphet()
    {
        print("Buy Prophet Aircraft_" + Aircrafts_manager.insta.GetAircraftInfo(EAircraftType.Prothet)._purchased);
        if (!Aircrafts_manager.insta.GetAircraftInfo(EAircraftType.Prothet)._purchased)
        {
            // Equal coins are enough: 500 coins at a cost of 500 buy it and leave 0.
            if (Global.Prophet_cost <= Global.player_gold_coins)
            {
                Player_Coins_manager.insta.Complite(-Global.Prophet_cost);
                // Unlocks it in garage and map select, saves 1 under Prophet_string so it
                // persists, then greys the button.
                Scene_Manager.insta.m_Garage_manager.Complite(Global.Prophet_string, true);
                Scene_Manager.insta.m_Map_Select_manager.Complite(Global.Prophet_string, true);
                PlayerPrefs.SetInt(Global.Prophet_string, 1);
                Prophet_button(false);
            }
            else
            {
                // Too few coins plays each coin scaler as a cue and spends nothing.
                for (int i = 0; i < m_Coin_Scalers.Length; i++)
                {
                    m_Coin_Scalers[i].StartScale();
                }
            }
        }
    }
    public void BuyAllies()
    {
        print("Buy Allies");
        // Gated by the button flag, not a saved purchase; Allies_button(false) after a sale makes
        // further calls do nothing.
        if (Global.Allias_button_enable)
        {
            if (Global.Allias_cost <= Global.player_gold_coins)
            {
                Player_Coins_manager.insta.Complite(-Global.Allias_cost);
                PlayerPrefs.SetInt(Global.Allias_string, 1);
                Allies_button(false);
            }
            else
            {
                for (int i = 0; i < m_Coin_Scalers.Length; i++)
                {
                    m_Coin_Scalers[i].StartScale();
                }
            }
        }
    }
}
