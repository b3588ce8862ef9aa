using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The game started as a new user starts it, with its progress in a fresh temporary file.
	/// Restart starts it again on the same file, as after closing the app: the game's static
	/// state goes back to its first values, as in a new process.
	/// </summary>
	public sealed class GameRun : IDisposable
	{
		public readonly string Prefs;
		public StringWriter Log;
		public Session S;
		readonly string m_Dir;

		public GameRun()
		{
			m_Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Prefs = Path.Combine(m_Dir, "prefs.txt");
			Restart();
		}

		public World W => S.World;

		public void Restart()
		{
			Log = new StringWriter();
			S = Session.Start(Prefs, Log, 1, ResetStatics);
		}

		/// <summary>Runs typed commands, as at the game's prompt.</summary>
		public void Do(params string[] commands)
		{
			foreach (string c in commands) Assert.True(S.Command(c), c);
		}

		public string State() => S.State();

		// The first value of every static field of the game and its ad SDK, read before any run.
		static readonly List<KeyValuePair<FieldInfo, object>> s_FirstValues = new List<KeyValuePair<FieldInfo, object>>();
		static bool s_Launched;

		static GameRun()
		{
			foreach (Assembly a in new[] { typeof(Scene_Manager).Assembly, typeof(YPlugins.Core.YSDK).Assembly })
				foreach (Type t in a.GetTypes())
				{
					// YPurchase's static constructor makes its store object: it runs at each launch below.
					if (t.ContainsGenericParameters || t.IsEnum || t == typeof(YPurchase)) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) s_FirstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
				}
		}

		/// <summary>What a new process starts with: first static values, and a new store object.</summary>
		static void ResetStatics()
		{
			foreach (var v in s_FirstValues) v.Key.SetValue(null, v.Value);
			if (!s_Launched)
			{
				s_Launched = true;
				RuntimeHelpers.RunClassConstructor(typeof(YPurchase).TypeHandle);
				return;
			}
			// As the static constructor does on first use.
			GameObject g = new GameObject("_YPurchase");
			YPurchase p = g.AddComponent<YPurchase>();
			typeof(YPurchase).GetField("mc_this", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, p);
			typeof(YPurchase).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(p, null);
		}

		public void Dispose()
		{
			UnityPurchasing.AnswerPaidForTests(false);
			if (Directory.Exists(m_Dir)) Directory.Delete(m_Dir, true);
		}
	}

	/// <summary>What the level tests look at and how they let play run.</summary>
	static class Play
	{
		/// <summary>Plays frame by frame until done holds, for at most the given seconds.</summary>
		public static bool Until(float seconds, Func<bool> done, Action each = null)
		{
			for (int i = Mathf.CeilToInt(seconds / Engine.FrameStep); i > 0 && !done(); i--)
			{
				each?.Invoke();
				Engine.Frame();
			}
			return done();
		}

		public static Player_script Player(GameRun g) => g.W.level.m_Player;
		public static List<Ammo_base> Shots(GameRun g, EAmmoType type) => g.W.sm.m_Ammo_manager.GetAmmo(type)._ammos;
		public static Enemy_base[] Enemies(GameRun g) => g.W.sm.m_Enemy_manager.m_Active_enemys.Where(e => e.gameObject.activeSelf).ToArray();
		public static int Kills(GameRun g) => g.W.level.m_enemy_counter.Sum(c => c._counter);
		public static float Dist(Component a, Vector3 b) => Vector2.Distance(a.transform.position, b);
		public static bool Exploded(GameRun g, EExplosion type, Vector3 at, float within = 0.05f) =>
			g.W.sm.m_Explosion_manager.m_Explosions.First(x => x._type == type)._expl_cached.Any(x => x.gameObject.activeSelf && Dist(x, at) < within);
		public static void NoExceptions(GameRun g) => Assert.DoesNotContain("[exception]", g.Log.ToString());
	}
}
