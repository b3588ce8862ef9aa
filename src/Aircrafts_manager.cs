/*
 * Keeps the aircraft list and the upgrade price table, and saves or restores player progress
 * through PlayerPrefs. Load_Progress reads each key or falls back to a default. It writes the
 * results into Global fields and into Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current,
 * so that scene object must already exist. Save_Progress writes the same keys in the same formats.
 * Aircraft purchases are stored as one '0'/'1' character per aircraft index, upgrade levels as six
 * characters, and the current aircraft as an array index that is mapped back to its type on load.
 */
using UnityEngine;

/// <summary>
/// One price list per upgrade type; GetUpgradeCost indexes _costs by the level number it is given.
/// </summary>
[System.Serializable]
public class CUpgradeCost
{
    [HideInInspector]
    public string _name;

    public EUpgrade _upgrade_type;
    public int []_costs;
}
[ExecuteInEditMode]

public class Aircrafts_manager : GameObj_Base
{
    /// <summary>
    /// Assigned in Init and used as the shared access point to this manager.
    /// </summary>
    public static  Aircrafts_manager insta;
    public bool b_Rename;

	public CUpgradeCost[] m_UpgradeCosts;

    /// <summary>
    /// Order matters: an aircraft's index is its position in the saved purchase string and the
    /// saved current-aircraft value, and element 0 is the default aircraft.
    /// </summary>
    public CAircraft[] m_Aircrafts;
    
    public override void Init()
    {
        insta = this;
        // Every aircraft's player object starts inactive; nothing in this class turns one back on.
        for (int i = 0; i < m_Aircrafts.Length; i++)
        {
            m_Aircrafts[i]._Player_Aircraft.gameObject.SetActive(false);
        }
    }

    //---Load/Save progress---//
    public void Load_Progress()
    {
        if (PlayerPrefs.HasKey(Global.str_NoAds_purchased))
        {
            // Stored as an int; any nonzero value reads as true.
            Global.noAds_purchased = PlayerPrefs.GetInt(Global.str_NoAds_purchased) == 0 ? false : true;
        }
        else
        {
            Global.noAds_purchased = false;
        }

        if (PlayerPrefs.HasKey(Global.str_Aircrafts_purchased))
        {
            string _aircrafts = PlayerPrefs.GetString(Global.str_Aircrafts_purchased);
            // If the key exists but holds an empty string, the purchase flags keep whatever values
            // they already had.
            if (_aircrafts != string.Empty)
            {
                for (int i = 0; i < m_Aircrafts.Length; i++)
                {
                    // Character i belongs to aircraft i, and only '1' means bought; positions past
                    // the end of the string count as not bought. E.g. "101" with four aircraft
                    // gives true, false, true, false.
                    m_Aircrafts[i]._purchased = i < _aircrafts.Length && _aircrafts[i] == '1' ? true : false;
                }
            }
        }
        else
        {
            // When no save exists, only the first aircraft is owned.
            for (int i = 0; i < m_Aircrafts.Length; i++)
            {
                m_Aircrafts[i]._purchased = i == 0 ? true : false;
            }
        }

        if (PlayerPrefs.HasKey(Global.str_Aircraft_current))
        {
            // The saved value is an index into m_Aircrafts, turned back into the aircraft type
            // here.
            Global.player_current_aircraft = m_Aircrafts[PlayerPrefs.GetInt(Global.str_Aircraft_current)]._type;
        }
        else
        {
            Global.player_current_aircraft = m_Aircrafts[0]._type;
        }

        if (PlayerPrefs.HasKey(Global.str_player_gold))
        {
            Global.player_gold_coins = PlayerPrefs.GetInt(Global.str_player_gold);
        }
        else
        {
            Global.player_gold_coins = 0;
        }

        if (PlayerPrefs.HasKey(Global.str_player_upgrades))
        {
            string _char_string = PlayerPrefs.GetString(Global.str_player_upgrades);

            // Characters 0 to 5 are fire power, fire speed, armor, magnet, speed and rocket, the
            // same order Save_Progress writes them in.
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent = DecodeStringToInt(_char_string[0]);
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent = DecodeStringToInt(_char_string[1]);
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent = DecodeStringToInt(_char_string[2]);
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent = DecodeStringToInt(_char_string[3]);
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent = DecodeStringToInt(_char_string[4]);
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent = DecodeStringToInt(_char_string[5]);
        }
        else
        {
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent = 0;
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent = 0;
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent = 0;
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent = 0;
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent = 0;
            Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent = 0;
        }

        //===============================================//

        if (PlayerPrefs.HasKey(Global.str_player_island_level))
        {
            Global.player_island_level = PlayerPrefs.GetInt(Global.str_player_island_level);
        }
        else
        {
            Global.player_island_level = 0;
        }

        //===============================================//

        if (PlayerPrefs.HasKey(Global.str_player_choosed_island))
        {
            // The enum is stored as its int value.
            Global.player_choosed_island = (ELevel)PlayerPrefs.GetInt(Global.str_player_choosed_island);
        }
        else
        {
            Global.player_choosed_island = ELevel.Level_01;
        }


    }

    /// <summary>
    /// Inverse of EncodeIntToString: '1'..'9' give 1..9, 'A' gives 10, and any other character, '0'
    /// included, gives 0.
    /// </summary>
    private int DecodeStringToInt(char _value)
    {
        int _num = 0;

        if (_value == '1')
            _num = 1;
        else
            if (_value == '2')
                    _num = 2;
        else
                if (_value == '3')
                _num = 3;  
        else
                if (_value == '4')
                _num = 4;
        else
                if (_value == '5')
                _num = 5;
        else
                if (_value == '6')
                _num = 6;
        else
                if (_value == '7')
                _num = 7;
        else
                if (_value == '8')
                _num = 8;
        else
                if (_value == '9')
                _num = 9;
        else
                if (_value == 'A')
                _num = 10;

        return _num;
    }


    public void Save_Progress()
    {
        // Save NoAds
        PlayerPrefs.SetInt(Global.str_NoAds_purchased,Global.noAds_purchased ? 1 : 0);

        // Save aircrafts boourght
        string _curr_string = string.Empty;
        // Builds one character per aircraft in array order, which is the layout Load_Progress
        // reads.
        for (int i = 0; i < m_Aircrafts.Length; i++)
        {
            _curr_string += m_Aircrafts[i]._purchased ? '1' : '0';
            // The last aircraft's purchase state is also written under Global.Prophet_string, and
            // Global.Prophet_button_enable turns false once that aircraft is bought.
            if (i == m_Aircrafts.Length - 1)
            {
                PlayerPrefs.SetInt(Global.Prophet_string, m_Aircrafts[i]._purchased ? 1 : 0);
                Global.Prophet_button_enable = !m_Aircrafts[i]._purchased;
            }
        }
        PlayerPrefs.SetString(Global.str_Aircrafts_purchased,_curr_string);

        // Save current airacreaft

        for (int i = 0; i < m_Aircrafts.Length; i++)
        {
            // Saves the index of the first aircraft whose type matches; if none matches, the
            // stored value is left unchanged.
            if (m_Aircrafts[i]._type == Global.player_current_aircraft)
            {
                PlayerPrefs.SetInt(Global.str_Aircraft_current,i);
                break;
            }
        }

        // Save Coins
        PlayerPrefs.SetInt(Global.str_player_gold,Global.player_gold_coins);

        //Save Upgrades
        _curr_string = string.Empty;
        // The append order must match the character positions Load_Progress reads.
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent);
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent);
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent);
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent);
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent);
        _curr_string += EncodeIntToString(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent);

        PlayerPrefs.SetString(Global.str_player_upgrades, _curr_string);

        //Save Islands
        PlayerPrefs.SetInt(Global.str_player_island_level, Global.player_island_level);

        // Save Island
        PlayerPrefs.SetInt(Global.str_player_choosed_island, (int)Global.player_choosed_island);
    }

    /// <summary>
    /// Levels 1..9 become their digit and 10 becomes 'A'; any other value becomes '0'. So 0,
    /// negative levels and levels above 10 all load back as 0 (e.g. 12 becomes '0').
    /// </summary>
    private char EncodeIntToString(int _value)
    {
        char _char_curr = '0';

        if (_value == 1)
            _char_curr = '1';
        else
            if (_value == 2)
            _char_curr = '2';
        else
                if (_value == 3)
            _char_curr = '3';
        else
                if (_value == 4)
            _char_curr = '4';
        else
                if (_value == 5)
            _char_curr = '5';
        else
                if (_value == 6)
            _char_curr = '6';
        else
                if (_value == 7)
            _char_curr = '7';
        else
                if (_value == 8)
            _char_curr = '8';
        else
                if (_value == 9)
            _char_curr = '9';
        else
            if (_value == 10)
            _char_curr = 'A';

        return _char_curr;
    }


    //---Aircrafts Functions---//
    public CAircraft GetAircraftInfo(EAircraftType _aircraft)
    {
        // Falls back to the first aircraft, so a type with no match returns element 0 and not
        // null.
        CAircraft _curr_aircraft = m_Aircrafts[0];

        for (int i = 0; i < m_Aircrafts.Length; i++)
        {
            if (m_Aircrafts[i]._type == _aircraft)
            {
                _curr_aircraft = m_Aircrafts[i];
                break;
            }
        }

        return _curr_aircraft;

    }

    /// <summary>
    /// Returns the price of level _number for the first entry of that type whose _costs is long
    /// enough, or 0 if there is none. E.g. costs {100,200,300}: _number 1 gives 200, _number 3
    /// gives 0.
    /// </summary>
    public int GetUpgradeCost(EUpgrade _upgrade, int _number)
    {
        int _cost = 0;

        for (int i = 0; i < m_UpgradeCosts.Length; i++)
        {
            if (m_UpgradeCosts[i]._upgrade_type == _upgrade)
            {
                // An entry whose array is too short is skipped without breaking, so a later entry
                // of the same type can still supply the price.
                if (_number < m_UpgradeCosts[i]._costs.Length)
                {
                    _cost = m_UpgradeCosts[i]._costs[_number];
                    break;
                }
            }
        }

        return _cost;
    }
}
