using UnityEngine;
using Xunit;
using static Tests.MapTests;

namespace Tests
{
	public class ComixTests
	{
		[Fact]
		public void First_flight_from_the_garage_plays_the_comic_frame_by_frame_and_next_leads_on_to_the_map()
		{
			using GameRun g = new GameRun();
			// Back from the map the menu's garage opens on its own screen; the plane there takes off.
			g.Do("wait 3", "tap Harrier_Menu", "wait 4", "tap Island_1", "wait 1", "tap but_Close_Start", "wait 1.5", "tap but_BackToMenu", "wait 4",
				"tap but_Garage", "wait 5", "tap Garage_Aircraft");
			Comix_Manager c = g.W.comix;
			Comix_Frame[] p1 = c.m_Pages[0]._Frames, p2 = c.m_Pages[1]._Frames;
			Until(g, () => p1[0].gameObject.activeInHierarchy);
			Assert.Contains("screen: Comix", g.State());
			Assert.Contains("plays track_comix", g.Log.ToString());
			Assert.Equal(1, PlayerPrefs.GetInt(Global.str_FirstStart));
			Assert.False(p1[1].gameObject.activeInHierarchy);
			Until(g, () => p1[1].gameObject.activeInHierarchy);
			Assert.Equal(p1[0].m_Mover.m_Point2.position, p1[0].transform.position);
			Assert.False(p1[2].gameObject.activeInHierarchy);
			Until(g, () => p1[2].gameObject.activeInHierarchy);
			Until(g, () => c.m_Button_Next.gameObject.activeInHierarchy);
			Assert.False(p2[0].gameObject.activeInHierarchy);
			Assert.DoesNotContain("but_Comix_Next", g.S.List());
			g.Do("wait 0.5", "tap but_Comix_Next");

			// Page two: the page turns behind the fader and its frames come in their turn.
			Until(g, () => p2[0].gameObject.activeInHierarchy);
			Assert.False(p1[0].gameObject.activeInHierarchy);
			Assert.False(c.m_Pages[0]._Lines[0].activeInHierarchy);
			Assert.True(c.m_Pages[1]._Lines[0].activeInHierarchy);
			Assert.False(p2[1].gameObject.activeInHierarchy);
			Until(g, () => p2[1].gameObject.activeInHierarchy);
			Comix_Frame_Anims sos = (Comix_Frame_Anims)p2[0];
			Assert.True(sos.m_Smoke_ps[0].isPlaying);

			// Left alone, the last page turns by itself.
			Until(g, () => c.m_Button_Next.gameObject.activeInHierarchy);
			Assert.Equal(1f, sos.m_Sos[0].color.a);
			Assert.Equal("_happy", sos.m_animations[0].lastTrigger);
			Until(g, () => g.State().Contains("screen: Map_Selection"));
			Assert.DoesNotContain("[exception]", g.Log.ToString());

			// The comic plays only on the first take-off.
			g.Do("wait 2", "tap but_BackToMenu", "wait 4", "tap but_Garage", "wait 5", "tap Garage_Aircraft", "wait 5");
			Assert.Contains("screen: Map_Selection", g.State());
		}
	}
}
