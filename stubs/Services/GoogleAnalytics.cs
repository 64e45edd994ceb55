// Stand-in for the Google Analytics plug-in (SA.Analytics.Google): each screen or event hit prints one line.
using UnityEngine;

namespace SA.Analytics.Google {
	public static class Manager {
		static AnalyticsClient client;
		public static AnalyticsClient Client { get { if (client == null) client = new AnalyticsClient(); return client; } }
		public static void SetTrackingId(string trackingId) { }
		public static void StartTracking() { }
	}

	public class AnalyticsClient {
		public void SendScreenHit(string screenName) { Debug.Log("Analytics screen hit: " + screenName); }
		public void SendEventHit(string category, string action, string label, int value, bool nonInteraction) {
			Debug.Log("Analytics event hit: " + category + ", " + action + ", " + label + ", " + value);
		}
	}
}
