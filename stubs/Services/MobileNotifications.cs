// Stand-in for the mobile plug-in suite's local notifications (UM_NotificationController, AndroidNotificationManager):
// scheduling prints a line and returns ids 1, 2, 3...; the launch notification id is 0 unless the host sets one.
using System;
using UnityEngine;

public class UM_NotificationController {
	static UM_NotificationController instance;
	public static UM_NotificationController Instance { get { if (instance == null) instance = new UM_NotificationController(); return instance; } }
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		int id = ++lastId;
		Debug.Log("Notification " + id + " scheduled: " + title + ", " + message + ", in " + seconds + " s");
		return id;
	}
}

public class AndroidNotificationManager {
	static AndroidNotificationManager instance;
	public static AndroidNotificationManager Instance { get { if (instance == null) instance = new AndroidNotificationManager(); return instance; } }
	public event Action<int> OnNotificationIdLoaded;

	// For the host: the id of the notification that launched the app (0 = none).
	public int LaunchNotificationId { get; set; }

	public void LocadAppLaunchNotificationId() { if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(LaunchNotificationId); }
}
