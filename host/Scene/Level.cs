using UnityEngine;

namespace Host
{
	/// <summary>The level screen, the player's aircraft and the tables the upgrades read.</summary>
	public partial class World
	{
		public Level_Manager level;
		public Aircrafts_manager aircrafts;

		void BuildLevel()
		{
			level = Screen<Level_Manager>("m_Level_1");
			sm.m_Level_1 = level.gameObject;
			sm.m_Level_1_manager = level;
			level.m_Previous_GameManager = sm.m_Map_Selection;
			level.boundsMapSprite = B.Sprite("Level_Map_Bounds", level.transform, 0f, 0f, 12f, 8f);

			BuildHealthBars();
			BuildCharTables();
			BuildAircrafts();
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
			c.m_Player_Magnet_for_level = new[] { 1f, 1f, 1f, 2f, 2f, 2f, 3f, 3f, 3f, 4f, 4f };
			c.m_Player_Speed_for_level = new[] { 0.8f, 0.85f, 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f };
			c.m_Player_Rocket_for_Level = new[] { EAmmoType.none, EAmmoType.pl_rocket1, EAmmoType.pl_rocket_2, EAmmoType.pl_rocket_3, EAmmoType.pl_rocket_4,
				EAmmoType.pl_rocket_5, EAmmoType.pl_rocket_6, EAmmoType.pl_rocket_7, EAmmoType.pl_rocket_8, EAmmoType.pl_rocket_9, EAmmoType.pl_rocket_10 };
		}

		/// <summary>The five aircraft: price, upgrade maxima and hearts, each with its own player object.</summary>
		void BuildAircrafts()
		{
			aircrafts = B.Add<Aircrafts_manager>("Aircrafts_manager", managers.transform);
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
					_Player_Aircraft = Player(types[i]),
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
		Player_script Player(EAircraftType type)
		{
			GameObject g = B.Obj("Player_" + type, level.transform, 0f, 0f, -0.5f);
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
			p.m_Fire_Points = new[] { B.Obj("Fire_Point_1", g.transform, 0f, 0.15f).transform, B.Obj("Fire_Point_2", g.transform, -0.08f, 0.1f).transform, B.Obj("Fire_Point_3", g.transform, 0.08f, 0.1f).transform };
			p.m_Rocket_Points = new[] { B.Obj("Rocket_Point_1", g.transform, -0.12f, 0f).transform, B.Obj("Rocket_Point_2", g.transform, 0.12f, 0f).transform };
			p.m_ps_after_smoke = B.Add<ParticleSystem>("After_Smoke", g.transform, 0f, -0.15f);
			p.m_Offset_HealthBar = new Vector3(0f, 0.2f, 0f);
			p.m_Die_Explosion = EExplosion.player_Destroyed;
			p.m_fly_sound = B.Clip("player_fly_loop", 2f);
			p.m_Killed_sound = B.Clip("player_killed", 1f);
			return p;
		}
	}
}
