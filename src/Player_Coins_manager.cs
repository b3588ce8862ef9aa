/*
 * Shows the player's gold and applies changes to it. Complite adds or subtracts an amount and
 * clamps the total to 0..2000000. After 0.1 seconds it plays a buy or pay sound, refreshes the
 * text and font size, saves the gold to PlayerPrefs and pulses the coin icon. Touched plays the
 * scale effect on the objects in m_No_Coins_Scale.
 */
using UnityEngine;
using System.Collections;

public class Player_Coins_manager : GameObj_Base
{
    public static Player_Coins_manager insta;
    public TextMesh m_Coins_counter;
    public TimeScale [] m_No_Coins_Scale;
    public TimeScale m_Only_Coin_Scale;

    // Use this for initialization
    public override void Init()
    {
        insta = this;
    }

    public override void Init_AtStart()
    {
        f_InitCoint();
        m_Coins_counter.text = Mathf.CeilToInt(Global.player_gold_coins).ToString();
        FontSize();
    }

    public override void Complite(int _value)
    {
        Global.player_gold_coins += _value;
        // E.g. a balance of 50 with _value -80 becomes 0 instead of -30.
        Global.player_gold_coins = Mathf.Clamp(Global.player_gold_coins,0,2000000);
        // Started by name, so the coroutine method must keep the name "IEAddCoint".
        StartCoroutine("IEAddCoint",_value);
    }

    IEnumerator IEAddCoint(int _value)
    {
        yield return new WaitForSeconds(0.1f);
        // A change of zero plays the pay sound.
        if (_value > 0)
        {
            SoundManager.insta.PlaySound(ESound.s_Coin_Buy);
        }
        else
        {
            SoundManager.insta.PlaySound(ESound.s_Coin_Pay);
        }

        m_Coins_counter.text = Global.player_gold_coins.ToString();
        FontSize();
        PlayerPrefs.SetInt(Global.str_player_gold,Global.player_gold_coins);

        Scale_Fast();
    }

    public void f_InitCoint()
    {
        m_Coins_counter.text = Global.player_gold_coins.ToString();
  }

    public void Scale_Fast()
    {
        m_Only_Coin_Scale.StartScale(true,0.15f);
    }

    public override void Touched()
    {
        for (int i = 0; i < m_No_Coins_Scale.Length; i++)
        {
            m_No_Coins_Scale[i].StartScale();
        }
    }

    /// <summary>
    /// Shrinks the font as the digit count grows: up to 5 characters gives 85, 6 gives 70, 7 gives
    /// 60, 8 gives 53, and longer text keeps its size. E.g. 150000 has 6 characters and gets 70.
    /// </summary>
    private void FontSize()
    {
        if (m_Coins_counter.text.Length <= 5)
        {
            m_Coins_counter.fontSize = 85;
        }

        if (m_Coins_counter.text.Length == 6)
        {
            m_Coins_counter.fontSize = 70;
        }

        if (m_Coins_counter.text.Length == 7)
        {
            m_Coins_counter.fontSize = 60;
        }

        if (m_Coins_counter.text.Length == 8)
        {
            m_Coins_counter.fontSize = 53;
        }
    }
}
