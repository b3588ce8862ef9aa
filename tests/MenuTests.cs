/*
 * Covers the main menu through a GameRun: launch, the options panel, the side buttons, exit, the
 * flight to the map and back, and how each screen's music comes in. The tests read the run's log
 * for service and sound messages, State for the screen and saved settings, and S.List for what can
 * be tapped.
 */
using UnityEngine;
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
			// The menu itself has no back button.
			Assert.DoesNotContain("but_BackToMenu", g.S.List());
			Assert.True(g.W.menu.m_Harrier.m_Button.b_activated);
			Assert.DoesNotContain("[exception]", log);
		}
	
		[Fact]
		public void Options_sliders_change_the_volumes_which_are_saved_on_close_and_kept_after_a_restart()
		{
			using GameRun g = new GameRun();
			// Each slider is moved by dragging its handle onto another named object. The music
			// handle goes halfway along its bar, while the sound handle goes to its on icon, which
			// leaves the sound at 0.
			g.Do("wait 3", "tap but_Options", "wait 1.5", "drag Music_Slider_Handler Music_Slider_Bar 0.5", "drag Sound_Slider_Handler Sound_Slider_Icon_On 0.5");
			Assert.Equal(0.5f, g.W.options.m_Music_Slider.f_volume, 2);
			Assert.Equal(0.5f, g.W.sound.m_Music.volume, 2);
			Assert.Equal(0f, g.W.options.m_Sound_Slider.f_volume);
			// Closing the options saves the volumes, which is why they survive the restart below.
			g.Do("tap but_Site", "tap but_Rate", "tap but_Close_Options", "wait 1.5");
			Assert.Contains("[url] open https://example.com\n", g.Log.ToString().Replace("\r", ""));
			Assert.Contains("[url] open https://example.com/rate", g.Log.ToString());
			Assert.Contains("tappable: but_Options, but_Garage, Harrier_Menu", g.S.List());
			g.Restart();
			g.Do("wait 3");
			Assert.Contains("volume: music 0.50, sound 0.00", g.State());
			// After the restart the music still starts from 0.00 and only rises to the saved 0.50
			// afterwards.
			Assert.Contains("plays track_mainMenu (loop) at volume 0.00", g.Log.ToString());
			Assert.Equal(0.5f, g.W.sound.m_Music.volume, 2);
		}

		[Fact]
		public void A_side_button_sent_away_while_it_comes_on_leaves_and_cannot_be_tapped_on_its_way()
		{
			using GameRun g = new GameRun();
			UI_Button_Move b = g.W.ui.but_Options;
			Vector3 away = b.transform.localPosition;
			// Waits until the button has started moving in.
			Assert.True(Play.Until(3f, () => b.transform.localPosition != away));
			g.Do("wait 0.2");
			b.GetAway(false);
			// Checked every frame, so the button must never show as tappable at any point on its
			// way out.
			Assert.True(Play.Until(1f, () => !b.gameObject.activeSelf, () => Assert.DoesNotContain("but_Options", g.S.List())));
		}

		[Fact]
		public void Exit_in_the_options_asks_through_the_ad_sdk_and_quits()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", "tap but_Options", "wait 1.5", "tap but_Exit");
			Assert.Contains("[ads] exit asked", g.Log.ToString());
			// Quitting ends the scripted run.
			Assert.True(g.S.Ended);
		}
	
		[Fact]
		public void The_menu_plane_flies_away_to_the_map_with_an_interstitial_and_back_returns_to_the_menu()
		{
			using GameRun g = new GameRun();
			g.Do("wait 3", "tap Harrier_Menu", "wait 4");
			Assert.Contains("screen: Map_Selection", g.State());
			// One interstitial is shown on the way to the map, and another on the way back.
			Assert.Equal(1, YPlugins.Core.YSDK.InterstitialsShown);
			// The first visit's hint holds the back button until the first island is picked.
			g.Do("tap Island_1", "wait 1", "tap but_Close_Start", "wait 1.5", "tap but_BackToMenu", "wait 3");
			Assert.Contains("screen: MainMenu", g.State());
			Assert.Equal(2, YPlugins.Core.YSDK.InterstitialsShown);
			Assert.Contains("tappable: but_Options, but_Garage, Harrier_Menu", g.S.List());
			Assert.DoesNotContain("[exception]", g.Log.ToString());
		}

		[Fact]
		public void A_screen_s_music_starts_from_silence_and_is_heard_as_it_rises_to_the_music_volume()
		{
			using GameRun g = new GameRun();
			AudioSource music = g.W.sound.m_Music;
			void HeardRising(string track)
			{
				// First waits for the track to play. It must then start below 0.1 and keep playing
				// every frame until it reaches the music volume exactly.
				Assert.True(Play.Until(5f, () => music.isPlaying && music.clip.name == track));
				Assert.True(music.volume < 0.1f);
				Assert.True(Play.Until(1f, () => music.volume == Global.f_Music_volume, () => Assert.True(music.isPlaying)));
			}
			// At launch, then on the way to the map.
			HeardRising("track_mainMenu");
			g.Do("wait 3", "tap Harrier_Menu");
			HeardRising("track_mapSelect");
		}
	}
}
