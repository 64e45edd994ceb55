// The host's scenes: each is built in code as Unity would load it, with the objects, the scripts on them
// and their inspector values; art (materials, clips, textures) is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	/// <summary>
	/// Program.Main calls this first and then loads a scene by one of these names, MainMenuScene
	/// when no argument is given. Each name is paired with its build index (0, 1, 2) and with the
	/// builder that creates its objects.
	/// </summary>
	public static void Register()
	{
		Application.productName = "Gangster Missions";
		Application.bundleIdentifier = "com.example.gangstermissions";
		UnityPlayer.RegisterScene("MainMenuScene", 0, MainMenu);
		UnityPlayer.RegisterScene("MissionSelection", 1, MissionSelection);
		UnityPlayer.RegisterScene("GamePlayScene", 2, GamePlay);
	}

	// ---- Building blocks ----

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var go = new GameObject(name);
		// Passing false keeps the local position, rotation and scale instead of preserving the
		// world pose, so a new child sits at its parent's origin until a position is set. A null
		// parent tests false and leaves the object at the root.
		if (parent) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		// Deactivation comes last, after the parent and tag are set. GameObject.Find and
		// FindObjectOfType skip inactive objects and everything under them, so Program's click
		// cannot reach them until game code activates them.
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Obj(name, parent);
		// The position is local, so it is relative to the parent given; for a root object it is
		// also the world position.
		go.transform.localPosition = position;
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		// The text starts empty unless one is given; Program's screen command prints every active
		// label, an empty one as "".
		label.text = text;
		return label;
	}

	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		// The generic argument resolves to the UI Button type, not this method, because only types
		// are looked up there. With that component, click checks interactable and screen lists the
		// object as a button.
		go.AddComponent<Button>();
		return go;
	}

	/// <summary>
	/// Screen prints this Image's fillAmount, to two decimals, as the bar's value.
	/// </summary>
	static Image Bar(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }
	static Material Art(string name) { return new Material { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static T Sphere<T>(GameObject go, float radius, bool trigger) where T : Collider
	{
		var c = go.AddComponent<T>();
		// Trigger colliders report overlaps without blocking. The hands, feet, bat, gangster body
		// and money use triggers; the car and the player's hitbox are solid.
		c.isTrigger = trigger;
		// Only sphere and capsule colliders are handled; for any other T the cast in the else
		// branch throws InvalidCastException.
		if (c is SphereCollider) ((SphereCollider)(Collider)c).radius = radius;
		else ((CapsuleCollider)(Collider)c).radius = radius;
		return c;
	}

	// ---- In every scene: the kept game controller and services, the rating popup and the store's listings ----

	static void Common()
	{
		// Each scene builder calls Common first, so every scene gets its own copy of these
		// objects.
		GameObject game = Obj("GameController");
		var sound = game.AddComponent<SoundController>();
		sound.audioMusic = game.AddComponent<AudioSource>();
		// There are two sources on one object: the first is assigned to music, the second to all
		// other sounds.
		sound.audioOthers = game.AddComponent<AudioSource>();
		sound.buttonClickSound = Clip("ButtonClick");
		sound.mainMenuMusic = Clip("MainMenuMusic");
		// The component is disabled, so its Update does not run and alpha stays at 0, the clear
		// end, until something enables it.
		game.AddComponent<Fading>().enabled = false;
		// The controller receives the same SoundController instance that was added above.
		game.AddComponent<GameController>().soundController = sound;

		GameObject services = Obj("IntegrationManager", null, true, "Admob");
		var im = services.AddComponent<IntegrationManager>();
		// Chained assignments set all four ad flags here and three service flags on the next line
		// to true, seven in all.
		im.hasUnityAds = im.hasGoogleMobileAds = im.hasHeyzappAds = im.hasChartboostAds = true;
		im.hasLocalNotification = im.hasAnalytics = im.hasInappPurchases = true;
		im.NeedPopup = true;
		im.CanvasObj = Obj("PopupCanvas", services);
		im.PopUpObj = PopUp();
		// There is one entry per platform, each built by Platform from a prefix.
		im.Settings = new[] {
			Platform(IntegrationManager.myPlatform.typeOfPlatform.Google, "android"),
			Platform(IntegrationManager.myPlatform.typeOfPlatform.IOS, "ios"),
			Platform(IntegrationManager.myPlatform.typeOfPlatform.Windows, "wp8") };
		im.UnityAds_AndroidID = "1000001";
		im.UnityAds_zoneID = "rewardedVideo";
		im.HeyzappID = "heyzap-0001";
		im.AnalyticsID = "UA-0000001-1";
		im.AppID = "cb-app-0001";
		im.AppSignature = "cb-signature-0001";
		// The consumables are cash packs of 10000, 25000, 100000 and 100000. The two
		// non-consumables each name a PlayerPrefs key. All six ids match the store listings added
		// below.
		im.inappsManager = new IntegrationManager.InAppsManager {
			Consumable = new[] { Pack("cp_1", 10000), Pack("cp_2", 25000), Pack("cp_3", 100000), Pack("cp_annuity", 100000) },
			NonConsumable = new[] {
				new IntegrationManager.NonConsumable { BundleID = "remove_ads", PlayerPrefs = "RemoveAds" },
				new IntegrationManager.NonConsumable { BundleID = "unlock_all", PlayerPrefs = "UnlockAll" } } };
		// There are two rewarded cash notifications: 3600 s (one hour) with 100, and 86400 s (one
		// day) with 500.
		im.notificationmanager = new[] {
			Notification("Your free cash is waiting!", 3600, 100),
			Notification("The gangsters are back in town.", 86400, 500) };
		im.Description = "Chase the gangsters down in the city!";
		im.ShareTexture = new Texture2D(64, 64) { name = "ShareTexture" };
		im.ShareType = IntegrationManager.typeOfSharing.Native_Text;

		// The array holds flat pairs: each even index is a product id and the next odd index is
		// its price. The loop steps by 2 and reads i + 1, so the length must stay even or the last
		// step reads past the end. Here 12 entries give 6 products.
		string[] listings = { "cp_1", "$0.99", "cp_2", "$1.99", "cp_3", "$4.99", "cp_annuity", "$2.49", "remove_ads", "$1.49", "unlock_all", "$3.99" };
		for (int i = 0; i < listings.Length; i += 2) AndroidInAppPurchaseManager.Client.Inventory.AddProduct(listings[i], listings[i + 1]);

		GameObject rate = Obj("RateUsPopup");
		// The panel starts hidden, so its two buttons cannot be clicked until it is activated.
		GameObject ratePanel = Obj("RateUsPanel", rate, false);
		Button("RateButton", ratePanel);
		Button("LaterButton", ratePanel);
		rate.AddComponent<RateUS_Popup>().popUpPanel = ratePanel;
	}

	static IntegrationManager.myPlatform Platform(IntegrationManager.myPlatform.typeOfPlatform type, string id)
	{
		// All three ad ids come from one prefix; for example, "ios" gives ios-banner,
		// ios-interstitial and ios-rewarded.
		return new IntegrationManager.myPlatform { PlatformType = type, AdmobBannerID = id + "-banner", AdmobInterstetialID = id + "-interstitial", AdmobRewardedVideoID = id + "-rewarded" };
	}

	static IntegrationManager.Consumable Pack(string id, int cash) { return new IntegrationManager.Consumable { BundleID = id, Cash = cash }; }

	static IntegrationManager.NotificationManager Notification(string text, int seconds, int reward)
	{
		// Every notification built here is marked as rewarded, with a Cash reward of the given
		// value; the text and seconds are stored unchanged.
		return new IntegrationManager.NotificationManager { Description = text, Seconds = seconds, isRewarded = true, TypeOfReward = IntegrationManager.NotificationManager.rType.Cash, ValueRewards = reward };
	}

	static GameObject PopUp()
	{
		// Each call builds a separate popup. Common makes one for IntegrationManager, and MainMenu
		// makes another that its menu and top bar share.
		GameObject popup = UnityPlayer.Prefab("PopUp");
		var generic = popup.AddComponent<GenericPopUp>();
		generic.title_txt = Label("Title", popup);
		generic.message_txt = Label("Message", popup);
		// The button text is a label under OkButton. Neither button has a script with OkPressed or
		// CrossPressed, so a click on either walks up to the GenericPopUp on the popup root.
		generic.button_txt = Label("ButtonText", Button("OkButton", popup));
		Button("CrossButton", popup);
		return popup;
	}

	// ---- MainMenuScene ----

	static void MainMenu()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		// The camera is created before the top bar, which finds it by name further down.
		Obj("MenuCamera").AddComponent<Camera>();

		var ui = Obj("UIHandler", canvas).AddComponent<UIHandler>();
		// Only the main menu panel starts active; the other panels and all seven back buttons
		// start hidden.
		ui.mainMenuPanel = Obj("MainMenuPanel", canvas);
		ui.missionSelectionPanel = Obj("MissionSelectionPanel", canvas, false);
		ui.vehicleSelectionPanel = Obj("VehicleSelectionPanel", canvas, false);
		ui.missileScreenUI = Obj("MissileScreen", canvas, false);
		ui.backExitBtn = Button("BackExitButton", canvas, false);
		ui.backMissionSelectionBtn = Button("BackMissionSelectionButton", canvas, false);
		ui.backSpin = Button("BackSpinButton", canvas, false);
		ui.backVehicleScreenBtn = Button("BackVehicleButton", canvas, false);
		ui.backMissileScreenBtn = Button("BackMissileButton", canvas, false);
		ui.backInapp = Button("BackStoreButton", canvas, false);
		ui.backMoreGame = Button("BackMoreGameButton", canvas, false);

		// One store panel is shared: the menu's StoreUI and the top bar's storeUI are the same
		// object.
		GameObject store = Obj("StorePanel", canvas, false);
		var menu = Obj("MainMenu", canvas).AddComponent<MainMenuUiController>();
		menu.ExitUI = Obj("ExitPanel", canvas, false);
		var quit = menu.ExitUI.AddComponent<QuitGame_Manager>();
		// The three quit buttons sit inside the hidden exit panel, so they are clickable only
		// after it is shown, and their clicks walk up to QuitGame_Manager.
		quit.Games = new[] { Button("QuitGame1", menu.ExitUI), Button("QuitGame2", menu.ExitUI), Button("QuitGame3", menu.ExitUI) };
		menu.SettingsUI = Obj("SettingsPanel", canvas, false);
		menu.StoreUI = store;
		menu.popUp = PopUp();
		menu.SpinUI = Obj("SpinPanel", canvas, false);
		menu.freeCashUI = FreeCash();
		menu.exitBtn = Button("ExitButton", canvas);
		menu.backBtn = Button("BackButton", canvas, false);
		menu.loadingUI = Obj("LoadingPanel", canvas, false);
		menu.progressSlider = Obj("ProgressBar", menu.loadingUI).AddComponent<Scrollbar>();

		var top = Obj("TopBar", canvas).AddComponent<TopBarUI>();
		top.storeUI = store;
		// The top bar's back button is the same object as the UI handler's store back button.
		top.backBtn = ui.backInapp;
		// Find works here only because MenuCamera was created active earlier in this method; with
		// the order swapped, cam would be null.
		top.cam = GameObject.Find("MenuCamera");
		// The cash label is a child of the top bar, which keeps the label's GameObject rather than
		// the Text.
		top.totalCash_txt = Label("Cash", top.gameObject).gameObject;
		top.popUp = menu.popUp;
		top.MoreGamesPanel = Obj("MoreGamesPanel", canvas, false);

		GameObject splash = Obj("Splash", canvas);
		splash.AddComponent<LoadingGame_Manager>();
		// A click on PlayButton whose method is not on the button is looked up next on the Splash
		// object's LoadingGame_Manager.
		Button("PlayButton", splash);

		var daily = Obj("DailyInApp", canvas).AddComponent<CheckDailyInapp>();
		// The daily panel is built hidden, and the top bar's dailybonus points at this same panel.
		daily.DailyInapp = DailyPanel(canvas);
		daily.InApp_Popup = Obj("InAppPopup", daily.DailyInapp);
		Button("BuyButton", daily.InApp_Popup);
		// The purchase popup is active and the daily popup hidden, but both stay unreachable while
		// their parent panel is hidden.
		daily.daily_Popup = Obj("DailyPopup", daily.DailyInapp, false);
		top.dailybonus = daily.DailyInapp;

		GameObject moreGames = Obj("MoreGamesPrefab");
		var group = moreGames.AddComponent<CanvasGroup>();
		// The group is transparent, blocks no raycasts and is not interactable, yet the object
		// stays active and can still be found by name.
		group.alpha = 0;
		group.blocksRaycasts = group.interactable = false;
		moreGames.AddComponent<MoreGameSingleton>();
		Button("MoreGameButton", canvas).AddComponent<MoreGameButton>();
	}

	static GameObject FreeCash()
	{
		GameObject root = UnityPlayer.Prefab("FreeCashPanel");
		root.AddComponent<Animator>();
		var free = root.AddComponent<FreeCashPanel>();
		// The timer text is a label on the collect button.
		free.FreeCashTimeTxt = Label("FreeCashTime", Button("CollectButton", root));
		var panels = new List<FreeCashPanel.PanelSystem>();
		foreach (string name in new[] { "MainPanel", "TapjoyPanel", "VideoCashPanel", "TimerRewardPanel_timer_running", "TimerRewardPanel_No_Timer" })
		{
			// Only MainPanel starts active; the other four panels start hidden, and each gets a
			// Title label and a msgSpeed of 0.05.
			GameObject panel = Obj(name, root, name == "MainPanel");
			panels.Add(new FreeCashPanel.PanelSystem { panel = panel, TitleMsg = Label("Title", panel), msgSpeed = 0.05f });
		}
		free.Panels = panels.ToArray();
		// This picks the second entry by index, so reordering the names above changes which panel
		// is used.
		free.TapJoyPanel = panels[1].panel;
		return root;
	}

	static GameObject DailyPanel(GameObject canvas)
	{
		GameObject panel = Obj("DailyPanel", canvas, false);
		var daily = panel.AddComponent<DailyInAppUiController>();
		int[] amounts = { 500, 750, 1000, 1500, 2000, 3000, 5000 };
		for (int i = 0; i < 7; i++)
		{
			// Days are numbered from 1: i = 0 builds Day1, paired with 500, and i = 6 builds Day7,
			// paired with 5000. RewardImages and RewardAmount grow in step, so entries at the same
			// index belong to the same day, and the loop bound must match the seven amounts.
			GameObject day = Button("Day" + (i + 1), panel);
			Obj("Collected", day, false);
			Label("Amount", day);
			daily.RewardImages.Add(day.GetComponent<Button>());
			daily.RewardAmount.Add(amounts[i]);
		}
		daily.CoinsEffect = UnityPlayer.Prefab("CoinsEffect");
		daily.CoinSound = Clip("Coins");
		daily.Price = Label("Price", panel);
		return panel;
	}

	// ---- MissionSelection ----

	static void MissionSelection()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		var levels = Obj("LevelUI", canvas).AddComponent<LevelUIController>();
		levels.stagesArray = new GameObject[4];
		// Stage1 to Stage4 are buttons, but stagesArray holds each stage's Lock child, not the
		// button; index i is Stage i + 1. All locks start active.
		for (int i = 0; i < 4; i++) levels.stagesArray[i] = Obj("Lock" + (i + 1), Button("Stage" + (i + 1), levels.gameObject));
		levels.loadingPanel = Obj("LoadingPanel", canvas, false);
		levels.StoreUI = Obj("StorePanel", canvas, false);
		// Clicks on this button walk up to the LevelUIController on its parent.
		Button("BackButton", levels.gameObject);
	}

	// ---- GamePlayScene ----

	static void GamePlay()
	{
		Common();
		GameObject hud = Obj("HUD");
		GameObject carCamera = Obj("CarCamera");
		carCamera.AddComponent<Camera>();
		carCamera.AddComponent<MotionBlur>().enabled = false;
		var rccCamera = carCamera.AddComponent<RCCCarCamera>();
		var fighterCamera = Obj("FighterCamera").AddComponent<Camera>();
		var map = Obj("MiniMap", hud).AddComponent<MapCanvasController>();
		GameObject sceneController = Obj("GameSceneController");
		sceneController.AddComponent<GameSceneController>();

		var ui = Obj("UIManager", hud).AddComponent<UIManager>();
		ui.PlayerList = new[] { PlayerCar() };
		ui.rccCarCamera = rccCamera;
		// The labels start as "0/0" and "0", so screen shows values before game code writes any.
		ui.TargetStatus_lbl = Label("TargetStatus", hud, "0/0");
		ui.timer_lbl = Label("Timer", hud);
		ui.cashCollect_lbl = Label("CashCollected", hud, "0");
		ui.pausePanel = Obj("PausePanel", hud, false);
		// The pause panel starts hidden, so its three buttons are clickable only once it is shown,
		// and their lookups walk up to BaseUI.
		ui.pausePanel.AddComponent<BaseUI>();
		foreach (string b in new[] { "ResumeButton", "ReplayButton", "HomeButton" }) Button(b, ui.pausePanel);
		// Both end screens come from EndPanel and each has its own HomeButton, as the pause panel
		// does. Several objects therefore share that name, and Find picks among whichever of them
		// are active.
		ui.LevelComppleteUI_Prefab = EndPanel("LevelCompletePanel", "NextButton");
		ui.GameOverUI_Prefab = EndPanel("GameOverPanel", "ReplayButton");
		ui.UIParent = hud;
		ui.MoneyPackTxt = UnityPlayer.Prefab("MoneyText");
		ui.MoneyPackTxt.AddComponent<Text>();
		ui.PlayerHealthBar_Car = Bar("CarHealthBar", hud);
		ui.Timer_Bar = Bar("TimerBar", hud);
		ui.missileCount_txt = Label("MissileCount", Button("MissileButton", hud));
		Button("FireButton", hud);
		Button("PauseButton", hud);
		Button("RefreshButton", hud);
		Button("ControlSwitchButton", hud);
		ui.EndMessage = Obj("EndMessage", hud);
		ui.EndingMsg_txt = Label("EndingMsg", ui.EndMessage);
		ui.EndingMsg_Title_txt = Label("EndingTitle", ui.EndMessage);
		GameObject loading = Obj("LoadingScene", hud);
		var loader = loading.AddComponent<LaodingScene>();
		// The loading screen starts hidden and holds the Scrollbar whose size LaodingScene sets
		// from the load progress.
		loader.LoadingScreen = Obj("LoadingScreen", loading, false);
		loader.progressBar = Obj("LoadingBar", loader.LoadingScreen).AddComponent<Scrollbar>();
		ui.LoadingSceneObj = loading;
		ui.skyboxes = new[] { Art("DaySky"), Art("SunsetSky"), Art("NightSky") };
		ui.TutorialSteps = new GameObject[7];
		// Steps are numbered from 0 (TutorialStep0 to TutorialStep6), and each is hidden with its
		// own ContinueButton. A ContinueButton can be found only while its step is active.
		for (int i = 0; i < 7; i++)
		{
			ui.TutorialSteps[i] = Obj("TutorialStep" + i, hud, false);
			Label("Hint", ui.TutorialSteps[i], "Tutorial " + i);
			Button("ContinueButton", ui.TutorialSteps[i]);
		}
		// The same button later becomes PlayerInputCtrl's CarPickButton.
		ui.CarPickerObj = Button("CarPickButton", hud);

		var input = Obj("PlayerInput", hud).AddComponent<PlayerInputCtrl>();
		input.walkThreshold = 0.1f;
		input.runThreshold = 0.7f;
		input.walkSpeed = 2;
		input.walkSpeedCombat = 1.5f;
		input.runSpeed = 5;
		input.runSpeedCombat = 4;
		input.MyPlayerObj = FighterPlayer();
		input.MiniMap = map;
		// This is the only ETCJoystick in any scene, so Program's stick command finds a joystick
		// only in GamePlayScene.
		input.JoyStick = Obj("Joystick", hud).AddComponent<ETCJoystick>();
		input.VehiclcCameraCTRL = rccCamera;
		input.FighterCamera = fighterCamera;
		// This fetches the GameSceneController added above rather than creating a new one.
		input.GameController = sceneController.GetComponent<GameSceneController>();
		input.CarPickButton = ui.CarPickerObj;
		input.AllUI = Obj("ControlsUI", hud);
		// Both control sets start hidden under ControlsUI: seven fighter buttons here and one
		// leave-car button in VehicleUI.
		input.FighterUI = Obj("FighterUI", input.AllUI, false);
		foreach (string b in new[] { "ShootButton", "PunchButton", "KickButton", "EvadeButton", "SwitchWeaponButton", "ModeButton", "EnterCarButton" }) Button(b, input.FighterUI);
		input.VehicleUI = Obj("VehicleUI", input.AllUI, false);
		Button("LeaveCarButton", input.VehicleUI);
		GameObject wait = Obj("PleaseWait", hud);
		input.CGPleasewait = wait.AddComponent<CanvasGroup>();
		// The overlay is transparent but active, so its WaitText still appears in screen output.
		input.CGPleasewait.alpha = 0;
		Label("WaitText", wait, "Please wait...");
		input.Modes = new[] { Obj("MeleeMode", input.FighterUI), Obj("CombatMode", input.FighterUI, false) };

		// One enemy car and one gangster are built once and passed to every level, the tutorial
		// included.
		GameObject car = EnemyCar(), gangster = Gangster();
		var missions = Obj("MissionHandler").AddComponent<MissionHandler>();
		missions.Missions = new Mission[2];
		for (int m = 0; m < 2; m++)
		{
			GameObject missionGame = Obj("Mission" + (m + 1), null, false);
			var levels = new Level[2];
			// Level objects are named Mission1Level1 through Mission2Level2. Each level also gets
			// a hidden LevelActive and an active LevelDeactive under the hidden mission root, so
			// both levels of a mission have children with those same names.
			for (int l = 0; l < 2; l++)
				levels[l] = new Level { Name = "Level " + (l + 1), LevelGame = LevelGame("Mission" + (m + 1) + "Level" + (l + 1), missionGame, car, gangster, false),
					ActiveObjects = Obj("LevelActive", missionGame, false), DeactiveObjects = Obj("LevelDeactive", missionGame) };
			// The mission's own Active and Deactive objects are created at the root, and both
			// start active.
			missions.Missions[m] = new Mission { Name = "Mission " + (m + 1), MissionGame = missionGame, Levels = levels,
				ActiveObjects = Obj("Mission" + (m + 1) + "Active"), DeactiveObjects = Obj("Mission" + (m + 1) + "Deactive") };
		}
		missions.Tutorial = true;
		// The tutorial level has no parent and is still hidden; passing true gives it no enemy car
		// and a LevelTime of 300.
		missions.TutorialLevel = LevelGame("TutorialLevel", null, car, gangster, true);
	}

	static GameObject EndPanel(string name, string button)
	{
		// The panel gets BaseUI, and clicks on its two buttons walk up to that script.
		GameObject panel = UnityPlayer.Prefab(name);
		panel.AddComponent<BaseUI>();
		Button(button, panel);
		Button("HomeButton", panel);
		return panel;
	}

	// A level on the ground at height 0, with a start, an end point and, but for the tutorial's gangsters-only
	// level, one enemy car path.
	static GameObject LevelGame(string name, GameObject parent, GameObject enemyCar, GameObject gangster, bool tutorial)
	{
		GameObject go = Obj(name, parent, false);
		go.AddComponent<NavMeshAgent>();
		var level = go.AddComponent<LevelProperties>();
		level.PlayerVehicle = new LevelProperties.PlayerSetting { Name = "PlayerCar" };
		level.Fighter_Enemy_Prefab = gangster;
		// The tutorial level gets 300 and every other level 120.
		level.LevelTime = tutorial ? 300 : 120;
		// The array starts empty, so the tutorial level has zero enemy vehicles rather than null.
		level.VehicleEnemies = new LevelProperties.EnemyVehicles[0];
		if (!tutorial)
		{
			level.Vehicle_Enemy_Prefab = enemyCar;
			GameObject path = Obj("EnemyPath", go);
			var waypoints = path.AddComponent<RCCAIWaypointsContainer>();
			// The waypoints are the corners of a 60 by 60 square centred on the origin, in the
			// order (30,0,30), (30,0,-30), (-30,0,-30), (-30,0,30).
			foreach (Vector3 p in new[] { new Vector3(30, 0, 30), new Vector3(30, 0, -30), new Vector3(-30, 0, -30), new Vector3(-30, 0, 30) })
				waypoints.waypoints.Add(Obj("Waypoint", path, p).transform);
			level.totalEnemyVehicle = 1;
			// spwaningIndex 1 and waypoints[1] agree: initialposition is the second corner, (30,
			// 0, -30). On the enemy car, setBehaviour("EnemyWithGun") would show only its Gun.
			level.VehicleEnemies = new[] { new LevelProperties.EnemyVehicles { Name = "EnemyCar", EnemyVehicleType = LevelProperties.EnemyVehicles.EnemyType.EnemyWithGun, spwaningIndex = 1, path = waypoints, initialposition = waypoints.waypoints[1] } };
		}
		// The total of 2 is the sum of the two entries' Count of 1.
		level.totalFighters = 2;
		level.FighterEnemies = new[] {
			new LevelProperties.EnemyFighters { Name = "BatGangster", EnemyFighterType = LevelProperties.EnemyFighters.EnemyType.Bat, Count = 1 },
			new LevelProperties.EnemyFighters { Name = "PistolGangster", EnemyFighterType = LevelProperties.EnemyFighters.EnemyType.Pistol, Count = 1 } };
		// The player starts 10 units back on z, and the fighter spawn is 2 units to the side at
		// (2, 0, -10).
		level.playerStartPosition = Obj("PlayerStart", go, new Vector3(0, 0, -10)).transform;
		level.StartingControls = LevelProperties.MyTypeOfPlayer.Vehicle;
		level.spawnPointForPlayerFighter = Obj("FighterSpawn", go, new Vector3(2, 0, -10)).transform;
		level.Endpoint = Obj("EndPoint", go, false);
		level.spawnRadius = 20;
		return go;
	}

	static GameObject PlayerCar()
	{
		GameObject car = UnityPlayer.Prefab("PlayerCarPrefab");
		// VehiclePlayer is one of the three tags MoneyPack accepts, so the car's solid sphere
		// collider can pick up cash.
		car.tag = "VehiclePlayer";
		var controller = car.AddComponent<RCCCarControllerV2>();
		// The driving controller starts disabled, and CarControlSettings receives a reference to
		// it below.
		controller.enabled = false;
		Sphere<SphereCollider>(car, 1.5f, false);
		var gun = Obj("Gun", car, new Vector3(0, 1, 2)).AddComponent<WeaponLauncher>();
		gun.fireInterval = 0.1f;
		// The missile launcher shares the gun's position but has isFireMissile set, a fireInterval
		// of 1 against the gun's 0.1, and damage 150.
		var missile = Obj("MissileLauncher", car, new Vector3(0, 1, 2)).AddComponent<WeaponLauncher>();
		missile.isFireMissile = true;
		missile.fireInterval = 1f;
		missile.damage = 150;
		// The order is the gun first and the missile launcher second.
		car.AddComponent<PlayerController>().weaponLauncher = new[] { gun, missile };
		Obj("PlayerVehicleSpawnPoint", car, new Vector3(-2.5f, 0, 0)).AddComponent<PlayerVehicleSpawnPoint>();
		GameObject picker = Obj("CarControlPicker", car);
		// ButtonsControl and TiltControl have the picker as parent, so their clicks look up
		// methods on CarControlSettings.
		picker.AddComponent<CarControlSettings>().carControllerObj = controller;
		Button("ButtonsControl", picker);
		Button("TiltControl", picker);
		return car;
	}

	static GameObject EnemyCar()
	{
		GameObject car = UnityPlayer.Prefab("EnemyCarPrefab");
		car.AddComponent<RCCAICarController>().speed = 8;
		var enemy = car.AddComponent<EnemyController>();
		// All four weapon objects start hidden, and setBehaviour later shows the one matching its
		// string; "EnemyWithCar" shows none.
		enemy.GunObj = Obj("Gun", car, false);
		enemy.MissileObj = Obj("Missile", car, false);
		enemy.GrenadeObj = Obj("Grenade", car, false);
		enemy.MineObj = Obj("Mine", car, false);
		return car;
	}

	static GunCS Gun(GameObject owner)
	{
		var gun = Obj("Gun", owner, new Vector3(0, 1, 0.5f)).AddComponent<GunCS>();
		// The order matters: 0 is Bat, 1 Pistol and 2 Rifle. SelectWeapon(1) shows only the
		// pistol, and the bat hit colliders attach to Weapons[0].
		gun.Weapons = new[] { Obj("Bat", gun.gameObject, false), Obj("Pistol", gun.gameObject, false), Obj("Rifle", gun.gameObject, false) };
		return gun;
	}

	static GameObject HealthBar(GameObject owner)
	{
		// The owner is returned so the call can wrap Prefab. MainCamera is not set here, so
		// LateUpdate leaves the bar unturned until changeMainCamera supplies one.
		var locator = owner.AddComponent<EnemyLocator>();
		// The bar sits 2.2 units above the owner on its own canvas object.
		locator.HealthBar = Bar("HealthBar", Obj("HealthBarCanvas", owner, new Vector3(0, 2.2f, 0)));
		return owner;
	}

	static GameObject FighterPlayer()
	{
		GameObject fighter = HealthBar(UnityPlayer.Prefab("FighterPlayerPrefab"));
		fighter.AddComponent<Animator>();
		var player = fighter.AddComponent<PlayerCtrl>();
		player.gun = Gun(fighter);
		// The hands are 0.4 units out at height 1.2 and the feet at 0.3, each a trigger of radius
		// 0.2.
		player.RightHandCollider = Sphere<SphereCollider>(Obj("RightHand", fighter, new Vector3(0.4f, 1.2f, 0.4f)), 0.2f, true);
		player.LeftHandCollider = Sphere<SphereCollider>(Obj("LeftHand", fighter, new Vector3(-0.4f, 1.2f, 0.4f)), 0.2f, true);
		player.RightFootCollider = Sphere<SphereCollider>(Obj("RightFoot", fighter, new Vector3(0.2f, 0.3f, 0.4f)), 0.2f, true);
		player.LeftFootCollider = Sphere<SphereCollider>(Obj("LeftFoot", fighter, new Vector3(-0.2f, 0.3f, 0.4f)), 0.2f, true);
		player.BatCollider = Sphere<CapsuleCollider>(Obj("BatHit", player.gun.Weapons[0], new Vector3(0, 0, 0.8f)), 0.3f, true);
		// The solid hitbox has the Player tag, which MoneyPack accepts. A gangster's GunCS that
		// hits it reaches PlayerCtrl on the root through GetComponentInParent.
		Sphere<CapsuleCollider>(Obj("Hitbox", fighter, new Vector3(0, 1, 0)), 0.6f, false).tag = "Player";
		Obj("CameraLookAt", fighter, new Vector3(0, 1, 0)).tag = "CameraLookAt";
		return fighter;
	}

	static GameObject Gangster()
	{
		GameObject root = HealthBar(UnityPlayer.Prefab("GangsterPrefab"));
		var agent = root.AddComponent<NavMeshAgent>();
		// The Gangster script and the Enemy tag sit on Body, one unit up, while the NavMeshAgent
		// and health bar stay on the root.
		GameObject body = Obj("Body", root, new Vector3(0, 1, 0));
		body.tag = "Enemy";
		var g = body.AddComponent<Gangster>();
		g.Anim = body.AddComponent<Animator>();
		g.Agent = agent;
		g.totalHealth = 100;
		g.MainBody = Obj("Mesh", body).transform;
		g.Gun = Gun(g.MainBody.gameObject);
		g.Skin = g.MainBody.gameObject.AddComponent<SkinnedMeshRenderer>();
		g.Skin.sharedMaterials = new[] { Art("Face"), Art("Hair"), Art("Uniform") };
		g.Faces = new[] { Art("FaceA"), Art("FaceB") };
		g.Uniforms = new[] { Art("UniformRed"), Art("UniformBlue") };
		// Positions are relative to Body at height 1, so hands at 0.2 and feet at -0.7 end up 1.2
		// and 0.3 above the root, the same heights as the player's.
		g.RightHandCollider = Sphere<SphereCollider>(Obj("RightHand", body, new Vector3(0.4f, 0.2f, 0.4f)), 0.2f, true);
		g.LeftHandCollider = Sphere<SphereCollider>(Obj("LeftHand", body, new Vector3(-0.4f, 0.2f, 0.4f)), 0.2f, true);
		g.RightFootCollider = Sphere<SphereCollider>(Obj("RightFoot", body, new Vector3(0.2f, -0.7f, 0.4f)), 0.2f, true);
		g.LeftFootCollider = Sphere<SphereCollider>(Obj("LeftFoot", body, new Vector3(-0.2f, -0.7f, 0.4f)), 0.2f, true);
		g.BatCollider = Sphere<CapsuleCollider>(Obj("BatHit", g.Gun.Weapons[0], new Vector3(0, 0, 0.8f)), 0.3f, true);
		Sphere<CapsuleCollider>(body, 1f, true);
		GameObject cash = UnityPlayer.Prefab("CashPack");
		// The money trigger is a child of the cash pack, and MoneyPack destroys transform.root,
		// which removes the whole pack when the pack is at the root.
		GameObject stack = Obj("MoneyStack", cash, new Vector3(0, 0.5f, 0));
		stack.AddComponent<MoneyPack>();
		Sphere<SphereCollider>(stack, 1f, true);
		g.MoneyPack = cash;
		return root;
	}
}
