/*
 * Drives the GamePlay scene through the Play harness to check a level from start to end. It covers
 * the panels and ads at load, which level object and mission are active, and the camera target and
 * angle. It also covers pause and resume, the in-level buttons, completion against game over,
 * level unlocking, and touch axes reaching the vehicle controllers. Each test builds a fresh
 * scene, advances simulated time with Run, then reads component state and the captured log. The
 * times passed to Run are the thresholds the game code must cross. Level(n) clears the log first,
 * so log checks only see that level's output.
 */
using System;
using ControlFreak2;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Inherits host reset and console capture from Play. Tests run one at a time because Play disables
/// parallel runs, and they share static state such as Preferences.Instance and Time.timeScale.
/// </summary>
public class LevelTests : Play
{
	[Fact]
	public void Level_start_sets_up_the_panels_the_level_the_mission_and_the_camera()
	{
		// Scene is used instead of Level, so state can be checked right after load, before any
		// time passes and without the extra MissionAI that Level adds.
		Preferences.Instance.Level = 1;
		Scene(() => { GameScenes.Sdk(); GameScenes.GamePlay(); });
		var manager = Object.FindObjectOfType<GameManager>();
		// Right after load, before any frame, the please-wait panel is already up and the native
		// ad is already hidden.
		Assert.True(manager.pnPleaseWait.activeSelf);
		Assert.Contains("AdMob: native hidden", Log);
		// After 1.1 s the level's analytics screen and play event are logged. Level 1 then has
		// grass, only its first level object active, the mission panel at x 0 and a camera look
		// angle of -180.
		Run(1.1f);
		Assert.Contains("Analytics screen: Level : 1", Log);
		Assert.Contains("Analytics event: Game Play / Played / Play", Log);
		Assert.Equal("Grass", manager.grassyGround.GetComponent<MeshRenderer>().material.name);
		Assert.True(manager.levelManager.Levels[0].activeSelf);
		Assert.False(manager.levelManager.Levels[1].activeSelf);
		Near(0, manager.pnMission.transform.localPosition.x);
		var camera = Object.FindObjectOfType<FreeLookCam>();
		Assert.Equal(-180f, camera.m_LookAngle);

		// Level 1's mission turns on the bulldozer and its controls at (10,0,5), makes it the
		// camera target with a wall-clip distance of 10, and sets the story text.
		var mission = Object.FindObjectOfType<MissionAI>();
		Assert.True(mission.buildozer.activeSelf && mission.buildozerControlls.activeSelf && mission.driveControlls.activeSelf);
		Near(new Vector3(10, 0, 5), mission.buildozer.transform.position);
		Assert.Same(mission.buildozer.transform, camera.Target);
		Assert.Equal(10, camera.GetComponent<ProtectCameraFromWallClip>().closestDistance);
		Assert.Equal("Clear the land", mission.txtStory.text);
		// The please-wait panel is still up at 1.1 s and must be gone by 2.1 s in total.
		Assert.True(manager.pnPleaseWait.activeSelf);
		Run(1f);
		Assert.False(manager.pnPleaseWait.activeSelf);

		// Starting the mission turns the touch panels on at once, but the mission panel only
		// closes after a further 0.6 s.
		mission.StartMission();
		Assert.True(manager.freakPanels.activeSelf);
		Run(0.6f);
		Assert.False(mission.missionPanel.activeSelf);
	}

	/// <summary>
	/// Each row pairs a mission with the name of its vehicle's public MissionAI field and its
	/// story. The field is read by reflection, so renaming that field breaks the row.
	/// </summary>
	[Theory]
	[InlineData(Mission.Mission2, "grassCreator", "Grow grass")]
	[InlineData(Mission.Mission3, "loader", "Drive the loader and park it on the marked area")]
	[InlineData(Mission.Mission4, "mobileCran", "Place rods to make climber")]
	[InlineData(Mission.Mission5, "van", "Drop children in playground")]
	[InlineData(Mission.Mission6, "forkLifter", "Place plates of play house")]
	[InlineData(Mission.Mission7, "mobileCran", "Place seesaw plates on the marked area")]
	[InlineData(Mission.Mission8, "mobileTowerCrane", "Place spinning wheels on the highlighted area")]
	[InlineData(Mission.Mission9, "loader", "Drive the loader and park it on the marked area")]
	[InlineData(Mission.Mission10, "mobileTowerCrane", "Put the parts of Ferris Wheel")]
	public void Each_mission_activates_and_places_its_vehicle_and_writes_its_story(Mission mission, string field, string story)
	{
		MissionAI ai = null;
		// Level 2 already wires one MissionAI; this build adds a second one for the row's mission.
		// Its playerPosition is wired and moved to (4,0,6), where the vehicle must land.
		Level(2, () => { ai = Make<MissionAI>(); ai.mission = mission; Wire(ai).playerPosition.position = new Vector3(4, 0, 6); });
		var vehicle = (GameObject)typeof(MissionAI).GetField(field).GetValue(ai);
		Assert.True(vehicle.activeSelf && ai.driveControlls.activeSelf && ai.freeRegCamera.activeSelf);
		Near(new Vector3(4, 0, 6), vehicle.transform.position);
		Assert.Equal(story, ai.txtStory.text);
		// Missions 4, 7, 8 and 10 aim the camera at the separate cameraTarget; every other mission
		// follows the vehicle itself.
		bool followsTarget = mission is Mission.Mission4 or Mission.Mission7 or Mission.Mission8 or Mission.Mission10;
		Assert.Same(followsTarget ? ai.cameraTarget : vehicle.transform, Object.FindObjectOfType<FreeLookCam>().Target);
	}

	/// <summary>
	/// With testLevel off, the stored level is played. With it on, testLevelNum is played instead.
	/// The last column is the camera look angle expected for that level.
	/// </summary>
	[Theory]
	[InlineData(false, 4, 4, -270f)]
	[InlineData(true, 10, 10, -90f)]
	[InlineData(false, 7, 7, 90f)]
	public void Level_manager_activates_the_played_level_or_the_test_level(bool testLevel, int played, int expected, float angle)
	{
		Preferences.Instance.Level = played;
		Scene(() =>
		{
			GameScenes.Sdk();
			GameScenes.GamePlay();
			var manager = Object.FindObjectOfType<LevelManager>();
			manager.testLevel = testLevel;
			manager.testLevelNum = expected;
			// The stored level is reset to 2 here, so the later check on
			// Preferences.Instance.Level can only pass if the manager writes testLevelNum back.
			if (testLevel) Preferences.Instance.Level = 2;
		});
		Run(0.02f);
		var levels = Object.FindObjectOfType<LevelManager>().Levels;
		// Exactly one of the ten level objects is active, at index expected - 1; for example,
		// expected 4 means only Levels[3] is on.
		for (int i = 0; i < 10; i++) Assert.Equal(i == expected - 1, levels[i].activeSelf);
		Assert.Equal(expected, Preferences.Instance.Level);
		Assert.Equal(angle, Object.FindObjectOfType<FreeLookCam>().m_LookAngle);
	}

	[Fact]
	public void Pause_stops_the_level_until_resume()
	{
		var manager = Level(1);
		// LevelComplete is called first so its delayed panel is pending when pause sets timeScale
		// to 0. The 5 s Run then shows the panel does not appear while paused.
		manager.LevelComplete();
		manager.btn_pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(manager.pnPause.activeSelf);
		Assert.False(manager.pnGamePlay.activeSelf || manager.freakPanels.activeSelf);
		Assert.Contains("AdMob: banner shown", Log);
		Run(5);
		Assert.False(manager.pnLevelComplete.activeSelf);
		// After resume, 3.1 s brings the completion panel, so its delay counts only scaled time
		// and the 5 paused seconds did not count.
		manager.btn_resume();
		Assert.Equal(1, Time.timeScale);
		Assert.True(manager.pnGamePlay.activeSelf && manager.freakPanels.activeSelf);
		Assert.False(manager.pnPause.activeSelf);
		Run(3.1f);
		Assert.True(manager.pnLevelComplete.activeSelf);
	}

	[Fact]
	public void In_level_buttons_help_next_replay_menu_and_more_fun()
	{
		var manager = Level(1);
		manager.BtnHelp();
		Assert.True(manager.pnHelp.activeSelf);
		Assert.False(manager.freakPanels.activeSelf);
		// Help, more fun and next each play a click, giving the three counted below. Level cleared
		// the log, so no earlier clicks are included.
		manager.btn_moreFun();
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example", Log);
		// Next shows the please-wait panel, then a frame later stores level 2 and loads the
		// loading scene.
		manager.btn_Next();
		Assert.True(manager.pnPleaseWait.activeSelf);
		Run(0.02f);
		Assert.Equal(2, Preferences.Instance.Level);
		Assert.Equal("LoadingScene", Host.Scene);
		Assert.Equal(3, Count("Sound: click"));

		// On level 10, Next leaves the stored level at 10, so level 10 is treated as the last one.
		manager = Level(10);
		manager.btn_Next();
		Run(0.02f);
		Assert.Equal(10, Preferences.Instance.Level);

		manager = Level(3);
		manager.btn_Replay();
		Run(0.02f);
		Assert.Equal(3, Preferences.Instance.Level);
		Assert.Equal("LoadingScene", Host.Scene);

		// Main menu restores timeScale to 1 even when paused. The menu scene loads between 0.4 s
		// and 0.6 s, and the two clicks are pause and main menu.
		manager = Level(3);
		manager.btn_pause();
		manager.btn_MainMenu();
		Assert.Equal(1, Time.timeScale);
		Run(0.4f);
		Assert.Equal("Test", Host.Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Host.Scene);
		Assert.Equal(2, Count("Sound: click"));
	}

	[Fact]
	public void Level_complete_shows_the_panel_after_three_seconds_and_unlocks_the_next_level()
	{
		var manager = Level(1);
		// GameOver right after LevelComplete is ignored. The completion panel appears between 2.9
		// s and 3.1 s with game over hidden, and LevelUnlock rises to 2.
		manager.LevelComplete();
		manager.GameOver();
		Run(2.9f);
		Assert.False(manager.pnLevelComplete.activeSelf);
		Run(0.2f);
		Assert.True(manager.pnLevelComplete.activeSelf && manager.nextButton.activeSelf);
		Assert.False(manager.pnGameOver.activeSelf || manager.pnGamePlay.activeSelf);
		Assert.Equal(2, Preferences.Instance.LevelUnlock);
		Assert.Contains("Sound: level complete", Log);
		Assert.Contains("AdMob: banner shown", Log);
		Assert.Contains("Cross promotion: house ad shown", Log);
	}

	[Theory]
	[InlineData(1, 3, 3, true)]
	[InlineData(10, 10, 10, false)]
	[InlineData(4, 4, 5, true)]
	public void Only_winning_the_highest_unlocked_level_below_the_last_unlocks_one_more(int level, int unlocked, int after, bool next)
	{
		// Rows: winning level 1 with 3 unlocked leaves 3. Winning level 10 leaves 10 and hides
		// Next. Winning level 4 with 4 unlocked raises the count to 5.
		Preferences.Instance.LevelUnlock = unlocked;
		var manager = Level(level);
		manager.LevelComplete();
		Run(3.1f);
		Assert.Equal(after, Preferences.Instance.LevelUnlock);
		Assert.Equal(next, manager.nextButton.activeSelf);
	}

	[Fact]
	public void Game_over_shows_its_panel_at_once_and_ads_after_two_seconds_and_wins_over_completion()
	{
		var manager = Level(1);
		// The order is reversed from the completion test: GameOver comes first, so the later
		// LevelComplete shows no panel and unlocks nothing.
		manager.GameOver();
		manager.LevelComplete();
		Assert.True(manager.pnGameOver.activeSelf);
		Assert.False(manager.pnGamePlay.activeSelf || manager.freakPanels.activeSelf);
		// The interstitial request reaches the log between 1.9 s and 2.1 s after game over.
		Run(1.9f);
		Assert.DoesNotContain("ADMOBINTERSTITIAL", Log);
		Run(0.2f);
		Assert.Contains("ADMOBINTERSTITIAL", Log);
		Run(2);
		Assert.False(manager.pnLevelComplete.activeSelf);
		Assert.Equal(1, Preferences.Instance.LevelUnlock);
	}

	[Fact]
	public void Touch_controls_reach_the_vehicles_cut_to_whole_steps()
	{
		Level(1);
		var freak = Object.FindObjectOfType<FreakManager>();
		// Axes are read on the next frame and cut to whole steps. For example, 0.99 on ArmHandVer
		// gives StateArm 0, and -0.5 on MobileTowerCraneVert gives StateExtexShrink 0, so only a
		// full deflection counts.
		CF2Input.SetAxis("ExcvatorHor", 1);
		CF2Input.SetAxis("ExcvatorVer", -1);
		CF2Input.SetAxis("ArmHandVer", 0.99f);
		CF2Input.SetAxis("ArmHandHor", -1);
		CF2Input.SetAxis("CranBodyHor", -1);
		CF2Input.SetAxis("MCraneVer", 1);
		CF2Input.SetAxis("SCranRotateHor", 1);
		CF2Input.SetAxis("SCranRotateVer", -1);
		CF2Input.SetAxis("MobileTowerCraneHor", -1);
		CF2Input.SetAxis("MoblieTowerCranLHorL", 1);
		CF2Input.SetAxis("MobileTowerCraneVert", -0.5f);
		CF2Input.SetAxis("MoblieTowerCraneVerL", -1);
		Run(0.02f);
		Assert.Equal((1, -1, 0, -1), (freak.excavator.StateBody, freak.excavator.StateLBow, freak.excavator.StateArm, freak.excavator.StateHand));
		Assert.Equal((-1, 1), (freak.cranControlls.StateBody, freak.cranControlls.StateLBow));
		Assert.Equal((1, -1), (freak.Crane.StateRotatPart, freak.Crane.StateScroll));
		var tower = freak.mobileTowerCrane;
		Assert.Equal((-1, 1, 0, -1), (tower.StateBody, tower.StateLBow, tower.StateExtexShrink, freak.rope.myState));
	}
}
