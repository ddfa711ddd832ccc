/*
 * Checks the menu flow scene by scene: the splash delay into the main menu, main-menu buttons and
 * their logged effects, level selection, and the loading screens into GamePlay. Level selection
 * covers locking, picking and sliding the strip. Scene changes are read through Host.Scene, which
 * stays "Test" until a delayed load fires, so each pair of Run calls brackets when a load happens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
	[Fact]
	public void Splash_shows_the_spinner_and_loads_the_main_menu_after_three_seconds()
	{
		Scene(() => GameScenes.Make<SplashScene>("Splash"));
		Run(2.9f);
		Assert.Contains("Activity indicator started", Log);
		Assert.Equal("Test", Host.Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Host.Scene);
	}

	[Fact]
	public void Main_menu_buttons_switch_panels_open_urls_log_and_click()
	{
		// Registers the scene builders so Splash can load MainMenu by name. The rate-us counter is
		// 1 after the first main-menu load and 2 after the second.
		GameScenes.Register();
		Host.LoadScene("Splash");
		Run(3.1f);
		var ui = Object.FindObjectOfType<MainMenuUI>();
		Run(0.1f);
		// The Play button's scale is below 1 at both 0.1 s and 0.4 s, showing the pulse keeps
		// repeating.
		Assert.True(ui.btnPlay.transform.localScale.x < 1, "Play pulses");
		Run(0.3f);
		Assert.True(ui.btnPlay.transform.localScale.x < 1, "Play keeps pulsing");
		Assert.Equal(1, Preferences.Instance.RateUs);
		Assert.Contains("Analytics screen: Main Menu", Log);
		Assert.Contains("AdMob: banner shown", Log);

		ui.btn_help();
		Assert.False(ui.MainMenu.activeSelf);
		ui.btn_help_Back();
		Assert.True(ui.MainMenu.activeSelf);
		ui.btn_Exit();
		Assert.True(ui.exit_Panel.activeSelf);
		ui.btn_Exit_No();
		Assert.False(ui.exit_Panel.activeSelf);
		Assert.DoesNotContain("Quit", Log);
		ui.btn_Exit_Yes();
		Assert.Contains("Quit", Log);
		ui.btn_rate_Later();
		ui.btn_rate_Now();
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.construction", Log);
		Assert.Contains("Analytics event: Ratings", Log);
		ui.btn_More_Fun();
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example", Log);
		Assert.Contains("Analytics event: More Games", Log);
		ui.btn_RemoveAds();
		ui.btn_Play();
		Assert.False(ui.MainMenu.activeSelf);
		Assert.True(ui.panelLevel.activeSelf);
		// Each of the ten button calls above adds one click, including rate later and remove ads.
		Assert.Equal(10, Count("Sound: click"));

		Host.LoadScene("MainMenu");
		Run(0.02f);
		Assert.Equal(2, Preferences.Instance.RateUs);
	}

	/// <summary>
	/// Builds the main menu with the given unlock count and presses Play, waiting a frame after
	/// each step so LevelSelection has set itself up.
	/// </summary>
	LevelSelection OpenLevels(int unlocked)
	{
		Preferences.Instance.LevelUnlock = unlocked;
		Scene(() => { GameScenes.Sdk(); GameScenes.MainMenu(); });
		Run(0.02f);
		Object.FindObjectOfType<MainMenuUI>().btn_Play();
		Run(0.02f);
		return Object.FindObjectOfType<LevelSelection>();
	}

	[Fact]
	public void Level_selection_locks_the_levels_above_the_unlocked_one()
	{
		var selection = OpenLevels(3);
		for (int i = 0; i < 10; i++)
		{
			// Button i is usable only when i is below the unlock count. With 3 unlocked, buttons 0
			// to 2 are enabled and buttons 3 to 9 show their Lock child.
			Assert.Equal(i < 3, selection.levels[i].enabled);
			Assert.Equal(i >= 3, selection.levels[i].transform.Find("Lock").gameObject.activeSelf);
		}
	}

	[Fact]
	public void Level_selection_plays_the_selected_level_and_goes_back()
	{
		var selection = OpenLevels(3);
		// The argument is a level number, not an index: selecting 2 later stores level 2.
		selection.btnSelectLevel(2);
		Assert.True(selection.btnPlay.activeSelf);
		selection.BtnPlayLevel();
		Run(0.02f);
		Assert.Equal(2, Preferences.Instance.Level);
		Assert.Equal("LoadingScene", Host.Scene);

		selection = OpenLevels(3);
		selection.btnSelectLevel(3);
		// Back after a selection hides the play button again, so the selection does not carry
		// over.
		selection.btn_back();
		Assert.True(selection.mainMenu.activeSelf);
		Assert.False(selection.levelSelection.activeSelf);
		Assert.False(selection.btnPlay.activeSelf);
	}

	[Fact]
	public void Next_and_previous_slide_the_strip_one_segment_and_switch_the_buttons()
	{
		var selection = OpenLevels(10);
		Transform strip = selection.levelPart.transform;
		// Next disables itself while the slide runs, which ends within 2.1 s. The strip reaches x
		// -10, then -1010 (a 1000-unit step), and Previous brings it back to -10.
		selection.BtnNext();
		Assert.False(selection.next.enabled);
		Run(2.1f);
		Near(-10, strip.position.x);
		Assert.False(selection.next.enabled);
		selection.BtnNext();
		Run(2.1f);
		Near(-1010, strip.position.x);
		Assert.True(selection.next.enabled && selection.previous.enabled);
		selection.BtnPrevious();
		Assert.False(selection.previous.enabled);
		Run(2.1f);
		Near(-10, strip.position.x);
		Assert.True(selection.previous.enabled);
	}

	[Fact]
	public void Loading_bar_follows_the_load_and_activates_GamePlay_only_at_one()
	{
		// The bar is about half full at 3.5 s and nearly full but below 1 at 5.4 s, with the scene
		// unchanged. GamePlay loads only once the bar reaches 1, by 5.6 s.
		Scene(() => { GameScenes.Sdk(); GameScenes.LoadingScene(); });
		Slider bar = Object.FindObjectOfType<Loading>().load;
		Run(3.5f);
		Assert.InRange(bar.value, 0.4f, 0.6f);
		Run(1.9f);
		Assert.Equal("Test", Host.Scene);
		Assert.InRange(bar.value, 0.95f, 0.999f);
		Run(0.2f);
		Assert.Equal("GamePlay", Host.Scene);
	}

	[Fact]
	public void LoadingScene_loads_GamePlay_at_once()
	{
		// LoadingScene has no bar and loads GamePlay within the first frame.
		Scene(() => GameScenes.Make<LoadingScene>("Loading"));
		Run(0.02f);
		Assert.Equal("GamePlay", Host.Scene);
	}
}
