/*
 * Holds four private actions that change player progress and recolor indicator sprites.
 * PlayerDefault resets the current player's six upgrade levels, island level, coins and
 * vulnerability, and turns three sprites white. The other three actions each set one value
 * (vulnerability off, island level 10, or a Complite call) and turn their matching sprite red.
 */
using UnityEngine;

public class drop_Default : MonoBehaviour
{
    public Garage_Manager m_garage;

    public Level_Manager m_level;
                           
    public SpriteRenderer m_Reset;
    public SpriteRenderer m_Unvulnerable;
    public SpriteRenderer m_Levels;
    public SpriteRenderer m_Money;

    private void PlayerDefault()
    {
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent = 0;
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent = 0;
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent = 0;
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent = 0;
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent = 0;
        Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent = 0;

        // The live player object is reloaded only when a current manager and its player exist. If
        // either is missing, LoadDefault is skipped, but the stored values below are still reset.
        if (Scene_Manager.insta.m_current_manager != null &&
           Scene_Manager.insta.m_current_manager.m_Player != null)
        {
            Scene_Manager.insta.m_current_manager.m_Player.LoadDefault();
        }

        Global.player_island_level = 0;
        // Complite is passed a large negative amount before player_gold_coins is zeroed; m_Reset
        // is the only sprite never recolored.
        Player_Coins_manager.insta.Complite(-20000000);
        Global.player_gold_coins = 0;
        m_level.b_Player_vulnerable = true;
        m_Money.color = Color.white;
        m_Levels.color = Color.white;
        m_Unvulnerable.color = Color.white;

    }
    private void PlayerUnVulnerable()
    {
        m_level.b_Player_vulnerable = false;
        m_Unvulnerable.color = Color.red;
    }
    private void AllLevels()
    {
        Global.player_island_level = 10;
        m_Levels.color = Color.red;
    }
    private void Supermoney()
    {
        Player_Coins_manager.insta.Complite(10000000);
        m_Money.color = Color.red;
    }
}
