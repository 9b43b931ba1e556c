using UnityEngine;
using EasyMobile;
using System;

public static class NotificationsManager {

	/// <summary>
	/// seconds is an offset from now, e.g. 3600 fires one hour later.
	/// </summary>
	public static void CreateNotification ( string key, string title, string message, int seconds ) {
		// A notification already scheduled under this key is replaced, not left pending.
		CancelNotification (key);
		NotificationContent notification = new NotificationContent ();
		notification.title = title;
		notification.body = message;

		DateTime fireDate = DateTime.Now.Add (new TimeSpan(0, 0, seconds));

		string notiId = Notifications.ScheduleLocalNotification(fireDate, notification);
		// The returned id is stored per key so CancelNotification can find it later.
		PlayerPrefs.SetString ("LocalNotification_" + key, notiId);
	}

	public static void CancelNotification( string key ){
		string notiId = PlayerPrefs.GetString ("LocalNotification_" + key, string.Empty);
		// Nothing is cancelled for keys that were never scheduled.
		if (notiId != string.Empty) {
			Notifications.CancelPendingLocalNotification (notiId);
		}
	}

	public static void CancelAllNotifications(){
		Notifications.CancelAllPendingLocalNotifications ();
	}
}
