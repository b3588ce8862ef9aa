/*
 * These tests set a tool's flag by name through the set command, wait briefly, and then check the
 * lists or values the tool produced. Three of the tests also check that the tool cleared its flag
 * after running. The last test sets Screen.width to 960 and checks the edge anchors and the menu
 * windmill's position.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The editor's tools, set from the inspector (the set command), and the screen fit.</summary>
	public class ToolsTests
	{
		[Fact]
		public void Find_empty_sprites_lists_renderers_without_art_once_its_flag_is_set()
		{
			using GameRun g = new GameRun();
			// The new renderer has no sprite, so it is the one the search should list.
			SpriteRenderer empty = new GameObject("Lost_Art").AddComponent<SpriteRenderer>();
			g.Do("wait 0.1");
			// The list stays empty until the flag is set.
			Assert.Empty(g.W.findSprites.m_empty_renders);
			g.Do("set find_empty_sprites b_Find true", "wait 0.1");
			Assert.False(g.W.findSprites.b_Find);
			Assert.Contains(empty, g.W.findSprites.m_empty_renders);
			Assert.All(g.W.findSprites.m_empty_renders, r => Assert.Null(r.sprite));
		}

		[Fact]
		public void Designers_push_their_values_into_the_game_once_their_flag_is_set()
		{
			using GameRun g = new GameRun();
			// Changing a designer field alone leaves the game value as it was.
			g.Do("wait 0.1", "set Designer_Health Враг1_Грач_жизни 77", "set Designer_Ammo Игрок_Пуля_1_Повреждение 9", "wait 0.1");
			Assert.NotEqual(77, g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._Health);
			g.Do("set Designer_Health b_LoadToBase true", "set Designer_Ammo b_LoadToBase true", "wait 0.1");
			Assert.Equal(77, g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._Health);
			Assert.Equal(9, g.W.sm.m_Ammo_manager.GetAmmo(EAmmoType.pl_ammo_1)._damage);
			g.Do("set Designer_Health Враг1_Грач_жизни 5", "wait 0.1");
			// Read once per setting of the flag.
			Assert.Equal(77, g.W.sm.m_Enemy_manager.GetEnemyInfo(EEnemyType.enemy_1_Grach)._Health);
		}

		[Fact]
		public void Find_unusual_obj_lists_particle_systems_with_the_searched_material()
		{
			using GameRun g = new GameRun();
			ParticleSystem other = g.W.sm.m_PS_Item_Place2.GetComponent<ParticleSystem>();
			// Giving the second system a different material means it should not be found by the
			// search.
			other.GetComponent<ParticleSystemRenderer>().sharedMaterial = new Material("Sparkle");
			g.Do("set Find_Unusual_Obj b_Find true", "wait 0.1");
			Assert.False(g.W.findUnusual.b_Find);
			Assert.Contains(g.W.sm.m_PS_Item_Place1.GetComponent<ParticleSystem>(), g.W.findUnusual.m_found_systems);
			Assert.DoesNotContain(other, g.W.findUnusual.m_found_systems);
			// The log line carries the number of systems found, so this checks the count against
			// the list.
			Assert.Contains("searched_" + g.W.findUnusual.m_found_systems.Count, g.Log.ToString());
		}

		[Fact]
		public void Collect_objects_flag_gathers_what_was_added_to_a_screen()
		{
			using GameRun g = new GameRun();
			GameObject added = new GameObject("New_Decor");
			// The object is parented under the menu so that the menu's collection pass will reach
			// it.
			added.transform.SetParent(g.W.menu.transform);
			SinYMove m = added.AddComponent<SinYMove>();
			g.Do("set Scene_Manager b_CollectObjects true", "wait 0.1");
			Assert.False(g.W.sm.b_CollectObjects);
			Assert.Contains(m, g.W.menu.m_all_GameObj);
		}

		[Fact]
		public void Screen_fit_moves_anchors_to_the_edges_and_narrows_objects_on_a_4_to_3_screen()
		{
			// Screen is static state shared by every run, so the finally block puts the width back
			// to 1280 for the other tests.
			Screen.width = 960;
			try
			{
				using GameRun g = new GameRun();
				g.Do("wait 0.1");
				Assert.Equal(-4f / 3f, g.W.sm.m_AnchorLeft.position.x, 3);
				Assert.Equal(4f / 3f, g.W.sm.m_AnchorRight.position.x, 3);
				Assert.Equal(0f, g.W.sm.m_AnchorCenterUp.position.x, 3);
				// Placed at x 1.55 for 16:9, it comes in by the ratio of the two aspects.
				Assert.Equal(1.55f * (4f / 3f) / 1.77875f, g.W.menuWindmill.transform.position.x, 3);
			}
			finally { Screen.width = 1280; }
		}
	}
}
