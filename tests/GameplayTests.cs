/*
 * Drives GamePlayScene through the statically imported TestGame helpers and checks what the scene
 * shows, logs and stores: tutorial gating, level setup, the timer and end screens, car and fighter
 * combat, gangster behaviour, the pause menu and control switching. Each test opens the scene with
 * Play or Start, sometimes seeding PlayerPrefs through the callback Play hands to Start. It then
 * acts through clicks, keys, joystick touches or direct calls, and lets time pass with Wait before
 * asserting. Several tests reload mid-way, so PlayerPrefs, GameController selections and a seeded
 * Random carry into the next part.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static TestGame;

/// <summary>
/// Each test opens its own scene before acting, and where an earlier part's log output could
/// mislead an assertion it calls ClearLog first.
/// </summary>
public class GameplayTests
{
	// A normal mission (the tutorial done): mission 1, level 1, in the car.
	static void Play(System.Action prefs = null) { Start("GamePlayScene", () => { PlayerPrefs.SetString("MyTutorial", "Done"); if (prefs != null) prefs(); }); }
	/// <summary>
	/// Unlike Play, this sets no prefs, so whatever PlayerPrefs and GameController.Instance already
	/// hold decides what the reloaded scene shows; the 0.1 s wait lets the new scene start before
	/// the next assertion.
	/// </summary>
	static void Reload() { Application.LoadLevel("GamePlayScene"); Wait(0.1f); }
	/// <summary>
	/// Accepts either log phrase, so a test passes whichever ad kind appears; callers clear the log
	/// first so an ad from an earlier step is not counted.
	/// </summary>
	static bool Ad { get { return Log.Contains("interstitial shown") || Log.Contains("video shown"); } }
	/// <summary>
	/// Reads the EnemyLocator health bar on the component or a parent, as a fraction of full
	/// health: two hits of 25 leave 0.5.
	/// </summary>
	static float Bar(Component c) { return c.GetComponentInParent<EnemyLocator>().HealthBar.fillAmount; }
	/// <summary>
	/// Finds live gangsters only, so one destroyed after death drops out of the count.
	/// </summary>
	static Gangster[] Gangsters { get { return Object.FindObjectsOfType<Gangster>(); } }
	/// <summary>
	/// FindObjectsOfType skips inactive objects, so this counts active objects with exactly this
	/// name; with the "(Clone)" names it proves a panel was instantiated once and not twice.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }

	// One of the level's fighters, put where the test needs it and started as the spawner starts it.
	static Gangster Enemy(string type, Vector3 at)
	{
		// Needs a LevelProperties in the scene, so it works only while a level is active; the
		// clone is placed at the given point with no rotation.
		var go = (GameObject)Object.Instantiate(Find<LevelProperties>().Fighter_Enemy_Prefab, at, Quaternion.identity);
		Gangster g = go.GetComponentInChildren<Gangster>();
		// The type string chooses the role; the tests use "Normal", "Pistol" and "Bat".
		g.setBehaviour(type);
		return g;
	}

	[Fact]
	public void FirstRunStartsTutorialAndFreezesOtherwiseOnlySelectedMissionLevel()
	{
		// No prefs callback here, so the tutorial is still pending and the tutorial level comes up
		// instead of mission 1.
		Start("GamePlayScene");
		Assert.True(Shown("TutorialStep0"));
		Assert.True(Shown("TutorialLevel"));
		Assert.False(Shown("Mission1"));
		// Time still runs at 0.4 s and is frozen by 0.5 s, so the tutorial pauses the game within
		// that window.
		Wait(0.4f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Reload(); // played again while the tutorial is still pending
		Assert.True(Shown("TutorialLevel"));
		Assert.True(Shown("TutorialStep0"));

		// Play marks the tutorial done; the selection set next is read by the reloaded scene.
		Play();
		GameController.Instance.SelectedMission = 2;
		GameController.Instance.SelectedLevel = 2;
		Reload();
		Assert.True(Shown("Mission2Level2"));
		Assert.True(Shown("LevelActive"));
		// Each name is passed as the assertion message, so a failure shows which object was
		// wrongly active.
		foreach (string off in new[] { "TutorialLevel", "TutorialStep0", "Mission1", "Mission1Active", "Mission1Deactive", "Mission2Level1", "LevelDeactive" })
			Assert.False(Shown(off), off);
	}

	[Fact]
	public void LevelStartConnectsCarWithSavedSchemeSetsTimerAndEndPointAndEnemyCarDrivesItsPath()
	{
		// Saving 0 selects the buttons scheme before the scene reads it.
		Play(() => PlayerPrefs.SetInt("WhichCarControlSelect", 0));
		Assert.Equal("00h 01m 59s", Label("Timer"));
		Assert.True(Shown("EndPoint"));
		Assert.False(Shown("CarPickButton"));
		Assert.True(Shown("VehicleUI"));
		Assert.False(Shown("FighterUI"));
		GameObject car = GameObject.Find("PlayerCar"), enemy = GameObject.Find("EnemyCar");
		// The car starts at the level's spawn point, and the minimap sits over it.
		Assert.Equal(new Vector3(0, 0, -10), car.transform.position);
		Assert.Same(car.transform, Find<RCCCarCamera>().playerCar);
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("MiniMap").transform.position);
		Assert.Equal("EnemyWithGun", enemy.GetComponent<EnemyController>().behaviourType);
		Assert.True(enemy.GetComponent<EnemyController>().GunObj.activeSelf);
		Assert.False(enemy.GetComponent<EnemyController>().MissileObj.activeSelf);
		Assert.Equal(new Vector3(30, 0, -30), enemy.transform.position);
		Wait(2);
		// 16 units covered in 2 s from x 30 to x 14, within 0.01, so the car neither stops short
		// nor overshoots.
		Assert.InRange(Vector3.Distance(new Vector3(14, 0, -30), enemy.transform.position), 0, 0.01f); // to the next waypoint at 8 a second
		var rcc = car.GetComponent<RCCCarControllerV2>();
		Assert.True(rcc.enabled);
		Assert.False(rcc.useAccelerometerForSteer); // the saved buttons scheme
		Assert.Equal(0.01f, rcc.gyroTiltMultiplier);

		GameController.Instance.SelectedMission = 3; // no level starts by itself
		Reload();
		Mission mission = Find<MissionHandler>().Missions[0]; // a level that starts on foot
		// StartingControls is changed before the level objects are activated, so the level's start
		// reads Fighter.
		mission.Levels[0].LevelGame.GetComponent<LevelProperties>().StartingControls = LevelProperties.MyTypeOfPlayer.Fighter;
		mission.MissionGame.SetActive(true);
		mission.Levels[0].LevelGame.SetActive(true);
		Wait(0.5f);
		Assert.Equal(new Vector3(2, 0, -10), Find<PlayerCtrl>().transform.position); // at the level's fighter spawn point
		Assert.True(Shown("FighterUI"));
		Assert.False(Shown("PlayerCar") || Shown("CarPickButton"));
	}

	[Fact]
	public void SpawnedFightersAreNamedArmedOnGroundAimAtCarOrAlertedAtFighterInTutorial()
	{
		// A fixed seed keeps the random picks repeatable, so the names looked up below exist in
		// every run.
		Random.InitState(7);
		Play();
		Find<LevelProperties>().spawnFightersNow();
		Wait(3.5f);
		Gangster bat = GameObject.Find("BatGangster").GetComponentInChildren<Gangster>();
		Gangster pistol = GameObject.Find("PistolGangster").GetComponentInChildren<Gangster>();
		// Weapon slot 0 is the bat and slot 1 the pistol, as the weapon switching tests show.
		Assert.True(bat.Gun.Weapons[0].activeSelf);
		Assert.True(pistol.Gun.Weapons[1].activeSelf);
		Assert.False(pistol.Gun.Weapons[0].activeSelf);
		foreach (Gangster g in new[] { bat, pistol })
		{
			Assert.False(g.Alerted);
			Assert.Equal("PlayerCar", g.CurrTargetObj.name);
		}
		// Each call spawns another pair, so two calls leave four gangsters.
		Find<LevelProperties>().spawnFightersNow(); // the scene's event fires again
		Wait(1);
		Assert.Equal(4, Gangsters.Length);

		// With the tutorial pending, spawned fighters come alerted at once instead of waiting to
		// be disturbed.
		Start("GamePlayScene");
		Click("UIManager", "continueTutorial");
		var level = Find<LevelProperties>();
		level.spawnFightersNow();
		Wait(0.2f);
		Assert.Equal(2, Gangsters.Length);
		foreach (Gangster g in Gangsters)
		{
			Vector3 at = g.transform.root.position;
			// Spawn height is 0 and the distance from the origin is at most 20.
			Assert.Equal(0f, at.y); // on the ground, within the spawn radius
			Assert.InRange(at.magnitude, 0, 20);
			Assert.True(g.Alerted);
			Assert.Same(Find<PlayerInputCtrl>().FighterCamera, g.GetComponentInParent<EnemyLocator>().MainCamera);
		}
		// Once the fighter exists, the alerted gangsters retarget to the object tagged
		// CameraLookAt.
		Find<PlayerInputCtrl>().StartFighter(level.spawnPointForPlayerFighter);
		Wait(3.5f);
		foreach (Gangster g in Gangsters) Assert.Equal("CameraLookAt", g.CurrTargetObj.tag);
	}

	[Fact]
	public void TimerCountsDownThenEndsGameOnceAndGameCompletedShowsPanelAndStopsTimer()
	{
		Play();
		Assert.Equal("00h 01m 59s", Label("Timer"));
		// After 60 s one minute is gone and the bar shows about half the level's time left,
		// checked to two decimals.
		Wait(60);
		Assert.Equal("00h 00m 59s", Label("Timer"));
		Assert.Equal(0.5f, Find<UIManager>().Timer_Bar.fillAmount, 2);
		ClearLog();
		Wait(60);
		// At zero the loss message and the rate panel come up at once, the fade starts after about
		// 2 s, and the game-over panel follows, created once, with an ad.
		Assert.Equal("00h 00m 00s", Label("Timer"));
		Assert.Equal(0f, Find<UIManager>().Timer_Bar.fillAmount);
		Assert.Equal("Sorry! Get back to mission soon!", Label("EndingMsg"));
		Assert.True(Shown("RateUsPanel"));
		Wait(2.1f);
		Assert.True(Find<Fading>().enabled);
		Assert.False(Shown("GameOverPanel(Clone)"));
		Wait(3);
		Assert.Equal(1, Count("GameOverPanel(Clone)"));
		Assert.True(Ad);

		Start("GamePlayScene"); // the tutorial level
		Click("UIManager", "continueTutorial");
		ClearLog();
		Click("UIManager", "GameCompleted"); // reaching the end point, the scene's event
		Wait(3);
		// After 3 s the tutorial timer still reads 4 minutes 59, so completing the level stopped
		// it.
		Assert.Equal("00h 04m 59s", Label("Timer"));
		Assert.True(Shown("LevelCompletePanel(Clone)"));
		Assert.True(Shown("RateUsPanel"));
		Assert.True(Ad);
		Click("LevelCompletePanel(Clone)", "Home");
		Wait(0.1f);
		Assert.True(Shown("MissionSelectionPanel")); // the menu opens mission selection
		Assert.False(Shown("MainMenuPanel"));
		Reload(); // and the tutorial is over
		// The logged indexes are zero-based, and the reload now gives mission 1, level 1 because
		// finishing the tutorial recorded it as done.
		Assert.Contains("Mission NO : 0 Level NO: 0", Log);
		Assert.True(Shown("Mission1Level1"));
		Assert.False(Shown("TutorialLevel"));
	}

	[Fact]
	public void CarGunAndMissileHitTheEnemyAheadThenKillTallyAndCashPickup()
	{
		Play();
		Wait(2); // the car's launchers are found
		Gangster g = Enemy("Normal", Vector3.zero); // straight ahead of the car
		Click("UIManager", "FireBtn", "True");
		Wait(0.5f);
		Click("UIManager", "FireBtn", "False");
		Wait(0.5f);
		Assert.Equal(0.5f, Bar(g), 3); // two shots of 25, 0.22 s apart
		// Holding F fires like holding the button: one more 25 hit takes the bar from 0.5 to 0.25.
		UnityPlayer.SetKeys(KeyCode.F); // F held down
		Wait(0.3f);
		UnityPlayer.SetKeys();
		Wait(0.5f);
		Assert.Equal(0.25f, Bar(g), 3);
		// G fires a missile that finishes the target, lowering the missile count and counting one
		// of three targets.
		Key(KeyCode.G);
		Assert.Equal("2", Label("MissileCount"));
		Assert.Equal("1/3", Label("TargetStatus"));
		MoneyPack cash = Find<MoneyPack>();
		int value = cash.SpecificCarCash;
		// Moving the car onto the dropped pack collects it.
		GameObject.Find("PlayerCar").transform.position = cash.transform.root.position; // driven over the drop
		Wait(0.1f);
		// The wallet equals the pack's value exactly, so it started this run empty.
		Assert.Equal(value, Wallet);
		Assert.Equal(value.ToString(), Label("CashCollected"));
		Assert.Equal("+" + value, Label("MoneyText(Clone)"));
		Assert.Null(Find<MoneyPack>());
		// Each call adds one kill: at 2/3 nothing ends, and at 3/3 the success message is set.
		Find<UIManager>().UITargetStatus(1); // the other kills
		Assert.False(Shown("EndMessage"));
		Find<UIManager>().UITargetStatus(1);
		Assert.Equal("3/3", Label("TargetStatus"));
		Assert.Equal("Great! You have eleminated the robbers .", Label("EndingMsg"));
	}

	[Fact]
	public void ControlSwitchPickerRefreshPauseTutorialContinueLoadingAndSkybox()
	{
		Play();
		Wait(2);
		GameObject car = GameObject.Find("PlayerCar");
		var rcc = car.GetComponent<RCCCarControllerV2>();
		Assert.True(rcc.useAccelerometerForSteer); // tilt when nothing is saved
		// Each click flips between buttons (0) and tilt (1) and saves the choice at once.
		Click("UIManager", "ControlSwitchingBtnClicked");
		Assert.False(rcc.useAccelerometerForSteer);
		Assert.Equal(0, PlayerPrefs.GetInt("WhichCarControlSelect"));
		Click("UIManager", "ControlSwitchingBtnClicked");
		Assert.True(rcc.useAccelerometerForSteer);
		Assert.Equal(1, PlayerPrefs.GetInt("WhichCarControlSelect"));
		// Choosing buttons on the picker saves 0 and hides the picker.
		Click("CarControlPicker", "ButtonsControl");
		Assert.False(rcc.useAccelerometerForSteer);
		Assert.Equal(0, PlayerPrefs.GetInt("WhichCarControlSelect"));
		Assert.False(Shown("CarControlPicker"));

		// Refresh clears pitch and roll but keeps the 90 degree heading; two clicks lift the car
		// by 1 unit.
		car.transform.rotation = Quaternion.Euler(30, 90, 60); // rolled over
		Click("UIManager", "RefreshBtn");
		Click("UIManager", "RefreshBtn");
		Assert.True(car.transform.rotation == Quaternion.Euler(0, 90, 0));
		Assert.Equal(new Vector3(0, 1, -10), car.transform.position); // lifted once
		// Refresh turns the motion blur on, and it goes off again within a second.
		Assert.True(Find<MotionBlur>().enabled);
		Wait(1);
		Assert.False(Find<MotionBlur>().enabled);

		ClearLog();
		Click("UIManager", "PauseBtnPressed");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Assert.True(Ad);
		// The analytics line is matched exactly, including its double space.
		Assert.Contains("Analytics event hit: Pause  Button, Click, True, 1", Log);

		Start("GamePlayScene");
		Wait(1);
		Click("UIManager", "continueTutorial");
		Assert.False(Shown("TutorialStep0"));
		Assert.Equal(1f, Time.timeScale);
		ClearLog();
		// Loading a scene shows the loading screen and plays a Unity Ads video before the menu
		// comes up.
		Click("UIManager", "LoadMyScene", "MainMenuScene");
		Assert.True(Shown("LoadingScreen"));
		Assert.Contains("Unity Ads video shown", Log);
		Wait(0.3f);
		Assert.True(Shown("MainMenu"));

		Random.InitState(1);
		var skies = new System.Collections.Generic.SortedSet<string>();
		// Twelve reloads from seed 1 collect the distinct skybox names, and the sorted set is
		// compared in name order.
		for (int i = 0; i < 12; i++) { Reload(); skies.Add(RenderSettings.skybox.name); }
		Assert.Equal(new[] { "DaySky", "NightSky", "SunsetSky" }, skies); // each of the three can come up
	}

	[Fact]
	public void LeavingCarSpawnsArmedFighterAndRetargetsEnemiesEnteringReturnsAndStartFighterDoesNotRetarget()
	{
		// A fixed seed keeps the fighters' spawn repeatable.
		Random.InitState(3);
		Play();
		Find<LevelProperties>().spawnFightersNow();
		Wait(3.5f); // the fighters have found the car
		Click("PlayerInput", "ChangePlayerCTRL");
		// The fighter appears 2.5 units to the left of the car at (0, 0, -10).
		Assert.Equal(new Vector3(-2.5f, 0, -10), GameObject.Find("Fighter Player").transform.position);
		Assert.True(Shown("FighterUI"));
		Assert.False(Shown("VehicleUI"));
		Assert.False(GameObject.Find("PlayerCar").GetComponent<RCCCarControllerV2>().enabled);
		// All three weapons are owned, the rifle through the MyRifle pref.
		Assert.Equal(new[] { 0, 1, 2 }, Find<PlayerInputCtrl>().ActiveWeapons);
		Assert.Equal(1, PlayerPrefs.GetInt("MyRifle"));
		// Step 5 appears only while the tutorial is pending, as the last part shows.
		Assert.False(Shown("TutorialStep5"));
		Wait(3.5f);
		foreach (Gangster g in Gangsters)
		{
			Assert.Equal("CameraLookAt", g.CurrTargetObj.tag);
			Assert.Same(Find<PlayerInputCtrl>().FighterCamera, g.GetComponentInParent<EnemyLocator>().MainCamera);
		}
		// Getting back in the car points every gangster at the car again.
		Click("PlayerInput", "ChangePlayerCTRL");
		Assert.False(Shown("Fighter Player"));
		Assert.True(Shown("VehicleUI"));
		Assert.True(GameObject.Find("PlayerCar").GetComponent<RCCCarControllerV2>().enabled);
		foreach (Gangster g in Gangsters) Assert.Equal("PlayerCar", g.CurrTargetObj.name);

		Transform point = Find<LevelProperties>().spawnPointForPlayerFighter;
		// Unlike leaving the car, calling StartFighter directly leaves the gangsters' target on
		// the car.
		Find<PlayerInputCtrl>().StartFighter(point);
		Wait(3.5f);
		Assert.Equal(point.position, GameObject.Find("Fighter Player").transform.position);
		Assert.True(Shown("FighterUI"));
		foreach (Gangster g in Gangsters) Assert.Equal("PlayerCar", g.CurrTargetObj.name);
		Find<PlayerInputCtrl>().StartVehicle();
		Wait(0.1f);
		Assert.False(Shown("Fighter Player"));
		Assert.True(Shown("VehicleUI"));

		Start("GamePlayScene"); // the tutorial pending
		Click("UIManager", "continueTutorial");
		Click("PlayerInput", "ChangePlayerCTRL");
		Assert.True(Shown("TutorialStep5"));
	}

	[Fact]
	public void JoystickWalksRunsBackAndIdlesAndPunchOrKickStopWalking()
	{
		Play();
		Click("PlayerInput", "ChangePlayerCTRL");
		Animator anim = Find<PlayerCtrl>().myAnim;
		ETCJoystick stick = Find<ETCJoystick>();
		// Each pair is a stick y value and the expected MeleeType: the sign gives forward or back,
		// and full tilt doubles it to a run.
		foreach (var (y, speed) in new[] { (0.5f, 1f), (1f, 2f), (-0.5f, -1f), (-1f, -2f) })
		{
			stick.Touch(y);
			Wait(1);
			Assert.Equal(speed, anim.GetFloat("MeleeType"));
			Assert.True(anim.GetBool("Melee"));
		}
		// A centred stick gives 0 and clears Melee, the idle state.
		stick.Touch(0);
		Wait(0.1f);
		Assert.Equal(0f, anim.GetFloat("MeleeType"));
		Assert.False(anim.GetBool("Melee"));
		stick.Touch(0.5f);
		// With the stick still at 0.5, each strike sets its own flag and clears Melee while held,
		// and walking resumes on release.
		foreach (string strike in new[] { "punch", "kick" })
		{
			Click("PlayerInput", strike, "True");
			Wait(0.5f);
			Assert.True(anim.GetBool(strike == "punch" ? "Punch" : "Kick"));
			Assert.False(anim.GetBool("Melee")); // standing to strike
			Click("PlayerInput", strike, "False");
			Wait(0.5f);
			Assert.True(anim.GetBool("Melee"));
		}
	}

	[Fact]
	public void FighterShootsSelectedGunHoldingStickCyclesWeaponsTogglesModeAndStrikeEvents()
	{
		Play();
		Click("PlayerInput", "ChangePlayerCTRL");
		PlayerCtrl f = Find<PlayerCtrl>();
		GameObject[] guns = f.gun.Weapons;
		// The first switch goes from the bat in slot 0 to the pistol in slot 1, which ShootType 1
		// reflects.
		Click("PlayerInput", "switchMyWeapon");
		Assert.True(guns[1].activeSelf); // the pistol
		Assert.Equal(1f, f.myAnim.GetFloat("ShootType"));
		Gangster g = Enemy("Normal", f.transform.position + new Vector3(0, 0, 4)); // ahead of the fighter
		Find<ETCJoystick>().Touch(0.5f);
		Click("PlayerInput", "shooting", "True");
		Wait(0.5f);
		// Half a second of pistol fire 4 units ahead leaves the bar between 0.6 and 0.85.
		Assert.InRange(Bar(g), 0.6f, 0.85f);
		Assert.Equal(3f, f.myAnim.GetFloat("CombatType"));
		// The stick axis reads 0 while shooting and returns to 0.5 on release.
		Assert.Equal(0f, Find<ETCJoystick>().axisY.axisValue); // the stick is held
		Click("PlayerInput", "shooting", "False");
		Assert.Equal(0.5f, Find<ETCJoystick>().axisY.axisValue);
		Click("PlayerInput", "switchMyWeapon");
		Assert.True(guns[2].activeSelf && !guns[1].activeSelf);
		Click("PlayerInput", "switchMyWeapon");
		Assert.True(guns[0].activeSelf && !guns[2].activeSelf); // round to the bat

		// Each click toggles CombatMode and swaps which mode indicator is shown.
		Click("PlayerInput", "ChangePlayerMode");
		Assert.True(f.myAnim.GetBool("CombatMode"));
		Assert.True(Shown("CombatMode") && !Shown("MeleeMode"));
		Click("PlayerInput", "ChangePlayerMode");
		Assert.False(f.myAnim.GetBool("CombatMode"));
		Assert.True(Shown("MeleeMode") && !Shown("CombatMode"));

		// These calls stand in for animation events: each switches one limb collider on or off,
		// and the others stay as they were.
		Assert.False(f.RightHandCollider.enabled);
		f.PunchRightEventActive(); // animation events
		f.KickLeftEventActive();
		Assert.True(f.RightHandCollider.enabled && f.LeftFootCollider.enabled);
		f.PunchRightEventDisable();
		Assert.False(f.RightHandCollider.enabled);
	}

	[Fact]
	public void FighterHealthBarFollowsDamageAndDeathEndsGameAndRemovesFighter()
	{
		Play();
		Click("PlayerInput", "ChangePlayerCTRL");
		PlayerCtrl f = Find<PlayerCtrl>();
		// Full health is 100, so 35 leaves 0.65.
		f.Damage(35); // as an enemy gun does
		Assert.Equal(0.65f, Bar(f), 3);
		Assert.False(Shown("EndMessage"));
		// 70 more takes health below zero, which ends the game with the loss message.
		f.Damage(70);
		Assert.Equal("Sorry! Get back to mission soon!", Label("EndingMsg"));
		Assert.True(Shown("RateUsPanel"));
		// The fighter is removed between 1.9 and 2.1 s after death.
		Wait(1.9f);
		Assert.True(Shown("Fighter Player"));
		Wait(0.2f);
		Assert.False(Shown("Fighter Player"));
		Wait(1);
		Assert.True(Shown("GameOverPanel(Clone)"));
		// The level's time running out after death does not add a second game-over panel.
		Wait(120); // the level's time runs out
		Assert.Equal(1, Count("GameOverPanel(Clone)"));
	}

	[Fact]
	public void GangsterIsDressedAndArmedWandersUntilAlertedThenClosesInAndShootsAndContactAlerts()
	{
		Random.InitState(2);
		Play();
		Click("PlayerInput", "ChangePlayerCTRL");
		PlayerCtrl f = Find<PlayerCtrl>();
		var bar = f.GetComponent<EnemyLocator>().HealthBar;
		// The gangster spawns 25 units ahead of the fighter.
		Vector3 start = f.transform.position + new Vector3(0, 0, 25);
		Gangster g = Enemy("Pistol", start);
		g.ChangeAimTarget("Player");
		// Face and uniform materials are chosen from the gangster's own lists.
		Assert.Contains(g.Skin.sharedMaterials[0], g.Faces);
		Assert.Contains(g.Skin.sharedMaterials[2], g.Uniforms);
		Assert.True(g.Gun.Weapons[1].activeSelf);
		Assert.False(g.Gun.Weapons[0].activeSelf || g.Gun.Weapons[2].activeSelf);
		Wait(6); // it stands a while, then walks to a point nearby
		Assert.NotEqual(start, g.transform.root.position);
		// CombatType 1 while it wanders, and the fighter is untouched and the gangster not yet
		// alerted.
		Assert.Equal(1f, g.Anim.GetFloat("CombatType"));
		Assert.True(bar.fillAmount == 1 && !g.Alerted);
		g.getAlerted();
		for (int i = 0; i < 30; i++) // between 15 and 30 units it runs straight at the fighter
		{
			// Checked every frame: its destination is the fighter's x and z at ground height.
			Wait(Program.FrameTime);
			Assert.InRange(g.NextDistance, 15, 30);
			Assert.Equal(new Vector3(f.transform.position.x, 0, f.transform.position.z), g.Agent.destination);
		}
		// After 19 more seconds it has closed to under 15 units.
		Wait(19);
		Assert.InRange(g.NextDistance, 0, 15);
		Assert.True(!bar || bar.fillAmount < 1); // shot (or dead)

		// A gangster spawned 1.5 units from the car is alerted by contact.
		Gangster near = Enemy("Normal", new Vector3(1.5f, 0, -10)); // against the car
		Wait(0.1f);
		Assert.True(near.Alerted);
		// Pressing A leaves the alert in place.
		Key(KeyCode.A);
		Assert.True(near.Alerted);
	}

	[Fact]
	public void AlertedBatGangsterRunsInAndSwingsAndDamageKillsItWithCashTallyAndTutorialStep()
	{
		// The tutorial is pending, and continueTutorial is clicked on both sides of the switch to
		// the fighter.
		Random.InitState(1);
		Start("GamePlayScene"); // the tutorial pending
		Click("UIManager", "continueTutorial");
		Click("PlayerInput", "ChangePlayerCTRL");
		Click("UIManager", "continueTutorial");
		PlayerCtrl f = Find<PlayerCtrl>();
		Gangster bat = Enemy("Bat", f.transform.position + new Vector3(0, 0, 8));
		bat.ChangeAimTarget("Player");
		bat.getAlerted();
		Wait(8);
		// Within 1.6 units of a point one unit above the fighter counts as contact.
		Assert.InRange(Vector3.Distance(bat.transform.position, f.transform.position + Vector3.up), 0, 1.6f); // in contact
		Assert.Equal(3f, bat.Anim.GetFloat("CombatType")); // swinging
		// 60 of 100 leaves 0.4, and no cash drops before death.
		bat.Damage(60); // as the player's gun does
		Assert.Equal(0.4f, Bar(bat), 3);
		Assert.Null(Find<MoneyPack>());
		// The kill drops a pack worth 50 to 199 and counts one of the tutorial's two targets.
		bat.Damage(50);
		Assert.InRange(Find<MoneyPack>().SpecificCarCash, 50, 199);
		Assert.Equal("1/2", Label("TargetStatus"));
		Assert.True(Shown("TutorialStep6"));
		Click("UIManager", "continueTutorial");
		// The dead gangster is removed between 1.9 and 2.1 s; a destroyed object tests false.
		Wait(1.9f);
		Assert.True(bat);
		Wait(0.2f);
		Assert.False(bat);
	}

	[Fact]
	public void PausePanelResumesReplaysWithAdGoesHomeWithAdWithClickSoundWhenOn()
	{
		Play();
		Click("UIManager", "PauseBtnPressed");
		ClearLog();
		// Resume restarts time, hides the panel and plays the click sound.
		Click("PausePanel", "Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.Contains("Audio ButtonClick", Log);
		Click("UIManager", "PauseBtnPressed");
		ClearLog();
		Click("PausePanel", "AdsCalling");
		Assert.True(Ad);
		ClearLog();
		UIManager before = Find<UIManager>();
		// Replay reloads the scene, so a new UIManager replaces the old one.
		Click("PausePanel", "Replay");
		Assert.NotSame(before, Find<UIManager>());
		Assert.True(Shown("PlayerCar"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Ad);
		Assert.Contains("Audio ButtonClick", Log);
		Click("UIManager", "PauseBtnPressed");
		// A sound pref of 1 turns the click sound off, so Home logs none.
		PlayerPrefs.SetInt("sound", 1); // sound off
		ClearLog();
		Click("PausePanel", "Home");
		Assert.True(Shown("MainMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Ad);
		Assert.DoesNotContain("Audio ButtonClick", Log);
	}

	[Fact]
	public void ExactlyZeroHealthKillsFighterAndGangsterOnce()
	{
		Play();
		Click("PlayerInput", "ChangePlayerCTRL");
		PlayerCtrl f = Find<PlayerCtrl>();
		Gangster g = Enemy("Normal", new Vector3(0, 0, 10));
		// Exactly 100 damage brings health to 0, which counts as death for both.
		f.Damage(100);
		g.Damage(100);
		Assert.Equal("Sorry! Get back to mission soon!", Label("EndingMsg"));
		Assert.Equal("1/3", Label("TargetStatus"));
		// Damage after death adds no kill and no second cash pack.
		f.Damage(1);
		g.Damage(1);
		Assert.Equal("1/3", Label("TargetStatus"));
		Assert.Single(Object.FindObjectsOfType<MoneyPack>());
		Wait(3);
		Assert.False(f || g);
		Assert.Equal(1, Count("GameOverPanel(Clone)"));
	}

	[Fact]
	public void MissileIsNotFiredWithNoneLeft()
	{
		// Saving zero missiles before the scene starts leaves none to fire.
		Play(() => PlayerPrefs.SetInt("TotalMissile", 0));
		Wait(2);
		Gangster g = Enemy("Normal", Vector3.zero); // straight ahead of the car
		// Neither G nor the button fires, the bar stays full and the count stays 0.
		Key(KeyCode.G);
		Click("UIManager", "MissileBtn");
		Assert.Equal(1f, Bar(g));
		Assert.Equal("0", Label("MissileCount"));
		Assert.Equal(0, Constants.GetTotalMissile());
	}

	[Fact]
	public void SwitchingWeaponsWrapsAroundTheOwnedOnesOnly()
	{
		// Without the pistol, only slots 0 and 2 are owned.
		Play(() => PlayerPrefs.SetInt("MyPistol", 0));
		Click("PlayerInput", "ChangePlayerCTRL");
		Animator anim = Find<PlayerCtrl>().myAnim;
		Assert.Equal(new[] { 0, 2 }, Find<PlayerInputCtrl>().ActiveWeapons);
		// Switching skips slot 1 and wraps from the rifle back to the bat.
		Click("PlayerInput", "switchMyWeapon");
		Assert.Equal(2f, anim.GetFloat("ShootType")); // the rifle
		Click("PlayerInput", "switchMyWeapon");
		Assert.Equal(0f, anim.GetFloat("ShootType")); // back to the bat
	}

	[Fact]
	public void MissionOrLevelOutOfRangeLeavesEveryMissionOff()
	{
		Play();
		// Selecting a mission beyond the scene's missions and reloading activates none of them.
		GameController.Instance.SelectedMission = 3;
		Reload();
		foreach (string off in new[] { "Mission1", "Mission2", "Mission1Active", "Mission1Deactive", "Mission2Active", "Mission2Deactive", "TutorialLevel" })
			Assert.False(Shown(off), off);
		Assert.Null(Find<LevelProperties>());
		GameController.Instance.SelectedMission = 1;
		// A level index beyond the mission's levels leaves everything off too, and no exception is
		// logged.
		GameController.Instance.SelectedLevel = 3;
		Reload();
		Assert.False(Shown("Mission1") || Shown("Mission2") || Shown("TutorialLevel"));
		Assert.Null(Find<LevelProperties>());
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void ChangePlayerCTRLDoesNothingWhileASwitchIsConnecting()
	{
		Play();
		Find<PlayerInputCtrl>().ChangePlayerCTRL(); // leaving the car: the fighter is connecting
		Click("PlayerInput", "ChangePlayerCTRL"); // pressed again before it has connected
		// The second press is ignored, so the fighter and its UI stay up.
		Assert.True(Shown("Fighter Player") && Shown("FighterUI"));
		Wait(1.5f);
		// The PleaseWait overlay fading to 0 marks the switch as connected, after which the stick
		// walks the fighter.
		Assert.Equal(0f, GameObject.Find("PleaseWait").GetComponent<CanvasGroup>().alpha); // connected
		Find<ETCJoystick>().Touch(0.5f);
		Wait(0.5f);
		Assert.True(Find<PlayerCtrl>().myAnim.GetBool("Melee")); // it walks
	}
}
