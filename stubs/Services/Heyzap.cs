// Stand-in for the Heyzap SDK: an ad is available once fetched; showing one prints a line and uses it up,
// a rewarded video also calls the display listener with "incentivized_result_complete".
using UnityEngine;

namespace Heyzap {
	public static class HeyzapAds {
		public static void Start(string publisherId, int flags) { }
	}

	public static class HZInterstitialAd {
		static bool available;
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }
		public static void Show() {
			if (!available) return;
			Debug.Log("Heyzap interstitial shown");
			available = false;
		}
	}

	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string state, string tag);
		static bool available;
		static AdDisplayListener listener;
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }
		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
		public static void Show() {
			if (!available) return;
			Debug.Log("Heyzap rewarded video shown");
			available = false;
			if (listener != null) listener("incentivized_result_complete", "default");
		}
	}
}
