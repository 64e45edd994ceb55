// Stand-in for the mobile plug-in suite's ad part (UM_AdManager, AdMob settings and rewarded videos) and the
// GoogleMobileAds.Api banner size: a loaded ad prints a line when shown, is used up and raises its close event.
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api {
	public enum GADBannerSize { SMART_BANNER }
}

public static class UM_AdManager {
	static bool interstitialLoaded;
	static int bannerCount;
	public static event Action OnInterstitialLoaded, OnInterstitialClosed;

	public static void Init() { }
	public static void StartInterstitialAd() { }
	public static void ResetActions() { OnInterstitialLoaded = null; OnInterstitialClosed = null; }

	// The ad is loaded at once; the network answers OnInterstitialLoaded one frame later.
	public static void LoadInterstitialAd() {
		if (interstitialLoaded) return;
		interstitialLoaded = true;
		UM_Runner.NextFrame(() => { if (OnInterstitialLoaded != null) OnInterstitialLoaded(); });
	}

	public static void ShowInterstitialAd() {
		if (!interstitialLoaded) return;
		Debug.Log("AdMob interstitial shown");
		interstitialLoaded = false;
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return ++bannerCount; }
	public static void ShowBanner(int id) { Debug.Log("AdMob banner " + id + " shown"); }
	public static void HideBanner(int id) { Debug.Log("AdMob banner " + id + " hidden"); }
}

// Hidden object kept across scenes that runs what the plug-in answers one frame later.
class UM_Runner : MonoBehaviour {
	static UM_Runner runner;
	static List<Action> answers;

	public static void NextFrame(Action answer) {
		if (runner == null) {
			GameObject go = new GameObject("UM_Runner");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<UM_Runner>();
		}
		if (answers == null) answers = new List<Action>();
		answers.Add(answer);
	}

	void Update() {
		if (answers == null) return;
		Action[] now = answers.ToArray();
		answers.Clear();
		foreach (Action answer in now) answer();
	}
}

public class GoogleMobileAdSettings {
	static GoogleMobileAdSettings instance;
	public static GoogleMobileAdSettings Instance { get { if (instance == null) instance = new GoogleMobileAdSettings(); return instance; } }
	public string Android_BannersUnitId, Android_InterstisialsUnitId, Android_RewardedVideoAdUnitId;
	public string IOS_BannersUnitId, IOS_InterstisialsUnitId, IOS_RewardedVideoAdUnitId;
	public string WP8_BannersUnitId, WP8_InterstisialsUnitId, WP8_RewardedVideoAdUnitId;
}

public class AndroidAdMobController {
	static AndroidAdMobController instance;
	public static AndroidAdMobController Instance { get { if (instance == null) instance = new AndroidAdMobController(); return instance; } }
	bool rewardedLoaded;
	public event Action OnRewardedVideoLoaded, OnRewardedVideoAdClosed;

	public void SetRewardedVideoAdUnitID(string id) { }

	public void LoadRewardedVideo() {
		if (rewardedLoaded) return;
		rewardedLoaded = true;
		if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
	}

	public void ShowRewardedVideo() {
		if (!rewardedLoaded) return;
		Debug.Log("AdMob rewarded video shown");
		rewardedLoaded = false;
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}
}
