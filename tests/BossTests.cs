using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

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
		static bool Until(float seconds, Func<bool> done, Action each = null)
		{
			for (int i = Mathf.CeilToInt(seconds / Engine.FrameStep); i > 0 && !done(); i--)
			{
				each?.Invoke();
				Engine.Frame();
			}
			return done();
		}

		static T Boss<T>(GameRun g, EEnemyType type) where T : Enemy_base => (T)g.W.sm.m_Enemy_manager.GetEnemyInfo(type)._enemys[0];
		static T Met<T>(GameRun g, EEnemyType type, float seconds) where T : Enemy_base
		{
			T e = null;
			Assert.True(Until(seconds, () => (e = (T)g.W.sm.m_Enemy_manager.GetEnemyInfo(type)._enemys.FirstOrDefault(x => x.gameObject.activeSelf)) != null), type + " comes");
			return e;
		}

		static List<Ammo_base> Shots(GameRun g, EAmmoType type) => g.W.sm.m_Ammo_manager.GetAmmo(type)._ammos;
		static Player_script Player(GameRun g) => g.W.level.m_Player;
		static void Near(float want, float got, float tol = 0.06f) => Assert.InRange(got, want - tol, want + tol);
		static float Dist(Component a, Vector3 b) => Vector2.Distance(a.transform.position, b);
		static bool Exploded(GameRun g, EExplosion type, Vector3 at, float within = 0.05f) =>
			g.W.sm.m_Explosion_manager.m_Explosions.First(x => x._type == type)._expl_cached.Any(x => x.gameObject.activeSelf && Dist(x, at) < within);
		static void NoExceptions(GameRun g) => Assert.DoesNotContain("[exception]", g.Log.ToString());

		/// <summary>Holds the aircraft at a point each frame, as if it flew there.</summary>
		static Action Hold(GameRun g, Func<Vector3> at) => () =>
		{
			Vector3 p = at();
			Player(g).transform.position = new Vector3(p.x, p.y, Player(g).transform.position.z);
		};

		/// <summary>The times at which the aircraft lost exactly this much armour at once, while it is checked each frame.</summary>
		static Action Hits(GameRun g, int damage, List<float> times)
		{
			int last = Player(g).main_Armor;
			return () =>
			{
				if (last - Player(g).main_Armor == damage) times.Add(Time.time);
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
			b.Damaged(10000);
			Assert.Equal(30, b.i_Health);
			b.Damaged(8);
			Assert.Equal(22, b.i_Health);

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
	}
}
