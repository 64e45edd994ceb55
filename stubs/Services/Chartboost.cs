// Stand-in for the Chartboost SDK: interstitials and rewarded videos are available once cached; showing one prints a line,
// uses it up and raises the close or complete event. The game's three CB enums stay in src/ChartboostSDK.
using System;
using UnityEngine;

namespace ChartboostSDK {
	public static class Chartboost {
		static bool interstitial, rewardedVideo;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void CreateWithAppId(string appId, string appSignature) { }
		public static void setAutoCacheAds(bool autoCacheAds) { } // ads are cached only when asked for
		public static void cacheInterstitial(CBLocation location) { interstitial = true; }
		public static void cacheRewardedVideo(CBLocation location) { rewardedVideo = true; }
		public static bool hasInterstitial(CBLocation location) { return interstitial; }
		public static bool hasRewardedVideo(CBLocation location) { return rewardedVideo; }

		public static void showInterstitial(CBLocation location) {
			if (!interstitial) return;
			Debug.Log("Chartboost interstitial shown");
			interstitial = false;
			if (didCloseInterstitial != null) didCloseInterstitial(location);
		}

		public static void showRewardedVideo(CBLocation location) {
			if (!rewardedVideo) return;
			Debug.Log("Chartboost rewarded video shown");
			rewardedVideo = false;
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
		}

		public static void showMoreApps(CBLocation location) { Debug.Log("Chartboost more apps shown"); }
	}

	public class CBLocation {
		static CBLocation defaultLocation;
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static CBLocation Default { get { if (defaultLocation == null) defaultLocation = new CBLocation("Default"); return defaultLocation; } }
		public override string ToString() { return name; }
	}

	// The game only names this type (in a handler nothing raises).
	public enum CBImpressionError { }
}
