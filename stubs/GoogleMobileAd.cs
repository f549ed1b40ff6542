// Stand-in for Google Mobile Ad (AdMob): the rewarded video, banners and interstitials load on a later
// frame, show, and raise the plug-in's events. Tests can make them fail to load.
using System;
using StandIn;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd
{
	public static bool Available = true;
	static bool rewardedLoaded;

	public static bool IsInited { get; private set; }
	public static event Action<int> OnRewardedVideoAdFailedToLoad;
	public static event Action<string, int> OnRewarded;
	public static event Action OnRewardedVideoLoaded;
	public static event Action OnRewardedVideoAdClosed;

	internal static void Reset()
	{
		Available = true;
		rewardedLoaded = IsInited = false;
		OnRewardedVideoAdFailedToLoad = null;
		OnRewarded = null;
		OnRewardedVideoLoaded = null;
		OnRewardedVideoAdClosed = null;
		AndroidAdMobController.Instance = new AndroidAdMobController();
	}

	public static void Init() { IsInited = true; }

	public static void LoadRewardedVideo()
	{
		Host.Later(() =>
		{
			rewardedLoaded = Available;
			if (rewardedLoaded) { if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded(); }
			else if (OnRewardedVideoAdFailedToLoad != null) OnRewardedVideoAdFailedToLoad(3);
		});
	}

	public static void ShowRewardedVideo()
	{
		if (!rewardedLoaded) return;
		rewardedLoaded = false;
		Console.WriteLine("[ad] AdMob rewarded video");
		Host.Later(() =>
		{
			// The reward here is always 1 of "coins", whichever ad unit was shown. With AdMob, the
			// type and amount of the reward come from the ad unit's own settings.
			if (OnRewarded != null) OnRewarded("coins", 1);
			if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
		});
	}
}

public class AndroidAdMobController
{
	public static AndroidAdMobController Instance { get; internal set; } = new AndroidAdMobController();

	public bool IsInited { get; private set; }
	public string BannersUunitId { get; private set; } = "";
	public string InterstisialUnitId { get; private set; } = "";
	public string RewardedVideoAdUnitId { get; private set; } = "";
	public bool isInterestitalLoaded { get; private set; }

	public void Init(string bannersUnitId)
	{
		IsInited = true;
		BannersUunitId = bannersUnitId;
	}

	public void SetBannersUnitID(string id) { BannersUunitId = id; }
	public void SetInterstisialsUnitID(string id) { InterstisialUnitId = id; }
	public void SetRewardedVideoAdUnitID(string id) { RewardedVideoAdUnitId = id; }
	/// <summary>
	/// The anchor and size are ignored here. Each banner loads on the next frame and then shows, or
	/// stays unloaded when ads are made unavailable.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(); }
	public void LoadInterstitialAd() { Host.Later(() => isInterestitalLoaded = GoogleMobileAd.Available); }

	public void ShowInterstitialAd()
	{
		if (!isInterestitalLoaded) return;
		isInterestitalLoaded = false;
		Console.WriteLine("[ad] AdMob interstitial");
	}
}

public class GoogleMobileAdBanner
{
	internal GoogleMobileAdBanner()
	{
		Host.Later(() =>
		{
			IsLoaded = GoogleMobileAd.Available;
			if (IsLoaded && ShowOnLoad) Show();
		});
	}

	public bool ShowOnLoad { get; set; } = true;
	public bool IsLoaded { get; private set; }
	public bool IsOnScreen { get; private set; }

	public void Show()
	{
		IsOnScreen = true;
		Console.WriteLine("[ad] AdMob banner shown");
	}

	public void Hide()
	{
		IsOnScreen = false;
		Console.WriteLine("[ad] AdMob banner hidden");
	}
}
