using UnityEngine;

namespace Host
{
	/// <summary>
	/// The level screen: islands with the allies' points, map bounds, countdown, shine, allies and
	/// joystick; the player's aircraft and the tables the upgrades read; then the pools, waves and
	/// the designers' values (Ammo.cs, Enemies.cs, Waves.cs, FinalPanel.cs).
	/// </summary>
	public partial class World
	{
		public Level_Manager level;
		public Aircrafts_manager aircrafts;
		public m_Joystick_script joystick;
		public Designer_Ammo designerAmmo;
		public Designer_Health designerHealth;

		void BuildLevel()
		{
			level = Screen<Level_Manager>("m_Level_1");
			sm.m_Level_1 = level.gameObject;
			sm.m_Level_1_manager = level;
			level.m_Previous_GameManager = sm.m_Map_Selection;
			// The level has the pause button, not the back button.
			level.b_BackButtonAtStart = false;
			// The dimming fader moves back between the game and the pause panel.
			level.fader_z_offset = 6.5f;
			// The final panel's Restart and Exit start the level's back action beside their own switch.
			// Its switch to the map must wait past the fade (fadeMiddle 0.75 s), which turns the level off:
			// at an equal 0.75 s its wait often ends a frame first, and a Restart lands on the map.
			level.time_back = 1f;
			level.boundsMapSprite = B.Sprite("Level_Map_Bounds", level.transform, 0f, 0f, 8f, 5f);
			level.a_321_sound = B.Clip("countdown_321", 2f);
			level.m_Win_sounds = new[] { B.Clip("level_win_1", 2f), B.Clip("level_win_2", 2f) };
			level.m_Lost_sounds = new[] { B.Clip("level_lost_1", 2f), B.Clip("level_lost_2", 2f) };
			ui.but_Pause.m_Button.m_receiver = level;

			BuildIslands();
			BuildCountdown();
			BuildShine();
			level.m_Allias = new[] { Ally("Ally_1"), Ally("Ally_2") };
			level.m_Allias_add = new[] { Ally("Ally_Add_1"), Ally("Ally_Add_2") };
			BuildJoystick();

			BuildHealthBars();
			BuildCharTables();
			BuildAircrafts();
			BuildAmmo();
			BuildExplosions();
			BuildCoins();
			BuildEnemies();
			BuildBonuses();
			BuildWaves();
			BuildFinalPanel();
			BuildDesigners();
		}

		/// <summary>Ten islands at the map's centre; only the chosen one shows. Children 0-3 are where the allies stand.</summary>
		void BuildIslands()
		{
			level.m_Islands = new Transform[10];
			Vector2[] points = { new Vector2(-0.55f, 0.3f), new Vector2(0.55f, -0.3f), new Vector2(-0.5f, -0.35f), new Vector2(0.5f, 0.35f) };
			for (int i = 0; i < level.m_Islands.Length; i++)
			{
				GameObject island = B.Obj("Island_" + (i + 1), level.transform, 0f, 0f, 0.1f);
				for (int k = 0; k < points.Length; k++) B.Obj("Ally_Point_" + (k + 1), island.transform, points[k].x, points[k].y);
				B.Sprite(island, 1.6f, 1f, -10);
				level.m_Islands[i] = island.transform;
			}
		}

		/// <summary>The 3-2-1 text: each digit pops up over one scale time.</summary>
		void BuildCountdown()
		{
			GameObject g = B.Obj("Countdown", level.transform, 0f, 0f, -1f);
			level.m_Text_text = g.AddComponent<TextMesh>();
			level.m_Text_Scale = B.Pulse(g, 0.7f, 1.3f);
			level.m_Text_Scale.m_curve = B.Curve(0f, 0f, 0.3f, 1.3f, 0.5f, 1f, 1f, 1f);
		}

		/// <summary>Glints that light up now and then at points around the island.</summary>
		void BuildShine()
		{
			level.m_Shine_points = new Transform[4];
			for (int i = 0; i < level.m_Shine_points.Length; i++)
				level.m_Shine_points[i] = B.Obj("Shine_Point_" + (i + 1), level.transform, i % 2 == 0 ? -1.5f : 1.5f, i < 2 ? 0.8f : -0.8f).transform;
			level.m_PS_Shine = new[] { B.Effect("PS_Shine_1", level.transform, 1f).GetComponent<ParticleSystem>(), B.Effect("PS_Shine_2", level.transform, 1f).GetComponent<ParticleSystem>() };
		}

		/// <summary>An ally turret: eight sides, each facing 45 degrees with its own fire point, a shadow, and the shell it hides in.</summary>
		Allias_script Ally(string name)
		{
			GameObject g = B.Obj(name, level.transform, 0f, 0f, -0.2f);
			Allias_script a = g.AddComponent<Allias_script>();
			a.m_Ammo_type = EAmmoType.allias_1;
			a.m_Ammo_shoot_sound = ESound.s_game_Cannon;
			a.f_Min_Enemy_Range = 1.6f;
			a.m_Shadow = B.Sprite(name + "_Shadow", g.transform, 0.03f, -0.03f, 0.25f, 0.25f).gameObject;
			a.m_Sides = new CAliasSide[8];
			for (int i = 0; i < a.m_Sides.Length; i++)
			{
				float angle = i * 45f, rad = angle * Mathf.Deg2Rad;
				GameObject side = B.Sprite(name + "_Side_" + (i + 1), g.transform, 0f, 0f, 0.25f, 0.25f).gameObject;
				Transform fire = B.Obj(name + "_Fire_" + (i + 1), side.transform, Mathf.Sin(rad) * 0.15f, Mathf.Cos(rad) * 0.15f).transform;
				// Side 0 owns the sector around straight up; the others their own 45 degrees, clockwise.
				a.m_Sides[i] = new CAliasSide { m_Side_obj = side, m_FirePoint = fire, m_Angle = new Vector2(angle - 22.5f, angle + 22.5f) };
			}
			a.m_PS_shoot = new[] { B.Add<ParticleSystem>(name + "_PS_Shoot", g.transform) };
			GameObject shell = B.Obj(name + "_Shell", g.transform);
			B.Sprite(shell, 0.25f, 0.2f);
			a.m_Shell_shaker = shell.AddComponent<Shake_local>();
			a.m_Shell_shaker.v_X_range = new Vector2(0.005f, 0.01f);
			a.m_Shell_shaker.v_Y_range = new Vector2(0.005f, 0.01f);
			a.m_Shell_shaker.i_shake_count = 0;
			a.m_Shell_shaker.m_shake_curve = B.Line();
			return a;
		}

		/// <summary>The stick on the UI's joystick mover; a touch on its marker steers the aircraft.</summary>
		void BuildJoystick()
		{
			GameObject g = ui.m_Joystick.gameObject;
			B.Sprite(g, 0.45f, 0.45f, 50);
			joystick = g.AddComponent<m_Joystick_script>();
			joystick.activeZone = new Rect(0f, 0f, 1f, 1f);
			joystick.m_Camera = cam;
			joystick.m_marker = B.Obj("Joystick_Marker", g.transform, 0f, 0f, -0.01f).transform;
			B.Sprite(joystick.m_marker.gameObject, 0.18f, 0.18f, 51);
			joystick.f_radius_marker = 0.2f;
			joystick.f_radius_zone = 0.2f;
			level.m_Joystick = joystick;
		}

		/// <summary>The pool of small health bars; entry 0 is the one copied as the pool grows.</summary>
		void BuildHealthBars()
		{
			GameObject bar = B.Obj("HealthBarMini", sm.m_HealthBarMini_manager.transform, 0f, 0f, -1f);
			HealthBarMini h = bar.AddComponent<HealthBarMini>();
			h.m_LifeBar = B.Sprite("LifeBar", bar.transform, 0f, 0f, 0.2f, 0.03f).transform;
			h.m_SpriteRenders = new[] { h.m_LifeBar.GetComponent<SpriteRenderer>() };
			h.m_Offset = new Vector3(0f, 0.15f, 0f);
			sm.m_HealthBarMini_manager.m_Bars = new CHealthBar();
			sm.m_HealthBarMini_manager.m_Bars._bars.Add(h);
			bar.SetActive(false);
		}

		/// <summary>What each upgrade level gives: guns, fire speed, armour, magnet, speed and rockets.</summary>
		void BuildCharTables()
		{
			Player_Char_Manager c = sm.m_Player_Char_Manager;
			c.m_Player_Current = new CPlayerCurrent();
			// Slot i fires from fire point i: the main gun from the nose, the second gun beside it.
			EAmmoType[][] guns =
			{
				new[] { EAmmoType.pl_ammo_1 },
				new[] { EAmmoType.pl_ammo_1, EAmmoType.pl_Weapon_1 },
				new[] { EAmmoType.pl_ammo_2, EAmmoType.pl_Weapon_1 },
				new[] { EAmmoType.pl_ammo_2, EAmmoType.pl_Weapon_2 },
				new[] { EAmmoType.pl_ammo_3, EAmmoType.pl_Weapon_2 },
				new[] { EAmmoType.pl_ammo_3, EAmmoType.pl_Weapon_3 },
				new[] { EAmmoType.pl_ammo_3, EAmmoType.pl_Weapon_4 },
				new[] { EAmmoType.pl_ammo_4, EAmmoType.pl_Weapon_4 },
				new[] { EAmmoType.pl_ammo_4, EAmmoType.pl_Weapon_6 },
				new[] { EAmmoType.pl_ammo_4, EAmmoType.pl_Weapon_9 },
				new[] { EAmmoType.pl_ammo_4, EAmmoType.pl_Weapon_10 },
			};
			c.m_Player_Ammos_for_Level = new CAmmoPoints[guns.Length];
			for (int i = 0; i < guns.Length; i++) c.m_Player_Ammos_for_Level[i] = new CAmmoPoints { _name = "Level_" + i, m_Ammo_points = guns[i] };
			c.m_Player_FireSpeed_for_level = new[] { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f };
			c.m_Player_Armor_for_level = new[] { 100, 120, 140, 160, 180, 200, 230, 260, 300, 350, 400 };
			c.m_Player_Magnet_for_level = new[] { 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.7f, 1.9f, 2f };
			c.m_Player_Speed_for_level = new[] { 0.8f, 0.85f, 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f };
			c.m_Player_Rocket_for_Level = new[] { EAmmoType.none, EAmmoType.pl_rocket1, EAmmoType.pl_rocket_2, EAmmoType.pl_rocket_3, EAmmoType.pl_rocket_4,
				EAmmoType.pl_rocket_5, EAmmoType.pl_rocket_6, EAmmoType.pl_rocket_7, EAmmoType.pl_rocket_8, EAmmoType.pl_rocket_9, EAmmoType.pl_rocket_10 };
		}

		/// <summary>The five aircraft: price, upgrade maxima and hearts, each with its own player object.</summary>
		void BuildAircrafts()
		{
			aircrafts = B.Add<Aircrafts_manager>("Aircrafts_manager", managers.transform);
			// The player objects stay outside the level root, so only Level_Manager starts them.
			Transform root = B.Obj("Level_Aircrafts").transform;
			int[] prices = { 0, 2000, 6000, 15000, 100000 };
			int[] maxima = { 4, 6, 8, 10, 10 };
			int[] hearts = { 2, 3, 3, 4, 5 };
			EAircraftType[] types = (EAircraftType[])System.Enum.GetValues(typeof(EAircraftType));
			aircrafts.m_Aircrafts = new CAircraft[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				aircrafts.m_Aircrafts[i] = new CAircraft
				{
					_name = types[i].ToString(), _type = types[i], _owner = EOwner.player, _price = prices[i], _purchased = i == 0,
					_Player_Aircraft = Player(types[i], root),
					_FirePowerMax = maxima[i], _FireSpeedMax = maxima[i], _ArmorMax = maxima[i], _MagnetMax = maxima[i], _SpeedMax = maxima[i], _RocketMax = maxima[i],
					_Hearts = hearts[i],
				};
			}
			EUpgrade[] stats = { EUpgrade._FirePower, EUpgrade._FireSpeed, EUpgrade._Armor, EUpgrade._Magnet, EUpgrade._Speed, EUpgrade._Rocket };
			aircrafts.m_UpgradeCosts = new CUpgradeCost[stats.Length];
			for (int i = 0; i < stats.Length; i++)
				aircrafts.m_UpgradeCosts[i] = new CUpgradeCost { _name = stats[i].ToString(), _upgrade_type = stats[i], _costs = new[] { 100, 200, 400, 700, 1000, 1500, 2200, 3000, 4000, 5000 } };
		}

		/// <summary>A player aircraft: guns and rocket points, blinker, coin magnet and smoke trail.</summary>
		Player_script Player(EAircraftType type, Transform parent)
		{
			GameObject g = B.Obj("Player_" + type, parent, 0f, 0f, -0.5f);
			g.tag = "Player";
			Player_script p = g.AddComponent<Player_script>();
			p.m_AirType = type;
			p.m_Camera = cam;
			Set(p, "boundsMap", level.boundsMapSprite);
			p.activeZone = new Rect(0f, 0f, 1f, 1f);
			CircleCollider2D body = g.AddComponent<CircleCollider2D>();
			body.radius = 0.08f;
			body.isTrigger = true;
			SpriteRenderer art = B.Sprite("Player_Art_" + type, g.transform, 0f, 0f, 0.3f, 0.3f);
			p.m_Blinker = B.Add<SinColorBlinkers>("Blinker", g.transform);
			p.m_Blinker.m_render = new[] { art };
			p.m_Blinker.m_Color1 = Color.white;
			p.m_Blinker.m_Color2 = Color.red;
			p.m_Blinker.m_Color3 = Color.white;
			p.m_Blinker.f_ColorSpeed = 900f;
			GameObject magnet = B.Obj("Coin_Detector", g.transform);
			p.m_Coin_Detector = magnet.AddComponent<Player_Coins_Detector>();
			p.m_Coin_Detector.m_collider = magnet.AddComponent<CircleCollider2D>();
			p.m_Coin_Detector.m_collider.isTrigger = true;
			p.m_Fire_Points = new[] { B.Obj("Fire_Point_1", g.transform, 0f, 0.15f).transform, B.Obj("Fire_Point_2", g.transform, 0.08f, 0.1f).transform };
			p.m_Rocket_Points = new[] { B.Obj("Rocket_Point_1", g.transform, -0.12f, 0f).transform, B.Obj("Rocket_Point_2", g.transform, 0.12f, 0f).transform };
			p.m_ps_after_smoke = B.Add<ParticleSystem>("After_Smoke", g.transform, 0f, -0.15f);
			p.m_Offset_HealthBar = new Vector3(0f, 0.2f, 0f);
			p.m_Die_Explosion = EExplosion.player_Destroyed;
			p.main_Ammos_sound = ESound.s_game_Cannon;
			p.m_fly_sound = B.Clip("player_fly_loop", 2f);
			p.m_Killed_sound = B.Clip("player_killed", 1f);
			return p;
		}

		/// <summary>
		/// The designers' two objects with the values they pushed into the saved scene; the ammo
		/// tool also writes the beams and beam times of the scene's bosses (Bosses.cs).
		/// </summary>
		void BuildDesigners()
		{
			designerAmmo = B.Add<Designer_Ammo>("Designer_Ammo", null);
			Designer_Ammo a = designerAmmo;
			a.m_Scene_manager = sm;
			a.Игрок_Пуля_1_Скорость_полёта = a.Игрок_Пуля_2_Скорость_полёта = a.Игрок_Пуля_3_Скорость_полёта = a.Игрок_Пуля_4_Скорость_полёта = 3f;
			a.Игрок_Пуля_1_Задержка_выстрела = 0.5f;
			a.Игрок_Пуля_2_Задержка_выстрела = 0.45f;
			a.Игрок_Пуля_3_Задержка_выстрела = 0.4f;
			a.Игрок_Пуля_4_Задержка_выстрела = 0.35f;
			a.Игрок_Оружие_UP1_Задержка_выстрела = 0.8f;
			a.Игрок_Оружие_UP2_Задержка_выстрела = 0.75f;
			a.Игрок_Оружие_UP3_Задержка_выстрела = 0.7f;
			a.Игрок_Оружие_UP4_Задержка_выстрела = 0.65f;
			a.Игрок_Оружие_UP6_Задержка_выстрела = 0.6f;
			a.Игрок_Оружие_UP9_Задержка_выстрела = 0.55f;
			a.Игрок_Оружие_UP10_Задержка_выстрела = 0.5f;
			a.Союзники_Скорость_полёта = 2.5f;
			a.Союзники_Задержка_выстрела = 1.5f;
			// The Grach rams: a stream of short shots while it is on top of the player.
			a.Враг1_Грач_Скорость_полёта = 1.5f;
			a.Враг2_Пегас_Повреждение = 4; a.Враг2_Пегас_Скорость_полёта = 1.2f; a.Враг2_Пегас_Задержка_выстрела = 1.5f;
			a.Враг3_Сапсан_Повреждение = 5; a.Враг3_Сапсан_Скорость_полёта = 1.3f; a.Враг3_Сапсан_Задержка_выстрела = 1.5f;
			a.Враг4_Эльф_Повреждение = 6; a.Враг4_Эльф_Скорость_полёта = 1.3f; a.Враг4_Эльф_Задержка_выстрела = 1.4f;
			a.Враг5_Стрела_Повреждение = 7; a.Враг5_Стрела_Скорость_полёта = 1.5f; a.Враг5_Стрела_Задержка_выстрела = 1.3f;
			a.Враг6_Шарик_Повреждение = 8; a.Враг6_Шарик_Задержка_выстрела = 1.2f;
			a.Враг8_Викинг_Скорость_полёта = 1.4f; a.Враг8_Викинг_Задержка_выстрела = 1.5f;
			a.Враг7_Омега_Ракета_Скорость_полёта = 1.2f; a.Враг7_Омега_Ракета_Задержка_выстрела = 3f;
			a.Враг9_Дрон_Анаконда_Скорость_полёта = 1.2f; a.Враг9_Дрон_Анаконда_Задержка_выстрела = 1.5f;
			a.Враг10_Гром_Скорость_полёта = 0.5f; a.Враг10_Гром_Задержка_выстрела = 2f;
			a.Дрон_Босс9_Скорость_полёта = 1.5f;
			// The bosses' guns, beams, rockets and EMI, and the scene's boss weapons.
			a.Босс1_Актай_Повреждение = 3; a.Босс1_Актай_Скорость_полёта = 1.2f; a.Босс1_Актай_Задержка_выстрела = 1.5f;
			a.Босс2_Глория_Луч_Повреждение = 4; a.Босс2_Глория_Луч_Задержка_выстрела = 0.25f; a.Босс2_Глория_Луч_Время_Действия_Луча = new Vector2(2f, 3f);
			a.Босс3_Касатка_Луч_Повреждение = 4; a.Босс3_Касатка_Луч_Задержка_выстрела = 0.25f; a.Босс3_Касатка_Луч_Время_Действия_Луча = new Vector2(2f, 3f);
			a.Босс4_Громзилла_Луч_Задержка_выстрела = a.Босс5_Апокалипсис_Луч_Задержка_выстрела = a.Босс10_Король_Ужаса_Луч_Задержка_выстрела = 0.25f;
			a.Босс4_Громзилла_Луч_Время_Действия_Луча = a.Босс5_Апокалипсис_Луч_Время_Действия_Луча = a.Босс10_Король_Ужаса_Луч_Время_Действия_Луча = new Vector2(2f, 3f);
			a.Босс8_Разрушитель_ЭМИ_Повреждение = a.Босс9_Похититель_Душ_ЭМИ_Повреждение = 15;
			a.Босс8_Разрушитель_ЭМИ_Задержка_выстрела = a.Босс9_Похититель_Душ_ЭМИ_Задержка_выстрела = 4f;
			a.Имба_Аирдроп_Повреждение = 50;
			a.Босс2_Луч = ((Boss2_Gloriya)bosses[1]).m_Weapon[0];
			a.Босс_3 = (Boss3_Kasatka)bosses[2];
			a.Босс3_Лучи = a.Босс_3.m_Weapon;
			a.Босс4_Лучи = ((Boss2_Gloriya)bosses[3]).m_Weapon;
			a.Босс_5 = (Boss3_Kasatka)bosses[4];
			a.Босс5_Лучи = a.Босс_5.m_Weapon;
			a.Босс10 = (Boss2_Gloriya)bosses[9];
			a.Босс10_Лучи = a.Босс10.m_Weapon;

			designerHealth = B.Add<Designer_Health>("Designer_Health", null);
			Designer_Health h = designerHealth;
			h.m_Scene_manager = sm;
			h.Враг1_Грач_монетки = Coins(3);
			h.Враг2_Пегас_монетки = Coins(4);
			h.Враг3_Сапсан_монетки = Coins(5);
			h.Враг4_Эльф_монетки = Coins(6);
			h.Враг5_Стрела_монетки = Coins(7);
			h.Враг6_Шарик_монетки = Coins(8);
			h.Враг7_Омега_монетки = Coins(9);
			h.Враг8_Викинг_монетки = Coins(10);
			h.Враг9_Анаконда_жизни = 24;
			h.Враг9_Анаконда_монетки = Coins(12);
			h.Враг10_Гром_жизни = 24;
			h.Враг10_Гром_монетки = Coins(15);
			h.Дрон_Анаконда_скорость = h.Дрон_Гром_скорость = 0.7f;
			h.Дрон_Анаконда_монетки = h.Дрон_Гром_монетки = h.Дрон_Босс9_камикадзе_монетки = h.Дрон_Босс10_камикадзе_монетки = Coins(1);
			h.Дрон_Босс9_камикадзе_жизни = h.Дрон_Босс10_камикадзе_жизни = 3;
			h.Дрон_Босс9_камикадзе_скорость = h.Дрон_Босс10_камикадзе_скорость = 0.9f;
			h.Босс1_Актай_жизни = 30;
			h.Босс2_Глория_жизни = 50;
			h.Босс3_Касатка_жизни = 100;
			h.Босс4_Громзилла_жизни = 120;
			h.Босс5_Апокалипсис_жизни = 150;
			h.Босс6_Призрак_жизни = 180;
			h.Босс7_Поработитель_жизни = 200;
			h.Босс8_Разрушитель_жизни = 250;
			h.Босс9_Похититель_жизни = 300;
			h.Босс10_Король_Ужаса_жизни = 350;
			CCoinRandom[] boss = { h.Босс1_Актай_монетки, h.Босс2_Глория_монетки, h.Босс3_Касатка_монетки, h.Босс4_Громзилла_монетки, h.Босс5_Апокалипсис_монетки,
				h.Босс6_Призрак_монетки, h.Босс7_Поработитель_монетки, h.Босс8_Разрушитель_монетки, h.Босс9_Похититель_монетки, h.Босс10_Король_Ужаса_монетки };
			for (int i = 0; i < boss.Length; i++) { boss[i]._type = ECoin.gold; boss[i]._count = 20 + 5 * i; }

			h.Init_AtStart();
			a.Init_AtStart();
		}

		static CCoinRandom Coins(int count) => new CCoinRandom { _type = ECoin.gold, _count = count };
	}
}
