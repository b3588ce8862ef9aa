using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The enemies of the waves, the present, their arrows, explosions and coins, and the bonuses a
	/// present gives. Every pool starts from an inactive scene object that is copied as it grows.
	/// </summary>
	public partial class World
	{
		/// <summary>
		/// One entry per enemy type; health, speed and coins come from Designer_Health. Entry 0 is
		/// the present: GetEnemyInfo falls back to it for types not listed, and it never reads
		/// those values. A new type is one more line here (a special class builds its own prefab).
		/// </summary>
		void BuildEnemies()
		{
			Enemy_Manager em = sm.m_Enemy_manager;
			List<CEnemy> all = new List<CEnemy>
			{
				Enemy(Present()),
				// The Grach rams: it fires only when it is on top of the player.
				Enemy(Plain(EEnemyType.enemy_1_Grach, EAmmoType.en_ammo1_Taran, 0.3f, 0.25f)),
				Enemy(Plain(EEnemyType.enemy_2_Pegas, EAmmoType.en_ammo2_1Shot, 1.5f, 0.28f)),
				Enemy(Plain(EEnemyType.enemy_3_Sapsan, EAmmoType.en_ammo3_1Shot, 1.5f, 0.3f)),
				Enemy(Plain(EEnemyType.enemy_4_Elf, EAmmoType.en_ammo4_1shot, 1.5f, 0.3f)),
				Enemy(Plain(EEnemyType.enemy_5_Arrow, EAmmoType.en_ammo5_1shot, 1.6f, 0.32f)),
				Enemy(Plain(EEnemyType.enemy_6_Ball, EAmmoType.en_ammo6_1shot, 1.6f, 0.34f)),
				Enemy(Plain(EEnemyType.enemy_8_Viking, EAmmoType.en_ammo8_emi, 1.8f, 0.38f)),
			};
			all.AddRange(BuildSpecials());
			em.m_Enemys = all.ToArray();

			GameObject arrow = B.Obj("Spawn_Arrow", sm.m_Spawn_manager.transform, 0f, 0f, -1f);
			B.Sprite(arrow, 0.12f, 0.12f, 60);
			sm.m_Spawn_manager.m_Spawn_Arrows = new CArrows();
			sm.m_Spawn_manager.m_Spawn_Arrows._arrows.Add(arrow.AddComponent<Spawn_arrow>());
			List<Allias_script> allies = new List<Allias_script>(level.m_Allias);
			allies.AddRange(level.m_Allias_add);
			sm.m_Spawn_manager.m_Allias = allies.ToArray();
		}

		static CEnemy Enemy(Enemy_base prefab) => new CEnemy { _name = prefab.m_Type.ToString(), _type = prefab.m_Type, _prefab = prefab, _FlySpeed = 0.5f, _Health = 1, _Coins = new CCoinRandom() };

		/// <summary>The body every enemy has: a trigger circle, art that blinks when hit, and two points for smoke and fire.</summary>
		T Body<T>(EEnemyType type, float size) where T : Enemy_base
		{
			GameObject g = B.Obj(type.ToString(), sm.m_Enemy_manager.transform);
			g.SetActive(false);
			T e = g.AddComponent<T>();
			e.m_Type = type;
			CircleCollider2D c = g.AddComponent<CircleCollider2D>();
			c.radius = size * 0.4f;
			c.isTrigger = true;
			SpriteRenderer art = B.Sprite(type + "_Art", g.transform, 0f, 0f, size, size);
			e.m_Blinker = B.Add<SinColorBlinkers>(type + "_Blinker", g.transform);
			e.m_Blinker.m_render = new[] { art };
			e.m_Blinker.m_Color1 = Color.white;
			e.m_Blinker.m_Color2 = Color.red;
			e.m_Blinker.f_ColorSpeed = 900f;
			e.m_Blinker.i_disableBlinkCounter = 1;
			e.m_DamagePoints = new[] { B.Obj("Damage_Point_1", g.transform, -size * 0.2f, -size * 0.1f).transform, B.Obj("Damage_Point_2", g.transform, size * 0.2f, -size * 0.1f).transform };
			e.m_Offset_HealthBar = new Vector3(0f, size * 0.6f, -0.5f);
			e.m_Die_Explosion = EExplosion.enemy_Destroyed_1;
			return e;
		}

		/// <summary>A plain enemy: flies at the player, turns, and fires from its nose when the player is within range.</summary>
		Enemy_base Plain(EEnemyType type, EAmmoType ammo, float range, float size) => Plain<Enemy_base>(type, ammo, range, size);

		T Plain<T>(EEnemyType type, EAmmoType ammo, float range, float size) where T : Enemy_base
		{
			T e = Body<T>(type, size);
			e.tag = "Enemy";
			e.m_Ammo_type = ammo;
			e.m_Ammo_shoot_sound = ESound.s_game_Cannon;
			e.f_Min_Fire_dist = range;
			e.m_Fire_Points = new[] { B.Obj(type + "_Fire_Point", e.transform, 0f, size * 0.45f).transform };
			return e;
		}

		/// <summary>The present: falls on its parachute, can be shot after a while, then hovers as a bonus until flown into.</summary>
		Present_base Present()
		{
			Present_base p = Body<Present_base>(EEnemyType.Present, 0.25f);
			p.m_Collider = p.GetComponent<CircleCollider2D>();
			p.m_render = p.m_Blinker.m_render[0];
			p.m_parashute_render = B.Sprite("Parachute", p.transform, 0f, 0.2f, 0.3f, 0.2f);
			p.m_Sin_Move = p.gameObject.AddComponent<SinMove>();
			p.m_Sin_Move.m_Offset = new Vector3(0f, 0.05f, 0f);
			p.m_Sin_Move.ySpeed = 3f;
			p.m_take_curve = B.Line();
			p.m_Coins = Coins(10);
			p.m_active_list = false;
			p.b_HealthBar = false;
			p.b_KilledRegistration = false;
			return p;
		}

		/// <summary>Explosion pools: smoke and fire stay on a damaged enemy until it dies; the rest hide themselves.</summary>
		void BuildExplosions()
		{
			sm.m_Explosion_manager.m_Explosions = new[]
			{
				Explosion<Explosion_base>(EExplosion.enemy_Smoked_1, 0.2f, 0f),
				Explosion<Explosion_Fire_Flip>(EExplosion.enemy_Fired_1, 0.15f, 0f),
				Explosion<Explosion_base>(EExplosion.enemy_Destroyed_1, 0.5f, 0.8f),
				Explosion<Explosion_base>(EExplosion.player_Destroyed, 0.6f, 0.8f),
				Explosion<Explosion_base>(EExplosion.ammo_Hit_1, 0.1f, 0.25f),
				Explosion<Explosion_base>(EExplosion.boss_Destroyed_1, 1f, 1.5f),
				Explosion<Explosion_base>(EExplosion.bomb_Boom_1, 0.5f, 0.5f),
			};
		}

		CExplosion Explosion<T>(EExplosion type, float size, float time) where T : Explosion_base
		{
			GameObject g = B.Obj(type.ToString(), sm.m_Explosion_manager.transform, 0f, 0f, -0.6f);
			g.SetActive(false);
			T e = g.AddComponent<T>();
			e.m_explosion = type;
			e.m_sprite_renders = new[] { B.Sprite(g, size, size, 30) };
			g.AddComponent<ParticleSystem>();
			e.m_ps_renders = new[] { g.AddComponent<ParticleSystemRenderer>() };
			if (e is Explosion_Fire_Flip f) f.m_sprite_render = e.m_sprite_renders[0];
			if (time > 0f) g.AddComponent<Obj_Disabler_by_Time>().f_Time_Off = time;
			CExplosion r = new CExplosion { _name = type.ToString(), _type = type, _expl_cached = new List<Explosion_base>() };
			r._expl_cached.Add(e);
			return r;
		}

		/// <summary>The coin pool: coins hop where an enemy fell and fly to the player inside its magnet.</summary>
		void BuildCoins()
		{
			GameObject g = B.Obj("Coin", sm.m_Coin_Manager.transform, 0f, 0f, -0.4f);
			g.SetActive(false);
			g.tag = "Coin";
			B.Sprite(g, 0.08f, 0.08f, 40);
			CircleCollider2D c = g.AddComponent<CircleCollider2D>();
			c.radius = 0.04f;
			c.isTrigger = true;
			Coin_base coin = g.AddComponent<Coin_base>();
			coin.m_Type = ECoin.gold;
			coin.f_CoinValue = 2;
			CCoin pool = new CCoin { _type = ECoin.gold, _coins_cached = new List<Coin_base>() };
			pool._coins_cached.Add(coin);
			sm.m_Coin_Manager.m_Coins = new[] { pool };
		}

		/// <summary>
		/// What a present can turn into. Shield, fire power and fire speed are carried on the aircraft
		/// for a while; the others lend the present their picture.
		/// </summary>
		void BuildBonuses()
		{
			EPlayerBonus[] kinds = { EPlayerBonus.defense, EPlayerBonus.firePower, EPlayerBonus.fireSpeed, EPlayerBonus.heart, EPlayerBonus.imbaAir, EPlayerBonus.imbaEMI, EPlayerBonus.armor, EPlayerBonus.coins };
			Player_Char_Manager c = sm.m_Player_Char_Manager;
			c.m_player_bonuses = new CPlayerBonus[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
			{
				GameObject g = B.Obj("Bonus_" + kinds[i], c.transform, 0f, 0f, -0.1f);
				Player_Bonus b = g.AddComponent<Player_Bonus>();
				b.m_bonus = kinds[i];
				b.m_render = B.Sprite(g, 0.35f, 0.35f, 10);
				if (kinds[i] == EPlayerBonus.firePower) { b.m_Value = 2f; b.m_Active_Time = 10f; }
				if (kinds[i] == EPlayerBonus.fireSpeed) { b.m_Value = 0.5f; b.m_Active_Time = 10f; }
				// The shield takes the first enemy shot that reaches it.
				if (kinds[i] == EPlayerBonus.defense)
				{
					CircleCollider2D shield = g.AddComponent<CircleCollider2D>();
					shield.radius = 0.2f;
					shield.isTrigger = true;
				}
				c.m_player_bonuses[i] = new CPlayerBonus { _name = kinds[i].ToString(), _bonus = kinds[i], _obj = b };
			}
		}
	}
}
