using UnityEngine;

namespace Host
{
	/// <summary>
	/// The ten levels: a wait before each stage, then its waves, each a number of one enemy type
	/// spawned one after another. Spawn_Manager shuffles a stage's enemies (bosses last); a level is
	/// won when as many enemies as its waves hold are killed. Islands 2 to 10 bring bosses 1 to 9 and
	/// the last island boss 10 as well; bosses 1 and 9 come mid-level, so the allies they send into
	/// their shells come out again. A level kills at most seven kinds, as the final panel shows.
	/// </summary>
	public partial class World
	{
		void BuildWaves()
		{
			const EEnemyType grach = EEnemyType.enemy_1_Grach, pegas = EEnemyType.enemy_2_Pegas, sapsan = EEnemyType.enemy_3_Sapsan,
				elf = EEnemyType.enemy_4_Elf, arrow = EEnemyType.enemy_5_Arrow, ball = EEnemyType.enemy_6_Ball, viking = EEnemyType.enemy_8_Viking,
				omega = EEnemyType.enemy_7_Omega, anakonda = EEnemyType.enemy_9_Anakonda, grom = EEnemyType.enemy_10_Grom;
			sm.m_Spawn_manager.m_Levels = new[]
			{
				Level(ELevel.Level_01, new[] { 1f, 4f, 4f },
					Wave(0, grach, 3, 2.5f), Wave(1, grach, 2, 2f), Wave(1, pegas, 2, 2.5f), Wave(2, pegas, 3, 2f), Wave(2, grach, 2, 2f)),
				// A boss comes once every enemy spawned before it is down, and nothing comes while it is up.
				Level(ELevel.Level_02, new[] { 1f, 4f, 4f, 4f },
					Wave(0, grach, 3, 2f), Wave(0, pegas, 1, 2f), Wave(1, pegas, 3, 2f), Wave(1, sapsan, 1, 2f), Wave(2, EEnemyType.Boss_1_Aktai, 1, 2f), Wave(3, sapsan, 3, 2f), Wave(3, grach, 2, 1.5f)),
				Level(ELevel.Level_03, new[] { 1f, 4f, 4f, 4f, 4f },
					Wave(0, pegas, 3, 2f), Wave(0, sapsan, 1, 2f), Wave(1, sapsan, 2, 2f), Wave(1, elf, 2, 2f), Wave(2, elf, 3, 2f), Wave(2, grach, 3, 1.5f), Wave(3, sapsan, 2, 2f), Wave(3, elf, 2, 2f),
					Wave(4, EEnemyType.Boss_2_Gloriya, 1, 2f)),
				Level(ELevel.Level_04, new[] { 1f, 4f, 4f, 4f, 4f },
					Wave(0, sapsan, 3, 2f), Wave(0, grach, 2, 1.5f), Wave(1, elf, 3, 2f), Wave(1, omega, 1, 2f), Wave(2, arrow, 3, 2f), Wave(2, pegas, 2, 2f), Wave(3, omega, 2, 2f), Wave(3, arrow, 2, 2f),
					Wave(4, EEnemyType.Boss_3_Kasatka, 1, 2f)),
				Level(ELevel.Level_05, new[] { 1f, 4f, 4f, 4f, 4f },
					Wave(0, elf, 3, 2f), Wave(0, grach, 2, 1.5f), Wave(1, arrow, 3, 2f), Wave(1, anakonda, 1, 2f), Wave(2, ball, 3, 2f), Wave(2, sapsan, 2, 2f), Wave(3, arrow, 3, 2f), Wave(3, ball, 2, 2f),
					Wave(4, EEnemyType.Boss_4, 1, 2f)),
				Level(ELevel.Level_06, new[] { 1f, 4f, 4f, 4f, 4f, 4f },
					Wave(0, arrow, 3, 2f), Wave(0, grach, 2, 1.5f), Wave(1, ball, 3, 2f), Wave(1, omega, 2, 2f), Wave(2, viking, 2, 2.5f), Wave(2, arrow, 2, 2f),
					Wave(3, ball, 3, 2f), Wave(3, grach, 3, 1.5f), Wave(4, viking, 3, 2.5f), Wave(4, omega, 2, 2f), Wave(5, EEnemyType.Boss_5, 1, 2f)),
				Level(ELevel.Level_07, new[] { 1f, 4f, 4f, 4f, 4f, 4f },
					Wave(0, ball, 3, 2f), Wave(0, pegas, 2, 1.5f), Wave(1, viking, 2, 2.5f), Wave(1, grach, 3, 1.5f), Wave(2, ball, 3, 2f), Wave(2, anakonda, 1, 2f),
					Wave(3, viking, 3, 2f), Wave(3, elf, 2, 2f), Wave(4, viking, 2, 2f), Wave(4, ball, 3, 2f), Wave(5, EEnemyType.Boss_6, 1, 2f)),
				Level(ELevel.Level_08, new[] { 1f, 4f, 4f, 4f, 4f, 4f, 4f },
					Wave(0, viking, 2, 2f), Wave(0, grach, 3, 1.5f), Wave(1, arrow, 3, 2f), Wave(1, ball, 2, 2f), Wave(2, viking, 3, 2f), Wave(2, elf, 2, 2f),
					Wave(3, ball, 3, 2f), Wave(3, omega, 3, 1.5f), Wave(4, viking, 3, 2f), Wave(4, arrow, 2, 2f), Wave(5, viking, 2, 2f), Wave(5, ball, 3, 2f), Wave(6, EEnemyType.Boss_7, 1, 2f)),
				Level(ELevel.Level_09, new[] { 1f, 4f, 4f, 4f, 4f, 4f, 4f },
					Wave(0, viking, 3, 2f), Wave(0, anakonda, 1, 1.5f), Wave(1, ball, 3, 2f), Wave(1, arrow, 3, 2f), Wave(2, viking, 3, 2f), Wave(2, grach, 4, 1.5f),
					Wave(3, ball, 3, 2f), Wave(3, elf, 3, 1.5f), Wave(4, viking, 4, 2f), Wave(4, arrow, 2, 2f), Wave(5, viking, 3, 2f), Wave(5, ball, 3, 2f), Wave(6, EEnemyType.Boss_8, 1, 2f)),
				Level(ELevel.Level_10, new[] { 1f, 4f, 4f, 4f, 4f, 4f, 4f },
					Wave(0, viking, 3, 2f), Wave(0, arrow, 3, 1.5f), Wave(1, ball, 4, 2f), Wave(1, omega, 2, 1.5f), Wave(2, grom, 1, 2f), Wave(2, viking, 2, 1.5f),
					Wave(3, EEnemyType.Boss_9, 1, 2f), Wave(4, arrow, 3, 2f), Wave(4, ball, 3, 1.5f), Wave(5, grom, 1, 2f), Wave(5, omega, 2, 1.5f), Wave(6, EEnemyType.Boss_10, 1, 2f)),
			};
		}

		/// <summary>A level: the wait before each stage, and the enemy count to win, which is what its waves hold.</summary>
		static CLevel Level(ELevel level, float[] delays, params CEnemyWave[] waves)
		{
			CLevel l = new CLevel { _name = level.ToString(), _level = level, _enemyWaves = waves, _stage_delays = new CStageDelay[delays.Length] };
			for (int i = 0; i < delays.Length; i++) l._stage_delays[i] = new CStageDelay { _name = ((EStage)i).ToString(), _stage = (EStage)i, _delay = delays[i] };
			foreach (CEnemyWave w in waves) l._enemy_on_level += w._enemy_counts;
			return l;
		}

		static CEnemyWave Wave(int stage, EEnemyType enemy, int count, float delay) =>
			new CEnemyWave { _name = enemy + " x" + count, _stage = (EStage)stage, _enemy = enemy, _enemy_counts = count, _spawn_delay = delay };
	}
}
