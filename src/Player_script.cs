/*
 * Flies the player aircraft in a 2D scene. Each frame it moves the aircraft forward along its
 * local up axis and turns it toward a heading vector, v_Current_speed. Drag gestures set that
 * heading; after five seconds without touch, a wandering autopilot point sets it instead. Border
 * rectangles, built from a map sprite or from the boss-fight anchors, bend the heading back when
 * the aircraft leaves them. Timers fire guns and rockets at the nearest enemy in range, and
 * LateUpdate makes the camera follow. Calls run Init once, then Init_AtStart to reset and
 * Initilization to launch; damage can lead to Killed, whose coroutines either respawn the aircraft
 * through PlayerRestart or hand off when no hearts remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the Init, Init_AtStart and Initilization hooks of TouchReceiver, and takes steering
/// input through OnGestured and SpeedKoef.
/// </summary>
public class Player_script : TouchReceiver
{
    public EAircraftType m_AirType;

    public Camera m_Camera;
    Transform m_Camera_tr;
    /// <summary>
    /// Per-second factor for the camera follow lerp in LateUpdate. ICameraSpeed ramps it between 0
    /// and f_Camera_speedMax, so at 0 the camera holds still.
    /// </summary>
    private float f_Camera_speed = 10;
    private float f_Camera_speedMax = 10;

    /// <summary>
    /// World bounds of this sprite define the play area. If it is unassigned, CalculateBounds
    /// returns early and every range rectangle keeps its default value.
    /// </summary>
    [SerializeField] SpriteRenderer boundsMap = default;

    public HealthBarMini m_HealthMinibar;
    public SinColorBlinkers m_Blinker;
    public Player_Coins_Detector m_Coin_Detector;

    public Transform[] m_Fire_Points;
    public Transform[] m_Rocket_Points;

    public EExplosion m_Die_Explosion;
    public bool b_Player_vulnerable = true;
    /// <summary>
    /// x is the number of death explosions, truncated to int; y is the seconds between them. The
    /// default gives 3 explosions 0.5 s apart.
    /// </summary>
    public Vector2 v_Explosions_count = new Vector2(3, 0.5f);
    public bool b_Killed = false;
    Vector3 v_Killed_Pos;

    /// <summary>
    /// Each weapon timer restarts with the ammo's fire delay divided by main_FireSpeed. For
    /// example, a delay of 0.5 with fire speed 2 gives a shot every 0.25 s.
    /// </summary>
    CTimer t_Shoot1Delay = new CTimer();
    CTimer t_Shoot2Delay = new CTimer();
    CTimer t_RocketDelay = new CTimer();

    /// <summary>
    /// The largest distance, in world units, at which FindEnemy accepts a target.
    /// </summary>
    public float f_Min_Enemy_Range = 2;

    /// <summary>
    /// True while the last border check found the aircraft outside the active rectangle. It lowers
    /// the target speed factor to 0.75 and slows autopilot turning.
    /// </summary>
    bool b_outdoor = false;

    public ESound main_Ammos_sound;
    public CAmmoPoints main_Ammos;
    float main_FireSpeed;
    public EAmmoType main_Rocket;
    public int main_Armor = 1000;
    /// <summary>
    /// Armor right after LoadDefault. Damaged uses it as the upper clamp and as the denominator of
    /// the health bar fraction.
    /// </summary>
    int i_default_Armor;
    public float main_Fly_Speed = 2;

    [HideInInspector] public bool b_autopilot = false;
    /// <summary>
    /// True while the INotPress countdown is running, so gestures know to stop it.
    /// </summary>
    bool b_INotPress = false;
    Vector2 v_autopilot_point;
    /// <summary>
    /// Heading the aircraft turns toward. Normal flight always moves along transf.up, so this
    /// vector only sets the target rotation; only the killed drift in Update moves the aircraft
    /// along it directly.
    /// </summary>
    Vector2 v_Current_speed;

    /// <summary>
    /// Speed multiplier supplied by gestures. Init_AtStart resets it to
    /// Global.f_player_min_fly_speed.
    /// </summary>
    float f_Koef_fly_speed;
    /// <summary>
    /// Eased toward target_offset_fly_speed each frame. Update recomputes the target every frame: 1
    /// under manual control, 0.75 outside the border, 0.5 on autopilot (twice
    /// offset_fly_speed_slowed).
    /// </summary>
    float offset_fly_speed = 1f;
    float target_offset_fly_speed = 1f;
    float offset_fly_speed_slowed = 0.25f;

    [HideInInspector] public Rect rect_Camera_range;    // The rectangle your camera's position must stay within.  
    /// <summary>
    /// The map bounds with each coordinate scaled by 0.95. In this class it is only drawn as a
    /// gizmo.
    /// </summary>
    [HideInInspector] public Rect rect_Screen_range;
    /// <summary>
    /// The map bounds inset by 0.2 on every side. Update steers against it and Killed clamps the
    /// death position into it. Like the other rectangles here, x and y hold the minimum corner
    /// while width and height hold the maximum x and y, not sizes.
    /// </summary>
    Rect rect_Border_range;
    Vector2 v_last_touch;
    Vector2 v_last_dir;

    /// <summary>
    /// Drag averaging covers up to five samples, because OnGestured adds the newest sample and
    /// averages before it drops the oldest one past this count.
    /// </summary>
    int i_touch_count_max = 4;
    List<Vector2> m_touch_pos = new List<Vector2>();
    /// <summary>
    /// LoadDefault overwrites this with 5 + 4 × speed level, so level 2 gives 13.
    /// </summary>
    public float f_speed_rotation = 20;

    /// <summary>
    /// The one shared target. Both guns aim at it, and rockets fire only while it exists.
    /// </summary>
    Enemy_base m_Enemy;

    int i_touch_count = 0;
    /// <summary>
    /// Must run before anything reads m_Camera_tr (LateUpdate, BossMode) or m_ps_after_main
    /// (Paused).
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_Camera_tr = m_Camera.transform;
        m_ps_after_main = m_ps_after_smoke.main;
        m_Blinker.Init();
        CalculateBounds();
    }

    /// <summary>
    /// Puts the aircraft back into its pre-flight state with the heading pointing up. It leaves
    /// m_enabled and b_Killed false, so Update does nothing until Initilization enables flight.
    /// </summary>
    public override void Init_AtStart()
    {
        // Seeds LateUpdate's running average with a real frame delta instead of zero.
        dt = Time.deltaTime;
        m_Blinker.Init_AtStart();
        StopAllCoroutines();
        b_INotPress = false;
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            m_Blinker.m_render[i].enabled = true;
        }
        LoadDefault();
        transf.rotation = Quaternion.Euler(Global.player_Start_direction);
        v_Current_speed = new Vector2(0, 0.25f);
        f_Koef_fly_speed = Global.f_player_min_fly_speed;
        q_target_rotation = transf.rotation;
        m_enabled = false;
        m_Enemy = null;
        b_Killed = false;
        b_paused = false;
        b_Player_vulnerable = true;
        // Restores the normal-flight value; Killed and IPlayerRestart raise it to 10000.
        m_Blinker.i_disableBlinkCounter = 1;
        m_ps_after_smoke.Stop();
        // Spawns a fresh health bar on each start; SetDefaultPosition also spawns one on respawn.
        m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
        m_touch_pos.Clear();
    }

    /// <summary>
    /// Looks up every stat in a per-level table at the player's current upgrade level, capped at
    /// this aircraft's maximum for that stat. For example, fire power level 5 on an aircraft whose
    /// max is 3 reads index 3. It arms only the timers whose ammo is not none.
    /// </summary>
    public void LoadDefault()
    {
        transf.position = Global.player_Start_position;
        // tPos is kept in step with the transform because BossMode and LateUpdate read it before
        // the next Update refreshes it.
        tPos = transf.position;
        main_Ammos = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Ammos_for_Level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._firePowerCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._FirePowerMax)];
        main_FireSpeed = Scene_Manager.insta.m_Player_Char_Manager.m_Player_FireSpeed_for_level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._fireSpeedCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._FireSpeedMax)];
        // Slot 0 drives the main gun. Slot 1, when the array has one, drives the secondary timer.
        if (main_Ammos.m_Ammo_points[0] != EAmmoType.none)
        {
            t_Shoot1Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[0])._fire_delay / main_FireSpeed);
        }
        if (main_Ammos.m_Ammo_points.Length > 1 && main_Ammos.m_Ammo_points[1] != EAmmoType.none)
        {
            t_Shoot2Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[1])._fire_delay / main_FireSpeed);
        }
        main_Armor = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Armor_for_level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._ArmorCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._ArmorMax)];
        i_default_Armor = main_Armor;
        m_Coin_Detector.Complite(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Magnet_for_level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._MagnetCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._MagnetMax)]);
        main_Fly_Speed = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Speed_for_level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._SpeedMax)];
        // Turn rate grows with the capped speed level: level 0 gives 5 and level 3 gives 17.
        f_speed_rotation = 5 + 4 * Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._SpeedCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._SpeedMax);
        main_Rocket = Scene_Manager.insta.m_Player_Char_Manager.m_Player_Rocket_for_Level[Mathf.Min(Scene_Manager.insta.m_Player_Char_Manager.m_Player_Current._RocketCurrent, Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._RocketMax)];
        if (main_Rocket != EAmmoType.none)
        {
            t_RocketDelay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Rocket)._fire_delay / main_FireSpeed);
        }
        offset_fly_speed = 1f;
        target_offset_fly_speed = 1f;
        b_autopilot = false;
    }

    /// <summary>
    /// Launches flight: it leaves boss mode and enables Update. It starts the smoke and engine
    /// loop, sets the heart count from the aircraft info, begins the five-second autopilot
    /// countdown and ramps the camera follow speed up from zero.
    /// </summary>
    public override void Initilization()
    {
        Obj.SetActive(true);
        BossMode(false, false);

        m_ps_after_smoke.Play();
        b_touch_init = false;
        m_enabled = true;
        SoundManager.insta.PlaySoundLoop(m_fly_sound);
        Scene_Manager.insta.m_Heart_progress_bar.SetHearts(Aircrafts_manager.insta.GetAircraftInfo(m_AirType)._Hearts);
        StartCoroutine("INotPress");
        StartCoroutine("ICameraSpeed", true);
    }

    /// <summary>
    /// The camera rectangle holds the positions where the whole orthographic view stays inside the
    /// map: map min plus half the view, and map max minus half the view. For example, a map from
    /// -10 to 10 with a view 6 wide gives camera x from -7 to 7.
    /// </summary>
    public void CalculateBounds()
    {
        if(boundsMap == null) { return; }

        Bounds cameraBounds = Camera2DBounds();
        min = cameraBounds.max + boundsMap.bounds.min;
        max = cameraBounds.min + boundsMap.bounds.max;

        rect_Camera_range = new Rect(min.x, min.y, max.x, max.y);
        float koef = 0.95f;
        // The 0.95 factor scales coordinates toward the world origin, so it shrinks the area only
        // when the map straddles the origin.
        rect_Screen_range = new Rect(boundsMap.bounds.min.x * koef, boundsMap.bounds.min.y * koef, boundsMap.bounds.max.x * koef,boundsMap.bounds.max.y * koef);
        rect_Border_range = new Rect(boundsMap.bounds.min.x + 0.2f, boundsMap.bounds.min.y + 0.2f, boundsMap.bounds.max.x - 0.2f, boundsMap.bounds.max.y - 0.2f);
    }

    Vector3 min, max;

    /// <summary>
    /// Builds a box centred on the origin, orthographicSize × 2 tall and that height × aspect wide.
    /// Its max is therefore +half the view and its min -half. For example, size 5 with aspect
    /// 0.5625 gives 10 by 5.625.
    /// </summary>
    Bounds Camera2DBounds()
    {
        float outerHeight = m_Camera.orthographicSize * 2;
        return new UnityEngine.Bounds(Vector3.zero, new Vector3(outerHeight * m_Camera.aspect, outerHeight, 0f));
    }

    Quaternion q_target_rotation;

    bool b_Boss_fight = false;
    Rect rect_Border_range_Boss;
    [HideInInspector] public bool b_paused;
    /// <summary>
    /// With value true it builds the boss rectangle: x between the left and right anchors inset by
    /// 0.05, y from 0.9 below to 0.2 above the camera. If the aircraft is outside, the heading is
    /// bent back in. With false it only clears the flag and keeps the old rectangle. The autopilot
    /// retarget below runs for either value. _checkCoins is not read here.
    /// </summary>
    public void BossMode(bool value, bool _checkCoins)
    {
        b_Boss_fight = value;
        if (value)
        {
            rect_Border_range_Boss = new Rect(Scene_Manager.insta.m_AnchorLeft.position.x + 0.05f, m_Camera_tr.position.y - 0.9f, Scene_Manager.insta.m_AnchorRight.position.x - 0.05f, m_Camera_tr.position.y + 0.2f);

            // Uses x/width and y/height as the left/right and bottom/top edges.
            if (rect_Border_range_Boss.x <= tPos.x && tPos.x <= rect_Border_range_Boss.width && rect_Border_range_Boss.y <= tPos.y && tPos.y <= rect_Border_range_Boss.height)
            {
                b_outdoor = false;
                transf.position = tPos;
            }
            else
            {
                b_outdoor = true;
                // Each outside edge swaps the heading for a same-magnitude vector along that wall,
                // tilted inward by the overshoot. Left by 0.3 gives magnitude × (0.3, 1). When two
                // edges match, the later line wins.
                if (rect_Border_range_Boss.x > tPos.x) v_Current_speed = v_Current_speed.magnitude * (Vector2.up + new Vector2(rect_Border_range_Boss.x - tPos.x, 0));
                if (tPos.x > rect_Border_range_Boss.width) v_Current_speed = v_Current_speed.magnitude * (Vector2.down - new Vector2(tPos.x - rect_Border_range_Boss.width, 0));
                if (tPos.y > rect_Border_range_Boss.height) v_Current_speed = v_Current_speed.magnitude * (Vector2.right - new Vector2(0, tPos.y - rect_Border_range_Boss.height));
                if (rect_Border_range_Boss.y > tPos.y) v_Current_speed = v_Current_speed.magnitude * (Vector2.left + new Vector2(0, rect_Border_range_Boss.y - tPos.y));
            }
        }

        if (b_autopilot)
        {
            // Picks a point near the centre of the boss rectangle, jittered by up to ±0.125 on
            // each axis.
            v_autopilot_point = new Vector2(rect_Border_range_Boss.x + (rect_Border_range_Boss.width - rect_Border_range_Boss.x) / 2 + (Random.value * 0.25f - 0.125f), rect_Border_range_Boss.y + (rect_Border_range_Boss.height - rect_Border_range_Boss.y) / 2 + (Random.value * 0.25f - 0.125f));
        }
    }

    public void CollectAllCoinsOnScreen()
    {
        Coin_base[] _Coins = Scene_Manager.insta.m_Coin_Manager.GetComponentsInChildren<Coin_base>(false);
        if (_Coins.Length > 0)
        {
            for (int i = 0; i < _Coins.Length; i++)
            {
                if (_Coins[i].transf.position.x > Scene_Manager.insta.m_AnchorLeft.position.x && _Coins[i].transf.position.x < Scene_Manager.insta.m_AnchorRight.position.x)
                {
                    if (_Coins[i].transf.position.y < Scene_Manager.insta.m_AnchorLeft.position.y && _Coins[i].transf.position.y > Scene_Manager.insta.m_AnchorLeft.position.y - 2)
                    {
                        _Coins[i].Complite(Mathf.Clamp((_Coins[i].transf.position - transf.position).magnitude / 2, 0.1f, 1f));
                    }
                }
            }
        }
    }

    public void Paused(bool _value)
    {
        m_ps_after_main.simulationSpeed = _value ? 0 : 1;
    }

    /// <summary>
    /// Ramps f_Camera_speed over about one second of Time.deltaTime, from 0 to max when raising or
    /// from max to 0 when lowering. The last line snaps it to the exact endpoint.
    /// </summary>
    IEnumerator ICameraSpeed(bool _raise)
    {
        f_Camera_speed = _raise ? 0f : f_Camera_speedMax;
        for (float t = 0f; t < 1f; t += Time.deltaTime / 1f)
        {
            if(_raise)
            {
                f_Camera_speed = Mathf.Lerp(0f, f_Camera_speedMax, t);
            }
            else
            {
                f_Camera_speed = Mathf.Lerp(f_Camera_speedMax, 0f, t);
            }
            
            yield return null;
        }
        f_Camera_speed = _raise ? f_Camera_speedMax : 0f;
    }

    /// <summary>
    /// Runs after Update has moved the aircraft. It eases the camera toward the aircraft, clamped
    /// into rect_Camera_range and kept at the start z. During a boss fight or a pause the camera is
    /// not moved here.
    /// </summary>
    private void LateUpdate()
    {
        if (!b_Boss_fight && !b_paused)
        {
            // Averages the previous value with this frame's delta to damp spikes: 0.016 and 0.05
            // give 0.033.
            dt = (dt + Time.deltaTime) / 2;
            Vector3 _camPos = new Vector3(Mathf.Clamp(tPos.x, rect_Camera_range.x, rect_Camera_range.width), Mathf.Clamp(tPos.y, rect_Camera_range.y, rect_Camera_range.height), Global.cam_Start_position.z);
            // With dt 0.016 and speed 10 the camera closes 16% of the gap per frame.
            m_Camera_tr.position = Vector3.Lerp(m_Camera_tr.position, _camPos, dt * f_Camera_speed);
        }
    }

    float dt;
    Vector3 tPos;
    /// <summary>
    /// While enabled, each frame runs: autopilot retargeting, speed easing, forward motion, the
    /// border check, turning toward the heading, then the three weapon timers. When disabled after
    /// death, the aircraft drifts along its halved heading and keeps turning toward its last target
    /// rotation.
    /// </summary>
    void Update()
    {
        if (m_enabled)
        {

            // Motion, turning and weapon timers all use this delta rather than Time.deltaTime.
            float delta_dt = Find.dt;
            if (b_autopilot)
            {
                // On autopilot the heading points straight at the target point.
                v_Current_speed = (v_autopilot_point - (Vector2)transf.position).normalized;
                if (!b_Boss_fight)
                {
                    // Outside a boss fight, when the aircraft is within 0.25 of the point, a new
                    // point is drawn in the ±0.25 square around the world origin. It must lie more
                    // than 0.35 from the old point, so the loop retries until one does.
                    if ((v_autopilot_point - (Vector2)transf.position).magnitude <= 0.25f)
                    {
                        while (true)
                        {
                            Vector2 r = new Vector2(Random.value * 0.5f - 0.25f, Random.value * 0.5f - 0.25f);
                            if ((v_autopilot_point - r).magnitude > 0.35f)
                            {
                                v_autopilot_point = r;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // In a boss fight a new point is drawn every frame near the rectangle centre.
                    // It must differ from the previous point by more than 0.15, so the loop
                    // retries until one does.
                    while (true)
                    {
                        Vector2 r = new Vector2(rect_Border_range_Boss.x + (rect_Border_range_Boss.width - rect_Border_range_Boss.x) / 2 + (Random.value * 0.25f - 0.125f), rect_Border_range_Boss.y + (rect_Border_range_Boss.height - rect_Border_range_Boss.y) / 2 + (Random.value * 0.25f - 0.125f));
                        if ((v_autopilot_point - r).magnitude > 0.15f)
                        {
                            v_autopilot_point = r;
                            break;
                        }
                    }
                }
            }

            target_offset_fly_speed = b_autopilot ? offset_fly_speed_slowed * 2 : b_outdoor ? 0.75f : 1f;
            // Closes the gap by delta × 4 of it per frame, about 6.4% at 0.016 s.
            offset_fly_speed = Mathf.Lerp(offset_fly_speed, target_offset_fly_speed, delta_dt * 4);

            tPos = transf.position;
            // Forward step is delta × fly speed × offset × gesture factor. For example, 0.016 × 2
            // × 1 × 1 gives 0.032 units.
            tPos += transf.up * delta_dt * main_Fly_Speed * offset_fly_speed * f_Koef_fly_speed;
            transf.position = tPos;

            // The new position is already applied above; this check only adjusts the heading for
            // later frames.
            if (!b_Boss_fight)
            {
                if (rect_Border_range.x <= tPos.x && tPos.x <= rect_Border_range.width && rect_Border_range.y <= tPos.y && tPos.y <= rect_Border_range.height)
                {
                    b_outdoor = false;
                    transf.position = tPos;
                }
                else
                {
                    b_outdoor = true;
                    // Collects signed overshoot past each edge: negative for left or bottom,
                    // positive for right or top.
                    Vector2 _fake_pos = Vector2.zero;
                    if (rect_Border_range.x > tPos.x) _fake_pos += new Vector2(tPos.x - rect_Border_range.x, 0);
                    if (tPos.x > rect_Border_range.width) _fake_pos += new Vector2(tPos.x - rect_Border_range.width, 0);
                    if (tPos.y > rect_Border_range.height) _fake_pos += new Vector2(0, tPos.y - rect_Border_range.height);
                    if (rect_Border_range.y > tPos.y) _fake_pos += new Vector2(0, tPos.y - rect_Border_range.y);

                    Vector2 abs_fake_pos = new Vector2(Mathf.Abs(_fake_pos.x), Mathf.Abs(_fake_pos.y));
                    // Swaps the two components only when both axes overshoot by different amounts.
                    // An overshoot on a single edge, or an equal one on both axes, passes through
                    // unchanged.
                    if(abs_fake_pos.y != 0 && abs_fake_pos.y < abs_fake_pos.x)
                    {
                        _fake_pos = new Vector2(_fake_pos.y, _fake_pos.x);
                    }
                    else if(abs_fake_pos.x != 0 && abs_fake_pos.y > abs_fake_pos.x)
                    {
                        _fake_pos = new Vector2(_fake_pos.y, _fake_pos.x);
                    }

                    // A single-edge overshoot becomes ±1 on one axis.
                    _fake_pos.Normalize();

                    float _koef = 0.01f;
                    Vector2 _dir = Vector2.zero;
                    // Past the right edge only, _fake_pos is (1,0). The heading becomes (-0.01,
                    // ±1), keeping its vertical sign: nearly parallel to the wall and slightly
                    // inward. When both axes are set, the along-wall part instead points toward
                    // the world origin's axis.
                    if (_fake_pos.x > 0) _dir += new Vector2(v_Current_speed.x > 0 ? -_koef : v_Current_speed.x, _fake_pos.y == 0 ? (v_Current_speed.y > 0 ? 1 : -1) : (transf.position.y > 0 ? -1 : 1)) * _fake_pos.x;
                    if (_fake_pos.x < 0) _dir += new Vector2(v_Current_speed.x < 0 ? _koef : v_Current_speed.x, _fake_pos.y == 0 ? (v_Current_speed.y > 0 ? 1 : -1) : (transf.position.y > 0 ? -1 : 1)) * -_fake_pos.x;
                    if (_fake_pos.y > 0) _dir += new Vector2(_fake_pos.x == 0 ? (v_Current_speed.x > 0 ? 1 : -1 ) : (transf.position.x > 0 ? -1 : 1), v_Current_speed.y > 0 ? -_koef : v_Current_speed.y) * _fake_pos.y;
                    if (_fake_pos.y < 0) _dir += new Vector2(_fake_pos.x == 0 ? (v_Current_speed.x > 0 ? 1 : -1) : (transf.position.x > 0 ? -1 : 1), v_Current_speed.y < 0 ? _koef : v_Current_speed.y) * -_fake_pos.y;
                    v_Current_speed = _dir.normalized;
                }
            }
            else
            {
                // Like BossMode, but the heading is replaced only when it still points further
                // outward on that axis.
                if (rect_Border_range_Boss.x <= tPos.x && tPos.x <= rect_Border_range_Boss.width && rect_Border_range_Boss.y <= tPos.y && tPos.y <= rect_Border_range_Boss.height)
                {
                    b_outdoor = false;
                    transf.position = tPos;
                }
                else
                {
                    b_outdoor = true;
                    if (rect_Border_range_Boss.x > tPos.x && v_Current_speed.x < 0) v_Current_speed = v_Current_speed.magnitude * (Vector2.up + new Vector2(rect_Border_range_Boss.x - tPos.x, 0));
                    if (tPos.x > rect_Border_range_Boss.width && v_Current_speed.x > 0) v_Current_speed = v_Current_speed.magnitude * (Vector2.down - new Vector2(tPos.x - rect_Border_range_Boss.width, 0));
                    if (tPos.y > rect_Border_range_Boss.height && v_Current_speed.y > 0) v_Current_speed = v_Current_speed.magnitude * (Vector2.right - new Vector2(0, tPos.y - rect_Border_range_Boss.height));
                    if (rect_Border_range_Boss.y > tPos.y && v_Current_speed.y < 0) v_Current_speed = v_Current_speed.magnitude * (Vector2.left + new Vector2(0, rect_Border_range_Boss.y - tPos.y));
                }
            }


            // Converts the heading to a z angle. The angle is measured from up, or from down when
            // x is negative, and gains 180 for negative x. (1,0) gives z -90 and (-1,0) gives z
            // +90, either of which makes transf.up match the heading.
            float _rot = Vector2.Angle(Mathf.Sign(v_Current_speed.x) * Vector2.up, new Vector2(v_Current_speed.x, v_Current_speed.y)) + (Mathf.Sign(v_Current_speed.x) == -1f ? 180 : 0);
            q_target_rotation = Quaternion.Euler(new Vector3(0, 0, -_rot));

            // Turn factor is 1 under manual control, 0.1 on autopilot outside the border and 0.05
            // on autopilot inside it.
            transf.rotation = Quaternion.Lerp(transf.rotation, q_target_rotation, delta_dt * f_speed_rotation * (!b_autopilot ? 1f : b_outdoor ? 0.1f : 0.05f));

            // The shot fires on the frame the timer's Update returns true. If the timer is
            // inactive while the slot has ammo, it is simply restarted.
            if (t_Shoot1Delay.active && main_Ammos.m_Ammo_points[0] != EAmmoType.none)
            {
                if (t_Shoot1Delay.Update(delta_dt))
                {
                    // Reacquires a target when there is none, or when the current one is hidden or
                    // not activated.
                    if (m_Enemy == null || m_Enemy != null && !m_Enemy.Obj.activeSelf || m_Enemy != null && m_Enemy.Obj.activeSelf && !m_Enemy.m_activated)
                    {
                        FindEnemy();
                    }

                    // With no target the timer still restarts, so no shot is saved up.
                    if (m_Enemy != null && m_Enemy.Obj.activeSelf)
                    {
                        Vector2 _dir = ((Vector2)m_Enemy.transf.position - (Vector2)transf.position).normalized;
                        SoundManager.insta.PlaySound(main_Ammos_sound);
                        Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(main_Ammos.m_Ammo_points[0], m_Fire_Points[0], _dir);
                    }
                    t_Shoot1Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[0])._fire_delay / main_FireSpeed);
                }
            }
            else if (main_Ammos.m_Ammo_points[0] != EAmmoType.none)
            {
                t_Shoot1Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[0])._fire_delay / main_FireSpeed);
            }

            if (main_Ammos.m_Ammo_points.Length > 1)
            {
                if (t_Shoot2Delay.active && main_Ammos.m_Ammo_points[1] != EAmmoType.none)
                {
                    if (t_Shoot2Delay.Update(delta_dt))
                    {
                        if (m_Enemy == null || m_Enemy != null && !m_Enemy.Obj.activeSelf || m_Enemy != null && m_Enemy.Obj.activeSelf && !m_Enemy.m_activated)
                        {
                            FindEnemy();
                        }

                        if (m_Enemy != null && m_Enemy.Obj.activeSelf)
                        {
                            Vector2 _dir = ((Vector2)m_Enemy.transf.position - (Vector2)transf.position).normalized;
                            SoundManager.insta.PlaySound(main_Ammos_sound);
                            // Each fire point from index 1 on uses the ammo slot with the same
                            // index, so m_Ammo_points needs an entry for every such index. Ammo
                            // with _shoot_target aims at the enemy; other ammo fires along the
                            // nose.
                            for (int i = 1; i < m_Fire_Points.Length; i++)
                            {
                                if (Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[i])._shoot_target)
                                {
                                    Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(main_Ammos.m_Ammo_points[i], m_Fire_Points[i], _dir);
                                }
                                else
                                {
                                    Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(main_Ammos.m_Ammo_points[i], m_Fire_Points[i], ((Vector2)transf.up).normalized);
                                }
                            }
                        }
                        t_Shoot2Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[1])._fire_delay / main_FireSpeed);
                    }
                }
                else if (main_Ammos.m_Ammo_points[1] != EAmmoType.none)
                {
                    t_Shoot2Delay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Ammos.m_Ammo_points[1])._fire_delay / main_FireSpeed);
                }
            }

            // Rockets fire along the nose from every rocket point, and only while a target exists.
            // They never call FindEnemy and rely on the guns' targeting.
            if (t_RocketDelay.active && main_Rocket != EAmmoType.none)
            {
                if (t_RocketDelay.Update(delta_dt))
                {
                    if (m_Enemy != null && m_Enemy.Obj.activeSelf)
                    {
                        SoundManager.insta.PlaySound(ESound.s_game_RocketStart);
                        for (int i = 0; i < m_Rocket_Points.Length; i++)
                        {
                            Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(main_Rocket, m_Rocket_Points[i], (Vector2)transf.up);
                        }
                    }
                    t_RocketDelay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Rocket)._fire_delay / main_FireSpeed);
                }
            }
            else if (main_Rocket != EAmmoType.none)
            {
                t_RocketDelay.Start(Scene_Manager.insta.m_Ammo_manager.GetAmmo(main_Rocket)._fire_delay / main_FireSpeed);
            }
        }
        else
        {
            // After Killed, the aircraft drifts along the heading that Killed halved.
            if (b_Killed)
            {
                Vector3 _Pos = transf.position;
                _Pos += (Vector3)v_Current_speed * Find.dt * main_Fly_Speed;
                transf.position = _Pos;

                transf.rotation = Quaternion.Lerp(transf.rotation, q_target_rotation, Find.dt * f_speed_rotation);
            }
        }
    }

    /// <summary>
    /// Scans the shared active list for the closest enemy that is shown, has positive health and
    /// lies within f_Min_Enemy_Range. The 888 starting distance just has to exceed any accepted
    /// range. It leaves m_Enemy null if nothing qualifies.
    /// </summary>
    public void FindEnemy()
    {
        m_Enemy = null;
        float min = 888f;

        for (int i = 0; i < Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Count; i++)
        {
            if (Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].Obj.activeSelf && Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].i_Health > 0)
            {
                float dist = ((Vector2)Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i].transf.position - (Vector2)transf.position).magnitude;
                if (dist <= f_Min_Enemy_Range && dist < min)
                {
                    m_Enemy = Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i];
                    min = dist;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the current target while it is inside a box bounded by the left and right anchors and
    /// from the left anchor's y down to 2 below it; otherwise it drops the target. If there is then
    /// no target, it adopts _enemy_tr when that lies strictly inside the same box. Scaling by 1.05
    /// multiplies the coordinates themselves, so the box edges move by an amount that depends on
    /// their values.
    /// </summary>
    public void FindNearestEnemy(Transform _enemy_tr)
    {
        if (m_Enemy != null)
        {
            Vector2 _en = m_Enemy.transf.position;

            if (_en.x >= Scene_Manager.insta.m_AnchorLeft.position.x * 1.05f && _en.x <= Scene_Manager.insta.m_AnchorRight.position.x * 1.05f && _en.y <= Scene_Manager.insta.m_AnchorLeft.position.y * 1.05f && _en.y >= (Scene_Manager.insta.m_AnchorLeft.position.y - 2) * 1.05f)
            {

            }
            else m_Enemy = null;
        }

        if (m_Enemy == null)
        {
            Vector2 _en = _enemy_tr.position;

            if (_en.x > Scene_Manager.insta.m_AnchorLeft.position.x * 1.05f && _en.x < Scene_Manager.insta.m_AnchorRight.position.x * 1.05f && _en.y < Scene_Manager.insta.m_AnchorLeft.position.y * 1.05f && _en.y > (Scene_Manager.insta.m_AnchorLeft.position.y - 2) * 1.05f)
            {
                // _enemy_tr must carry an Enemy_base; the result is used without a null check.
                Enemy_base _EnemyScr = _enemy_tr.GetComponent<Enemy_base>();
                if (_EnemyScr.enabled)
                {
                    m_Enemy = _EnemyScr;
                }
            }
        }
    }

    /// <summary>
    /// Removes only the first matching entry from the enemy manager's shared active list. If that
    /// enemy was the current target, it immediately picks a new one.
    /// </summary>
    public void DeleteEnemy(Enemy_base _enemy)
    {
        for (int i = 0; i < Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Count; i++)
        {
            if (Scene_Manager.insta.m_Enemy_manager.m_Active_enemys[i] == _enemy)
            {
                Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.RemoveAt(i);
                break;
            }
        }
        if (m_Enemy == _enemy)
        {
            m_Enemy = null;
            FindEnemy();
        }
    }

    /// <summary>
    /// Only colliders tagged "Ammo_E" hurt the aircraft, and only during live flight.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!m_enabled || b_Killed) return;
        if (col.CompareTag("Ammo_E"))
        {
            Ammo_base _ammo = col.GetComponent<Ammo_base>();
            _ammo.Touched();
            Damaged(_ammo.m_Damage);
        }
    }

    public void Damaged(int _damage)
    {
        // Invulnerability is checked first; Invulnerability() turns it on.
        if (!b_Player_vulnerable) { return; }
        if(!m_enabled || b_Killed || b_paused) { return; }

        // Armor 1000 hit for 250 becomes 750 and the bar shows 0.75. A negative value heals but
        // never above the starting armor.
        main_Armor = Mathf.Clamp(main_Armor - _damage, 0, i_default_Armor);
        m_HealthMinibar.SetValue((float)main_Armor / i_default_Armor);
        m_Blinker.Play(true);
        if (main_Armor <= 0)
        {
            m_HealthMinibar.ForceHide();
            Killed();
        }
    }

    public AudioClip m_fly_sound;
    public AudioClip m_Killed_sound;
    public ParticleSystem m_ps_after_smoke;
    ParticleSystem.MainModule m_ps_after_main;

    /// <summary>
    /// Ends live flight: stops sound and smoke, disables control and records a respawn position. It
    /// blocks pause and the special buttons, removes a heart, then runs the explosion and death
    /// coroutines.
    /// </summary>
    public void Killed()
    {
        SoundManager.insta.StopSoundLoop();
        m_ps_after_smoke.Stop();
        m_enabled = false;
        b_Killed = true;
        v_Killed_Pos = transf.position;

        if (!b_Boss_fight)
        {
            // The respawn point is pulled 0.5 inside the border and then into the camera range, so
            // a respawn lands where the camera can frame it.
            v_Killed_Pos = new Vector3(Mathf.Clamp(v_Killed_Pos.x, rect_Border_range.x + 0.5f, rect_Border_range.width - 0.5f), Mathf.Clamp(v_Killed_Pos.y, rect_Border_range.y + 0.5f, rect_Border_range.height - 0.5f), v_Killed_Pos.z);
            v_Killed_Pos = new Vector3(Mathf.Clamp(v_Killed_Pos.x, rect_Camera_range.x, rect_Camera_range.width), Mathf.Clamp(v_Killed_Pos.y, rect_Camera_range.y, rect_Camera_range.height), v_Killed_Pos.z);
        }

        m_Blinker.i_disableBlinkCounter = 10000;
        m_Blinker.Play(false);

        // Halves the drift speed used while killed.
        v_Current_speed *= 0.5f;

        Scene_Manager.insta.m_UI_manager.but_Pause.m_Button.b_activated = false;

        Scene_Manager.insta.m_Player_Char_Manager.DisableBonus();
        Scene_Manager.insta.m_Heart_progress_bar.AddHeart(-1);

        if (Global.imba_Air) {
            Scene_Manager.insta.m_UI_manager.but_Air.m_Button.b_activated = false;
        }
        if (Global.imba_EMP) {
            Scene_Manager.insta.m_UI_manager.but_EMP.m_Button.b_activated = false;
        }
        StartCoroutine("IDieExplosions");
        StartCoroutine("IKilled");
    }

    IEnumerator IDieExplosions()
    {
        for (int i = 0; i < (int)v_Explosions_count.x; i++)
        {
            // Spawns each explosion at z -1 relative to the aircraft.
            Scene_Manager.insta.m_Explosion_manager.SpawnExplosion(m_Die_Explosion, transf.position + new Vector3(0, 0, -1f));
            yield return new WaitForSeconds(v_Explosions_count.y);
        }
    }

    /// <summary>
    /// Timeline: sound and camera slowdown at once; the aircraft and health bar are hidden after 2
    /// s; after 1 s more it respawns if any heart is left, otherwise it calls CheckBlock(true).
    /// Killed has already removed the heart.
    /// </summary>
    IEnumerator IKilled()
    {
        SoundManager.insta.PlaySound(m_Killed_sound);
        m_Enemy = null;
        StartCoroutine("ICameraSpeed", false);

        yield return new WaitForSeconds(2f);
        m_Blinker.StopBlinking();
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            m_Blinker.m_render[i].enabled = false;
        }

        m_HealthMinibar.Off();

        yield return new WaitForSeconds(1f);
        if (Scene_Manager.insta.m_Heart_progress_bar.m_Hearts_count > 0)
        {
            PlayerRestart(true);
        }
        else
        {
            Scene_Manager.insta.m_current_manager.CheckBlock(true);
        }
    }

    /// <summary>
    /// Only Init_AtStart turns vulnerability back on in this class.
    /// </summary>
    public void Invulnerability()
    {
        b_Player_vulnerable = false;
    }

    public void WinGoAway()
    {
        StartCoroutine("IWinGoAway");
    }

    /// <summary>
    /// Over 3 s of Time.deltaTime the aircraft speeds up from 1.25 to 3.25 times its fly speed
    /// while turning to face up. The lerp factor t × 10 reaches 1 after about 0.3 s. The object is
    /// deactivated at the end.
    /// </summary>
    IEnumerator IWinGoAway()
    {
        m_enabled = false;

        Vector2 _dir = Vector2.up;
        float _rot = Vector2.Angle(Mathf.Sign(_dir.x) * Vector2.up, new Vector2(_dir.x, _dir.y)) + (Mathf.Sign(_dir.x) == -1f ? 180 : 0);
        Quaternion rot1 = Quaternion.Euler(new Vector3(0, 0, -_rot));

        float _add_speed = 1.25f;
        for (float t = 0f; t < 1f; t += Time.deltaTime / 3f)
        {
            Vector3 _Pos = transf.position;
            _Pos += transf.up * Time.deltaTime * main_Fly_Speed * _add_speed;
            transf.position = _Pos;

            _add_speed = 1.25f + t * 2;

            transf.rotation = Quaternion.Lerp(transf.rotation, rot1, t * 10);

            yield return null;
        }
        SoundManager.insta.StopSoundLoop();
        Obj.SetActive(false);
    }

    /// <summary>
    /// StopAllCoroutines runs before SetDefaultPosition so the camera ramp that SetDefaultPosition
    /// starts is not cancelled with the old coroutines.
    /// </summary>
    public void PlayerRestart(bool _setPos)
    {
        SoundManager.insta.PlaySoundLoop(m_fly_sound);
        m_ps_after_smoke.Play();
        Scene_Manager.insta.m_UI_manager.but_Pause.m_Button.b_activated = true;
        StopAllCoroutines();
        if (_setPos) SetDefaultPosition(true);
        StartCoroutine("IPlayerRestart");
    }

    /// <summary>
    /// LoadDefault refills armor and stats and moves the aircraft to the start position. The next
    /// line then replaces that position with the recorded death point, or with the camera centre
    /// when _killedPos is false.
    /// </summary>
    public void SetDefaultPosition(bool _killedPos)
    {
        LoadDefault();
        transf.position = _killedPos ? v_Killed_Pos : new Vector3(m_Camera_tr.position.x, m_Camera_tr.position.y, transf.position.z);
        StartCoroutine("ICameraSpeed", true);
        transf.rotation = Quaternion.Euler(Global.player_Start_direction);
        v_Current_speed = new Vector2(0, 0.25f);
        q_target_rotation = transf.rotation;
        for (int i = 0; i < m_Blinker.m_render.Length; i++)
        {
            Color color = m_Blinker.m_render[i].color;
            color.a = 1f;
            m_Blinker.m_render[i].color = color;
            m_Blinker.m_render[i].enabled = true;
        }
        m_enabled = true;
        m_HealthMinibar = Scene_Manager.insta.m_HealthBarMini_manager.SpawnBar(transf, m_Offset_HealthBar);
        FindEnemy();
    }

    /// <summary>
    /// Two timed phases whose lengths come from the character manager; time does not advance while
    /// the game is suspended. b_Killed stays true through both, so OnTriggerEnter2D and Damaged
    /// ignore hits, while m_enabled lets Update and gestures steer.
    /// </summary>
    IEnumerator IPlayerRestart()
    {
        m_Blinker.i_disableBlinkCounter = 10000;
        m_Blinker.Play(false);

        for (float t = 0f; t < 1f; t += (Scene_Manager.insta.m_Find.isGameSuspended ? 0: Time.deltaTime) / Scene_Manager.insta.m_Player_Char_Manager.m_Player_AfterDeath_Fly)
        {
            yield return null;
        }
        b_autopilot = false;

        for (float t = 0f; t < 1f; t += (Scene_Manager.insta.m_Find.isGameSuspended ? 0 : Time.deltaTime) / Scene_Manager.insta.m_Player_Char_Manager.m_Player_AfterDeath_Fly_Controlled)
        {
            yield return null;
        }
        // Only now can the aircraft be damaged again. The autopilot countdown restarts unless a
        // gesture is active.
        b_Killed = false;
        if(!b_autopilot)
        {
            StartCoroutine("INotPress");
        }

        m_Blinker.StopBlinking();
        m_Blinker.i_disableBlinkCounter = 1;
        if (Global.imba_Air) {
            Scene_Manager.insta.m_UI_manager.but_Air.m_Button.b_activated = true;
        }
        if (Global.imba_EMP) {
            Scene_Manager.insta.m_UI_manager.but_EMP.m_Button.b_activated = true;
        }
    }

    bool b_touch_init = false;
    void TouchBeginInit(Vector2 _startTouch)
    {
        m_touch_pos.Clear();
        // Fills the history with the first drag direction so the first averages are not skewed by
        // an empty list.
        for (int i = 0; i < i_touch_count_max; i++)
        {
            m_touch_pos.Add(_startTouch);
        }
        b_touch_init = true;
    }

    /// <summary>
    /// Began cancels the autopilot countdown and returns control to the player. Each drag adds the
    /// averaged recent directions to the heading and renormalizes it. For example, heading (0,1)
    /// plus average (1,0) becomes (0.707, 0.707), so one event turns the heading only part way. End
    /// or cancel clears the history and restarts the countdown.
    /// </summary>
    public void OnGestured(Vector2 _dir, CGesture _gesture, float _koefSpeed)
    {
        if (!m_enabled) return;
        f_Koef_fly_speed = _koefSpeed;
        if (_gesture.phase == TouchPhase.Began)
        {
            if(b_INotPress)
            {
                StopCoroutine("INotPress");
                b_INotPress = false;
            }

            b_autopilot = false;
            target_offset_fly_speed = 1f;
            // Clears the history so a new touch does not average in the previous one.
            m_touch_pos.Clear();
        }
        if (_gesture.type == CGesture.EType.drag)
        {
            if (!b_touch_init)
            {
                TouchBeginInit(_dir);
            }

            if(b_INotPress)
            {
                StopCoroutine("INotPress");
                b_INotPress = false;
            }
            m_touch_pos.Add(_dir);
            Vector2 _sumDir = Vector2.zero;
            for (int i = 0; i < m_touch_pos.Count; i++)
            {
                _sumDir += m_touch_pos[i];
            }
            _sumDir /= m_touch_pos.Count;
            if (m_touch_pos.Count > i_touch_count_max)
            {
                m_touch_pos.RemoveAt(0);
            }

            v_Current_speed += _sumDir;
            v_Current_speed = v_Current_speed.normalized;
        }

        if (_gesture.phase == TouchPhase.Canceled || _gesture.phase == TouchPhase.Ended)
        {
            m_touch_pos.Clear();
            b_touch_init = false;
            if(!b_autopilot)
            {
                StartCoroutine("INotPress");
            }
        }
    }

    public void SpeedKoef(float _koefSpeed)
    {
        f_Koef_fly_speed = _koefSpeed;
    }

    /// <summary>
    /// Five seconds after it starts, autopilot takes over. Outside a boss fight the first point is
    /// (0.25, 0.25), near the world origin; in a boss fight it is the jittered rectangle centre.
    /// </summary>
    IEnumerator INotPress()
    {
        b_INotPress = true;
        yield return new WaitForSeconds(5f);
        b_autopilot = true;

        if (!b_Boss_fight)
        {
            v_autopilot_point = new Vector2(0.25f, 0.25f);
        }
        else
        {
            v_autopilot_point = new Vector2(rect_Border_range_Boss.x + (rect_Border_range_Boss.width - rect_Border_range_Boss.x) / 2 + (Random.value * 0.25f - 0.125f), rect_Border_range_Boss.y + (rect_Border_range_Boss.height - rect_Border_range_Boss.y) / 2 + (Random.value * 0.25f - 0.125f));
        }
        // Update recomputes this target every frame, so the 0.25 set here lasts only until the
        // next Update.
        target_offset_fly_speed = offset_fly_speed_slowed;
    }

    /// <summary>
    /// In the editor, draws the camera range in green, the screen range in red and the boss
    /// rectangle in blue. Each uses x/y as the minimum corner and width/height as the maximum
    /// corner.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        Vector3 first = new Vector3(rect_Camera_range.x, rect_Camera_range.y, 0);
        Vector3 second = new Vector3(rect_Camera_range.width, rect_Camera_range.y, 0);
        Gizmos.DrawLine(first, second);
        Vector3 third = new Vector3(rect_Camera_range.width, rect_Camera_range.height, 0);
        Gizmos.DrawLine(second, third);
        Vector3 fourth = new Vector3(rect_Camera_range.x, rect_Camera_range.height, 0);
        Gizmos.DrawLine(third, fourth);
        Gizmos.DrawLine(fourth, first);

        Gizmos.color = Color.red;

        first = new Vector3(rect_Screen_range.x, rect_Screen_range.y, 0);
        second = new Vector3(rect_Screen_range.width, rect_Screen_range.y, 0);
        Gizmos.DrawLine(first, second);
        third = new Vector3(rect_Screen_range.width, rect_Screen_range.height, 0);
        Gizmos.DrawLine(second, third);
        fourth = new Vector3(rect_Screen_range.x, rect_Screen_range.height, 0);
        Gizmos.DrawLine(third, fourth);
        Gizmos.DrawLine(fourth, first);

        Gizmos.color = Color.blue;

        first = new Vector3(rect_Border_range_Boss.x, rect_Border_range_Boss.y, 0);
        second = new Vector3(rect_Border_range_Boss.width, rect_Border_range_Boss.y, 0);
        Gizmos.DrawLine(first, second);
        third = new Vector3(rect_Border_range_Boss.width, rect_Border_range_Boss.height, 0);
        Gizmos.DrawLine(second, third);
        fourth = new Vector3(rect_Border_range_Boss.x, rect_Border_range_Boss.height, 0);
        Gizmos.DrawLine(third, fourth);
        Gizmos.DrawLine(fourth, first);
    }
}
