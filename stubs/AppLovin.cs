// Stand-in for the AppLovin SDK: its interstitial and rewarded video load on a later frame; a shown
// rewarded video, watched to the end, sends its events by name to the listener object (shown,
// reward approved, hidden) and then needs a reload. Tests can make it not ready.
using System;
using StandIn;
using UnityEngine;

public static class AppLovin
{
	public static bool Available = true;
	static bool interstitialLoaded, rewardedLoaded;
	static string listener;

	internal static void Reset()
	{
		Available = true;
		interstitialLoaded = rewardedLoaded = false;
		listener = null;
	}

	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
	public static void PreloadInterstitial() { Host.Later(() => interstitialLoaded = Available); }
	public static bool HasPreloadedInterstitial() { return interstitialLoaded; }
	public static bool IsIncentInterstitialReady() { return rewardedLoaded; }

	public static void LoadRewardedInterstitial()
	{
		Host.Later(() =>
		{
			rewardedLoaded = Available;
			if (rewardedLoaded) Send("LOADEDREWARDED");
		});
	}

	public static void ShowInterstitial()
	{
		interstitialLoaded = false;
		Console.WriteLine("[ad] AppLovin interstitial");
		PreloadInterstitial();
	}

	public static void ShowRewardedInterstitial()
	{
		rewardedLoaded = false;
		Console.WriteLine("[ad] AppLovin rewarded video");
		Host.Later(() =>
		{
			Send("DISPLAYEDREWARDED");
			Send("REWARDAPPROVEDINFO|1|coins");
			Send("HIDDENREWARDED");
		});
	}

	static void Send(string ev)
	{
		GameObject target = GameObject.Find(listener);
		if (target) target.SendMessage("onAppLovinEventReceived", ev, SendMessageOptions.DontRequireReceiver);
	}
}
