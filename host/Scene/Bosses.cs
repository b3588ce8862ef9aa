using UnityEngine;

namespace Host
{
	/// <summary>
	/// The special enemies, their drones and the ten bosses. A boss is one scene object that is
	/// also entry 0 of its pool, so its parts (beams, blinkers, rotators) are the ones the scene
	/// manager initialised and the designers' tool writes to.
	/// </summary>
	public partial class World
	{
		public Boss_base[] bosses;

		CEnemy[] BuildSpecials()
		{
			Enemy7_Omega omega = Plain<Enemy7_Omega>(EEnemyType.enemy_7_Omega, EAmmoType.en_ammo7_1shot, 1.6f, 0.34f);
			omega.m_Collider = omega.GetComponent<CircleCollider2D>();
			// Homing missiles from under the wings besides the nose gun.
			omega.m_Ammo_type_sec = EAmmoType.en_7_missile;
			omega.m_Fire_Points_sec = new[] { B.Obj("Missile_Point", omega.transform, 0.12f, 0f).transform };
			bosses = new Boss_base[]
			{
				Aktai(), Gloriya(EEnemyType.Boss_2_Gloriya, EAmmoType.boss_2_ammo, 1, EEnemyType.enemy_9_dron), Kasatka(EEnemyType.Boss_3_Kasatka, EAmmoType.boss_3_ammo, 2),
				Gloriya(EEnemyType.Boss_4, EAmmoType.boss_4_ammo, 2, EEnemyType.none), Kasatka(EEnemyType.Boss_5, EAmmoType.boss_5_ammo, 3),
				Rocketeer(EEnemyType.Boss_6, EAmmoType.boss_6_ammo, EAmmoType.boss_6_missile, 25f), Rocketeer(EEnemyType.Boss_7, EAmmoType.boss_7_ammo, EAmmoType.boss_7_missile, 0f),
				Emi(EEnemyType.Boss_8, EAmmoType.boss_8_ammo, EAmmoType.boss_8_emi, EEnemyType.enemy_9_dron), Emi(EEnemyType.Boss_9, EAmmoType.boss_9_ammo, EAmmoType.boss_9_emi, EEnemyType.boss_9_enemy_Kamikadze),
				Gloriya(EEnemyType.Boss_10, EAmmoType.boss_10_ammo, 2, EEnemyType.boss_10_enemy_Kamikadze),
			};
			CEnemy[] r = new CEnemy[bosses.Length + 7];
			r[0] = Enemy(omega);
			r[1] = Enemy(Anakonda(EEnemyType.enemy_9_Anakonda, EAmmoType.en_9_bomb, EEnemyType.enemy_9_dron));
			r[2] = Enemy(Anakonda(EEnemyType.enemy_10_Grom, EAmmoType.en_10_grom, EEnemyType.enemy_10_dron));
			// Drones and the bosses' minions count for nothing: a kill reported while a boss is up would end its fight.
			r[3] = Enemy(Minion(EEnemyType.enemy_9_dron, EAmmoType.en_ammo9_dron, 1.4f));
			r[4] = Enemy(Minion(EEnemyType.enemy_10_dron, EAmmoType.en_ammo10_dron, 1.4f));
			r[5] = Enemy(Minion(EEnemyType.boss_9_enemy_Kamikadze, EAmmoType.boss_9_kamik_taran, 0.3f));
			r[6] = Enemy(Minion(EEnemyType.boss_10_enemy_Kamikadze, EAmmoType.boss_10_kamik_shot, 1.4f));
			for (int i = 0; i < bosses.Length; i++)
			{
				r[7 + i] = Enemy(bosses[i]);
				r[7 + i]._enemys.Add(bosses[i]);
			}
			return r;
		}

		Enemy_base Minion(EEnemyType type, EAmmoType ammo, float range)
		{
			Enemy_base e = Plain(type, ammo, range, 0.2f);
			e.b_KilledRegistration = false;
			return e;
		}

		/// <summary>Flies to the island's centre, drops its drones there while bombing ahead, flies back out and comes again.</summary>
		Enemy_8_Anakonda Anakonda(EEnemyType type, EAmmoType bomb, EEnemyType drone)
		{
			Enemy_8_Anakonda e = Plain<Enemy_8_Anakonda>(type, bomb, 2f, 0.42f);
			// Bombs leave along the fire point's x axis: turned to point ahead.
			e.m_Fire_Points[0].localRotation = Quaternion.Euler(0f, 0f, 90f);
			e.m_DronType = drone;
			e.m_Dron_count = 3;
			e.f_Dron_Spawn_delay = 1.5f;
			e.m_Offset = new Vector3(0.6f, 0.4f, 0f);
			return e;
		}

		/// <summary>
		/// What every boss has: a big body with several damage points, a health bar above, its gun
		/// points, a bob, a glow, and the arena margins (x from the screen sides, y where it stops
		/// below the top, z where it starts above it).
		/// </summary>
		T Boss<T>(EEnemyType type, EAmmoType ammo, int guns) where T : Boss_base
		{
			T b = Body<T>(type, 0.7f);
			b.tag = "Enemy";
			b.b_Boss = true;
			b.m_Ammo_type = ammo;
			b.m_Ammo_shoot_sound = ESound.s_game_Cannon;
			b.b_Player_Direction = false;
			b.m_Die_Explosion = EExplosion.boss_Destroyed_1;
			b.v_DamagersCount = new Vector2Int(1, 3);
			b.m_Offset = new Vector3(0.45f, -0.3f, 0.4f);
			b.m_Offset_HealthBar = new Vector3(0f, 0.45f, -0.5f);
			b.f_SpawnTime = 1.5f;
			b.m_Fire_Points = new Transform[guns];
			for (int i = 0; i < guns; i++)
				b.m_Fire_Points[i] = B.Obj(type + "_Gun_" + (i + 1), b.transform, (i - (guns - 1) * 0.5f) * 0.25f, -0.3f).transform;
			Aim(b.m_Fire_Points, 15f);
			b.m_SinYMove = b.gameObject.AddComponent<SinYMove>();
			b.m_SinYMove.m_Offset = new Vector3(0f, 0.04f, 0f);
			b.m_SinYMove.ySpeed = 2f;
			SpriteRenderer glow = B.Sprite(type + "_Glow", b.transform, 0f, 0f, 0.3f, 0.3f);
			SinColorChanger c = glow.gameObject.AddComponent<SinColorChanger>();
			c.m_render = glow;
			c.b_Autostart = true;
			b.m_CororChangers = new[] { c };
			b.m_renders = new[] { b.m_Blinker.m_render[0], glow };
			return b;
		}

		/// <summary>Points the fire points down, fanned out by the given angle from one to the next.</summary>
		static void Aim(Transform[] points, float fan)
		{
			for (int i = 0; i < points.Length; i++)
				points[i].localRotation = Quaternion.Euler(0f, 0f, -90f + (i - (points.Length - 1) * 0.5f) * fan);
		}

		/// <summary>Boss 1: patrols, turns now and then and fires its fanned guns.</summary>
		Boss_base Aktai() => Boss<Boss_base>(EEnemyType.Boss_1_Aktai, EAmmoType.boss_1_ammo, 3);

		/// <summary>Gloriya's kind: beams straight down between its shots, and minions hatched between two sliding halves.</summary>
		Boss2_Gloriya Gloriya(EEnemyType type, EAmmoType ammo, int beams, EEnemyType minion)
		{
			Boss2_Gloriya b = Boss<Boss2_Gloriya>(type, ammo, 2);
			b.m_Laser_sound = Laser(b);
			b.m_Weapon = new Boss2_Weapon[beams];
			b.m_Shar_Blinkers = new SinColorBlinker[beams];
			b.m_Weapon_Blinker = new SinColorBlinker[beams];
			b.m_preWeapon_PS = new GameObject[beams];
			for (int i = 0; i < beams; i++)
			{
				float x = (i - (beams - 1) * 0.5f) * 0.4f;
				b.m_Weapon[i] = Beam<Boss2_Weapon>(b, i, x, out b.m_Weapon_Blinker[i], out b.m_Shar_Blinkers[i], out b.m_preWeapon_PS[i]);
			}
			b.m_Enemy_Spawn = minion;
			b.m_Enemy_Spawn_Delay = new Vector3(3f, 5f, 0.25f);
			Hatch(b, out b.m_Enemy_Spawn_Point, out b.m_Luk_left, out b.m_Luk_right);
			return b;
		}

		/// <summary>Kasatka's kind: a spinning body, a gun that swings to and fro, and beams that sweep while they burn.</summary>
		Boss3_Kasatka Kasatka(EEnemyType type, EAmmoType ammo, int beams)
		{
			Boss3_Kasatka b = Boss<Boss3_Kasatka>(type, ammo, 3);
			b.m_Body_sprite = b.m_Blinker.m_render[0].transform;
			GameObject gun = B.Obj(type + "_Gun", b.transform);
			foreach (Transform p in b.m_Fire_Points) p.SetParent(gun.transform, false);
			b.m_ShootGunRotator = gun.AddComponent<SinRotate>();
			b.m_ShootGunRotator.b_Loop = true;
			b.m_ShootGunRotator.zAmplAngle = 40f;
			b.m_ShootGunRotator.f_work_angle = 360f;
			b.m_Laser_sound = Laser(b);
			b.m_Weapon = new Boss_3_Weapon[beams];
			b.m_Shar_Blinkers = new SinColorBlinker[beams];
			b.m_Weapon_Blinker = new SinColorBlinker[beams];
			b.m_preWeapon_PS = new GameObject[beams];
			for (int i = 0; i < beams; i++)
			{
				Boss_3_Weapon w = Beam<Boss_3_Weapon>(b, i, (i - (beams - 1) * 0.5f) * 0.3f, out b.m_Weapon_Blinker[i], out b.m_Shar_Blinkers[i], out b.m_preWeapon_PS[i]);
				w.m_SinRotate = w.gameObject.AddComponent<SinRotate>();
				w.m_SinRotate.zAmplAngle = 35f;
				w.m_SinRotate.b_RandomDir = true;
				b.m_Weapon[i] = w;
			}
			return b;
		}

		/// <summary>Rocket bosses: guns on a timer and homing rockets from both sides every few seconds.</summary>
		Boss_6_with_rocket Rocketeer(EEnemyType type, EAmmoType ammo, EAmmoType missile, float spin)
		{
			Boss_6_with_rocket b = Boss<Boss_6_with_rocket>(type, ammo, 2);
			b.m_Body_sprite = b.m_Blinker.m_render[0].transform;
			b.f_ShipRotateSpeed = spin;
			b.m_MissileType = missile;
			b.m_Missile_Points = new[] { B.Obj(type + "_Missile_L", b.transform, -0.32f, -0.1f).transform, B.Obj(type + "_Missile_R", b.transform, 0.32f, -0.1f).transform };
			Aim(b.m_Missile_Points, 60f);
			return b;
		}

		/// <summary>EMI bosses: guns aimed at the player, an EMI charge that bursts at the screen's centre, and minions from a hatch.</summary>
		Boss_8 Emi(EEnemyType type, EAmmoType ammo, EAmmoType emi, EEnemyType minion)
		{
			Boss_8 b = Boss<Boss_8>(type, ammo, 2);
			b.b_Player_Direction = true;
			b.m_Weapon_type = emi;
			b.a_Weapon_Sound = ESound.s_game_RocketStart;
			b.m_Weapon_Point = B.Obj(type + "_EMI_Point", b.transform, 0f, -0.2f).transform;
			b.m_preWeapon_PS = B.Add<ParticleSystem>(type + "_EMI_Charge", b.m_Weapon_Point).gameObject;
			b.m_Enemy_Spawn = minion;
			b.m_Enemy_Spawn_Delay = new Vector3(3f, 5f, 0.25f);
			Hatch(b, out b.m_Enemy_Spawn_Point, out b.m_Luk_left, out b.m_Luk_right);
			return b;
		}

		static AudioSource Laser(Boss_base b)
		{
			AudioSource s = b.gameObject.AddComponent<AudioSource>();
			s.clip = B.Clip("boss_laser_loop", 1f);
			s.loop = true;
			s.playOnAwake = false;
			return s;
		}

		/// <summary>
		/// A beam hanging from the boss: its pivot at the top, its art and trigger reaching 0.1 down,
		/// so its y scale is its length. An orb lights where it starts and a charge glows before it.
		/// </summary>
		static T Beam<T>(Boss_base b, int i, float x, out SinColorBlinker glow, out SinColorBlinker orb, out GameObject charge) where T : Boss2_Weapon
		{
			string name = b.m_Type + "_Beam_" + (i + 1);
			GameObject g = B.Obj(name, b.transform, x, -0.28f, -0.05f);
			T w = g.AddComponent<T>();
			BoxCollider2D c = g.AddComponent<BoxCollider2D>();
			c.size = new Vector2(0.08f, 0.1f);
			c.offset = new Vector2(0f, -0.05f);
			c.isTrigger = true;
			glow = Blinker(B.Sprite(name + "_Art", g.transform, 0f, -0.05f, 0.08f, 0.1f), Color.cyan);
			orb = Blinker(B.Sprite(name + "_Orb", b.transform, x, -0.28f, 0.12f, 0.12f), Color.white);
			charge = B.Effect(name + "_Charge", b.transform);
			charge.transform.localPosition = new Vector3(x, -0.28f, -0.06f);
			return w;
		}

		static SinColorBlinker Blinker(SpriteRenderer r, Color to)
		{
			SinColorBlinker k = r.gameObject.AddComponent<SinColorBlinker>();
			k.m_render = r;
			k.m_Color1 = r.color;
			k.m_Color2 = to;
			k.f_ColorSpeed = 720f;
			return k;
		}

		/// <summary>The hatch under the boss: the point minions come from, with its two halves.</summary>
		static void Hatch(Boss_base b, out Transform point, out Transform left, out Transform right)
		{
			point = B.Obj(b.m_Type + "_Hatch", b.transform, 0f, -0.22f, 0.01f).transform;
			point.localRotation = Quaternion.Euler(0f, 0f, 180f);
			left = B.Sprite(b.m_Type + "_Hatch_L", b.transform, 0f, -0.22f, 0.12f, 0.06f).transform;
			right = B.Sprite(b.m_Type + "_Hatch_R", b.transform, 0f, -0.22f, 0.12f, 0.06f).transform;
		}
	}
}
