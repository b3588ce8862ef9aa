using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>
	/// Bosses and special enemies as the player meets them on the islands that bring them. Where
	/// the point is what a boss does to the aircraft, the test holds the aircraft at a spot.
	/// </summary>
	public class BossTests
	{
		/// <summary>
		/// A player who has won the islands before this one (hints seen, aircraft upgraded) goes
		/// from the menu to the map, where the plane waits at that island, taps it and plays.
		/// </summary>
		static GameRun Island(int n, string upgrades = "004000")
		{
			GameRun g = MapTests.WithPrefs("prm_level=i" + (n - 1), "prm_island=i" + (n - 1), "Tutor2=i1", "Tutor3=i1", "prm_upgrades=s" + upgrades);
			g.Do("wait 3", "tap Harrier_Menu", "wait 4", "tap Island_" + n, "wait 1", "tap but_Play", "wait 2.5");
			Assert.Contains("screen: Level_1", g.State());
			return g;
		}

		/// <summary>Plays frame by frame until done holds, for at most the given seconds; each runs before every frame.</summary>
		static T Boss<T>(GameRun g, EEnemyType type) where T : Enemy_base => (T)g.W.sm.m_Enemy_manager.GetEnemyInfo(type)._enemys[0];
		static T Met<T>(GameRun g, EEnemyType type, float seconds) where T : Enemy_base
		{
			T e = null;
			Assert.True(Until(seconds, () => (e = (T)g.W.sm.m_Enemy_manager.GetEnemyInfo(type)._enemys.FirstOrDefault(x => x.gameObject.activeSelf)) != null), type + " comes\n" + g.State());
			return e;
		}

		static void Near(float want, float got, float tol = 0.06f) => Assert.InRange(got, want - tol, want + tol);

		/// <summary>Holds the aircraft at a point each frame, as if it flew there.</summary>
		static Action Hold(GameRun g, Func<Vector3> at) => () =>
		{
			Vector3 p = at();
			Player(g).transform.position = new Vector3(p.x, p.y, Player(g).transform.position.z);
		};

		/// <summary>The frames in which the aircraft lost at least this much armour, while it is checked each frame (the other hits it takes are smaller).</summary>
		static Action Hits(GameRun g, int damage, List<float> times)
		{
			int last = Player(g).main_Armor;
			return () =>
			{
				if (last - Player(g).main_Armor >= damage) times.Add(Time.time);
				last = Player(g).main_Armor;
			};
		}

		static void Ticks(List<float> times, float delay)
		{
			for (int i = 1; i < times.Count; i++) Near(delay, times[i] - times[i - 1], 0.02f);
		}

		[Fact]
		public void Boss_1_comes_down_into_its_arena_patrols_fires_turns_on_the_player_when_hurt_and_falling_pays_and_hands_back_arena_and_allies()
		{
			using GameRun g = Island(2);
			Boss_base b = Boss<Boss_base>(g, EEnemyType.Boss_1_Aktai);
			Allias_script[] allies = g.W.level.m_Allias;
			Assert.True(Until(120f, () => b.gameObject.activeSelf));
			Transform cam = g.W.camTr;
			Vector3 c0 = cam.position;
			// It starts above the screen and the allies shut themselves in their shells.
			Near(c0.y + 1.4f, b.transform.position.y);
			Assert.All(allies, a => Assert.True(!a.m_enabled && a.m_Shell_shaker.gameObject.activeSelf && !a.m_Shadow.activeSelf));
			Assert.Contains("boss: Boss_1_Aktai, health 30", g.State());
			// It comes down in a second and a half, to its own music.
			g.Do("wait 1.6");
			Near(c0.y + 0.7f, b.transform.position.y);
			Assert.Contains("[audio] Music plays track_superboss", g.Log.ToString().Split('\n').Last(l => l.Contains("Music plays")));
			// Hits of 10000 and more do nothing to a boss; a smaller one counts.
			int health = b.i_Health;
			b.Damaged(10000);
			Assert.Equal(health, b.i_Health);
			b.Damaged(8);
			Assert.Equal(health - 8, b.i_Health);

			float left = g.W.sm.m_AnchorLeft.position.x, right = g.W.sm.m_AnchorRight.position.x, lastX = b.transform.position.x, stopAt = -1f, side = 0f, lastShot = -9f, stray = 0f;
			int turns = 0, volleys = 0;
			bool shotsDown = true;
			HashSet<Ammo_base> seen = new HashSet<Ammo_base>();
			Vector3 fell = Vector3.zero;
			Assert.True(Until(120f, () => b.i_Health == 0, () =>
			{
				Vector3 p = Player(g).transform.position, bp = b.transform.position;
				Assert.Equal(c0, cam.position);
				// The arena's edges turn the aircraft back: it may overshoot them a little.
				stray = Mathf.Max(stray, Mathf.Max(Mathf.Max(left + 0.05f - p.x, p.x - right + 0.05f), Mathf.Max(c0.y - 0.9f - p.y, p.y - c0.y - 0.2f)));
				Assert.InRange(bp.x, left + 0.45f, right - 0.45f);
				// A stop of a second or more is a turn: below three quarters of its health it heads for the player.
				bool moving = Mathf.Abs(bp.x - lastX) > 1e-5f;
				if (!moving && stopAt < 0f) { stopAt = Time.time; side = Mathf.Sign(p.x - bp.x); }
				if (moving && stopAt >= 0f)
				{
					if (Time.time - stopAt > 1f && bp.x > left + 0.5f && bp.x < right - 0.5f) { Assert.Equal(side, Mathf.Sign(bp.x - lastX)); turns++; }
					stopAt = -1f;
				}
				lastX = bp.x;
				Ammo_base[] fresh = Shots(g, EAmmoType.boss_1_ammo).Where(s => s.gameObject.activeSelf && seen.Add(s)).ToArray();
				foreach (Ammo_base s in Shots(g, EAmmoType.boss_1_ammo).Where(s => !s.gameObject.activeSelf)) seen.Remove(s);
				if (fresh.Length > 0)
				{
					Assert.Equal(3, fresh.Length);
					Assert.True(Time.time - lastShot >= 1.49f);
					shotsDown &= fresh.All(s => s.transform.up.y < -0.95f);
					lastShot = Time.time;
					volleys++;
				}
				fell = bp;
			}));
			Assert.True(stray < 0.5f && shotsDown && turns >= 1 && volleys >= 3, $"stray {stray}, turns {turns}, volleys {volleys}");

			// It explodes and drops its coins where it fell; half a second later the arena opens.
			Assert.True(Exploded(g, EExplosion.boss_Destroyed_1, fell, 0.15f));
			Assert.True(g.W.sm.m_Coin_Manager.m_Coins[0]._coins_cached.Count(c => c.gameObject.activeSelf && Dist(c, fell) < 0.2f) >= 20);
			g.Do("wait 0.45");
			Assert.Equal(c0, cam.position);
			Assert.True(Until(0.5f, () => cam.position != c0));
			// The next enemy brings the allies back out.
			Assert.True(Until(30f, () => allies.All(a => a.m_enabled && !a.m_Shell_shaker.gameObject.activeSelf && a.m_Shadow.activeSelf)));
			Assert.Contains(g.W.sm.m_Enemy_manager.m_Active_enemys, e => e.gameObject.activeSelf && !e.b_Boss);
			Assert.True(Until(2f, () => !b.gameObject.activeSelf));
			NoExceptions(g);
		}

		[Fact]
		public void Gloriya_lights_its_orb_grows_a_beam_that_hurts_the_aircraft_in_it_on_its_delay_and_hatches_minions()
		{
			using GameRun g = Island(3);
			Boss2_Gloriya b = Met<Boss2_Gloriya>(g, EEnemyType.Boss_2_Gloriya, 200f);
			Boss2_Weapon beam = b.m_Weapon[0];
			SpriteRenderer orb = b.m_Shar_Blinkers[0].m_render;
			// The orb fades in while the charge glows; then the beam grows to its full length.
			Assert.True(Until(10f, () => orb.gameObject.activeSelf));
			float lit = Time.time;
			Assert.True(b.m_preWeapon_PS[0].activeSelf && orb.color.a < 0.1f);
			Assert.True(Until(1f, () => beam.gameObject.activeSelf));
			Near(0.75f, Time.time - lit, 0.03f);
			Assert.Equal(1f, orb.color.a);
			Assert.False(b.m_preWeapon_PS[0].activeSelf);
			Assert.True(Until(0.3f, () => beam.transform.localScale.y == 25f));
			Assert.Contains("boss_laser_loop", g.Log.ToString());

			// Held in it, the aircraft loses the beam's damage once every check delay while it burns
			// (or until the aircraft goes down).
			List<float> hits = new List<float>();
			float on = Time.time;
			Action hold = Hold(g, () => beam.transform.position + Vector3.down * 0.8f), count = Hits(g, 4, hits);
			Assert.True(Until(4f, () => !beam.m_enabled || Player(g).b_Killed, () => { hold(); count(); }));
			float off = Time.time;
			if (!Player(g).b_Killed) Assert.InRange(off - on, 2f, 3.05f);
			Near(on + 0.25f, hits[0], 0.04f);
			Ticks(hits, 0.25f);
			Assert.InRange(hits.Count, (int)((off - on) / 0.25f) - 1, (int)((off - on) / 0.25f));
			Assert.True(Until(4f, () => !beam.m_enabled));
			// It shrinks away and the orb goes out.
			Assert.True(Until(0.6f, () => !beam.gameObject.activeSelf));
			Assert.False(orb.gameObject.activeSelf);

			// A minion waits in the opening hatch, then leaves it to fight.
			Enemy_base minion = null;
			Assert.True(Until(6f, () => (minion = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._enemys.FirstOrDefault(e => e.transform.parent == b.m_Enemy_Spawn_Point)) != null));
			Assert.False(minion.m_enabled || g.W.sm.m_Enemy_manager.m_Active_enemys.Contains(minion));
			Assert.True(Until(0.3f, () => b.m_Luk_left.localPosition.x <= b.m_Enemy_Spawn_Point.localPosition.x - 0.25f));
			Assert.Equal(b.m_Enemy_Spawn_Point.localPosition.x + 0.25f, b.m_Luk_right.localPosition.x, 3);
			Assert.True(Until(0.3f, () => minion.m_enabled));
			Assert.Contains(minion, g.W.sm.m_Enemy_manager.m_Active_enemys);
			Assert.Same(g.W.sm.m_Enemy_manager.transform, minion.transform.parent);
			Assert.True(Until(0.3f, () => b.m_Luk_left.localPosition.x == b.m_Enemy_Spawn_Point.localPosition.x));
			// Shot down while the next one waits in the hatch, it lets that one out to fight.
			Enemy_base next = null;
			Assert.True(Until(6f, () => (next = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._enemys.FirstOrDefault(e => e.transform.parent == b.m_Enemy_Spawn_Point)) != null));
			b.Damaged(b.i_Health);
			Assert.True(next.m_enabled && g.W.sm.m_Enemy_manager.m_Active_enemys.Contains(next));
			Assert.Same(g.W.sm.m_Enemy_manager.transform, next.transform.parent);
			Assert.NotEqual(b.m_renders[0].sortingOrder, next.m_Blinker.m_render[0].sortingOrder);
			NoExceptions(g);
		}

		[Fact]
		public void Kasatka_spins_swings_its_gun_and_sweeps_beams_that_hurt_the_aircraft_they_cross_on_their_delay()
		{
			using GameRun g = Island(4, "224040");
			Boss3_Kasatka b = Met<Boss3_Kasatka>(g, EEnemyType.Boss_3_Kasatka, 200f);
			Boss_3_Weapon beam = b.m_Weapon[0];
			// Its body turns the way it flies and its gun swings to and fro, spraying its shots.
			float body = b.m_Body_sprite.eulerAngles.z, lastX = b.transform.position.x;
			HashSet<int> gun = new HashSet<int>();
			bool spins = true;
			Assert.True(Until(12f, () => beam.m_enabled, () =>
			{
				float dx = b.transform.position.x - lastX, turn = Mathf.DeltaAngle(body, b.m_Body_sprite.eulerAngles.z);
				if (Mathf.Abs(dx) > 1e-5f) spins &= Mathf.Sign(turn) == Mathf.Sign(dx) && Mathf.Abs(turn) > 0.3f;
				lastX = b.transform.position.x;
				body = b.m_Body_sprite.eulerAngles.z;
				gun.Add(Mathf.RoundToInt(Mathf.DeltaAngle(0f, b.m_ShootGunRotator.transform.eulerAngles.z) / 10f));
			}));
			Assert.True(spins);
			Assert.True(gun.Contains(3) && gun.Contains(-3) && gun.Contains(4) && gun.Contains(-4) && gun.All(a => Mathf.Abs(a) <= 4), string.Join(",", gun));

			// Held where the beam points as it sweeps, the aircraft is hurt once every check delay.
			List<float> hits = new List<float>();
			float on = Time.time, swing = 0f;
			Action hold = Hold(g, () => beam.transform.position - beam.transform.up * 0.8f), count = Hits(g, 4, hits);
			Assert.True(Until(4f, () => !beam.m_enabled, () => { hold(); count(); swing = Mathf.Max(swing, Mathf.Abs(Mathf.DeltaAngle(0f, beam.transform.eulerAngles.z))); }));
			float off = Time.time;
			Assert.InRange(off - on, 2f, 3.05f);
			Assert.InRange(swing, 30f, 35.01f);
			// The sweep takes as long as the burn, so the beam is back where it began.
			Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0f, beam.transform.eulerAngles.z)), 0f, 3f);
			Near(on + 0.25f, hits[0], 0.04f);
			Ticks(hits, 0.25f);
			Assert.True(hits.Count >= (int)((off - on) / 0.25f) - 1);
			Assert.True(Until(0.6f, () => !beam.gameObject.activeSelf));
			NoExceptions(g);
		}

		[Fact]
		public void Omega_fades_out_untouchable_and_unaimed_then_comes_back_and_fires_homing_missiles()
		{
			using GameRun g = Island(4);
			// Omega missiles turn after the aircraft: three tenths of a second out, they point at it.
			Dictionary<Ammo_base, float> missiles = new Dictionary<Ammo_base, float>();
			int homed = 0;
			Action watch = () =>
			{
				foreach (Ammo_base s in Shots(g, EAmmoType.en_7_missile))
				{
					if (!s.gameObject.activeSelf) { missiles.Remove(s); continue; }
					if (!missiles.TryAdd(s, Time.time) && Time.time - missiles[s] is > 0.3f and < 0.32f)
					{
						Assert.True(s.b_Find_timer && Vector2.Dot(s.transform.up, ((Vector2)(Player(g).transform.position - s.transform.position)).normalized) > 0.9f);
						homed++;
					}
				}
			};
			Enemy7_Omega e = null;
			Assert.True(Until(60f, () => (e = (Enemy7_Omega)g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_7_Omega)._enemys.FirstOrDefault(x => x.gameObject.activeSelf)) != null, watch));
			SpriteRenderer art = e.m_Blinker.m_render[0];
			HealthBarMini bar = g.W.sm.m_HealthBarMini_manager.m_Bars._bars.First(x => x.gameObject.activeSelf && x.m_Master == e.transform);
			Assert.True(e.m_Collider.enabled && e.m_activated);
			// Between two and four seconds on, it slips out of sight in a blink: no collider, no bar, no target.
			float seen = Time.time;
			Assert.True(Until(4.1f, () => !e.m_Collider.enabled, watch));
			Assert.InRange(Time.time - seen, 1.9f, 4.1f);
			Assert.False(e.m_activated);
			// It fades out, unless a hit's blink just before paints over the fade.
			bool blinking = e.m_Blinker.m_enabled;
			Until(0.2f, () => art.color.a == 0f, watch);
			Assert.True(art.color.a == 0f || blinking);
			Assert.False(bar.gameObject.activeSelf);
			// Meanwhile the pool lends its bar to the next aircraft that comes.
			HealthBarMini lent = null;
			for (int i = 0; i < 50 && lent != bar; i++) lent = g.W.sm.m_HealthBarMini_manager.SpawnBar(Player(g).transform, Vector3.zero);
			Assert.Same(bar, lent);
			// Then, as long again at most, it fades back in with a bar of its own and can be hit.
			float gone = Time.time;
			Assert.True(Until(4.2f, () => e.m_Collider.enabled, watch));
			Assert.InRange(Time.time - gone, 2f, 4.2f);
			Assert.True(e.m_activated && art.color.a == 1f && g.W.sm.m_HealthBarMini_manager.m_Bars._bars.Any(x => x.gameObject.activeSelf && x.m_Master == e.transform));
			Assert.Same(Player(g).transform, lent.m_Master);
			Assert.True(Until(60f, () => homed > 0, watch));
			NoExceptions(g);
		}

		[Fact]
		public void Anakonda_bombs_on_its_way_drops_drones_at_the_island_flies_back_out_and_comes_again()
		{
			using GameRun g = Island(5);
			Enemy_8_Anakonda e = Met<Enemy_8_Anakonda>(g, EEnemyType.enemy_9_Anakonda, 90f);
			Vector3 from = e.transform.position, island = g.W.sm.m_Island_Center_Point.position;
			// The aircraft waits on its way to the island. Each bomb flies ahead and bursts half a
			// second later, hurting the aircraft only within its radius.
			Vector3 at = island + (from - island).normalized * 1.2f, wait = at;
			Action hold = Hold(g, () => at);
			List<Ammo_base> bombs = Shots(g, EAmmoType.en_9_bomb);
			foreach (float aside in new[] { 0.3f, 0.8f })
			{
				// Bombs thrown off the screen are taken back at once: it waits for one in sight.
				Ammo_base bomb = null;
				Ammo_base[] flying = bombs.Where(x => x.gameObject.activeSelf).ToArray();
				Assert.True(Until(20f, () => Dist(e, at) < 2f && (bomb = bombs.FirstOrDefault(x => x.gameObject.activeSelf && !flying.Contains(x))) != null,
					() => { hold(); flying = bombs.Where(x => x.gameObject.activeSelf).ToArray(); }));
				float thrown = Time.time;
				Vector3 burst = bomb.transform.position + bomb.transform.up * bomb.f_Speed * 0.5f;
				at = burst + Vector3.right * aside;
				List<float> hits = new List<float>();
				Action count = Hits(g, 20, hits);
				Assert.True(Until(1f, () => !bomb.gameObject.activeSelf, () => { hold(); count(); }));
				Near(0.5f, Time.time - thrown, 0.04f);
				Assert.True(Exploded(g, EExplosion.bomb_Boom_1, burst, 0.1f));
				g.Do("wait 0.02");
				count();
				Assert.Equal(aside < 0.5f ? 1 : 0, hits.Count);
				at = wait;
			}

			// The aircraft keeps to the far corner. At the island it lets out its drones one by one from its nose.
			at = new Vector3(-Mathf.Sign(from.x) * 3.2f, -Mathf.Sign(from.y) * 1.8f, 0f);
			List<Enemy_base> drones = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_9_dron)._enemys;
			List<float> dropped = new List<float>();
			Enemy_base[] before = drones.Where(d => d.gameObject.activeSelf).ToArray();
			Assert.True(Until(30f, () => dropped.Count == 3, () =>
			{
				hold();
				foreach (Enemy_base d in drones.Where(d => d.gameObject.activeSelf && !before.Contains(d)))
				{
					dropped.Add(Time.time);
					Assert.True(Dist(e, island) < 0.5f && Dist(d, e.m_Fire_Points[0].position) < 0.05f);
				}
				before = drones.Where(d => d.gameObject.activeSelf).ToArray();
			}));
			Ticks(dropped, 1.5f);
			// Then it flies back out where it came from, stays away two seconds and comes again.
			Assert.True(Until(30f, () => !e.m_Blinker.m_render[0].enabled, hold));
			Assert.True(Dist(e, from) <= 0.36f && !e.m_enabled);
			float hid = Time.time;
			Assert.True(Until(2.1f, () => e.m_enabled, hold));
			Near(2f, Time.time - hid, 0.03f);
			Assert.True(Dist(e, from) < 0.02f && e.m_Blinker.m_render[0].enabled && e.m_Arrow.gameObject.activeSelf);
			NoExceptions(g);
		}

		[Fact]
		public void Rocket_boss_spins_as_it_flies_and_fires_homing_rockets_from_both_sides_every_few_seconds()
		{
			using GameRun g = Island(7, "224040");
			Boss_6_with_rocket b = Met<Boss_6_with_rocket>(g, EEnemyType.Boss_6, 300f);
			List<Ammo_base> rockets = Shots(g, EAmmoType.boss_6_missile);
			// None during its entrance.
			g.Do("wait 1.5");
			Assert.DoesNotContain(rockets, r => r.gameObject.activeSelf);
			List<float> volleys = new List<float>();
			Ammo_base[] before = new Ammo_base[0];
			bool pairs = true, homing = true;
			float body = b.m_Body_sprite.eulerAngles.z, lastX = b.transform.position.x, spin = 0f;
			Assert.True(Until(20f, () => volleys.Count == 3 || b.i_Health == 0, () =>
			{
				Ammo_base[] now = rockets.Where(r => r.gameObject.activeSelf).ToArray(), fresh = now.Except(before).ToArray();
				if (fresh.Length > 0)
				{
					volleys.Add(Time.time);
					pairs &= fresh.Length == 2 && b.m_Missile_Points.All(p => fresh.Any(r => Dist(r, p.position) < 0.05f));
				}
				// A quarter second on, each rocket has turned toward the aircraft.
				foreach (Ammo_base r in now.Where(r => Time.time - volleys.Last() > 0.3f && Time.time - volleys.Last() < 0.5f))
					homing &= Vector2.Dot(r.transform.up, ((Vector2)(Player(g).transform.position - r.transform.position)).normalized) > 0.9f;
				before = now;
				float dx = b.transform.position.x - lastX;
				if (Mathf.Abs(dx) > 1e-5f) spin = Mathf.Max(spin, Mathf.DeltaAngle(body, b.m_Body_sprite.eulerAngles.z) * Mathf.Sign(dx) / Engine.FrameStep);
				lastX = b.transform.position.x;
				body = b.m_Body_sprite.eulerAngles.z;
			}));
			Assert.True(volleys.Count >= 2 && pairs && homing, $"{volleys.Count} {pairs} {homing}");
			for (int i = 1; i < volleys.Count; i++) Assert.InRange(volleys[i] - volleys[i - 1], 2.99f, 5.01f);
			Near(25f, spin, 1f);
			NoExceptions(g);
		}

		[Fact]
		public void EMI_boss_aims_at_the_aircraft_charges_a_bomb_that_bursts_at_the_screen_centre_within_its_radius_and_hatches_kamikazes()
		{
			using GameRun g = Island(10, "224040");
			Boss_8 b = Met<Boss_8>(g, EEnemyType.Boss_9, 300f);
			// Before it, the Grom (an Anakonda of its own) was met and downed.
			Assert.Equal(1, g.W.level.m_enemy_counter.First(c => c._type == EEnemyType.enemy_10_Grom)._counter);
			Vector3 centre = g.W.camTr.position, at = centre;
			Action hold = Hold(g, () => at);
			List<Ammo_base> emi = Shots(g, EAmmoType.boss_9_emi);
			// Its guns aim at the aircraft.
			Ammo_base shot = null;
			Assert.True(Until(5f, () => (shot = Shots(g, EAmmoType.boss_9_ammo).FirstOrDefault(s => s.gameObject.activeSelf)) != null));
			Assert.True(Vector2.Dot(shot.transform.up, ((Vector2)(Player(g).transform.position - shot.transform.position)).normalized) > 0.99f);
			// The charge glows a second, then the bomb leaves for the screen's centre and bursts there:
			// at the centre the aircraft is hurt, off to the side it is not.
			foreach (Vector3 aside in new[] { Vector3.zero, new Vector3(0.9f, -0.3f, 0f) })
			{
				at = centre + aside;
				Assert.True(Until(6f, () => b.m_preWeapon_PS.activeSelf, hold));
				float charged = Time.time;
				Ammo_base bomb = null;
				Assert.True(Until(1.1f, () => (bomb = emi.FirstOrDefault(x => x.gameObject.activeSelf)) != null, hold));
				Near(1f, Time.time - charged, 0.03f);
				Assert.False(b.m_preWeapon_PS.activeSelf);
				Assert.True(Dist(bomb, b.m_Weapon_Point.position) < 0.05f);
				List<float> hits = new List<float>();
				Action count = Hits(g, 15, hits);
				Assert.True(Until(2f, () => !bomb.gameObject.activeSelf, () => { hold(); count(); }));
				Assert.True(Dist(bomb, centre) <= 0.25f && Exploded(g, EExplosion.bomb_Boom_1, bomb.transform.position));
				g.Do("wait 0.02");
				count();
				Assert.Equal(aside == Vector3.zero ? 1 : 0, hits.Count);
			}
			// A kamikaze waits in the hatch, then leaves it to fight.
			Enemy_base minion = null;
			Assert.True(Until(6f, () => (minion = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_9_enemy_Kamikadze)._enemys.FirstOrDefault(e => e.transform.parent == b.m_Enemy_Spawn_Point)) != null));
			Assert.False(minion.m_enabled);
			Assert.True(Until(0.8f, () => minion.m_enabled));
			Assert.Contains(minion, g.W.sm.m_Enemy_manager.m_Active_enemys);
			// Shot down while the next one waits in the hatch, it lets that one out to fight.
			Enemy_base next = null;
			Assert.True(Until(6f, () => (next = g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.boss_9_enemy_Kamikadze)._enemys.FirstOrDefault(e => e.transform.parent == b.m_Enemy_Spawn_Point)) != null));
			b.Damaged(b.i_Health);
			Assert.True(next.m_enabled && g.W.sm.m_Enemy_manager.m_Active_enemys.Contains(next));
			Assert.Same(g.W.sm.m_Enemy_manager.transform, next.transform.parent);
			NoExceptions(g);
		}
	}
}
