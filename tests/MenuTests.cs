using Xunit;

namespace Tests
{
	public class MenuTests
	{
		[Fact]
		public void Launch_opens_the_menu_with_its_music_and_sets_up_the_services()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3");
			string log = g.Log.ToString();
			Assert.Contains("[ads] started", log);
			Assert.Contains("[analytics] started", log);
			Assert.Contains("[store] initialising: moneysmall, moneybig, disableads", log);
			Assert.Contains("plays track_mainMenu", log);
			Assert.Contains("screen: MainMenu", g.State());
			Assert.DoesNotContain("but_BackToMenu", g.S.List());
			Assert.True(g.W.menu.m_Harrier.m_Button.b_activated);
			Assert.DoesNotContain("[exception]", log);
		}
	}
}
