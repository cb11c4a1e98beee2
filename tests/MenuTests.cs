/*
 * Drives scene 0 through the Play harness, clicking at the points where Scenes.Menu puts its
 * buttons: Start (0, 2), About (0, -1), Tutorial (0, -4), Back (-13, -8) and the chapters at y 0.
 * It also changes PlayerPrefs and reloads the scene with Play.Load(0), then checks which page is
 * active, the texture names and the service call log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 0, the menu: one test for each thing it offers the player.</summary>
public class MenuTests
{
	static MainMenuControl Menu => Play.Get<MainMenuControl>("Menu");

	[Fact]
	public void Buttons_and_escape_move_between_pages_and_escape_quits_from_the_title()
	{
		Play.Menu();
		Play.Do("click 0 2");
		Assert.True(Menu.scenesSelect.active && !Menu.mainMenu.active);
		Play.Do("key Escape", "click 0 -1");
		Assert.True(Menu.aboutScene.active && !Menu.mainMenu.active);
		Play.Do("click -13 -8", "click 0 -4");
		Assert.True(Menu.tutorialScene.active);
		Play.Do("key Escape");
		Assert.True(Menu.mainMenu.active && !Menu.tutorialScene.active);
		// Escape from another page returns to the title; a second Escape from the title sets
		// Engine.quit.
		Assert.False(Engine.quit);
		Play.Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void The_saved_page_opens_once_on_the_chapter_of_the_last_level()
	{
		Play.Menu();
		PlayerPrefs.SetInt("MC MenuPage", 2);
		// With level 7 saved, the levels page opens on chapter 1, five levels per chapter. A
		// second load shows that the saved page is used only once.
		PlayerPrefs.SetInt("MC level", 7);
		Play.Load(0);
		Assert.True(Menu.levelsSelect.active && !Menu.mainMenu.active);
		Assert.Equal("chapter 1 level button", Play.Texture("Level 1"));
		Play.Do("key Escape");
		Assert.True(Menu.scenesSelect.active);
		Play.Load(0);
		Assert.True(Menu.mainMenu.active);
	}

	[Fact]
	public void A_chapter_opens_past_its_five_levels_and_a_tap_plays_the_press_frames()
	{
		Play.Menu();
		PlayerPrefs.SetInt("MC Max level", 6);
		Play.Load(0);
		Play.Do("click 0 2", "wait 0.1");
		// Reaching maximum level 6 opens chapter 1 but leaves chapter 2 locked, and tapping the
		// locked chapter keeps the chapter page.
		Assert.Equal("chapter 1 open", Play.Texture("Chapter 1"));
		Assert.Equal("chapter 2 locked", Play.Texture("Chapter 2"));
		Play.Do("click 3 0", "wait 1");
		Assert.True(Menu.scenesSelect.active);
		Play.Do("click -3 0", "wait 0.25");
		// The pressed frame shows for a while before the levels page replaces the chapter page.
		Assert.Equal("chapter 1 pressed", Play.Texture("Chapter 1"));
		Assert.False(Menu.levelsSelect.active);
		Play.Do("wait 0.5");
		Assert.True(Menu.levelsSelect.active && !Menu.scenesSelect.active);
	}

	[Fact]
	public void Icons_show_the_open_levels_and_a_level_button_starts_that_level()
	{
		Play.Menu();
		PlayerPrefs.SetInt("MC Max level", 6);
		Play.Load(0);
		Play.Do("click 0 2", "click -3 0", "wait 1");
		Assert.True(Play.Shown("Level 2") && !Play.Shown("Level 2 lock"));
		Assert.True(!Play.Shown("Level 3") && Play.Shown("Level 3 lock"));
		// In chapter 1 the Level 2 button at (-5, 0) starts level 6 in scene 1.
		Play.Do("click -5 0", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(6, Play.Get<GameManager>("GameManager").level);
	}

	[Fact]
	public void Chapter_1s_first_level_asks_for_the_purchase_while_unpaid_and_stays()
	{
		Play.Menu();
		PlayerPrefs.SetInt("MC Max level", 5);
		Play.Load(0);
		// Level 1 of chapter 1 is level 5; while it is unpaid, the menu stays in scene 0, saves
		// level 5 and requests the purchase.
		Play.Do("click 0 2", "click -3 0", "wait 1", "click -10 0", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(5, PlayerPrefs.GetInt("MC level"));
		Assert.Contains("purchaseItem ", Play.ServiceCalls());
		Play.wigame_test_set_purchased(1);
		Play.Do("click -10 0", "wait 0.1");
		Assert.Equal(5, Play.Get<GameManager>("GameManager").level);
	}

	[Fact]
	public void The_tutorial_browser_lists_all_thirteen_pages_enlarged_without_buttons_or_clicks()
	{
		Play.Menu();
		Play.Do("click 0 -4", "wait 0.1");
		Transform[] pages = Play.Get<UIScrollList>("Tutorial list").transform.Cast<Transform>().ToArray();
		Assert.Equal(13, pages.Length);
		foreach (Transform page in pages)
		{
			// In the browser, each page is enlarged by 1.66667, its button is inactive and its
			// picture's collider is off.
			Assert.Equal(1.66667f, page.localScale.x);
			Transform[] parts = page.Cast<Transform>().ToArray();
			Assert.False(parts.Single(p => p.CompareTag("TutorialButton")).gameObject.active);
			Assert.False(parts.Single(p => !p.CompareTag("TutorialButton")).collider.enabled);
		}
	}

	[Fact]
	public void Menu_music_and_clicks_follow_the_saved_settings()
	{
		Play.Menu();
		Assert.True(Menu.menuBgAudio.isPlaying);
		// By default the music plays and clicks play at volume 0.2; saving both settings as 0
		// silences them on the next load.
		Assert.Equal(0.2f, Menu.menuClickAudio.volume);
		PlayerPrefs.SetInt("MC Music", 0);
		PlayerPrefs.SetInt("MC Sound", 0);
		Play.Load(0);
		Assert.False(Menu.menuBgAudio.isPlaying);
		Assert.Equal(0f, Menu.menuClickAudio.volume);
	}

	[Fact]
	public void Leaderboard_and_discussion_buttons_reach_the_social_service()
	{
		Play.Menu();
		// The leaderboard button is at (-10, -7) and the discussion button at (10, -7).
		Play.Do("click -10 -7", "click 10 -7");
		Assert.Equal("openLeaderboard 699e5062782daef8\nopenWiyunPlaza\n", Play.ServiceCalls());
	}
}
