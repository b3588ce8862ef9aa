/*
 * Static game-wide settings and state, split over two partial declarations. The string fields hold
 * key names; the others hold defaults and current values such as volumes, the chosen aircraft and
 * island, gold, purchase flags, start positions and costs.
 */
using UnityEngine;

public partial class Global 
{
    public static string str_FirstStart = "first_start";
    public static string str_MusicVolume = "music_start";
    public static string str_SoundVolume = "sound_start";
    public static string str_TimeScale = "time_scale";
    public static string str_Garage = "aircraft_buy";

    public static float f_Music_volume = 1;
    public static float f_Sound_volume = 1;

    public static EAircraftType player_current_aircraft = EAircraftType.Prothet;

    /// <summary>
    /// Current totals start at zero gold and the first island.
    /// </summary>
    public static int player_gold_coins = 0;
    public static int player_island_level = 0;
    public static ELevel player_choosed_island = ELevel.Level_01;

    // imba mode
    public static bool imba_Air = false;
    public static bool imba_EMP = false;
    public static bool imba_Allias = false;

    public static bool button_Adv_Life_used = false;

    public static string str_Aircrafts_purchased = "prm_air_purchased";
    public static string str_Aircraft_current = "prm_air_current";

    public static string str_player_gold = "prm_gold";
    public static string str_player_upgrades = "prm_upgrades";
    public static string str_player_island_level = "prm_level";
    public static string str_player_choosed_island = "prm_island";
}

partial class Global 
{
    public static bool b_first_start = true;

    /// <summary>
    /// These are the start positions for the camera and the player; the player starts facing +y.
    /// </summary>
    public static Vector3 cam_Start_position = new Vector3(0, 0, -10);
    public static Vector3 player_Start_position = new Vector3(0, 0, -0.5f);
    public static Vector2 player_Start_direction = new Vector2(0, 1);
    public static float enemy_Z_pos = 0;
    public static float imba_Z_pos = 0;

    public static string Adv_5coin_string = "prm_adv5coin";
    /// <summary>
    /// Seconds the 5-coin ad button stays locked after a reward.
    /// </summary>
    public static int Adv_5coin_restore_time = 60;
    public static bool Adv_5coin_enable = true;

    public static string Prophet_string = "prm_prophet";
    public static bool Prophet_button_enable = true;
    public static int Prophet_cost = 100000;

    public static string Allias_string = "prm_allias";
    public static bool Allias_button_enable = true;
    public static int Allias_cost = 25000;

    public static bool noAds_purchased = false;
    public static string str_NoAds_purchased = "prm_noads_purchased";
    public static bool noAds_button_enable = true;

    /// <summary>
    /// m_Joystick_script maps stick distance to a speed factor from this minimum up to 1, so 0.4
    /// gives the range 0.4 to 1.
    /// </summary>
    public static float f_player_min_fly_speed = 0.4f;
    /// <summary>
    /// This is how many seconds m_Joystick_script takes to decay the speed factor from the top
    /// value 1 back to the minimum; smaller factors decay in proportionally less time.
    /// </summary>
    public static float f_player_time_dump_fly_speed = 1.0f;
}
