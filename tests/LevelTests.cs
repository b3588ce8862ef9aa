using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>A level as the player meets it: countdown, flight, fire, enemies, coins, presents, allies, strikes, bar and hearts.</summary>
	public class LevelTests
	{
		/// <summary>
		/// A new player's way into the first island's level: menu plane, map, island, start panel
		/// (buying both strikes when asked), Play. Returns at the countdown's first digit.
		/// </summary>
		static void EnterLevel(GameRun g, bool strikes = false)
		{
			// Menu plane to the map; the first island is where the plane waits, so its tap opens the start panel.
			g.Do("wait 3", "tap Harrier_Menu", "wait 4", "tap Island_1", "wait 1");
			if (strikes) g.Do("tap but_Buy_Air", "tap but_Buy_EMP");
			g.Do("tap but_Play");
			Countdown(g);
		}

		static void Countdown(GameRun g) => Assert.True(Until(5f, () => g.W.level.m_Text_Scale.gameObject.activeInHierarchy));

		/// <summary>Plays on until the countdown is over and the aircraft flies.</summary>
		static void Fly(GameRun g) => Assert.True(Until(5f, () => Player(g).m_enabled));

		/// <summary>Plays the level again from the pause panel, as a player does after a poor run; returns at the countdown.</summary>
		static void Replay(GameRun g)
		{
			g.Do("tap but_Pause", "wait 1", "tap but_Restart");
			Countdown(g);
		}

		/// <summary>A player whose progress was saved before this start.</summary>
		static GameRun Saved(Action save)
		{
			GameRun g = new GameRun();
			save();
			g.Restart();
			return g;
		}

		/// <summary>Plays frame by frame until done holds, for at most the given seconds.</summary>
		/// <summary>Drags the stick toward a point of the map for a moment, as a player steers.</summary>
		static void Steer(GameRun g, Vector3 to, float seconds = 0.3f)
		{
			Vector2 c = g.W.cam.WorldToScreenPoint(g.W.joystick.transform.position);
			Vector2 d = ((Vector2)(to - Player(g).transform.position)).normalized * 90f;
			g.Do(FormattableString.Invariant($"drag Joystick_Marker {c.x + d.x:0},{c.y + d.y:0} {seconds}"));
		}

		static bool OnScreen(GameRun g, Component c) => g.W.cam.WorldToViewportPoint(c.transform.position) is Vector3 v && v.x is > 0f and < 1f && v.y is > 0f and < 1f;
		static bool Effect(Transform at, EExplosion type) => at.GetComponentsInChildren<Explosion_base>().Any(x => x.m_explosion == type);

		/// <summary>
		/// Plays until shots of that type have hit the given number of times, for at most the given
		/// seconds: a shot that met an enemy leaves its hit explosion where it stopped.
		/// </summary>
		static (int fired, int hits) Watch(GameRun g, EAmmoType type, float seconds, int hits, Action<Ammo_base> onFired = null)
		{
			Dictionary<Ammo_base, Vector3> flying = new Dictionary<Ammo_base, Vector3>();
			int fired = 0, hit = 0;
			Until(seconds, () =>
			{
				foreach (Ammo_base s in Shots(g, type).ToArray())
				{
					if (s.gameObject.activeSelf)
					{
						if (!flying.ContainsKey(s)) { fired++; onFired?.Invoke(s); }
						flying[s] = s.transform.position;
					}
					else if (flying.Remove(s, out Vector3 at) && Exploded(g, EExplosion.ammo_Hit_1, at)) hit++;
				}
				return hit >= hits;
			});
			return (fired, hit);
		}


		[Fact]
		public void Countdown_3_2_1_then_the_first_wave_comes_with_arrows_to_enemies_off_screen()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Level_Manager l = g.W.level;
			List<string> digits = new List<string>();
			Assert.True(Until(4f, () =>
			{
				if (l.m_Text_Scale.gameObject.activeSelf && (digits.Count == 0 || digits[^1] != l.m_Text_text.text)) digits.Add(l.m_Text_text.text);
				return l.b_Playing;
			}));
			Assert.Equal(new[] { "3", "2", "1" }, digits);
			Assert.Contains("countdown_321", g.Log.ToString());
			Assert.Contains("level: playing", g.State());

			Assert.True(Until(6f, () => Enemies(g).Length > 0));
			g.Do("wait 0.1");
			Enemy_base e = Enemies(g)[0];
			Spawn_arrow arrow = e.m_Arrow;
			Assert.True(arrow.gameObject.activeSelf);
			Vector3 seen = g.W.cam.WorldToViewportPoint(e.transform.position);
			Assert.False(seen.x is >= 0f and <= 1f && seen.y is >= 0f and <= 1f);
			Assert.True(OnScreen(g, arrow));
			Vector2 toEnemy = (e.transform.position - Player(g).transform.position).normalized;
			Assert.True(Vector2.Dot(arrow.transform.up, toEnemy) > 0.99f);
			// Once the enemy is close to its arrow, on screen, the arrow goes.
			Assert.True(Until(10f, () => !arrow.gameObject.activeSelf));
			// Lent to the next enemy off screen, it stays when the first one dies.
			Enemy_base next = Enemies(g).First(x => x != e);
			for (int i = 0; i < 20 && arrow.m_Enemy != next; i++) g.W.sm.m_Spawn_manager.SpawnArrow(next);
			Assert.True(e.m_enabled);
			e.Damaged(e.i_Health);
			Assert.False(e.m_enabled);
			Assert.True(arrow.gameObject.activeSelf);
			NoExceptions(g);
		}

		[Fact]
		public void Scaled_game_time_adds_up_and_stands_still_while_the_pause_stops_the_game()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Fly(g);
			g.Do("wait 0.5");
			float t = Find.tt;
			g.Do("wait 1");
			Assert.Equal(t + 1f, Find.tt, 1);
			t = Find.tt;
			g.Do("tap but_Pause");
			Assert.True(Find.tt >= t);
			g.Do("wait 1");
			t = Find.tt;
			g.Do("wait 1");
			Assert.Equal(t, Find.tt);
		}

		[Fact]
		public void An_enemy_that_comes_again_from_its_pool_gets_its_own_speed_within_a_tenth_of_its_table_speed()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			CEnemy grach = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach);
			HashSet<Enemy_base> flying = new HashSet<Enemy_base>(), seen = new HashSet<Enemy_base>();
			List<float> again = new List<float>();
			Assert.True(Until(120f, () =>
			{
				foreach (Enemy_base e in grach._enemys)
					if (!e.gameObject.activeSelf) flying.Remove(e);
					else if (flying.Add(e) && !seen.Add(e)) again.Add(e.m_Fly_Speed);
				return again.Count >= 3;
			}));
			Assert.All(again, s => Assert.InRange(s, grach._FlySpeed * 0.9f, grach._FlySpeed * 1.1f));
			Assert.True(again.Distinct().Count() > 1);
			NoExceptions(g);
		}

		[Fact]
		public void The_aircraft_flies_with_its_saved_upgrades_steers_by_joystick_goes_on_autopilot_and_turns_at_the_border()
		{
			using GameRun g = Saved(() => PlayerPrefs.SetString(Global.str_player_upgrades, "002030"));
			EnterLevel(g);
			Fly(g);
			Player_script p = Player(g);
			Assert.Equal(0.95f, p.main_Fly_Speed);
			Assert.Equal(17f, p.f_speed_rotation);
			Assert.Equal(140, p.main_Armor);

			// A drag to the right of the stick turns the nose right; the camera keeps up, a little behind.
			Steer(g, p.transform.position + Vector3.right * 5f, 1f);
			Assert.True(p.transform.up.x > 0.9f);
			Assert.InRange(p.transform.position.x - g.W.camTr.position.x, 0f, 0.15f);
			// Five seconds without a touch hand it to the autopilot.
			g.Do("wait 4.8");
			Assert.False(p.b_autopilot);
			g.Do("wait 0.4");
			Assert.True(p.b_autopilot);
			// Held to the right it meets the border and turns along it; the camera stops at its range.
			Steer(g, p.transform.position + Vector3.right * 5f, 8f);
			Assert.InRange(p.transform.position.x, 3.5f, 4f);
			Assert.True(Mathf.Abs(p.transform.up.x) < 0.5f);
			Assert.Equal(p.rect_Camera_range.width, g.W.camTr.position.x, 2);
			NoExceptions(g);
		}

		[Fact]
		public void It_fires_main_gun_second_gun_and_rockets_on_their_timers_at_enemies_in_range()
		{
			using GameRun g = Saved(() => PlayerPrefs.SetString(Global.str_player_upgrades, "100001"));
			EnterLevel(g);
			Player_script p = Player(g);
			Assert.Equal(new[] { EAmmoType.pl_ammo_1, EAmmoType.pl_Weapon_1 }, p.main_Ammos.m_Ammo_points);
			Assert.Equal(EAmmoType.pl_rocket1, p.main_Rocket);

			EAmmoType[] guns = { EAmmoType.pl_ammo_1, EAmmoType.pl_Weapon_1, EAmmoType.pl_rocket1 };
			Dictionary<EAmmoType, List<float>> fired = null;
			bool aimed = true;
			// Rockets leave only with a target: a run may near its end before two volleys, and is then played again.
			for (int run = 0; run < 6 && (run == 0 || fired[EAmmoType.pl_rocket1].Count < 4); run++)
			{
				if (run > 0) Replay(g);
				fired = guns.ToDictionary(t => t, t => new List<float>());
				HashSet<Ammo_base> flying = new HashSet<Ammo_base>();
				Until(80f, () =>
				{
					// A fire-speed bonus flown into shortens the guns' delays while it lasts: no timing then.
					bool faster = g.W.sm.m_Player_Char_Manager.m_player_bonuses.Any(b => b._bonus == EPlayerBonus.fireSpeed && b._obj.gameObject.activeSelf);
					foreach (EAmmoType t in guns)
						foreach (Ammo_base s in Shots(g, t))
						{
							if (!s.gameObject.activeSelf) { flying.Remove(s); continue; }
							if (!flying.Add(s) || faster) continue;
							fired[t].Add(Time.time);
							// Guns aim at their target enemy; rockets leave along the nose.
							Vector2 aim = t == EAmmoType.pl_rocket1 ? p.transform.up : Enemies(g).Select(e => (Vector2)(e.transform.position - p.transform.position))
								.Select(v => v.normalized).OrderByDescending(v => Vector2.Dot(v, s.transform.up)).FirstOrDefault();
							aimed &= Vector2.Dot(aim, s.transform.up) > 0.97f;
						}
					return fired[EAmmoType.pl_rocket1].Count >= 4 || Kills(g) >= 10;
				});
			}
			Assert.True(aimed);
			Assert.True(fired[EAmmoType.pl_ammo_1].Count >= 4 && fired[EAmmoType.pl_Weapon_1].Count >= 2);
			// Two rockets at once, one from each side, five seconds apart.
			Assert.True(fired[EAmmoType.pl_rocket1].Count >= 4 && fired[EAmmoType.pl_rocket1][1] == fired[EAmmoType.pl_rocket1][0]);
			Assert.True(fired[EAmmoType.pl_rocket1][2] - fired[EAmmoType.pl_rocket1][0] >= 4.99f);
			float Gap(List<float> times) => times.Zip(times.Skip(1), (a, b) => b - a).Min();
			Assert.True(Gap(fired[EAmmoType.pl_ammo_1]) >= 0.49f && Gap(fired[EAmmoType.pl_Weapon_1]) >= 0.79f);
			NoExceptions(g);
		}

		[Fact]
		public void A_shot_hits_an_enemy_by_trigger_contact_and_goes_back_to_its_pool()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			List<Ammo_base> pool = Shots(g, EAmmoType.pl_ammo_1);
			(int fired, int hits) = Watch(g, EAmmoType.pl_ammo_1, 40f, 3);
			Assert.Equal(3, hits);
			// The pool is reused: each of its objects has flown, and some more than once.
			Assert.True(fired > pool.Count);
			Assert.True(pool.Count(s => s.gameObject.activeSelf) <= 1);
			NoExceptions(g);
		}

		[Fact]
		public void Enemies_close_in_and_fire_hits_bring_smoke_and_fire_and_a_kill_explodes_pays_and_counts()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Player_script p = Player(g);
			Assert.True(Until(8f, () => Enemies(g).Length > 0));
			Enemy_base first = Enemies(g)[0];
			float d0 = Dist(first, p.transform.position);
			g.Do("wait 2");
			Assert.True(Dist(first, p.transform.position) < d0 - 0.5f);
			Assert.True(Vector2.Dot(first.transform.up, (p.transform.position - first.transform.position).normalized) > 0.8f);

			// A Pegas: its shots, then one hit after another (each takes one of its three points).
			Enemy_base pegas = null;
			HealthBarMini bar = null;
			bool shot = false, smoke = false, fire = false;
			float barAfterHit = 0f;
			Vector3 last = Vector3.zero;
			Assert.True(Until(60f, () =>
			{
				shot |= Shots(g, EAmmoType.en_ammo2_1Shot).Any(s => s.gameObject.activeSelf);
				pegas ??= Enemies(g).FirstOrDefault(e => e.m_Type == EEnemyType.enemy_2_Pegas);
				if (pegas == null) return false;
				bar ??= g.W.sm.m_HealthBarMini_manager.m_Bars._bars.First(b => b.gameObject.activeSelf && b.m_Master == pegas.transform);
				if (!pegas.gameObject.activeSelf) return true;
				last = pegas.transform.position;
				if (pegas.i_Health == 2 && !smoke) barAfterHit = bar.f_value;
				smoke |= pegas.i_Health == 2 && pegas.m_DamagePoints.Any(d => d.gameObject.activeSelf && Effect(d, EExplosion.enemy_Smoked_1));
				fire |= pegas.i_Health == 1 && pegas.m_DamagePoints.Any(d => Effect(d, EExplosion.enemy_Fired_1));
				return false;
			}));
			Assert.True(smoke && fire);
			Assert.Equal(2f / 3f, barAfterHit, 3);
			Assert.True(Exploded(g, EExplosion.enemy_Destroyed_1, last));
			Assert.Contains(g.W.sm.m_Coin_Manager.m_Coins[0]._coins_cached, c => c.gameObject.activeSelf && Dist(c, last) < 0.15f);
			Assert.True(g.W.level.m_enemy_counter.First(c => c._type == EEnemyType.enemy_2_Pegas)._counter >= 1);
			// Its smoke and fire went back to the explosion pools.
			Assert.DoesNotContain(pegas.m_DamagePoints, d => Effect(d, EExplosion.enemy_Smoked_1));
			// Pegas shots fly, if not before this one fell then later.
			Assert.True(shot || Until(30f, () => Shots(g, EAmmoType.en_ammo2_1Shot).Any(s => s.gameObject.activeSelf)));
			// The player is hit too, flown at the Pegas shots if need be: armour and its bar go down together.
			for (int i = 0; i < 200 && p.main_Armor == 100; i++)
			{
				Ammo_base s = Shots(g, EAmmoType.en_ammo2_1Shot).FirstOrDefault(x => x.gameObject.activeSelf);
				if (s == null) g.Do("wait 0.3");
				else Steer(g, s.transform.position);
			}
			Assert.True(p.main_Armor < 100);
			Assert.Equal(p.main_Armor / 100f, p.m_HealthMinibar.f_value, 3);
			NoExceptions(g);
		}

		[Fact]
		public void Coins_within_the_magnet_fly_to_the_player_are_counted_and_saved()
		{
			using GameRun g = Saved(() => PlayerPrefs.SetString(Global.str_player_upgrades, "000300"));
			EnterLevel(g);
			Player_script p = Player(g);
			Assert.Equal(1.1f, p.m_Coin_Detector.m_collider.radius);
			List<Coin_base> coins = g.W.sm.m_Coin_Manager.m_Coins[0]._coins_cached;
			Dictionary<Coin_base, float> lying = new Dictionary<Coin_base, float>();
			bool magnet = true, left = false;
			Assert.True(Until(40f, () =>
			{
				foreach (Coin_base c in coins.ToArray())
				{
					if (!c.gameObject.activeSelf) continue;
					float d = Dist(c, p.transform.position);
					if (c.m_enabled) { lying[c] = d; left |= d > 1.3f; }
					// A coin starts towards the player only once inside the magnet.
					else if (lying.Remove(c, out float was)) magnet &= was < 1.1f + 0.1f;
				}
				return Global.player_gold_coins >= 10 && left;
			}));
			Assert.True(magnet);
			g.Do("wait 1");
			int coinsNow = Global.player_gold_coins;
			Assert.Contains("coins: " + coinsNow, g.State());
			Assert.Equal(coinsNow.ToString(), g.W.sm.m_Player_Coins_manager.m_Coins_counter.text);
			g.Restart();
			Assert.Contains("coins: " + coinsNow, g.State());
			NoExceptions(g);
		}

		[Fact]
		public void A_present_at_a_stage_mark_turns_into_a_bonus_when_shot_and_is_given_when_flown_into()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			CEnemy presents = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.Present);
			// The first stage's three kills bring a present; one that turns out to be coins pays at
			// once, and the next stage mark brings another. Should both pay, or neither be shot before
			// the level nears its end, the level is played again.
			Present_base present = null;
			int killsAtFirst = -1;
			for (int run = 0; present == null && run < 4; run++)
			{
				if (run > 0) Replay(g);
				Assert.True(Until(90f, () =>
				{
					Enemy_base box = presents._enemys.FirstOrDefault(e => e.gameObject.activeSelf);
					if (box != null && killsAtFirst < 0) killsAtFirst = Kills(g);
					present = box != null && box.CompareTag("Present") ? (Present_base)box : null;
					return present != null || Kills(g) >= (box == null ? 7 : 10);
				}));
			}
			Assert.Equal(3, killsAtFirst);
			int hearts = g.W.sm.m_Heart_progress_bar.m_Hearts_count, armour = Player(g).main_Armor;
			// Steered at from close beside, the aircraft would circle it: it flies on and comes back.
			for (int i = 0; i < 60 && present.gameObject.activeSelf && present.CompareTag("Present"); i++)
			{
				Vector2 to = present.transform.position - Player(g).transform.position;
				if (to.magnitude < 0.5f && Vector2.Angle(Player(g).transform.up, to) > 45f) g.Do("wait 0.3");
				else Steer(g, present.transform.position);
			}
			Assert.True(Until(3f, () => !present.gameObject.activeSelf || !present.CompareTag("Present")));
			// It went out at the aircraft, unless its object already fell again as the next present.
			Assert.True(Dist(present, Player(g).transform.position) < 0.3f || present.gameObject.activeSelf);
			bool given = Global.imba_Air || Global.imba_EMP || g.W.sm.m_Heart_progress_bar.m_Hearts_count > hearts || Player(g).main_Armor > armour
				|| g.W.sm.m_Player_Char_Manager.m_player_bonuses.Any(b => b._obj.gameObject.activeSelf && b._obj.transform.parent == Player(g).transform);
			Assert.True(given);
			NoExceptions(g);
		}

		[Fact]
		public void A_bonus_taken_again_while_it_runs_ends_with_the_fire_from_before_it()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Fly(g);
			Player_Char_Manager c = g.W.sm.m_Player_Char_Manager;
			CAmmo gun = g.W.sm.m_Ammo_manager.GetAmmo(Player(g).main_Ammos.m_Ammo_points[0]);
			int damage = gun._damage;
			float delay = gun._fire_delay;
			// Two presents of each, the second while the first runs, as Present_base gives them.
			c.SpawnBonus(EPlayerBonus.firePower);
			c.SpawnBonus(EPlayerBonus.fireSpeed);
			g.Do("wait 1");
			c.SpawnBonus(EPlayerBonus.firePower);
			c.SpawnBonus(EPlayerBonus.fireSpeed);
			Assert.Equal(damage * 2, gun._damage);
			Assert.Equal(delay * 0.5f, gun._fire_delay);
			Assert.True(Until(12f, () => !c.m_player_bonuses.Any(b => b._obj.gameObject.activeSelf)));
			Assert.Equal(damage, gun._damage);
			Assert.Equal(delay, gun._fire_delay);
			NoExceptions(g);
		}

		[Fact]
		public void Allies_shoot_enemies_in_range_and_the_extra_allies_join_when_bought()
		{
			using GameRun g = Saved(() => PlayerPrefs.SetInt(Global.Allias_string, 1));
			EnterLevel(g);
			g.Do("wait 2.5");
			Level_Manager l = g.W.level;
			Assert.True(l.m_Allias.Concat(l.m_Allias_add).All(a => a.gameObject.activeSelf));
			Assert.Equal(l.m_Islands[0].GetChild(3).position, l.m_Allias_add[1].transform.position);
			// Every ally shot leaves from the side facing an enemy in range, and some reach one.
			bool aimed = true;
			Assert.Equal(2, Watch(g, EAmmoType.allias_1, 40f, 2, s =>
			{
				Allias_script ally = l.m_Allias.Concat(l.m_Allias_add).OrderBy(a => Dist(a, s.transform.position)).First();
				// An ally keeps its target while it flies, a present shot into a bonus too.
				aimed &= g.W.sm.m_Enemy_manager.m_Enemys.SelectMany(x => x._enemys).Any(e => e.gameObject.activeSelf && Dist(e, ally.transform.position) <= ally.f_Min_Enemy_Range + 0.1f
					&& Vector2.Dot(s.transform.up, (e.transform.position - ally.transform.position).normalized) > 0.9f);
			}).hits);
			Assert.True(aimed);
			NoExceptions(g);
		}

		[Fact]
		public void An_ally_whose_target_leaves_its_range_fires_at_an_enemy_inside_it()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			Allias_script ally = g.W.level.m_Allias[0];
			float delay = g.W.sm.m_Ammo_manager.GetAmmo(EAmmoType.allias_1)._fire_delay;
			Assert.True(Until(30f, () => Enemies(g).Length >= 2));
			// Two enemies held where they are led, too tough to fall meanwhile.
			Enemy_base a = Enemies(g)[0], b = Enemies(g)[1];
			a.i_Health = b.i_Health = 10000;
			Vector3 at = ally.transform.position, aAt = at + Vector3.right * 0.8f, bAt = at + Vector3.left * 3.5f;
			Action hold = () => { a.transform.position = aAt; b.transform.position = bAt; };
			bool FiredAt(Enemy_base e) => Shots(g, EAmmoType.allias_1).Any(s => s.gameObject.activeSelf && Dist(s, at) < 0.25f
				&& Vector2.Dot(s.transform.up, (e.transform.position - at).normalized) > 0.95f);
			Assert.True(Until(delay * 2f, () => FiredAt(a), hold));
			// The first walks out of range, the second comes in: the ally turns to it.
			aAt = at + Vector3.right * 3.5f;
			bAt = at + Vector3.left * 0.8f;
			Assert.True(Until(delay * 2f, () => FiredAt(b), hold));
			NoExceptions(g);
		}

		[Fact]
		public void A_chopper_without_a_gun_sounds_its_rotor_and_falls_silent_when_shot_down()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			// Fitted so in the inspector before any comes.
			g.Do("set enemy_1_Grach m_Ammo_type none");
			g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._prefab.m_enemy_Chopper_fly_sound = new AudioClip("chopper_loop", 1f);
			Enemy_base[] Choppers() => Enemies(g).Where(e => e.m_Type == EEnemyType.enemy_1_Grach).ToArray();
			Assert.True(Until(30f, () => Choppers().Length > 0));
			g.Do("wait 1");
			Assert.True(SoundManager.insta.m_Sound_Loop_3.isPlaying);
			foreach (Enemy_base e in Choppers()) e.Damaged(e.i_Health);
			Assert.False(SoundManager.insta.m_Sound_Loop_3.isPlaying);
			NoExceptions(g);
		}

		[Fact]
		public void An_enemy_not_aiming_at_the_player_fires_both_guns_where_their_points_face()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			// Set so in the inspector before any comes: no aiming, and a second gun at the nose.
			Enemy_base pegas = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_2_Pegas)._prefab;
			pegas.b_Player_Direction = false;
			pegas.m_Ammo_type_sec = pegas.m_Ammo_type;
			pegas.m_Fire_Points_sec = pegas.m_Fire_Points;
			HashSet<Ammo_base> seen = new HashSet<Ammo_base>();
			int fired = 0;
			bool along = true;
			Assert.True(Until(120f, () =>
			{
				foreach (Ammo_base s in Shots(g, pegas.m_Ammo_type))
				{
					if (!s.gameObject.activeSelf) { seen.Remove(s); continue; }
					Transform point = Enemies(g).Where(e => e.m_Type == EEnemyType.enemy_2_Pegas).Select(e => e.m_Fire_Points[0]).OrderBy(p => Dist(s, p.position)).FirstOrDefault();
					if (!seen.Add(s) || point == null || Dist(s, point.position) > 0.1f) continue;
					// A z angle of 0 points along x: the shot leaves along the point's right.
					along &= Vector2.Dot(s.transform.up, point.right) > 0.99f;
					fired++;
				}
				return fired >= 4;
			}));
			Assert.True(along);
			NoExceptions(g);
		}

		[Fact]
		public void Bought_strikes_show_their_buttons_and_a_tap_runs_the_strike()
		{
			using GameRun g = MapTests.WithPrefs("prm_gold=i80");
			EnterLevel(g, strikes: true);
			Fly(g);
			Assert.Contains("but_Air", g.S.List());
			Assert.Contains("but_EMP", g.S.List());
			// With enemies about, one on screen, the air strike sends its ten rockets in one after
			// another, and they turn after the enemies. (Whether one hits races the aircraft's guns.)
			Assert.True(Until(60f, () => Enemies(g).Length > 1 && Enemies(g).Any(e => OnScreen(g, e))));
			g.Do("tap but_Air");
			Assert.Contains("strikes: air no, emp yes", g.State());
			Assert.DoesNotContain("but_Air", g.S.List());
			Imba_Strike_Manager strike = g.W.sm.m_Imba_Strike_manager;
			HashSet<Ammo_base> flying = new HashSet<Ammo_base>();
			int fired = 0;
			bool after = false;
			Until(3f, () =>
			{
				foreach (Ammo_base r in Shots(g, EAmmoType.imba_Rocket))
				{
					Vector2 up = r.transform.up;
					if (!r.gameObject.activeSelf) flying.Remove(r);
					else if (flying.Add(r)) fired++;
					// Launched along the strike's direction, a rocket turns only onto an enemy.
					else after |= Vector2.Dot(up, strike.v_Rocket_direction.normalized) < 0.99f
						&& Enemies(g).Any(e => Vector2.Dot(up, (e.transform.position - r.transform.position).normalized) > 0.99f);
				}
				return false;
			});
			// Up to three leave during the tap itself and may be gone before they are seen.
			Assert.InRange(fired, strike.i_Airstrike_rocket_count - 3, strike.i_Airstrike_rocket_count);
			Assert.True(after);
			// The EMP goes off around the aircraft and stands there until an enemy (not a present) meets it.
			Assert.True(Until(30f, () => Enemies(g).All(e => e is Present_base || Dist(e, Player(g).transform.position) > 2f)));
			g.Do("tap but_EMP");
			Assert.False(Global.imba_EMP);
			Ammo_base emp = Shots(g, EAmmoType.imba_EMI)[0];
			Assert.True(emp.gameObject.activeSelf && Dist(emp, Player(g).transform.position) < 0.5f);
			NoExceptions(g);
		}

		[Fact]
		public void The_designers_values_reach_their_own_entries_and_the_boss_weapons_wait_for_the_bosses()
		{
			using GameRun g = new GameRun();
			CAmmo[] ammo = g.W.sm.m_Ammo_manager.m_Ammos;
			Designer_Ammo d = g.W.designerAmmo;
			// Entry 0 is where a type without an entry would be written: it keeps its own values.
			Assert.Equal(EAmmoType.pl_ammo_1, ammo[0]._type);
			Assert.Equal((d.Игрок_Пуля_1_Повреждение, d.Игрок_Пуля_1_Скорость_полёта, d.Игрок_Пуля_1_Задержка_выстрела), (ammo[0]._damage, ammo[0]._ammo_speed, ammo[0]._fire_delay));
			Assert.Equal(d.Враг2_Пегас_Задержка_выстрела, g.W.sm.m_Ammo_manager.GetAmmo(EAmmoType.en_ammo2_1Shot)._fire_delay);
			Assert.Equal(d.Босс2_Глория_Задержка_выстрела, g.W.sm.m_Ammo_manager.GetAmmo(EAmmoType.boss_2_ammo)._fire_delay);
			// Past the missing boss-2 beam nothing is written: the strike rocket keeps its own damage.
			Assert.Equal(50, g.W.sm.m_Ammo_manager.GetAmmo(EAmmoType.imba_Rocket)._damage);
			Designer_Health h = g.W.designerHealth;
			CEnemy pegas = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_2_Pegas);
			Assert.Equal((h.Враг2_Пегас_жизни, h.Враг2_Пегас_скорость, 4), (pegas._Health, pegas._FlySpeed, pegas._Coins._count));
			Assert.Equal(h.Игрок_Время_Посоле_смерти_управляемое, g.W.sm.m_Player_Char_Manager.m_Player_AfterDeath_Fly_Controlled);
			NoExceptions(g);
		}

		[Fact]
		public void The_level_bar_fills_stage_by_stage_and_the_hearts_show_the_aircrafts_hearts()
		{
			using GameRun g = new GameRun();
			EnterLevel(g);
			g.Do("wait 3");
			Transform bar = g.W.sm.m_Level_Aircraft_Bar.progress_bar;
			Assert.True(g.W.sm.m_Level_Aircraft_Bar.gameObject.activeSelf);
			Assert.Equal(new[] { 3, 7, 12 }, g.W.sm.m_Level_Aircraft_Bar.m_stages);
			Assert.Equal(0f, bar.localScale.x);
			// A stage fills one step of the bar as its enemies come.
			Assert.True(Until(20f, () => bar.localScale.x >= 1f));
			Assert.True(Until(15f, () => bar.localScale.x > 1f));
			g.Do("wait 0.3");
			Assert.Equal(1.25f, bar.localScale.x);
			// The first aircraft has two hearts.
			Heart_progress_bar hearts = g.W.sm.m_Heart_progress_bar;
			Assert.Equal(2, hearts.m_Hearts_count);
			Assert.Equal(2, hearts.m_Hearts.Count(h => h.gameObject.activeSelf));
			Assert.Contains("hearts 2", g.State());
			NoExceptions(g);
		}
	}
}
