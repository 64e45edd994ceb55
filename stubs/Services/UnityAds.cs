// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised and stays ready; a show prints a line
// and reports Finished, or Skipped when a test has the player skip it; a show when not ready reports Failed.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
		public static bool IsReady(string placementId = null) { return isInitialized; }
		static bool skipNext;

		// For tests only: the player skips the next video.
		public static void SkipNextVideo() { skipNext = true; }

		public static void Show(string placementId = null, ShowOptions options = null) {
			Action<ShowResult> callback = options != null ? options.resultCallback : null;
			if (!IsReady(placementId)) { if (callback != null) callback(ShowResult.Failed); return; }
			Debug.Log(skipNext ? "Unity Ads video skipped" : "Unity Ads video shown");
			ShowResult result = skipNext ? ShowResult.Skipped : ShowResult.Finished;
			skipNext = false;
			if (callback != null) callback(result);
		}
	}
}
