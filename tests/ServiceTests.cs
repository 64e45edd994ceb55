/*
 * Tests IntegrationManager, the hub for ads, rewarded videos, billing, notifications, analytics
 * and sharing. Setup flips its has* switches before the first frame. Show calls placement methods
 * by name and returns the lines they print. Results are read from the Log, the Wallet, the
 * RemoveAds pref and the newest GenericPopUp under its canvas. A purchase call logs an unpaid
 * request; Store.FinishPurchasePaid delivers the paid answer that pays out.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class ServiceTests
{
	/// <summary>
	/// Short names for each network's exact log line, used in the placement tables.
	/// </summary>
	const string H = "Heyzap interstitial shown", C = "Chartboost interstitial shown", U = "Unity Ads video shown", A = "AdMob interstitial shown";

	/// <summary>
	/// These read the singletons on every access, so after each Start they refer to the new
	/// instances.
	/// </summary>
	static IntegrationManager IM { get { return IntegrationManager.Instance; } }
	static UM_InAppPurchaseManager Store { get { return UM_InAppPurchaseManager.Client; } }

	// The newest popup under the services' PopupCanvas, as "title | message" (null when there is none).
	static string Popup()
	{
		GenericPopUp p = Find<IntegrationManager>().CanvasObj.GetComponentsInChildren<GenericPopUp>().LastOrDefault();
		return p == null ? null : p.title_txt.text + " | " + p.message_txt.text;
	}

	/// <summary>
	/// Turns off every service switch. It is used as setup, so it runs after the scene is built but
	/// before the manager's first frame starts any service.
	/// </summary>
	static void AllOff()
	{
		var im = Find<IntegrationManager>();
		im.hasUnityAds = im.hasGoogleMobileAds = im.hasHeyzappAds = im.hasChartboostAds = false;
		im.hasLocalNotification = im.hasAnalytics = im.hasInappPurchases = false;
	}

	// Calls a placement as the game's scripts do, without running a frame in between.
	static string Show(string placement)
	{
		ClearLog();
		// The empty type array picks the parameterless overload, since some placements are
		// overloaded; the trimmed log is "" when nothing was shown.
		typeof(IntegrationManager).GetMethod(placement, new System.Type[0]).Invoke(IM, null);
		return Log.Trim();
	}

	[Fact]
	public void ServicesStartByTheirSwitchesAndOneManagerIsKeptAcrossScenes()
	{
		Start();
		IntegrationManager im = IM;
		// A short wait lets services finish starting before their effects are checked.
		Wait(0.1f);
		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
		Assert.Contains("Initialize Unity Ads using Game ID 1000001", Log);
		Assert.Contains("Billing connected", Log);
		Assert.True(im.hasHeyzapAds_RewardedVideo());
		Assert.True(im.hasChartBoostAds_RewardedVideo());
		Assert.Equal(A, Show("ShowAdmobInterstetials"));
		ClearLog();
		// Loading another scene keeps the same manager, leaves only one copy and does not connect
		// billing again.
		Application.LoadLevel("MissionSelection");
		Wait(0.1f);
		Assert.Same(im, Find<IntegrationManager>());
		Assert.Single(Object.FindObjectsOfType<IntegrationManager>());
		Assert.DoesNotContain("Billing connected", Log);

		// A launch notification is set and every switch is off: nothing starts, the AdMob
		// placement prints nothing and no popup appears.
		Start(beforeLoad: () => AndroidNotificationManager.Instance.LaunchNotificationId = 1, setup: AllOff);
		Wait(0.1f);
		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
		Assert.DoesNotContain("Initialize Unity Ads", Log);
		Assert.DoesNotContain("Billing connected", Log);
		Assert.False(IM.hasHeyzapAds_RewardedVideo());
		Assert.False(IM.hasChartBoostAds_RewardedVideo());
		Assert.Equal("", Show("ShowAdmobInterstetials"));
		Assert.Null(Popup());
	}

	[Fact]
	public void BannerShowsAndHidesAndEachPlacementShowsTheFirstAdAvailableInItsOrder()
	{
		Start();
		Assert.Contains("AdMob banner 1 shown", Log);
		Assert.Equal("AdMob banner 1 hidden", Show("HideBanner"));

		// placement, its ad with every network ready, its ad right after (the first used up)
		var orders = new[] {
			("SpecialAdsCalling", H, C), ("SpecialStaticAds", H, C), ("EveryLoadingScreen", A, H),
			("GamePausePanel", H, U), ("GameFailPanel", U, U), ("GameCompletePanel", U, U),
			("MoreGameExitPanel", H, U), ("ExitGamePanel", C, C), ("ReplayButton", A, H), ("HomeButton", A, H),
			("SettingsGamePanel", C, C), ("ShowMoreGames", "Chartboost more apps shown", "Chartboost more apps shown"),
			("ShowAdmobInterstetials", A, A), ("ShowRewardedVideoAd", "AdMob rewarded video shown", "AdMob rewarded video shown") };
		// Each placement gets a fresh Start, so every network is ready again. For example,
		// EveryLoadingScreen shows AdMob first and Heyzap after it.
		foreach (var (placement, first, next) in orders)
		{
			Start();
			Wait(0.1f);
			Assert.Equal(first, Show(placement));
			Assert.Equal(next, Show(placement));
		}
	}

	[Fact]
	public void RewardedVideosPayTheirCashWithThePopupAndASkippedOnePaysNothingAndSaysSo()
	{
		Start();
		Wait(0.1f);
		// Each rewarded video pays the amount it was called with: 100, then 50 and 25, giving 175.
		// The popup names the network.
		IM.ShowUnityAds_RewardedVideo("Cash", 100);
		Assert.Equal(100, Wallet);
		Assert.Equal("100", Label("Cash"));
		Assert.Equal("Get your reward | You have completed the video, collect your reward of (Unity)", Popup());
		IM.ShowHeyzApp_RewardsVideo("Cash", 50);
		Assert.Equal(150, Wallet);
		IM.ShowChartBoost_RewardedVideo("Cash", 25);
		Assert.Equal(175, Wallet);
		Assert.Equal("175", Label("Cash"));
		IM.SpecialRewardedAds();
		Assert.Equal("Get your reward | You have completed the video, collect your reward of (Heyzap)", Popup());

		// A skipped Unity video pays nothing, leaving 175, and the popup says it was skipped.
		UnityEngine.Advertisements.Advertisement.SkipNextVideo();
		IM.ShowUnityAds_RewardedVideo("Cash", 100);
		Assert.Equal(175, Wallet);
		Assert.Equal("Video Skipped | You have skipped the video, try again (Unity) ", Popup());
	}

	[Fact]
	public void PurchasesPayThePackOrRemoveAdsOnlyWhenTheStoreAnswersPaid()
	{
		Start();
		Wait(0.1f);
		// getLocalizePrice returns the store's price text for a product.
		Assert.Equal("$0.99", IM.getLocalizePrice("cp_1"));
		// The request alone, answered unpaid, pays nothing and shows no popup.
		Click("IntegrationManager", "Purchase_Consumable", "cp_1");
		Assert.Contains("Billing purchase: cp_1 (unpaid)", Log);
		Assert.Equal(0, Wallet);
		Assert.Null(Popup());

		// Every configured pack, once paid, adds its own Cash and shows a success popup.
		foreach (IntegrationManager.Consumable pack in IM.inappsManager.Consumable)
		{
			int before = Wallet;
			IM.Purchase_Consumable(pack.BundleID);
			Store.FinishPurchasePaid(pack.BundleID);
			Assert.Equal(before + pack.Cash, Wallet);
			Assert.StartsWith("Purchase success", Popup());
		}
		IM.Purchase_NonConsumable("remove_ads");
		Store.FinishPurchasePaid("remove_ads");
		Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
		Assert.StartsWith("Purchase success", Popup());
	}

	[Fact]
	public void LocalNotificationsAreScheduledAndALaunchFromOneShowsItsReward()
	{
		// The launch notification id is set before the load, so the manager reports that
		// notification's reward when it starts.
		Start(beforeLoad: () => AndroidNotificationManager.Instance.LaunchNotificationId = 2);
		Assert.Equal("Notification  | App was laucnhed with notification id: 2 has reward?: True type of reward: Cash has value: 500 (Local Notifications)", Popup());
		ClearLog();
		IM.LocalNotifications();
		// Two notifications are scheduled, one hour and one day ahead; carriage returns are
		// removed so the check does not depend on line endings.
		Assert.Equal("Notification 1 scheduled: Gangster Missions, Your free cash is waiting!, in 3600 s\n"
			+ "Notification 2 scheduled: Gangster Missions, The gangsters are back in town., in 86400 s", Log.Trim().Replace("\r", ""));
	}

	[Fact]
	public void AnalyticsSendsScreenAndEventHits()
	{
		Start();
		ClearLog();
		// The one-argument overload sends a screen hit; the three-argument one sends an event hit
		// with a value of 1.
		IM.UpdateAnalytics("Store Screen");
		IM.UpdateAnalytics("Store", "Buy", "cp_1");
		Assert.Contains("Analytics screen hit: Store Screen", Log);
		Assert.Contains("Analytics event hit: Store, Buy, cp_1, 1", Log);
	}

	[Fact]
	public void SharesGoToTheNetworkThatShareTypeOrTheVariantNames()
	{
		Start();
		IntegrationManager im = IM;
		string d = im.Description;
		var ways = new[] {
			("Share_Native_Text", IntegrationManager.typeOfSharing.Native_Text, "Native share: Gangster Missions, {0} (no texture)"),
			("Share_Native_ScreenShot", IntegrationManager.typeOfSharing.Native_ScreenShot, "Native share: Gangster Missions, {0} (with texture)"),
			("Share_Facebook_Text", IntegrationManager.typeOfSharing.Facebook_Text, "Facebook share: {0} (no texture)"),
			("Share_Facebook_ScreenShot", IntegrationManager.typeOfSharing.Facebook_ScreenShot, "Facebook share: {0} (with texture)"),
			("Share_Facebook_Texture", IntegrationManager.typeOfSharing.Facebook_Texture, "Facebook share: {0} (with texture)"),
			("Share_WhatsApp_Texture", IntegrationManager.typeOfSharing.WhatsApp, "WhatsApp share: {0} (with texture)"),
			("Share_Twitter_text", IntegrationManager.typeOfSharing.Twitter_text, "Twitter share: {0} (no texture)"),
			("Share_Twitter_ScreenShot", IntegrationManager.typeOfSharing.Twitter_ScreenShot, "Twitter share: {0} (with texture)") };
		// Each loop prints three lines. The variant method shares the Description; Share() with
		// that ShareType does the same; Share(text) uses the text, except that ScreenShot types
		// still share the Description.
		foreach (var (variant, type, line) in ways)
		{
			ClearLog();
			Click("IntegrationManager", variant);
			im.ShareType = type;
			Click("IntegrationManager", "Share");
			Click("IntegrationManager", "Share", "Come and play");
			string shared = variant.Contains("ScreenShot") ? d : "Come and play";
			Assert.Equal(new[] { string.Format(line, d), string.Format(line, d), string.Format(line, shared) },
				Log.Trim().Replace("\r", "").Split('\n'));
		}
		// With CanShare off, both Share overloads print nothing.
		im.CanShare = false;
		ClearLog();
		Click("IntegrationManager", "Share");
		Click("IntegrationManager", "Share", "Come and play");
		Assert.Equal("", Log);
	}

	// ---- Rules ----

	[Fact]
	public void RemoveAdsTrueStopsEveryPlacementAndTheBanner()
	{
		// With RemoveAds stored as true, no ad is shown at start, and every placement, the banner
		// and the direct network calls print nothing.
		Start(beforeLoad: () => PlayerPrefs.SetString("RemoveAds", "true"));
		Wait(0.1f);
		Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
		Assert.DoesNotContain("shown", Log);
		foreach (string placement in new[] { "ShowBanner", "SpecialAdsCalling", "SpecialStaticAds", "EveryLoadingScreen",
			"GamePausePanel", "GameFailPanel", "GameCompletePanel", "MoreGameExitPanel", "ExitGamePanel", "ReplayButton",
			"HomeButton", "SettingsGamePanel", "ShowAdmobInterstetials", "ShowUnity_SkipableVideo",
			"ShowChartBoost_Interstitial", "ShowHeyzApp_SkipableVideo_Or_Interstitial" })
			Assert.Equal("", Show(placement));
	}

	[Fact]
	public void AVideoPaysOnlyTheRewardItWasShownForAndAMissingHeyzapVideoSaysSo()
	{
		// With Heyzap off, SpecialRewardedAds falls back to Chartboost, and that video pays
		// nothing, so the wallet keeps only the Unity 100.
		Start(setup: () => Find<IntegrationManager>().hasHeyzappAds = false);
		Wait(0.1f);
		IM.ShowUnityAds_RewardedVideo("Cash", 100);
		IM.SpecialRewardedAds();
		Assert.Contains("Chartboost rewarded video shown", Log);
		Assert.Equal(100, Wallet);

		// The parameterless Heyzap video with Heyzap off shows an unavailable popup and pays
		// nothing.
		IM.ShowHeyzApp_RewardsVideo();
		Assert.Equal("Video Unavailable | Check you internet connection (heyzapp)", Popup());
		Assert.Equal(100, Wallet);
	}

	[Fact]
	public void PurchasesWithoutBillingOrOfABoughtProductShowTheirErrorAndBuyNothing()
	{
		Start(setup: () => Find<IntegrationManager>().hasInappPurchases = false);
		// TestPurchase takes no product, so null is passed. Each error popup is closed with OK so
		// the next loop checks a fresh one.
		foreach (var (purchase, product) in new[] { ("Purchase_Consumable", "cp_1"), ("Purchase_NonConsumable", "remove_ads"), ("TestPurchase", null) })
		{
			Click("IntegrationManager", purchase, product);
			Assert.Equal("Error | Inapp manager not initiated (Inapp)", Popup());
			Click("MyPopup", "OkPressed");
			Assert.Null(Popup());
		}
		Assert.DoesNotContain("Billing purchase", Log);

		// Finishing unlock_all as paid, with no request, marks it as owned. A later purchase then
		// shows Already purchased and sends no request.
		Start();
		Store.FinishPurchasePaid("unlock_all");
		ClearLog();
		Click("IntegrationManager", "Purchase_NonConsumable", "unlock_all");
		Assert.Equal("Already purchased | You have already purchased this product: unlock_all (Inapp)", Popup());
		Assert.DoesNotContain("Billing purchase", Log);
	}

	[Fact]
	public void AnUnpaidAnswerPaysNothingAndAPaidOnePaysOnce()
	{
		Start();
		// The paid answer is delivered twice but pays once, so cp_1 gives 10000 and not 20000.
		IM.Purchase_Consumable("cp_1");
		Store.FinishPurchasePaid("cp_1");
		Wait(0.1f);
		Store.FinishPurchasePaid("cp_1");
		Assert.Equal(10000, Wallet);

		// The success popup is closed first so the final Null check only sees what the unpaid
		// requests leave.
		Click("MyPopup", "OkPressed");
		Click("IntegrationManager", "Purchase_NonConsumable", "remove_ads");
		Click("IntegrationManager", "TestPurchase");
		Assert.Contains("Billing purchase: remove_ads (unpaid)", Log);
		Assert.Contains("Billing purchase: android.test.Purchased (unpaid)", Log);
		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
		Assert.Equal(10000, Wallet);
		Assert.Null(Popup());
	}
}
