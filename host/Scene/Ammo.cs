using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>The ammo pools: one scene object per ammo type, copied as its pool grows; and the strikes that fire them.</summary>
	public partial class World
	{
		void BuildAmmo()
		{
			List<CAmmo> a = new List<CAmmo>();
			for (EAmmoType t = EAmmoType.pl_ammo_1; t <= EAmmoType.pl_ammo_4; t++) a.Add(Ammo(t, "Ammo_P", 0.03f));
			// The designers give the second guns only their fire delay.
			EAmmoType[] second = { EAmmoType.pl_Weapon_1, EAmmoType.pl_Weapon_2, EAmmoType.pl_Weapon_3, EAmmoType.pl_Weapon_4, EAmmoType.pl_Weapon_6, EAmmoType.pl_Weapon_9, EAmmoType.pl_Weapon_10 };
			for (int i = 0; i < second.Length; i++) a.Add(Ammo(second[i], "Ammo_P", 0.03f, false, 1 + i / 2, 3f));
			for (EAmmoType t = EAmmoType.pl_rocket1; t <= EAmmoType.pl_rocket_10; t++) a.Add(Ammo(t, "Ammo_P", 0.04f, true));
			a.Add(Ammo(EAmmoType.allias_1, "Ammo_A", 0.03f));
			a.Add(Ammo(EAmmoType.imba_Rocket, "Ammo_P", 0.05f, true, 50, 3f, 0.15f));
			// The EMP stands where it appears, around the aircraft, until it meets an enemy.
			a.Add(Ammo(EAmmoType.imba_EMI, "Ammo_P", 1.2f, false, 100));
			a.Add(Ammo(EAmmoType.en_ammo1_Taran, "Ammo_E", 0.06f, false, 0, 0f, 0f, EExplosion.none));
			// Every enemy and boss ammo the designers write has its entry, since a type without one
			// would be written into entry 0. Missiles home on the player; the kamikaze rams as the
			// Grach does; bombs burst where their class says.
			for (EAmmoType t = EAmmoType.en_ammo2_1Shot; t <= EAmmoType.boss_10_kamik_shot; t++)
			{
				if (t == EAmmoType.en_9_bomb || t == EAmmoType.en_10_grom) a.Add(Bomb<Ammo_9_Boom>(t, 0.5f));
				else if (t == EAmmoType.boss_8_emi || t == EAmmoType.boss_9_emi) a.Add(Bomb<Ammo_8_boom>(t, 0.6f));
				else if (t == EAmmoType.boss_9_kamik_taran) a.Add(Ammo(t, "Ammo_E", 0.06f, false, 0, 0f, 0f, EExplosion.none));
				else a.Add(Ammo(t, "Ammo_E", 0.03f, t == EAmmoType.en_7_missile || t == EAmmoType.boss_6_missile || t == EAmmoType.boss_7_missile));
			}
			sm.m_Ammo_manager.m_Ammos = a.ToArray();

			Imba_Strike_Manager s = sm.m_Imba_Strike_manager;
			s.m_Airstrike_Ammo = EAmmoType.imba_Rocket;
			// The rockets start above the top edge or left of the left edge and fly down to the right.
			s.v_Rocket_direction = new Vector2(1f, -1f);
			s.m_EMI_Ammo = EAmmoType.imba_EMI;
			s.i_Airstrike_rocket_count = 10;
		}

		/// <summary>A bomb has no trigger: it bursts where its class says and hurts the player within its radius.</summary>
		CAmmo Bomb<T>(EAmmoType type, float radius) where T : Ammo_base
		{
			GameObject g = B.Obj(type.ToString(), sm.m_Ammo_manager.transform, 0f, 0f, -0.3f);
			g.tag = "Ammo_E";
			SpriteRenderer art = B.Sprite(g, 0.08f, 0.08f, 20);
			T b = g.AddComponent<T>();
			b.m_explosion = EExplosion.bomb_Boom_1;
			if (b is Ammo_9_Boom timed) timed.f_damage_radius = radius;
			if (b is Ammo_8_boom homing)
			{
				homing.f_damage_radius = radius;
				homing.m_Blinker = g.AddComponent<SinColorBlinker>();
				homing.m_Blinker.m_render = art;
				homing.m_Blinker.m_Color1 = Color.white;
				homing.m_Blinker.m_Color2 = Color.red;
				homing.m_Blinker.f_ColorSpeed = 720f;
			}
			g.SetActive(false);
			CAmmo r = new CAmmo { _name = type.ToString(), _type = type };
			r._ammos.Add(b);
			return r;
		}

		/// <summary>A shot: a trigger circle tagged for whom it hurts; homing shots turn to their target now and then.</summary>
		CAmmo Ammo(EAmmoType type, string tag, float radius, bool homing = false, int damage = 0, float speed = 0f, float delay = 0f, EExplosion hit = EExplosion.ammo_Hit_1)
		{
			GameObject g = B.Obj(type.ToString(), sm.m_Ammo_manager.transform, 0f, 0f, -0.3f);
			g.tag = tag;
			B.Sprite(g, radius * 2f, radius * 2f, 20);
			CircleCollider2D c = g.AddComponent<CircleCollider2D>();
			c.radius = radius;
			c.isTrigger = true;
			Ammo_base b = g.AddComponent<Ammo_base>();
			b.b_Find_timer = homing;
			b.m_explosion = hit;
			g.SetActive(false);
			CAmmo r = new CAmmo { _name = type.ToString(), _type = type, _damage = damage, _ammo_speed = speed, _fire_delay = delay };
			r._ammos.Add(b);
			return r;
		}
	}
}
