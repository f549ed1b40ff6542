/*
 * Sets up push notifications through OneSignal and schedules local reminder notifications through
 * the UM notification controller. Start initialises push when isOnSignalPush is set, clears
 * earlier local notifications and half a second later schedules a fresh set of reminders. Other
 * scripts use the static instance for toasts and for extra reminders that are scheduled only when
 * BigAd2017.showInvalid is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OneSignalPush.MiniJSON;

public class JNotification : MonoBehaviour {
    public static JNotification instance;
    public bool isOnSignalPush = true;
    /// <summary>
    /// Only HandleNotification is attached to it, in Start.
    /// </summary>
    private Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;

    /// <summary>
    /// Holds the id returned by the most recent scheduling call; each call overwrites it, so
    /// CancleLastNotification cancels only that one.
    /// </summary>
    int LastNotificationId;
    [HideInInspector]
    public int dailyrewardId = 4;
    int[] nIds = new int[] { 0, 1, 2 ,3, 14,5,6,7,89, 8};

    bool isSet = false;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {

        if (isOnSignalPush)
        {
            GoogleCloudMessageService.Instance.Init();

            
            OneSignal.StartInit(ZalviLin.cloudId, null)
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();

            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

            ActionGameThriveNotificationReceived += HandleNotification;
        }

        ClearHoursNotification();
        // Invoke finds SetFreshNotification by name, so renaming that method stops the reminders
        // from being scheduled.
        Invoke("SetFreshNotification", 0.5f);
    }

    public void SetFreshNotification()
    {

        // Delays are in seconds: 5 * 3600 = 18000, so this fires five hours after scheduling.
        ScheduleLocalNotification("Are You Ready To Try Something addictive", 5 * 3600, nIds[0]);/// 5 Hours

        ScheduleLocalNotification("You are the best Car driving, Tap to play", 38 * 3600, nIds[1]);/// 38 Hours

        ScheduleLocalNotification("Few Levels are Left Tap to complete know", 24 * 3600, nIds[2]);/// 24 Hours

        ScheduleLocalNotification("More Friends are waiting for you, Tap to play now " , 65 * 3600, nIds[3]);/// 65 Hours
    }

    public void ClearHoursNotification()
    {
        // Cancels local notification ids 0 through 9, one per entry in nIds, using the loop index
        // as the id.
        for (int i = 0; i < nIds.Length; i++)
        {
            UM_NotificationController.Instance.CancelLocalNotification(i);
        }
    }

    public void ShowNotificationPopUp()
    {
        UM_NotificationController.Instance.ShowNotificationPoup("Hello", "Notification popup test");
    }


    public void ScheduleLocalNotification(string msg, int _seconds, int id)
    {
        LastNotificationId = UM_NotificationController.Instance.ScheduleLocalNotification(Application.productName, msg, _seconds);
    }

    public void CancleLastNotification()
    {
        UM_NotificationController.Instance.CancelLocalNotification(LastNotificationId);
    }

    public void CancleAllNotification()
    {
        UM_NotificationController.Instance.CancelAllLocalNotifications();
    }

    public void ToastMessage(string msg)
    {
        AndroidNotificationManager.Instance.ShowToastNotification(msg);
    }

    public void SetAfterAdsLoadNotification()
    {
        if (!isSet)
        {
            // Runs once per component, so later calls do nothing; the car reminder fires after
            // 28800 seconds and the VIP one after 136800.
            isSet = true;
            SetCarSession(8 * 3600);
            SetVipSessions(38 * 3600);
        }
    }

    public void SetVipSessions(int seconds)
    {
        if (BigAd2017.showInvalid)
        {
            this.ScheduleLocalNotification("VIP Session is started for 2 Hours, Coins and score will be double - Tap to play now ", seconds, 666);
        }
    }

    public void SetCarSession(int seconds)
    {
        if (BigAd2017.showInvalid)
        {
            ScheduleLocalNotification("Bonus Car Session is available all car are unlock for 2 hours - Tap to play now", seconds, 888);
        }
    }

    public void SetDailyRewardNotification(int seconds)
    {
        if (BigAd2017.showInvalid)
        {
            ScheduleLocalNotification("Today Reward is Available Tap to play and claim your reward", seconds, 333);
        }
    }

    void Update()
    {

    }

    void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (additionalData != null)
        {

            if (additionalData.ContainsKey("discount")) {}

            if (additionalData.ContainsKey("bonusCredits")) {}
        }
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result) {

    }
}
