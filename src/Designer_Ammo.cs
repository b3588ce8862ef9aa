/*
 * Collects the shot tuning for the player, allies, enemies and bosses in one inspector panel and
 * pushes it into the scene when asked. The designer edits the public fields, then ticks
 * b_LoadToBase. Update clears that flag and calls Init_AtStart, and because of the class attribute
 * this also happens in the editor. Init_AtStart first writes the chosen aircraft and level into
 * Global. It then looks up ammo entries by EAmmoType through m_Scene_manager.m_Ammo_manager and
 * sets their damage, flight speed and fire delay from the matching fields. Boss beams are not ammo
 * entries, so their damage, check delay and active-time range go straight onto the referenced
 * weapon and boss components.
 */
using UnityEngine;

//Субъект проектирования - ( Пули / Сила атаки )
////////Отвечает - Тулза по сбору (Пули / Сила атаки всех самолётов) в одном месте.

    [ExecuteInEditMode]
public class Designer_Ammo : MonoBehaviour {

    public bool Сохранить;       
    /// <summary>
    /// Inspector trigger. Ticking it makes the next Update call Init_AtStart once. Thanks to
    /// ExecuteInEditMode this works outside play mode too, where Unity calls Update after a change
    /// in the scene, such as ticking this box.
    /// </summary>
    public bool b_LoadToBase;       
    /// <summary>
    /// The player aircraft to select. Init_AtStart stores it in Global.player_current_aircraft.
    /// </summary>
    public EAircraftType Текущий_самолёт_игрока;
    /// <summary>
    /// The level to select. Init_AtStart stores it in Global.player_choosed_island, next to the
    /// aircraft.
    /// </summary>
    public ELevel Текущий_уровень;
    /// <summary>
    /// Gives access to the ammo manager that Init_AtStart queries for each GetAmmo lookup. It must
    /// be assigned before Init_AtStart runs. The two Global writes happen before its first use, so
    /// they are applied either way.
    /// </summary>
    public Scene_Manager m_Scene_manager;

    /// <summary>
    /// Player bullet tiers 1 to 4, each with damage, flight speed and fire delay, mapped to
    /// pl_ammo_1 to pl_ammo_4. Range only bounds the inspector slider: a value set from code or
    /// present in serialized data is not clamped, and Init_AtStart copies it as is. On an int field
    /// these float bounds give a whole-number slider, here from 1 to 10.
    /// </summary>
    [SerializeField][Range(1f,10f)]                         public int  Игрок_Пуля_1_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_1_Скорость_полёта =1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_1_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1f,10f)]                         public int  Игрок_Пуля_2_Повреждение = 2;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_2_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_2_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1f,10f)]                         public int  Игрок_Пуля_3_Повреждение = 3;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_3_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_3_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1f,10f)]                         public int  Игрок_Пуля_4_Повреждение = 4;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_4_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Пуля_4_Задержка_выстрела = 1f;
    
       
    /// <summary>
    /// The upgrade weapons UP1, UP2, UP3, UP4, UP6, UP9 and UP10 expose only a fire delay. Each is
    /// written to _fire_delay of the pl_Weapon entry with the same number. Their damage and speed
    /// are not set from this class.
    /// </summary>
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP1_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP2_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP3_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP4_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP6_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP9_Задержка_выстрела = 1f;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Оружие_UP10_Задержка_выстрела = 1f;   
    
    /// <summary>
    /// Ten player rocket types. Damage uses a 1 to 100 slider, wider than the bullets' 1 to 10, and
    /// speed and fire delay follow. Rocket 1 maps to pl_rocket1; the other rockets map to
    /// pl_rocket_N with an underscore.
    /// </summary>
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_1_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_1_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_1_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_2_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_2_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_2_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_3_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_3_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_3_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_4_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_4_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_4_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_5_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_5_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_5_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_6_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_6_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_6_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_7_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_7_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_7_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_8_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_8_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_8_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_9_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_9_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_9_Задержка_выстрела = 5f;
    
    [SerializeField][Range(1f,100f)]                        public int  Игрок_Ракета_10_Повреждение = 10;   
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_10_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Игрок_Ракета_10_Задержка_выстрела = 5f;

    /// <summary>
    /// One set of values shared by all allies, written to the single allias_1 entry.
    /// </summary>
    [SerializeField][Range(1f,100f)]                        public int Союзники_Повреждение = 5;   
    [SerializeField][Range(0.05f, 4f)]                      public float Союзники_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Союзники_Задержка_выстрела = 5f;


    /// <summary>
    /// Enemy shots, one group per enemy, each holding damage, flight speed and fire delay. Across
    /// these groups the upper bound of the damage slider runs from 10 up to 200 for Враг10_Гром.
    /// Враг1_Грач's values go to en_ammo1_Taran.
    /// </summary>
    [SerializeField][Range(1,10)]                           public int   Враг1_Грач_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг1_Грач_Скорость_полёта;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг1_Грач_Задержка_выстрела = 0.05f;
    
    
    /// <summary>
    /// Враг2_Пегас to Враг7_Омега each map to their own enN shot entry in Init_AtStart, e.g. this
    /// group to en_ammo2_1Shot.
    /// </summary>
    [SerializeField][Range(1,10)]                           public int   Враг2_Пегас_Повреждение = 2;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг2_Пегас_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг2_Пегас_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,20)]                           public int   Враг3_Сапсан_Повреждение = 3;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг3_Сапсан_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг3_Сапсан_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,20)]                           public int   Враг4_Эльф_Повреждение = 4;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг4_Эльф_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг4_Эльф_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,30)]                           public int   Враг5_Стрела_Повреждение = 5;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг5_Стрела_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг5_Стрела_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,30)]                           public int   Враг6_Шарик_Повреждение = 6;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг6_Шарик_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг6_Шарик_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,50)]                           public int   Враг7_Омега_Повреждение = 7;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг7_Омега_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг7_Омега_Задержка_выстрела = 1f;
    
    /// <summary>
    /// Омега's second shot, a missile, is tuned apart from its main shot and written to
    /// en_7_missile.
    /// </summary>
    [SerializeField][Range(1,50)]                           public int   Враг7_Омега_Ракета_Повреждение = 7;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг7_Омега_Ракета_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг7_Омега_Ракета_Задержка_выстрела = 1f;
    
    /// <summary>
    /// Викинг's values are written to en_ammo8_emi.
    /// </summary>
    [SerializeField][Range(1,50)]                           public int   Враг8_Викинг_Повреждение = 10;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг8_Викинг_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг8_Викинг_Задержка_выстрела = 1f;   
    
    /// <summary>
    /// Анаконда's own values drive the en_9_bomb entry. Its defaults, speed 0.5 and delay 2, differ
    /// from the 1 and 1 used by most groups here.
    /// </summary>
    [SerializeField][Range(1,100)]                          public int   Враг9_Анаконда_Повреждение = 20;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг9_Анаконда_Скорость_полёта = 0.5f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг9_Анаконда_Задержка_выстрела = 2f;
    
    /// <summary>
    /// Анаконда's drone is a separate group, written to en_ammo9_dron.
    /// </summary>
    [SerializeField][Range(1,50)]                           public int   Враг9_Дрон_Анаконда_Повреждение = 3;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг9_Дрон_Анаконда_Скорость_полёта;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг9_Дрон_Анаконда_Задержка_выстрела = 0.05f;
    
    /// <summary>
    /// Гром and its drone below map to en_10_grom and en_ammo10_dron respectively.
    /// </summary>
    [SerializeField][Range(1,200)]                          public int   Враг10_Гром_Повреждение = 10;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг10_Гром_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг10_Гром_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,50)]                           public int   Враг10_Дрон_Гром_Повреждение = 6;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг10_Дрон_Гром_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Враг10_Дрон_Гром_Задержка_выстрела = 1f;
    
    
    /// <summary>
    /// Boss shot tuning. Each of bosses 1 to 10 has a main entry boss_N_ammo. Bosses 6 and 7 add a
    /// missile entry, bosses 8 and 9 an ЭМИ entry, bosses 2, 3, 4, 5 and 10 a beam, and bosses 9
    /// and 10 a drone.
    /// </summary>
    [SerializeField][Range(1,100)]                          public int   Босс1_Актай_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс1_Актай_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс1_Актай_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,100)]                          public int   Босс2_Глория_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс2_Глория_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс2_Глория_Задержка_выстрела = 1f; 
    
    /// <summary>
    /// Beam settings have no flight speed. Damage and check delay go onto the beam component
    /// Босс2_Луч, not into the ammo manager.
    /// </summary>
    [SerializeField][Range(1,100)]                          public int   Босс2_Глория_Луч_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс2_Глория_Луч_Задержка_выстрела = 1f;
    /// <summary>
    /// Has no Range attribute, so both components can be set freely in the inspector. Init_AtStart
    /// assigns the whole Vector2 to v_WeaponWork_Range of the Boss2_Gloriya on the beam's parent
    /// object, without checks.
    /// </summary>
    [SerializeField]                                        public Vector2 Босс2_Глория_Луч_Время_Действия_Луча = new Vector2(1f,1f);

    
    [SerializeField][Range(1,100)]                          public int   Босс3_Касатка_Повреждение= 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс3_Касатка_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс3_Касатка_Задержка_выстрела = 1f;

    /// <summary>
    /// This damage and delay are applied to each element of Босс3_Лучи. The duration range below
    /// goes to Босс_3.
    /// </summary>
    [SerializeField][Range(1,100)]                          public int   Босс3_Касатка_Луч_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс3_Касатка_Луч_Задержка_выстрела = 1f;
    [SerializeField]                                        public Vector2 Босс3_Касатка_Луч_Время_Действия_Луча = new Vector2(1f,1f);

    
    [SerializeField][Range(1,200)]                            public int   Босс4_Громзилла_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс4_Громзилла_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс4_Громзилла_Задержка_выстрела = 1f;

    /// <summary>
    /// Applied to each element of Босс4_Лучи. The duration range goes to the Boss2_Gloriya on the
    /// parent of the first element.
    /// </summary>
    [SerializeField][Range(1,200)]                          public int   Босс4_Громзилла_Луч_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс4_Громзилла_Луч_Задержка_выстрела = 1f;
    [SerializeField]                                        public Vector2 Босс4_Громзилла_Луч_Время_Действия_Луча = new Vector2(1f,1f);
    
    [SerializeField][Range(1,200)]                          public int   Босс5_Апокалипсис_Повреждение= 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс5_Апокалипсис_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс5_Апокалипсис_Задержка_выстрела = 1f;

    /// <summary>
    /// Applied to each element of Босс5_Лучи. The duration range goes to Босс_5.
    /// </summary>
    [SerializeField][Range(1,200)]                          public int   Босс5_Апокалипсис_Луч_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс5_Апокалипсис_Луч_Задержка_выстрела = 1f;
    [SerializeField]                                        public Vector2 Босс5_Апокалипсис_Луч_Время_Действия_Луча = new Vector2(1f,1f);
    
    [SerializeField][Range(1,300)]                          public int   Босс6_Призрак_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс6_Призрак_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс6_Призрак_Задержка_выстрела = 1f;
    
    /// <summary>
    /// Призрак's missile is a second entry, boss_6_missile, with its own damage, speed and delay.
    /// </summary>
    [SerializeField][Range(1,300)]                          public int   Босс6_Призрак_Ракета_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс6_Призрак_Ракета_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс6_Призрак_Ракета_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,300)]                          public int   Босс7_Поработитель_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс7_Поработитель_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс7_Поработитель_Задержка_выстрела = 1f;
    
    /// <summary>
    /// Поработитель's missile likewise has its own entry, boss_7_missile.
    /// </summary>
    [SerializeField][Range(1,300)]                          public int   Босс7_Поработитель_Ракета_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс7_Поработитель_Ракета_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс7_Поработитель_Ракета_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,400)]                          public int   Босс8_Разрушитель_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс8_Разрушитель_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс8_Разрушитель_Задержка_выстрела = 1f;
    
    /// <summary>
    /// ЭМИ values go to boss_8_emi, separate from the main shot in boss_8_ammo.
    /// </summary>
    [SerializeField][Range(1,400)]                          public int   Босс8_Разрушитель_ЭМИ_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс8_Разрушитель_ЭМИ_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс8_Разрушитель_ЭМИ_Задержка_выстрела = 1f;
    
    [SerializeField][Range(1,500)]                          public int   Босс9_Похититель_Душ_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс9_Похититель_Душ_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс9_Похититель_Душ_Задержка_выстрела = 1f;
    
    /// <summary>
    /// ЭМИ values go to boss_9_emi, separate from the main shot in boss_9_ammo.
    /// </summary>
    [SerializeField][Range(1,500)]                          public int   Босс9_Похититель_Душ_ЭМИ_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс9_Похититель_Душ_ЭМИ_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс9_Похититель_Душ_ЭМИ_Задержка_выстрела = 1f;
    
                                                            /// <summary>
                                                            /// Scene references for the beam bosses, set in the
                                                            /// inspector. Boss 2 has a single beam, whose boss
                                                            /// component is reached through the beam's parent
                                                            /// transform.
                                                            /// </summary>
                                                            public Boss2_Weapon Босс2_Луч;
                                                            /// <summary>
                                                            /// Each element gets the same damage and check delay.
                                                            /// An empty array simply skips that loop.
                                                            /// </summary>
                                                            public Boss_3_Weapon[] Босс3_Лучи;
                                                            /// <summary>
                                                            /// Receives boss 3's beam duration range directly,
                                                            /// with no parent lookup.
                                                            /// </summary>
                                                            public Boss3_Kasatka Босс_3;
    
                                                            /// <summary>
                                                            /// Besides getting damage and delay in a loop,
                                                            /// element 0 is used to reach boss 4's Boss2_Gloriya.
                                                            /// The array therefore needs at least one element, or
                                                            /// indexing it throws.
                                                            /// </summary>
                                                            public Boss2_Weapon[] Босс4_Лучи;
                                                            
                                                            /// <summary>
                                                            /// Boss 5 reuses the Boss_3_Weapon and Boss3_Kasatka
                                                            /// types that boss 3 uses, with its own instances.
                                                            /// </summary>
                                                            public Boss_3_Weapon[] Босс5_Лучи;
                                                            public Boss3_Kasatka Босс_5;
    
    /// <summary>
    /// Boss 9's drone, written to boss_9_kamik_taran. The fields are declared as damage, delay,
    /// speed, but Init_AtStart assigns them by name, so the order is irrelevant.
    /// </summary>
    [SerializeField][Range(1,50)]                           public int   Дрон_Босс9_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Дрон_Босс9_Задержка_выстрела = 0.05f;
    [SerializeField][Range(0.05f, 4f)]                      public float Дрон_Босс9_Скорость_полёта;
    
    
    
    /// <summary>
    /// Boss 10 combines both patterns: a main shot in boss_10_ammo and a beam array, plus a drone
    /// below.
    /// </summary>
    [SerializeField][Range(1,500)]                          public int   Босс10_Король_Ужаса_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс10_Король_Ужаса_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс10_Король_Ужаса_Задержка_выстрела = 1f;

    [SerializeField][Range(1,500)]                          public int   Босс10_Король_Ужаса_Луч_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Босс10_Король_Ужаса_Луч_Задержка_выстрела = 1f;
    /// <summary>
    /// Assigned whole to v_WeaponWork_Range of Босс10; there is no Range attribute here either.
    /// </summary>
    [SerializeField]                                        public Vector2 Босс10_Король_Ужаса_Луч_Время_Действия_Луча = new Vector2(1f,1f);
                                                            /// <summary>
                                                            /// Boss 10's beams are of the Boss2_Weapon type, like
                                                            /// bosses 2 and 4. Each element gets the same damage
                                                            /// and delay.
                                                            /// </summary>
                                                            public Boss2_Weapon[] Босс10_Лучи;
                                                            /// <summary>
                                                            /// A direct Boss2_Gloriya reference, used instead of
                                                            /// the parent lookup applied for bosses 2 and 4.
                                                            /// </summary>
                                                            public Boss2_Gloriya Босс10;

    /// <summary>
    /// Boss 10's drone, written to boss_10_kamik_shot.
    /// </summary>
    [SerializeField][Range(1,50)]                           public int   Дрон_Босс10_Повреждение = 1;
    [SerializeField][Range(0.05f, 4f)]                      public float Дрон_Босс10_Скорость_полёта = 1f;
    [SerializeField][Range(0.05f, 4f)]                      public float Дрон_Босс10_Задержка_выстрела = 1f;
    
    /// <summary>
    /// Only damage is tuned for imba_Rocket. Its slider reaches 10000, the widest in the class.
    /// </summary>
    [SerializeField][Range(1,10000)]                        public int   Имба_Аирдроп_Повреждение = 1;

    public bool Загрузить;
    
    /// <summary>
    /// Unity creates components itself, and this constructor does no setup. A component's starting
    /// values are the field initializers, overwritten by whatever the scene or prefab serialized.
    /// </summary>
    public Designer_Ammo()
    {
    }
    
    
    
    
    /// <summary>
    /// Only watches the trigger. Edited values reach the game when b_LoadToBase is ticked or when
    /// Init_AtStart is called directly.
    /// </summary>
    void Update()
    {
        if (b_LoadToBase)
        {
            // Cleared before the call, so one tick runs the work once. If Init_AtStart throws
            // partway, the flag is already off and the failing call does not repeat each frame.
            b_LoadToBase = false;
            Init_AtStart();
        }
    }

    /// <summary>
    /// Pushes the inspector values into the scene in a fixed order: Global selections, player
    /// bullets, upgrade weapons, rockets, allies, enemies, bosses with their beams and drones, and
    /// last imba_Rocket. There is no rollback: if a lookup or reference fails, the writes before it
    /// stay applied and the later ones are skipped. Calling it again with unchanged fields writes
    /// the same values again.
    /// </summary>
    public void Init_AtStart()
        {
            // Written first, so the chosen aircraft and level land in Global even if an ammo write
            // below fails.
            Global.player_current_aircraft = Текущий_самолёт_игрока;
            Global.player_choosed_island = Текущий_уровень;

            // GetAmmo is called afresh for each assignment rather than cached, and each line
            // writes one field of the entry for that EAmmoType. For example, with
            // Игрок_Пуля_1_Повреждение at 3, pl_ammo_1's _damage is set to 3 here.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_1)._damage = Игрок_Пуля_1_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_2)._damage = Игрок_Пуля_2_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_3)._damage = Игрок_Пуля_3_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_4)._damage = Игрок_Пуля_4_Повреждение;

            // A second pass over the same four bullets sets flight speed, and a third sets fire
            // delay. For each bullet the result is the same as writing all three fields at once.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_1)._ammo_speed = Игрок_Пуля_1_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_2)._ammo_speed = Игрок_Пуля_2_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_3)._ammo_speed = Игрок_Пуля_3_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_4)._ammo_speed = Игрок_Пуля_4_Скорость_полёта;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_1)._fire_delay = Игрок_Пуля_1_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_2)._fire_delay = Игрок_Пуля_2_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_3)._fire_delay = Игрок_Пуля_3_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_4)._fire_delay = Игрок_Пуля_4_Задержка_выстрела;

            // Upgrade weapons get only a fire delay. Each UP number maps to the pl_Weapon entry
            // with the same number.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_1)._fire_delay = Игрок_Оружие_UP1_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_2)._fire_delay = Игрок_Оружие_UP2_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_3)._fire_delay = Игрок_Оружие_UP3_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_4)._fire_delay = Игрок_Оружие_UP4_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_6)._fire_delay = Игрок_Оружие_UP6_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_9)._fire_delay = Игрок_Оружие_UP9_Задержка_выстрела;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_Weapon_10)._fire_delay = Игрок_Оружие_UP10_Задержка_выстрела;

            // From here on, each entry gets damage, speed and delay on consecutive lines. Rocket 1
            // is looked up as pl_rocket1, without the underscore.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket1)._damage = Игрок_Ракета_1_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket1)._ammo_speed = Игрок_Ракета_1_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket1)._fire_delay = Игрок_Ракета_1_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_2)._damage = Игрок_Ракета_2_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_2)._ammo_speed = Игрок_Ракета_2_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_2)._fire_delay = Игрок_Ракета_2_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_3)._damage = Игрок_Ракета_3_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_3)._ammo_speed = Игрок_Ракета_3_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_3)._fire_delay = Игрок_Ракета_3_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_4)._damage = Игрок_Ракета_4_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_4)._ammo_speed = Игрок_Ракета_4_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_4)._fire_delay = Игрок_Ракета_4_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_5)._damage = Игрок_Ракета_5_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_5)._ammo_speed = Игрок_Ракета_5_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_5)._fire_delay = Игрок_Ракета_5_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_6)._damage = Игрок_Ракета_6_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_6)._ammo_speed = Игрок_Ракета_6_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_6)._fire_delay = Игрок_Ракета_6_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_7)._damage = Игрок_Ракета_7_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_7)._ammo_speed = Игрок_Ракета_7_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_7)._fire_delay = Игрок_Ракета_7_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_8)._damage = Игрок_Ракета_8_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_8)._ammo_speed = Игрок_Ракета_8_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_8)._fire_delay = Игрок_Ракета_8_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_9)._damage = Игрок_Ракета_9_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_9)._ammo_speed = Игрок_Ракета_9_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_9)._fire_delay = Игрок_Ракета_9_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_10)._damage = Игрок_Ракета_10_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_10)._ammo_speed = Игрок_Ракета_10_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.pl_rocket_10)._fire_delay = Игрок_Ракета_10_Задержка_выстрела;

            // All allies share the allias_1 entry.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.allias_1)._damage = Союзники_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.allias_1)._ammo_speed = Союзники_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.allias_1)._fire_delay = Союзники_Задержка_выстрела;

            // Enemy entries start here. Грач maps to en_ammo1_Taran, and enemies 2 to 7 map to
            // their numbered shot entries.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo1_Taran)._damage = Враг1_Грач_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo1_Taran)._ammo_speed = Враг1_Грач_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo1_Taran)._fire_delay = Враг1_Грач_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo2_1Shot)._damage = Враг2_Пегас_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo2_1Shot)._ammo_speed = Враг2_Пегас_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo2_1Shot)._fire_delay = Враг2_Пегас_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo3_1Shot)._damage = Враг3_Сапсан_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo3_1Shot)._ammo_speed = Враг3_Сапсан_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo3_1Shot)._fire_delay = Враг3_Сапсан_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo4_1shot)._damage = Враг4_Эльф_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo4_1shot)._ammo_speed = Враг4_Эльф_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo4_1shot)._fire_delay = Враг4_Эльф_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo5_1shot)._damage = Враг5_Стрела_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo5_1shot)._ammo_speed = Враг5_Стрела_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo5_1shot)._fire_delay = Враг5_Стрела_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo6_1shot)._damage = Враг6_Шарик_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo6_1shot)._ammo_speed = Враг6_Шарик_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo6_1shot)._fire_delay = Враг6_Шарик_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo7_1shot)._damage = Враг7_Омега_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo7_1shot)._ammo_speed = Враг7_Омега_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo7_1shot)._fire_delay = Враг7_Омега_Задержка_выстрела;

            // Омега's missile values go to the separate en_7_missile entry, after its main shot.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_7_missile)._damage = Враг7_Омега_Ракета_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_7_missile)._ammo_speed = Враг7_Омега_Ракета_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_7_missile)._fire_delay = Враг7_Омега_Ракета_Задержка_выстрела;
            
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo8_emi)._damage = Враг8_Викинг_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo8_emi)._ammo_speed = Враг8_Викинг_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo8_emi)._fire_delay = Враг8_Викинг_Задержка_выстрела;

            // Анаконда's values set en_9_bomb; its drone's values go to en_ammo9_dron next.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_9_bomb)._damage = Враг9_Анаконда_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_9_bomb)._ammo_speed = Враг9_Анаконда_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_9_bomb)._fire_delay = Враг9_Анаконда_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo9_dron)._damage = Враг9_Дрон_Анаконда_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo9_dron)._ammo_speed = Враг9_Дрон_Анаконда_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo9_dron)._fire_delay = Враг9_Дрон_Анаконда_Задержка_выстрела;
            
           // Гром's main shot and then its drone are written the same way.
           m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_10_grom)._damage = Враг10_Гром_Повреждение;
           m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_10_grom)._ammo_speed = Враг10_Гром_Скорость_полёта;
           m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_10_grom)._fire_delay = Враг10_Гром_Задержка_выстрела;
            
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo10_dron)._damage = Враг10_Дрон_Гром_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo10_dron)._ammo_speed = Враг10_Дрон_Гром_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo10_dron)._fire_delay = Враг10_Дрон_Гром_Задержка_выстрела;

            // Boss main shots start here with boss_1_ammo.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_1_ammo)._damage = Босс1_Актай_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_1_ammo)._ammo_speed = Босс1_Актай_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_1_ammo)._fire_delay = Босс1_Актай_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_2_ammo)._damage = Босс2_Глория_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_2_ammo)._ammo_speed = Босс2_Глория_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_2_ammo)._fire_delay = Босс2_Глория_Задержка_выстрела;
            
            // Boss 2's beam is configured on the beam component itself, not through the ammo
            // manager.
            Босс2_Луч.f_Damage = Босс2_Глория_Луч_Повреждение;
            Босс2_Луч.f_Check_time_Delay = Босс2_Глория_Луч_Задержка_выстрела;
            // The duration range lives on the boss, found as the Boss2_Gloriya component on the
            // beam's parent. Босс2_Луч must therefore be a child of the object carrying that
            // component.
            Босс2_Луч.transform.parent.GetComponent<Boss2_Gloriya>().v_WeaponWork_Range = Босс2_Глория_Луч_Время_Действия_Луча;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_3_ammo)._damage = Босс3_Касатка_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_3_ammo)._ammo_speed = Босс3_Касатка_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_3_ammo)._fire_delay = Босс3_Касатка_Задержка_выстрела;
            
            // Each beam in Босс3_Лучи gets the same damage and check delay. An empty array skips
            // the loop, and the range below is still written.
            for (int i = 0; i < Босс3_Лучи.Length; i++)
            {
                Босс3_Лучи[i].f_Damage = Босс3_Касатка_Луч_Повреждение;
                Босс3_Лучи[i].f_Check_time_Delay = Босс3_Касатка_Луч_Задержка_выстрела;
            }
            // Boss 3's duration range goes to the referenced Boss3_Kasatka rather than through a
            // parent lookup.
            Босс_3.v_WeaponWork_Range = Босс3_Касатка_Луч_Время_Действия_Луча;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_4_ammo)._damage = Босс4_Громзилла_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_4_ammo)._ammo_speed = Босс4_Громзилла_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_4_ammo)._fire_delay = Босс4_Громзилла_Задержка_выстрела;
            
            // Boss 4 reuses boss 2's beam type. Each element gets the same damage and delay.
            for (int i = 0; i < Босс4_Лучи.Length; i++)
            {
                Босс4_Лучи[i].f_Damage = Босс4_Громзилла_Луч_Повреждение;
                Босс4_Лучи[i].f_Check_time_Delay = Босс4_Громзилла_Луч_Задержка_выстрела;
            }
            // The range goes to the Boss2_Gloriya on the parent of beam 0. With an empty array
            // this line throws, and bosses 5 to 10 and imba_Rocket are left untouched.
            Босс4_Лучи[0].transform.parent.GetComponent<Boss2_Gloriya>().v_WeaponWork_Range = Босс4_Громзилла_Луч_Время_Действия_Луча;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_5_ammo)._damage = Босс5_Апокалипсис_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_5_ammo)._ammo_speed = Босс5_Апокалипсис_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_5_ammo)._fire_delay = Босс5_Апокалипсис_Задержка_выстрела;
            
            // Boss 5 follows boss 3's pattern, with its own beams and Boss3_Kasatka Босс_5.
            for (int i = 0; i < Босс5_Лучи.Length; i++)
            {
                Босс5_Лучи[i].f_Damage = Босс5_Апокалипсис_Луч_Повреждение;
                Босс5_Лучи[i].f_Check_time_Delay = Босс5_Апокалипсис_Луч_Задержка_выстрела;
            }
            Босс_5.v_WeaponWork_Range = Босс5_Апокалипсис_Луч_Время_Действия_Луча;

            // Boss 6 has two entries: the main shot here and the missile right after.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_ammo)._damage = Босс6_Призрак_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_ammo)._ammo_speed = Босс6_Призрак_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_ammo)._fire_delay = Босс6_Призрак_Задержка_выстрела;
            
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_missile)._damage = Босс6_Призрак_Ракета_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_missile)._ammo_speed = Босс6_Призрак_Ракета_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_6_missile)._fire_delay = Босс6_Призрак_Ракета_Задержка_выстрела;

            // Boss 7 likewise writes the main shot, then its missile in boss_7_missile.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_ammo)._damage = Босс7_Поработитель_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_ammo)._ammo_speed = Босс7_Поработитель_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_ammo)._fire_delay = Босс7_Поработитель_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_missile)._damage = Босс7_Поработитель_Ракета_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_missile)._ammo_speed = Босс7_Поработитель_Ракета_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_7_missile)._fire_delay = Босс7_Поработитель_Ракета_Задержка_выстрела;

            // Boss 8 writes the main shot, then ЭМИ in boss_8_emi.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_ammo)._damage = Босс8_Разрушитель_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_ammo)._ammo_speed = Босс8_Разрушитель_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_ammo)._fire_delay = Босс8_Разрушитель_Задержка_выстрела;
            
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_emi)._damage = Босс8_Разрушитель_ЭМИ_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_emi)._ammo_speed = Босс8_Разрушитель_ЭМИ_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_8_emi)._fire_delay = Босс8_Разрушитель_ЭМИ_Задержка_выстрела;

            // Boss 9 writes the main shot, then ЭМИ, then its drone.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_ammo)._damage = Босс9_Похититель_Душ_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_ammo)._ammo_speed = Босс9_Похититель_Душ_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_ammo)._fire_delay = Босс9_Похититель_Душ_Задержка_выстрела;

            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_emi)._damage = Босс9_Похититель_Душ_ЭМИ_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_emi)._ammo_speed = Босс9_Похититель_Душ_ЭМИ_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_emi)._fire_delay = Босс9_Похититель_Душ_ЭМИ_Задержка_выстрела;
            
            // Boss 9's drone values go to boss_9_kamik_taran.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_kamik_taran)._damage = Дрон_Босс9_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_kamik_taran)._ammo_speed = Дрон_Босс9_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_9_kamik_taran)._fire_delay = Дрон_Босс9_Задержка_выстрела;

            
            // Boss 10's main shot comes first, then its beams and its drone.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_ammo)._damage = Босс10_Король_Ужаса_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_ammo)._ammo_speed = Босс10_Король_Ужаса_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_ammo)._fire_delay = Босс10_Король_Ужаса_Задержка_выстрела;
            
            // Boss 10's beams are Boss2_Weapon, like those of bosses 2 and 4. The range, however,
            // goes to the directly referenced Босс10 instead of a parent lookup.
            for (int i = 0; i < Босс10_Лучи.Length; i++)
            {
                Босс10_Лучи[i].f_Damage = Босс10_Король_Ужаса_Луч_Повреждение;
                Босс10_Лучи[i].f_Check_time_Delay = Босс10_Король_Ужаса_Луч_Задержка_выстрела;
            }
            Босс10.v_WeaponWork_Range = Босс10_Король_Ужаса_Луч_Время_Действия_Луча;
            
            // Boss 10's drone values go to boss_10_kamik_shot.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_kamik_shot)._damage = Дрон_Босс10_Повреждение;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_kamik_shot)._ammo_speed = Дрон_Босс10_Скорость_полёта;
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.boss_10_kamik_shot)._fire_delay = Дрон_Босс10_Задержка_выстрела;
            
            // The last step sets only damage for imba_Rocket. Its speed and delay are not written
            // from this class.
            m_Scene_manager.m_Ammo_manager.GetAmmo(EAmmoType.imba_Rocket)._damage = Имба_Аирдроп_Повреждение;
        }
}
