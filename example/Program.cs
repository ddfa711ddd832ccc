// The start: does the Unity player's part on the stand-in engine. It builds the game's scenes as the
// editor saved them, loads Splash and plays as a player would: Play, level 1, Play, then the
// mission's start button, the blade down and the bulldozer's contacts with the eight sand heaps.
// It ends when the level-complete panel shows with level 2 unlocked, and exits 1 if that never happens.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Object = UnityEngine.Object;

GameScenes.Register();
Host.LoadScene("Splash");
Host.Advance(3.1f);
Step("Main menu: Play");
Object.FindObjectOfType<MainMenuUI>().btn_Play();
Host.Advance(0.1f);
Step("Level selection: level 1, then Play");
var selection = Object.FindObjectOfType<LevelSelection>();
selection.btnSelectLevel(1);
selection.BtnPlayLevel();
for (int i = 0; i < 600 && Host.Scene != "GamePlay"; i++) Host.Advance(0.02f);
Host.Advance(2.5f);
Step("Mission: start");
Object.FindObjectOfType<MissionAI>().StartMission();
Step("Bulldozer: blade down");
var dozer = Object.FindObjectOfType<Buildozer>();
dozer.StartWork();
Host.Advance(2f);
for (GameObject sand; (sand = GameObject.Find("Sand")) != null; Host.Advance(0.5f))
{
	Step("Bulldozer pushes into sand");
	Host.Collide(dozer.gameObject, sand);
}
Host.Advance(3.5f);
var manager = Object.FindObjectOfType<GameManager>();
bool won = manager && manager.pnLevelComplete.activeSelf && Preferences.Instance.LevelUnlock == 2;
Step(won ? "Level 1 complete; level 2 unlocked" : "The level was not completed");
return won ? 0 : 1;

static void Step(string what) => Console.WriteLine("> " + what);

/// <summary>The game's scenes, built in code as the editor saved them, with the fields their scripts look up.</summary>
public static class GameScenes
{
	public static void Register()
	{
		Host.Scenes["Splash"] = Splash;
		Host.Scenes["MainMenu"] = MainMenu;
		Host.Scenes["LoadingScene"] = LoadingScene;
		Host.Scenes["GamePlay"] = GamePlay;
	}

	public static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		if (parent != null) o.transform.SetParent(parent);
		o.SetActive(active);
		return o;
	}

	public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>The ad and analytics object, with its cross-promotion prefab and ad sequences 0 to 2.</summary>
	public static ZalrefenSdk Sdk(AndroidStore store = AndroidStore.GooglePlay)
	{
		GameObject o = Make("ZalrefenSdk");
		var analytics = o.AddComponent<GoogleAnalyticsV4>();
		var sdk = o.AddComponent<ZalrefenSdk>();
		sdk.googleAnalytics = analytics;
		sdk.androidStore = store;
		sdk.bundleIdentifier = "com.example.construction";
		sdk.gpMoreFunURL = "https://play.google.com/store/apps/developer?id=Example";
		sdk.gpAdmobBannerID = "gp-banner";
		sdk.gpAdmobInterstitialID = "gp-interstitial";
		sdk.gpAdmobNativeID = "gp-native";
		sdk.amAdmobBannerID = "am-banner";
		sdk.amAdmobInterstitialID = "am-interstitial";
		sdk.gPAnalyticsTrackingCode = "UA-000000-1";
		sdk.admobBanner = true;
		sdk.admobNative = true;
		sdk.ZalrefenCrossPromo = Make<CrossPromo>("CrossPromo").gameObject;
		sdk.adSequences = new[] {
			new AdSequence { adSequence = new[] { AdNetwork.EMPTY } },
			new AdSequence { adSequence = new[] { AdNetwork.ADMOBINTERSTITIAL, AdNetwork.APPLOVIN }, failOver = AdNetwork.UNITYADS, failOver2 = AdNetwork.SABLOINTERSTITIAL, skipFirst = true },
			new AdSequence { adSequence = new[] { AdNetwork.ADMOBINTERSTITIAL, AdNetwork.ADCOLONY, AdNetwork.SABLOINTERSTITIAL }, failOver = AdNetwork.APPLOVIN, failOver2 = AdNetwork.SABLOINTERSTITIAL },
		};
		return sdk;
	}

	public static void Splash()
	{
		Sdk();
		Make<SplashScene>("Splash");
	}

	public static void MainMenu()
	{
		var ui = Make<MainMenuUI>("Canvas");
		ui.BtnClickClip = Clip("click");
		ui.MainMenu = Make("MainMenu", ui.transform);
		ui.btnPlay = Make("BtnPlay", ui.MainMenu.transform);
		ui.exit_Panel = Make("ExitPanel", ui.transform, false);
		ui.panelLevel = Make("LevelPanel", ui.transform, false);
		var selection = ui.panelLevel.AddComponent<LevelSelection>();
		selection.mainMenu = ui.MainMenu;
		selection.levelSelection = ui.panelLevel;
		selection.levelPart = Make("LevelStrip", ui.panelLevel.transform);
		selection.levelPart.transform.position = new Vector3(990, 0, 0);
		selection.levels = new Button[10];
		for (int i = 0; i < 10; i++)
		{
			selection.levels[i] = Make<Button>("Level " + (i + 1), selection.levelPart.transform);
			Make("Lock", selection.levels[i].transform);
		}
		selection.next = Make<Button>("Next", ui.panelLevel.transform);
		selection.previous = Make<Button>("Previous", ui.panelLevel.transform);
		selection.btnPlay = Make("Play", ui.panelLevel.transform, false);
	}

	public static void LoadingScene()
	{
		Make<Loading>("Loading").load = Make<Slider>("LoadingBar");
	}

	public static void GamePlay()
	{
		GameObject o = Make("GameManager");
		var manager = o.AddComponent<GameManager>();
		o.AddComponent<AudioSource>();
		Transform canvas = Make("Canvas").transform;
		manager.buttonClick = Clip("click");
		manager.levelCompletSount = Clip("level complete");
		manager.pnGamePlay = Make("GamePlayPanel", canvas);
		manager.pnLevelComplete = Make("LevelCompletePanel", canvas, false);
		manager.nextButton = Make("Next", manager.pnLevelComplete.transform);
		manager.btnReplay = Make("Replay", manager.pnLevelComplete.transform);
		manager.pnGameOver = Make("GameOverPanel", canvas, false);
		manager.pnPause = Make("PausePanel", canvas, false);
		manager.pnPleaseWait = Make("PleaseWait", canvas, false);
		manager.pnHelp = Make("HelpPanel", canvas, false);
		manager.pnMission = Make("MissionPanel", canvas);
		manager.pnMission.transform.localPosition = new Vector3(-1600, 0, 0);
		manager.freakPanels = Make("FreakPanels", canvas, false);
		manager.leftRight = Make("LeftRight", canvas);
		manager.finalRotatingPart = Make("FerrisWheel");
		manager.grassyGround = Make<MeshRenderer>("Ground").gameObject;
		manager.groundMaterial = new Material { name = "Grass" };

		var levelManager = Make<LevelManager>("LevelManager");
		manager.levelManager = levelManager;
		levelManager.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++) levelManager.Levels[i] = Make("Level " + (i + 1), null, false);

		var camera = Make<FreeLookCam>("FreeLookCameraRig");
		camera.gameObject.AddComponent<ProtectCameraFromWallClip>();

		var freak = Make<FreakManager>("FreakManager");
		freak.excavator = Make<ExcavatorControl>("Excavator", null, false);
		freak.cranControlls = Make<MobileCran>("MobileCrane", null, false);
		freak.Crane = Make<CranController>("TowerCrane", null, false);
		freak.mobileTowerCrane = Make<MobileTowerCrane>("MobileTowerCrane", null, false);
		freak.rope = Make<LogicRopeWithCoil>("Rope", null, false);

		Level1(levelManager.Levels[0].transform, manager, camera.gameObject, canvas);
	}

	/// <summary>Level 1: the bulldozer clears eight sand heaps.</summary>
	static void Level1(Transform level, GameManager manager, GameObject camera, Transform canvas)
	{
		var mission = Make<MissionAI>("MissionAI", level);
		mission.mission = Mission.Mission1;
		mission.audioSource = mission.gameObject.AddComponent<AudioSource>();
		mission.buttonSound = Clip("click");
		mission.missionPanel = manager.pnMission;
		mission.panelChild = Make("MissionBox", manager.pnMission.transform);
		mission.txtStory = Make<Text>("Story", mission.panelChild.transform);
		mission.driveControlls = Make("DriveControls", manager.freakPanels.transform, false);
		mission.buildozerControlls = Make("BulldozerControls", manager.freakPanels.transform, false);
		mission.freeRegCamera = camera;
		mission.playerPosition = Make("PlayerPosition", level).transform;
		mission.playerPosition.position = new Vector3(10, 0, 5);

		GameObject dozer = Make("Bulldozer", level, false);
		mission.buildozer = dozer;
		dozer.AddComponent<RCC_CarControllerV3>();
		dozer.AddComponent<BoxCollider>();
		dozer.AddComponent<Rigidbody>();
		var blade = dozer.AddComponent<Buildozer>();
		blade.front = Make("Blade", dozer.transform);
		blade.fillImage = Make<Image>("Progress", canvas);
		blade.progressCount = Make<Text>("ProgressText", canvas);
		blade.startButton = Make("StartButton", mission.buildozerControlls.transform);
		blade.destroySandParticlse = Make("SandDust", level);
		blade.upcomingPart = Make("UpcomingPart", level);
		blade.particles = Make("Particles", level, false);
		blade.rainParitcles = Make("Rain", level, false);
		blade.stromSand = Make("SandStorm", level, false);

		Make("Finish", level, true, "Finish").AddComponent<BoxCollider>();
		for (int i = 0; i < 4; i++)
		{
			GameObject rock = Make("Rock", level, true, "PickAble");
			rock.AddComponent<BoxCollider>();
			rock.AddComponent<PickObjects>();
		}
		for (int i = 0; i < 8; i++)
		{
			GameObject sand = Make("Sand", level);
			sand.transform.position = new Vector3(i * 3, 0, 20);
			sand.AddComponent<BoxCollider>();
		}
	}
}
