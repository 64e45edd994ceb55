/*
 * Drives the menu scenes through TestGame's helpers, which the tests chain together. Each test
 * calls Start for a fresh launch with cleared PlayerPrefs and reset static fields, presses buttons
 * with Click and Key, and advances time with Wait. It then reads the results through Shown, Label,
 * Wallet and the console Log. Start's beforeLoad runs before the scene is built, so stored values
 * are seen on the first frame. Its setup runs after the scene is built, for controller fields.
 * Because the tests share static game state, the assembly disables parallel test runs.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class MenuTests
{
	[Fact]
	public void SplashShowsOnFirstMenuLoadOnlyAndClosesByButtonKeyOrLink()
	{
		Start();
		Assert.True(Shown("Splash"));
		// The Play button on the splash closes it at once, with no Wait needed.
		Click("Splash", "btnPlayClick");
		Assert.False(Shown("Splash"));

		// Reloading the scene inside the same launch must not bring the splash back, so whatever
		// marks it as seen survives a scene load.
		Application.LoadLevel("MainMenuScene");
		Wait(0.1f);
		Assert.False(Shown("Splash"));

		// Start resets that state, so the splash is back and Escape alone has to close it.
		Start();
		Key(KeyCode.Escape);
		Assert.False(Shown("Splash"));

		Start();
		// OpenLink both logs the URL it was given and dismisses the splash.
		Click("Splash", "OpenLink", "https://example.com/game");
		Assert.Contains("OpenURL https://example.com/game", Log);
		Assert.False(Shown("Splash"));
	}

	[Fact]
	public void MenuStartShowsBannerPlaysMusicAndOpensMissionsAfterACompletedLevel()
	{
		Start();
		Assert.Contains("AdMob banner 1 shown", Log);
		Assert.Contains("Audio MainMenuMusic", Log);
		Assert.Contains("Analytics screen hit: Main Menu Screen", Log);
		Assert.True(Shown("MainMenuPanel"));

		// cameFromLevelCompleted is set after the scene is built but before its first frame, so
		// the menu's start logic reads it and opens mission selection, with Back in place of Exit.
		Start(setup: () => GameController.Instance.cameFromLevelCompleted = 1);
		Assert.False(Shown("MainMenuPanel"));
		Assert.True(Shown("MissionSelectionPanel"));
		Assert.True(Shown("BackButton"));
		Assert.False(Shown("ExitButton"));
	}

	[Fact]
	public void PlayLoadsTheTutorialWithAnAdOrOpensMissionSelectionAfterAFade()
	{
		// With no MyTutorial pref, Play takes the tutorial path: loading panel, music stopped, an
		// interstitial and the banner hidden.
		Start();
		Click("MainMenu", "Play");
		Wait(0.2f);
		Assert.True(Shown("LoadingPanel"));
		Assert.False(GameController.Instance.soundController.audioMusic.isPlaying);
		Assert.Contains("Heyzap interstitial shown", Log);
		Assert.Contains("AdMob banner 1 hidden", Log);
		// After 0.2 s the loading bar reads 0.3, and by 0.3 s in total the gameplay scene has
		// loaded.
		Assert.Equal(0.3f, Find<Scrollbar>().size, 3);
		Wait(0.1f);
		Assert.Equal("GamePlayScene", Application.loadedLevelName);

		// With MyTutorial stored as Done before the load, Play fades instead: the menu is still up
		// at 0.3 s and replaced by mission selection at 0.9 s.
		Start(beforeLoad: () => PlayerPrefs.SetString("MyTutorial", "Done"));
		Click("MainMenu", "Play");
		Wait(0.3f);
		Assert.True(Shown("MainMenuPanel"));
		Wait(0.6f);
		Assert.False(Shown("MainMenuPanel"));
		Assert.True(Shown("MissionSelectionPanel"));
		Assert.Contains("Analytics event hit: Play Button, Click, True, 1", Log);
	}

	[Fact]
	public void SpinSettingsAndExitPanelsOpenAfterTheFade()
	{
		Start();
		Click("MainMenu", "SpinPressed");
		// At 0.3 s the fade is running (alpha above zero) but the spin panel is not up yet; it
		// appears only after the fade, checked at 0.9 s.
		Wait(0.3f);
		Assert.False(Shown("SpinPanel"));
		Assert.True(GameController.Instance.GetComponent<Fading>().alpha > 0);
		Wait(0.6f);
		Assert.True(Shown("SpinPanel"));
		Assert.True(Shown("BackSpinButton"));
		Click("MainMenu", "SpinCrossPressed");
		Assert.False(Shown("SpinPanel"));

		Click("MainMenu", "settingPressed");
		Wait(1);
		Assert.True(Shown("SettingsPanel"));

		// The log is cleared so the interstitial check below can only match what the exit press
		// printed.
		ClearLog();
		Click("MainMenu", "CrossPressed");
		Wait(1);
		Assert.True(Shown("ExitPanel"));
		Assert.Contains("Heyzap interstitial shown", Log);
	}

	[Fact]
	public void ShareSendsTheInvitationWithTheStoreLink()
	{
		Start();
		Click("MainMenu", "Share");
		Assert.Contains("Native share: Gangster Missions, This is wonderful game, want to share with you https://play.google.com/store/apps/details?id=com.example.gangstermissions", Log);
	}

	[Fact]
	public void TopBarShowsTheWalletAndOpensStoreMoreGamesDailyRatingVideoAndPurchase()
	{
		// A cash total stored before the load must show in the top bar label on the first frame.
		Start(beforeLoad: () => PlayerPrefs.SetInt("TotalCash", 250));
		Assert.Equal("250", Label("Cash"));

		Click("TopBar", "StoreBtnPressed");
		Assert.True(Shown("StorePanel"));
		// Opening the store turns off the menu camera.
		Assert.False(Shown("MenuCamera"));

		Click("TopBar", "MoreGames");
		Assert.True(Shown("MoreGamesPanel") && Shown("BackMoreGameButton"));
		// Clearing here ties the interstitial to closing More Games rather than to earlier
		// presses.
		ClearLog();
		Click("TopBar", "ExitMoreGamePanel");
		Assert.False(Shown("MoreGamesPanel"));
		Assert.Contains("Heyzap interstitial shown", Log);

		Click("TopBar", "dailyBonus");
		Assert.True(Shown("DailyPanel"));

		Click("TopBar", "RateUs");
		// Rating sets GameRated to 1 as well as opening the store page.
		Assert.Equal(1, PlayerPrefs.GetInt("GameRated"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.gangstermissions", Log);

		// WatchVideo opens a popup clone; its OK plays a Unity Ads video worth 100, so 250 becomes
		// 350 and the label refreshes.
		Click("TopBar", "WatchVideo");
		Assert.Equal("Watch Video", Label("Title"));
		Click("PopUp(Clone)", "OkPressed");
		Assert.Contains("Unity Ads video shown", Log);
		Assert.Equal(350, Wallet);
		Assert.Equal("350", Label("Cash"));

		// A purchase the store answers unpaid leaves the wallet at 350.
		Click("TopBar", "PurchaseNonConsumable", "remove_ads");
		Assert.Contains("Billing purchase: remove_ads (unpaid)", Log);
		Assert.Equal(350, Wallet);
	}

	/// <summary>
	/// Opens the store, then free cash, which instantiates the panel as a clone under StorePanel;
	/// returns that instance.
	/// </summary>
	static FreeCashPanel OpenFreeCash()
	{
		Click("TopBar", "StoreBtnPressed");
		Click("MainMenu", "FreeCashPressed");
		return Find<FreeCashPanel>();
	}

	[Fact]
	public void FreeCashTypesItsTitleCollectsTheTimerRewardAndPaysForVideos()
	{
		Start();
		FreeCashPanel free = OpenFreeCash();
		Assert.Equal("FreeCashPanel(Clone)", free.name);
		Assert.Equal("StorePanel", free.transform.parent.name);
		// The title is typed out over time: at 0.3 s only its first four letters are checked, and
		// at 0.8 s the full text.
		Wait(0.3f);
		Assert.Equal("Free", free.Panels[0].TitleMsg.text.Substring(0, 4));
		Wait(0.5f);
		Assert.Equal("Free Cash", free.Panels[0].TitleMsg.text);
		Assert.Equal("Collect!\n100 Cash", Label("FreeCashTime"));

		// Collecting pays 100 and restarts a 30-minute countdown, shown one second down at 00h 29m
		// 59s.
		Click("FreeCashPanel(Clone)", "CollectTimerReward");
		Assert.Equal(100, Wallet);
		Assert.Equal("100", Label("Cash"));
		Assert.Equal("Collect In:\n00h 29m 59s", Label("FreeCashTime"));
		Assert.True(free.Panels[4].panel.activeSelf);

		// VideoRewards pays another 100, taking 100 to 200.
		Click("FreeCashPanel(Clone)", "VideoRewards");
		Assert.Equal(200, Wallet);

		// TJPanel takes "true" or "false" as a string, and OpenPanel and ClosePanel take a panel
		// name; closing MainPanel removes the whole clone.
		Click("FreeCashPanel(Clone)", "TJPanel", "true");
		Assert.True(Shown("TapjoyPanel"));
		Click("FreeCashPanel(Clone)", "TJPanel", "false");
		Assert.False(Shown("TapjoyPanel"));
		Click("FreeCashPanel(Clone)", "OpenPanel", "VideoCashPanel");
		Assert.True(Shown("VideoCashPanel"));
		Click("FreeCashPanel(Clone)", "ClosePanel", "VideoCashPanel");
		Assert.False(Shown("VideoCashPanel"));
		Click("FreeCashPanel(Clone)", "ClosePanel", "MainPanel");
		Assert.False(Shown("FreeCashPanel(Clone)"));
	}

	[Fact]
	public void FreeCashPaysNothingWhileTheTimerRunsAndSubtractsTimeAway()
	{
		Start();
		OpenFreeCash();
		// The second collect while the timer runs pays nothing and shows the timer_running panel
		// instead.
		Click("FreeCashPanel(Clone)", "CollectTimerReward");
		Click("FreeCashPanel(Clone)", "CollectTimerReward");
		Assert.Equal(100, Wallet);
		Assert.True(Shown("TimerRewardPanel_timer_running"));

		// Closing the panel saves the seconds left into RewardTimer: between 1790 and 1800 of the
		// 1800.
		Click("FreeCashPanel(Clone)", "ClosePanel", "MainPanel");
		Assert.InRange(PlayerPrefs.GetFloat("RewardTimer"), 1790f, 1800f);
		// LastGameTime holds DateTime.ToBinary as text. Ten minutes away turns about 1795 s left
		// into about 1195 s, so reopening shows 00h 19m.
		PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddMinutes(-10).ToBinary().ToString());
		Click("MainMenu", "FreeCashPressed");
		Assert.StartsWith("Collect In:\n00h 19m", Label("FreeCashTime"));

		Click("FreeCashPanel(Clone)", "ClosePanel", "MainPanel");
		// An hour away is more than the time left, so the reward is ready again.
		PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
		Click("MainMenu", "FreeCashPressed");
		Assert.Equal("Collect!\n100 Cash", Label("FreeCashTime"));
		Click("FreeCashPanel(Clone)", "CollectTimerReward");
		Assert.Equal(200, Wallet);
		Application.LoadLevel("MainMenuScene"); // quit without closing the panel
		Wait(0.1f);
		OpenFreeCash();
		// The countdown restarted by the collect is kept through the reload even without the
		// ClosePanel save, so the panel reopens near 30 minutes.
		Assert.StartsWith("Collect In:\n00h 29m", Label("FreeCashTime"));
	}

	[Fact]
	public void DailyInAppOffersThePackThenGivesOneGiftADay()
	{
		Start();
		// One short wait lets the daily in-app button appear before it is pressed.
		Wait(0.1f);
		Click("DailyInApp", "OpenDailyInApp");
		Assert.True(Shown("InAppPopup"));
		Assert.Equal("$2.49", Label("Price"));
		// The button press is answered unpaid, so the offer popup stays.
		Click("BuyButton", "PurchaseConsumable", "cp_annuity");
		Wait(1.1f);
		Assert.True(Shown("InAppPopup")); // the store answers unpaid

		// Calling PurchaseConsumable directly and then finishing it as paid stands for a real
		// payment; 1.1 s later the gift popup replaces the offer, with only day 1 active.
		Find<DailyInAppUiController>().PurchaseConsumable("cp_annuity");
		UM_InAppPurchaseManager.Client.FinishPurchasePaid("cp_annuity");
		Wait(1.1f);
		Assert.True(Shown("DailyPopup"));
		Assert.False(Shown("InAppPopup"));
		Assert.True(GameObject.Find("Day1").GetComponent<Button>().interactable);
		Assert.False(GameObject.Find("Day2").GetComponent<Button>().interactable);

		// Day 1 pays the pack's 100000 plus a 500 gift, giving 100500. It marks the day Collected,
		// disables its button, plays the coin sound and stores 1 as collected.
		Click("Day1", "RewardCollected_Day1");
		Assert.Equal(100000 + 500, Wallet);
		Assert.Equal("100500", Label("Cash"));
		Assert.True(GameObject.Find("Day1").transform.Find("Collected").gameObject.activeSelf);
		Assert.False(GameObject.Find("Day1").GetComponent<Button>().interactable);
		Assert.Contains("Audio Coins", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentInAppCollected"));

		// Day 2 is collected under one culture and the menu is reloaded under another; the log
		// must show no exception. The caller's culture is restored in finally so later tests run
		// unchanged.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			RestartDaysLater(25);
			CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
			Click("Day2", "RewardCollected_Day2");
			CultureInfo.CurrentCulture = new CultureInfo("en-US"); // the device's language changes
			Application.LoadLevel("MainMenuScene");
			Wait(1.2f);
			Assert.DoesNotContain("Exception", Log);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	/// <summary>
	/// Writes LoginDayTime that many hours in the past, in invariant format, then reloads the menu
	/// and waits 1.2 s so the daily check has run. For example, 25 means more than a day has gone
	/// by.
	/// </summary>
	static void RestartDaysLater(double hours)
	{
		PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-hours).ToString(CultureInfo.InvariantCulture));
		Application.LoadLevel("MainMenuScene");
		Wait(1.2f);
	}

	[Fact]
	public void DailyGiftsWaitTwentyFourHoursAndTheSeventhEndsTheCycle()
	{
		// Stored values say the pack is bought and five days are collected, so day 6 is next.
		Start(beforeLoad: () => { PlayerPrefs.SetInt("dailyInApp", 1); PlayerPrefs.SetInt("HasLoginInApp", 0); PlayerPrefs.SetInt("CurrentInAppCollected", 5); });
		// 23 hours is under a day, so no gift panel opens.
		RestartDaysLater(23);
		Assert.False(Shown("DailyPanel"));

		RestartDaysLater(25);
		Assert.True(Shown("DailyPopup"));
		Assert.True(GameObject.Find("Day6").GetComponent<Button>().interactable);
		Assert.True(GameObject.Find("Day5").transform.Find("Collected").gameObject.activeSelf);
		Click("DailyPanel", "RewardCollected_Day6");

		RestartDaysLater(25);
		Assert.True(GameObject.Find("Day7").GetComponent<Button>().interactable);
		Click("DailyPanel", "RewardCollected_Day7");
		// Days 6 and 7 together pay 8000 into an empty wallet. Day 7 resets dailyInApp and the
		// collected count to 0, so the next day opens nothing.
		Assert.Equal(3000 + 5000, Wallet);
		Assert.Equal(0, PlayerPrefs.GetInt("dailyInApp"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentInAppCollected"));

		RestartDaysLater(25);
		Assert.False(Shown("DailyPanel"));
	}

	[Fact]
	public void QuitPanelShowsOneGameAndItsLinkIsCounted()
	{
		Start();
		// Each exit press must show exactly one of the three quit games; the panel is deactivated
		// after each check so the next press opens it again.
		for (int i = 0; i < 3; i++)
		{
			Click("MainMenu", "CrossPressed");
			Wait(1);
			Assert.Single(new[] { "QuitGame1", "QuitGame2", "QuitGame3" }, Shown);
			GameObject.Find("ExitPanel").SetActive(false);
		}
		Click("MainMenu", "CrossPressed");
		Wait(1);
		// An exit panel link is counted with an analytics screen hit before the URL opens.
		Click("ExitPanel", "OpenLink", "https://example.com/other");
		Assert.Contains("Analytics screen hit: Quit Panel Games Clicked", Log);
		Assert.Contains("OpenURL https://example.com/other", Log);
	}

	[Fact]
	public void MoreGamesPanelShowsAndOnlyOneIsKeptAcrossLoads()
	{
		Start();
		MoreGameSingleton first = Find<MoreGameSingleton>();
		// OpenMoreGame makes the CanvasGroup fully visible, clickable and interactable.
		Click("MoreGameButton", "OpenMoreGame");
		CanvasGroup group = first.GetComponent<CanvasGroup>();
		Assert.Equal(1f, group.alpha);
		Assert.True(group.blocksRaycasts && group.interactable);

		// After a reload there is still a single MoreGameSingleton and it is the first one, so the
		// instance is kept and any new copy is dropped.
		Application.LoadLevel("MainMenuScene");
		Wait(0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MoreGameSingleton>());
		Assert.Same(first, Find<MoreGameSingleton>());
	}

	[Fact]
	public void StageSelectionUnlocksTheFirstStageAndPlaysOrGoesBack()
	{
		// Starting in MissionSelection: only stage 1 is unlocked and pressable, and the others
		// show their locks.
		Start("MissionSelection");
		Assert.False(Shown("Lock1"));
		Assert.True(GameObject.Find("Stage1").GetComponent<Button>().interactable);
		Assert.True(Shown("Lock2") && Shown("Lock4"));
		Assert.False(GameObject.Find("Stage2").GetComponent<Button>().interactable);

		// Program.Click returns a message for a button that can't be pressed; TestGame.Click would
		// fail on it, so it is called directly here.
		Assert.Equal("Stage2 can't be pressed", Program.Click("Stage2", "Play"));
		Click("Stage1", "Play");
		Assert.Contains("AdMob banner 1 hidden", Log);
		Assert.True(Shown("LoadingPanel"));
		Wait(0.2f);
		Assert.Equal("GamePlayScene", Application.loadedLevelName);

		Start("MissionSelection");
		LevelUIController stages = Find<LevelUIController>();
		// Back reloads MissionSelection, which brings a new controller; Escape does the same
		// without any Wait.
		Click("LevelUI", "BackClicked");
		Wait(0.2f);
		Assert.Equal("MissionSelection", Application.loadedLevelName);
		Assert.NotSame(stages, Find<LevelUIController>());
		stages = Find<LevelUIController>();
		Key(KeyCode.Escape);
		Assert.NotSame(stages, Find<LevelUIController>());
	}

	[Fact]
	public void SoundAndMusicSwitchesGateClicksAndMenuMusicAndTheWalletAddsUp()
	{
		// Stored before the load, a value of 1 turns sound and music off: there is no menu music
		// and no click sound, and setting sound to 0 brings clicks back.
		Start(beforeLoad: () => { Constants.setSound(1); Constants.setMusic(1); });
		Assert.DoesNotContain("Audio MainMenuMusic", Log);
		Click("TopBar", "StoreBtnPressed");
		Assert.DoesNotContain("Audio ButtonClick", Log);

		Constants.setSound(0);
		Click("TopBar", "MoreGames");
		Assert.Contains("Audio ButtonClick", Log);

		// The setters add deltas, not totals: missiles start at 3 and adding 2 gives 5.
		Constants.SetTotalCash(300);
		Constants.SetTotalCash(-100);
		Constants.SetTotalScore(50);
		Constants.SetTotalMissile(2);
		Assert.Equal(250, Wallet);
		Assert.Equal(250, Constants.GetTotalScore());
		Assert.Equal(5, Constants.GetTotalMissile());
	}

	[Fact]
	public void WalletNeverFallsBelowZeroAndStartsWithThreeMissilesAndSoundOn()
	{
		// Fresh defaults are sound and music on and 3 missiles; negative deltas stop at zero, so
		// 40 minus 100 gives 0.
		Start();
		Assert.True(Constants.isSoundOn() && Constants.isMusicOn());
		Assert.Equal(3, Constants.GetTotalMissile());
		Constants.SetTotalCash(40);
		Constants.SetTotalCash(-100);
		Assert.Equal(0, Wallet);
		Constants.SetTotalScore(-1);
		Assert.Equal(0, Constants.GetTotalScore());
		Constants.SetTotalMissile(-5);
		Assert.Equal(0, Constants.GetTotalMissile());
	}

	[Fact]
	public void WinningTheHighestLevelUnlocksTheNextAndMissionsUnlock()
	{
		Start();
		GameController game = GameController.Instance;
		// A fresh start has one level unlocked, and SetUnlockLevels raises it to 2.
		Assert.Equal(1, game.GetUnlockLevels());
		game.SetUnlockLevels();
		Assert.Equal(2, game.GetUnlockLevels());

		game.SelectedMission = 2;
		// MissionUnLock for mission 2 stores 0 under Mission_2. With that mission selected,
		// GetUnlockLevels reads 1 again.
		game.MissionUnLock();
		Assert.Equal(0, PlayerPrefs.GetInt("Mission_2", 1));
		Assert.Equal(1, game.GetUnlockLevels());
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelOpensTheNextAndNeverPastTwenty()
	{
		Start(beforeLoad: () => PlayerPrefs.SetInt("1_", 3));
		GameController game = GameController.Instance;
		// Level 2 is below the stored highest (3), so SetUnlockLevels changes nothing.
		game.SelectedLevel = 2;
		game.SetUnlockLevels();
		Assert.Equal(3, game.GetUnlockLevels());

		PlayerPrefs.SetInt("1_", 20);
		// At level 20 the count stays at 20.
		game.SelectedLevel = 20;
		game.SetUnlockLevels();
		Assert.Equal(20, game.GetUnlockLevels());

		game.SelectedMission = 3;
		game.MissionUnLock();
		Assert.False(PlayerPrefs.HasKey("Mission_3"));
	}
}
