/*
 * Holds the player's upgrade levels and per-level stat tables, and manages pickup bonus objects.
 * Aircrafts_manager fills and saves m_Player_Current. Init copies each bonus's sprite once, and
 * Init_AtStart hides every bonus object. SpawnBonus and GetBonusSprite act on the first entry
 * matching a bonus type, while DisableBonus completes every bonus object that is still active.
 */
using UnityEngine;

[System.Serializable]
public class CPlayerBonus
{
    [HideInInspector]
    public string _name;

    public EPlayerBonus  _bonus;

    [HideInInspector]
    public Sprite _sprite;

    public Player_Bonus _obj;

    public void Init()
    {
        // Stores a copy of the sprite the bonus renderer holds at Init time, for later use by
        // GetBonusSprite.
        _sprite = GameObject.Instantiate(_obj.m_render.sprite);
    }
}

[System.Serializable]
public class CPlayerCurrent
{
    /// <summary>
    /// Each level is saved as one character by Aircrafts_manager, so only values 0 to 10 survive a
    /// save and load.
    /// </summary>
    public int _firePowerCurrent;
    public int _fireSpeedCurrent;
    public int _ArmorCurrent;
    public int _MagnetCurrent;
    public int _SpeedCurrent;
    public int _RocketCurrent;
}

[System.Serializable]
public class CAmmoPoints
{
    [HideInInspector]
    public string _name;

    public EAmmoType[] m_Ammo_points;
}

[ExecuteInEditMode]
public class Player_Char_Manager : GameObj_Base
{
    public bool b_Rename;

    public CPlayerCurrent m_Player_Current;  // Current Char's options

    [SerializeField]
    public CAmmoPoints[] m_Player_Ammos_for_Level;
    
    [SerializeField]
    public float[] m_Player_FireSpeed_for_level;

    [SerializeField]
    public int[] m_Player_Armor_for_level;

    [SerializeField]
    public float[] m_Player_Magnet_for_level;

    [SerializeField]
    public EAmmoType[] m_Player_Rocket_for_Level;

    [SerializeField]
    public float[] m_Player_Speed_for_level;

    public CPlayerBonus[] m_player_bonuses;

    public float m_Player_AfterDeath_Fly = 1.5f;
    public float m_Player_AfterDeath_Fly_Controlled = 3f;


    public override void Init()
    {
        for (int i = 0; i < m_player_bonuses.Length; i++)
        {
            m_player_bonuses[i].Init();
        }
    }

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_player_bonuses.Length; i++)
        {
            // Each bonus starts hidden and is shown only through SpawnBonus.
            m_player_bonuses[i]._obj.Obj.SetActive(false);
        }
    }
    public void SpawnBonus(EPlayerBonus _bonus)
    {
        for (int i = 0; i < m_player_bonuses.Length; i++)
        {
            if (m_player_bonuses[i]._bonus == _bonus)
            {
                m_player_bonuses[i]._obj.Spawn();
                break;
            }
        }
    }

    public void DisableBonus()
    {
        for (int i = 0; i < m_player_bonuses.Length; i++)
        {
            // Only bonuses whose object is active get Complite.
            if (m_player_bonuses[i]._obj.Obj.activeSelf)
            {
                m_player_bonuses[i]._obj.Complite();
            }
        }
    }

    public Sprite GetBonusSprite(EPlayerBonus _bonus)
    {
        Sprite _spr = null;

        for (int i = 0; i < m_player_bonuses.Length; i++)
        {
            if (m_player_bonuses[i]._bonus == _bonus)
            {
                _spr = m_player_bonuses[i]._sprite;
                break;
            }
        }

        // Null when no entry has the requested bonus type.
        return _spr;
    }
}
