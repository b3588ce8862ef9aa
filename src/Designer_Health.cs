/*
 * Holds inspector-tunable balance values for the player and for each enemy and boss type, and
 * copies them into the scene's managers. Init_AtStart writes two after-death times into the player
 * character manager. For each of 24 enemy types it also writes a health value into _Health, a
 * speed into _FlySpeed and a CCoinRandom into _Coins, on the record that GetEnemyInfo returns for
 * that EEnemyType. Because the class runs in edit mode, ticking b_LoadToBase in the inspector
 * pushes the current values into the scene once without entering play mode.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity call Update in the editor as well, which is what lets the
/// b_LoadToBase toggle work outside play mode.
/// </summary>
[ExecuteInEditMode]
public class Designer_Health : MonoBehaviour
{
    /// <summary>
    /// Acts as a one-shot inspector button: Update sees it true, clears it and runs Init_AtStart on
    /// that same frame.
    /// </summary>
    public bool b_LoadToBase = false;
    /// <summary>
    /// Must be assigned before Init_AtStart runs. The method reaches through it to
    /// m_Player_Char_Manager and m_Enemy_manager with no null checks, so a missing reference throws
    /// at the first assignment.
    /// </summary>
    public Scene_Manager m_Scene_manager;
    //------------------------------ Игрок-------------------------------------
    [Range(1.0f, 5.0f)]
    public float Игрок_Время_После_смерти_неуправляемое = 2.0f;
    /// <summary>
    /// The Range attributes only bound the inspector sliders, here 1 to 5 seconds; values set from
    /// code are not clamped by them. This field goes to m_Player_AfterDeath_Fly_Controlled, and the
    /// one above it goes to m_Player_AfterDeath_Fly.
    /// </summary>
    [Range(1.0f, 5.0f)]
    public float Игрок_Время_Посоле_смерти_управляемое = 3.0f;

    //------------------------------ Обычные враги -------------------------------------
    [Range(1, 100)]
    public int Враг1_Грач_жизни = 2;
    /// <summary>
    /// Every speed slider in this class spans 0.1 to 3, and the value is copied unchanged into
    /// _FlySpeed. This one defaults to 0.75, while every other type defaults to 0.5.
    /// </summary>
    [Range(0.1f, 3)]
    public float Враг1_Грач_скорость = 0.75f;
    /// <summary>
    /// Each type has its own CCoinRandom field, built with the default constructor, which
    /// Init_AtStart assigns to that type's _Coins.
    /// </summary>
    public CCoinRandom Враг1_Грач_монетки = new CCoinRandom();

    /// <summary>
    /// Health sliders widen with the enemy number, from 1 to 100 for enemy_1_Grach up to 10 to 800
    /// for enemy_10_Grom. The default is what Init_AtStart copies when the inspector value is left
    /// alone.
    /// </summary>
    [Range(1, 200)]
    public int Враг2_Пегас_жизни = 3;
    [Range(0.1f, 3)]
    public float Враг2_Пегас_скорость = 0.5f;
    public CCoinRandom Враг2_Пегас_монетки = new CCoinRandom();

    [Range(1, 200)]
    public int Враг3_Сапсан_жизни = 4;
    [Range(0.1f, 3)]
    public float Враг3_Сапсан_скорость = 0.5f;
    public CCoinRandom Враг3_Сапсан_монетки = new CCoinRandom();

    [Range(1, 300)]
    public int Враг4_Эльф_жизни = 6;
    [Range(0.1f, 3)]
    public float Враг4_Эльф_скорость = 0.5f;
    public CCoinRandom Враг4_Эльф_монетки = new CCoinRandom();

    [Range(1, 300)]
    public int Враг5_Стрела_жизни = 8;
    [Range(0.1f, 3)]
    public float Враг5_Стрела_скорость = 0.5f;
    public CCoinRandom Враг5_Стрела_монетки = new CCoinRandom();

    [Range(1, 400)]
    public int Враг6_Шарик_жизни = 10;
    [Range(0.1f, 3)]
    public float Враг6_Шарик_скорость = 0.5f;
    public CCoinRandom Враг6_Шарик_монетки = new CCoinRandom();

    [Range(1, 400)]
    public int Враг7_Омега_жизни = 12;
    [Range(0.1f, 3)]
    public float Враг7_Омега_скорость = 0.5f;
    public CCoinRandom Враг7_Омега_монетки = new CCoinRandom();

    [Range(1, 500)]
    public int Враг8_Викинг_жизни = 14;
    [Range(0.1f, 3)]
    public float Враг8_Викинг_скорость = 0.5f;
    public CCoinRandom Враг8_Викинг_монетки = new CCoinRandom();

    /// <summary>
    /// Unlike the regular enemies before it, this health slider starts at 10, and its default of 30
    /// is more than twice the highest earlier default of 14.
    /// </summary>
    [Range(10, 600)]
    public int Враг9_Анаконда_жизни = 30;
    [Range(0.1f, 3)]
    public float Враг9_Анаконда_скорость = 0.5f;
    public CCoinRandom Враг9_Анаконда_монетки = new CCoinRandom();
    /// <summary>
    /// These three fields belong to a separate enemy type, enemy_9_dron, which has its own smaller
    /// health range of 1 to 35.
    /// </summary>
    [Range(1, 35)]
    public int Дрон_Анаконда_жизни = 3;
    [Range(0.1f, 3)]
    public float Дрон_Анаконда_скорость = 0.5f;
    public CCoinRandom Дрон_Анаконда_монетки = new CCoinRandom();

    [Range(10, 800)]
    public int Враг10_Гром_жизни = 50;
    [Range(0.1f, 3)]
    public float Враг10_Гром_скорость = 0.5f;
    public CCoinRandom Враг10_Гром_монетки = new CCoinRandom();
    /// <summary>
    /// Like the drone after enemy 9, this trio maps to its own type, enemy_10_dron, with health
    /// capped at 35 by the slider.
    /// </summary>
    [Range(1, 35)]
    public int Дрон_Гром_жизни = 6;
    [Range(0.1f, 3)]
    public float Дрон_Гром_скорость = 0.5f;
    public CCoinRandom Дрон_Гром_монетки = new CCoinRandom();

    //------------------------------ Боссы -------------------------------------
    [Range(1, 500)]
    public int Босс1_Актай_жизни = 30;
    /// <summary>
    /// Boss speeds use the same 0.1 to 3 range as regular enemies. Boss health sliders start at 1,
    /// with upper bounds rising from 500 to 5000 across the ten bosses.
    /// </summary>
    [Range(0.1f, 3)]
    public float Босс1_Актай_скорость = 0.5f;
    public CCoinRandom Босс1_Актай_монетки = new CCoinRandom();

    [Range(1, 500)]
    public int Босс2_Глория_жизни = 50;
    [Range(0.1f, 3)]
    public float Босс2_Глория_скорость = 0.5f;
    public CCoinRandom Босс2_Глория_монетки = new CCoinRandom();

    [Range(1, 500)]
    public int Босс3_Касатка_жизни = 100;
    [Range(0.1f, 3)]
    public float Босс3_Касатка_скорость = 0.5f;
    public CCoinRandom Босс3_Касатка_монетки = new CCoinRandom();

    [Range(1, 500)]
    public int Босс4_Громзилла_жизни = 150;
    [Range(0.1f, 3)]
    public float Босс4_Громзилла_скорость = 0.5f;
    public CCoinRandom Босс4_Громзилла_монетки = new CCoinRandom();

    [Range(1, 500)]
    public int Босс5_Апокалипсис_жизни = 200;
    [Range(0.1f, 3)]
    public float Босс5_Апокалипсис_скорость = 0.5f;
    public CCoinRandom Босс5_Апокалипсис_монетки = new CCoinRandom();

    [Range(1, 1000)]
    public int Босс6_Призрак_жизни = 300;
    [Range(0.1f, 3)]
    public float Босс6_Призрак_скорость = 0.5f;
    public CCoinRandom Босс6_Призрак_монетки = new CCoinRandom();

    /// <summary>
    /// Boss6 and Boss7 share both the 1 to 1000 health range and the default of 300.
    /// </summary>
    [Range(1, 1000)]
    public int Босс7_Поработитель_жизни = 300;
    [Range(0.1f, 3)]
    public float Босс7_Поработитель_скорость = 0.5f;
    public CCoinRandom Босс7_Поработитель_монетки = new CCoinRandom();

    [Range(1, 2000)]
    public int Босс8_Разрушитель_жизни = 500;
    [Range(0.1f, 3)]
    public float Босс8_Разрушитель_скорость = 0.5f;
    public CCoinRandom Босс8_Разрушитель_монетки = new CCoinRandom();

    [Range(1, 3000)]
    public int Босс9_Похититель_жизни = 800;
    [Range(0.1f, 3)]
    public float Босс9_Похититель_скорость = 0.5f;
    public CCoinRandom Босс9_Похититель_монетки = new CCoinRandom();
    /// <summary>
    /// The Дрон_Босс9_камикадзе fields feed the boss_9_enemy_Kamikadze type, which has its own
    /// health range of 1 to 100, separate from Boss_9.
    /// </summary>
    [Range(1, 100)]
    public int Дрон_Босс9_камикадзе_жизни = 20;
    [Range(0.1f, 3)]
    public float Дрон_Босс9_камикадзе_скорость = 0.5f;
    public CCoinRandom Дрон_Босс9_камикадзе_монетки = new CCoinRandom();

    [Range(1, 5000)]
    public int Босс10_Король_Ужаса_жизни = 800;
    [Range(0.1f, 3)]
    public float Босс10_Король_Ужаса_скорость = 0.5f;
    public CCoinRandom Босс10_Король_Ужаса_монетки = new CCoinRandom();
    /// <summary>
    /// Same pattern for boss_10_enemy_Kamikadze, kept separate from Boss_10.
    /// </summary>
    [Range(1, 100)]
    public int Дрон_Босс10_камикадзе_жизни = 20;
    [Range(0.1f, 3)]
    public float Дрон_Босс10_камикадзе_скорость = 0.5f;
    public CCoinRandom Дрон_Босс10_камикадзе_монетки = new CCoinRandom();

    /// <summary>
    /// Runs in play mode and, because of ExecuteInEditMode, in the editor too; it does nothing
    /// until b_LoadToBase is set.
    /// </summary>
    void Update()
    {
        if (b_LoadToBase)
        {
            // The flag is cleared before the call, so if Init_AtStart throws (for example on an
            // unassigned m_Scene_manager), the flag stays off and the call is not repeated on
            // later frames.
            b_LoadToBase = false;
            Init_AtStart();
        }
    }

    /// <summary>
    /// Writes every value in this class into the scene's managers and returns nothing. GetEnemyInfo
    /// is called three times per type, once for each field set, so all three values land on
    /// whatever record it returns for that EEnemyType.
    /// </summary>
    public void Init_AtStart()
    {
        // Player
        m_Scene_manager.m_Player_Char_Manager.m_Player_AfterDeath_Fly = Игрок_Время_После_смерти_неуправляемое;
        m_Scene_manager.m_Player_Char_Manager.m_Player_AfterDeath_Fly_Controlled = Игрок_Время_Посоле_смерти_управляемое;

        // Врги
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._Health = Враг1_Грач_жизни;
        // Each block pairs one EEnemyType with the three fields of the same-numbered enemy. For
        // example, with defaults left unchanged, enemy_1_Grach gets _Health 2, _FlySpeed 0.75 and
        // the Враг1_Грач_монетки object.
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._FlySpeed = Враг1_Грач_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._Coins = Враг1_Грач_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_2_Pegas)._Health = Враг2_Пегас_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_2_Pegas)._FlySpeed = Враг2_Пегас_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_2_Pegas)._Coins = Враг2_Пегас_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_3_Sapsan)._Health = Враг3_Сапсан_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_3_Sapsan)._FlySpeed = Враг3_Сапсан_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_3_Sapsan)._Coins = Враг3_Сапсан_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_4_Elf)._Health = Враг4_Эльф_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_4_Elf)._FlySpeed = Враг4_Эльф_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_4_Elf)._Coins = Враг4_Эльф_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_5_Arrow)._Health = Враг5_Стрела_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_5_Arrow)._FlySpeed = Враг5_Стрела_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_5_Arrow)._Coins = Враг5_Стрела_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_6_Ball)._Health = Враг6_Шарик_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_6_Ball)._FlySpeed = Враг6_Шарик_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_6_Ball)._Coins = Враг6_Шарик_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_7_Omega)._Health = Враг7_Омега_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_7_Omega)._FlySpeed = Враг7_Омега_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_7_Omega)._Coins = Враг7_Омега_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_8_Viking)._Health = Враг8_Викинг_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_8_Viking)._FlySpeed = Враг8_Викинг_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_8_Viking)._Coins = Враг8_Викинг_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_Anakonda)._Health = Враг9_Анаконда_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_Anakonda)._FlySpeed = Враг9_Анаконда_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_Anakonda)._Coins = Враг9_Анаконда_монетки;

        // enemy_9_dron is a type of its own, so it takes the Дрон_Анаконда fields rather than the
        // enemy_9_Anakonda ones.
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._Health = Дрон_Анаконда_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._FlySpeed = Дрон_Анаконда_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._Coins = Дрон_Анаконда_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_Grom)._Health = Враг10_Гром_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_Grom)._FlySpeed = Враг10_Гром_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_Grom)._Coins = Враг10_Гром_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_dron)._Health = Дрон_Гром_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_dron)._FlySpeed = Дрон_Гром_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_10_dron)._Coins = Дрон_Гром_монетки;

        // Боссы
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_1_Aktai)._Health = Босс1_Актай_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_1_Aktai)._FlySpeed = Босс1_Актай_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_1_Aktai)._Coins = Босс1_Актай_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_2_Gloriya)._Health = Босс2_Глория_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_2_Gloriya)._FlySpeed = Босс2_Глория_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_2_Gloriya)._Coins = Босс2_Глория_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_3_Kasatka)._Health = Босс3_Касатка_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_3_Kasatka)._FlySpeed = Босс3_Касатка_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_3_Kasatka)._Coins = Босс3_Касатка_монетки;

        // From Boss_4 on, the enum names carry only a number, so the pairing with the Босс fields
        // rests on the matching number in each field name. Adding a type means adding a field trio
        // above and a block like this here.
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_4)._Health = Босс4_Громзилла_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_4)._FlySpeed = Босс4_Громзилла_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_4)._Coins = Босс4_Громзилла_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_5)._Health = Босс5_Апокалипсис_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_5)._FlySpeed = Босс5_Апокалипсис_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_5)._Coins = Босс5_Апокалипсис_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_6)._Health = Босс6_Призрак_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_6)._FlySpeed = Босс6_Призрак_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_6)._Coins = Босс6_Призрак_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_7)._Health = Босс7_Поработитель_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_7)._FlySpeed = Босс7_Поработитель_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_7)._Coins = Босс7_Поработитель_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_8)._Health = Босс8_Разрушитель_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_8)._FlySpeed = Босс8_Разрушитель_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_8)._Coins = Босс8_Разрушитель_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_9)._Health = Босс9_Похититель_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_9)._FlySpeed = Босс9_Похититель_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_9)._Coins = Босс9_Похититель_монетки;

        // The kamikaze types are set right after their boss but as separate EEnemyType entries, so
        // a boss and its kamikaze can be tuned independently.
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_9_enemy_Kamikadze)._Health = Дрон_Босс9_камикадзе_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_9_enemy_Kamikadze)._FlySpeed = Дрон_Босс9_камикадзе_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_9_enemy_Kamikadze)._Coins = Дрон_Босс9_камикадзе_монетки;

        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_10)._Health = Босс10_Король_Ужаса_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_10)._FlySpeed = Босс10_Король_Ужаса_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.Boss_10)._Coins = Босс10_Король_Ужаса_монетки;

        // This is the last of the 24 types; any EEnemyType not listed in this method keeps
        // whatever values its record already had.
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_10_enemy_Kamikadze)._Health = Дрон_Босс10_камикадзе_жизни;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_10_enemy_Kamikadze)._FlySpeed = Дрон_Босс10_камикадзе_скорость;
        m_Scene_manager.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_10_enemy_Kamikadze)._Coins = Дрон_Босс10_камикадзе_монетки;        
    }
}
