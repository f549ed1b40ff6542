// Stand-in for Android Native's toast, dialog and push (GCM) classes, Ultimate Mobile's local
// notifications and OneSignal push: they print what they show; local notifications are kept with
// increasing ids until cancelled one by one or all, and, as on a phone, from one start to the next.
using System;
using System.Collections.Generic;
using StandIn;

namespace OneSignalPush.MiniJSON
{
	// Imported by the game; nothing from it is used.
	public static class Namespace { }
}

public class AndroidNotificationManager
{
	public static AndroidNotificationManager Instance { get; } = new AndroidNotificationManager();
	public void ShowToastNotification(string message) { Console.WriteLine("[toast] " + message); }
}

public enum AndroidDialogTheme { ThemeDeviceDefaultDark }

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message, AndroidDialogTheme theme) { Console.WriteLine("[dialog] " + title + ": " + message); }
}

public class GoogleCloudMessageService
{
	public static GoogleCloudMessageService Instance { get; } = new GoogleCloudMessageService();
	public void Init() { }
}

public class UM_NotificationController
{
	class Kept
	{
		public SortedDictionary<int, string> Scheduled { get; set; } = new SortedDictionary<int, string>();
		public int LastId { get; set; }
	}

	readonly Kept kept = Host.Restore<Kept>("notifications");

	public static UM_NotificationController Instance { get; private set; } = new UM_NotificationController();
	internal static void Reset() { Instance = new UM_NotificationController(); }

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		kept.Scheduled[++kept.LastId] = message;
		Host.Keep("notifications", kept);
		Console.WriteLine("[notify] #" + kept.LastId + " in " + seconds + " s: " + message);
		return kept.LastId;
	}

	public void CancelLocalNotification(int id)
	{
		if (!kept.Scheduled.Remove(id)) return;
		Host.Keep("notifications", kept);
		Console.WriteLine("[notify] #" + id + " cancelled");
	}

	public void CancelAllLocalNotifications()
	{
		kept.Scheduled.Clear();
		Host.Keep("notifications", kept);
		Console.WriteLine("[notify] all cancelled");
	}

	public void ShowNotificationPoup(string title, string message) { Console.WriteLine("[notify] " + title + ": " + message); }
}

public class OSNotificationOpenedResult { }

public class OneSignal
{
	public enum OSInFocusDisplayOption { Notification }
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public static OSInFocusDisplayOption inFocusDisplayType { get; set; }
	public static Builder StartInit(string appId, string googleProjectNumber) { return new Builder(); }

	public class Builder
	{
		NotificationOpened opened;
		public Builder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
		public void EndInit() { }
	}
}
