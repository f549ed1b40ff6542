using UnityEngine;

/// <summary>
/// Routes the game's ad calls to the ad networks: banners and interstitials to AdMob and AppLovin,
/// rewarded videos into the Unity Ads, AppLovin, AdMob chain. Lives on the services object, which it
/// keeps for the whole session. Once ads are bought off, no banner or interstitial is shown; rewarded
/// videos stay.
/// </summary>
public class JAdController : MonoBehaviour
{
	public static JAdController instance;
	public static bool IsAdsdisable = false;

	/// <summary>
	/// Base address of the pictures that posts link to.
	/// </summary>
	public string fbImageLink = ZalviLin.imagePathUrl;

	void Awake()
	{
		instance = this;
		IsAdsdisable = PlayerPrefs.GetString("IsAdsdisable") == "true";
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (JGoogleAds.instance)
			JGoogleAds.instance.InitializeAll();
		if (JUnityAds.instance)
			JUnityAds.instance.Initialize();
		if (JHeyZap.instance)
			JHeyZap.instance.Initialize();
		if (JNotification.instance)
			JNotification.instance.SetAfterAdsLoadNotification();
	}

	public void GiveRewards()
	{
		if (JUnityAds.instance)
			JUnityAds.instance.GiveRewards();
	}

	public void ShowRewardedAdGoolge()
	{
		if (JGoogleAds.instance)
			JGoogleAds.instance.ShowRewardedVideoAd();
	}

	public void ShowRewardedAdApplovin()
	{
		if (JRewardVideoHandler.instance)
			JRewardVideoHandler.instance.ShowRewardedAdApplovin();
	}

	public void ShowInterstialAppLovin(bool tryDirectAdOnFail)
	{
		if (IsAdsdisable)
			return;
		if (JRewardVideoHandler.instance)
			JRewardVideoHandler.instance.ShowInterstitailAdAppLovin(tryDirectAdOnFail);
	}

	/// <summary>
	/// AdMob's interstitial, else Unity Ads'. It never goes back to AppLovin, whose own fallback
	/// comes here.
	/// </summary>
	public void ShowDirectAds()
	{
		if (IsAdsdisable)
			return;
		if (JGoogleAds.instance && JGoogleAds.instance.ShowInterstitialAd())
			return;
		if (JUnityAds.instance)
			JUnityAds.instance.ShowInterstialAd();
	}

	public void ShowAd(string at)
	{
		if (IsAdsdisable)
			return;
		if (JRewardVideoHandler.instance)
			JRewardVideoHandler.instance.ShowInterstitailAppLovin();
	}

	public void ShowBanner()
	{
		if (IsAdsdisable)
			return;
		if (JGoogleAds.instance)
			JGoogleAds.instance.ShowBanner();
	}

	public void HideBanner()
	{
		if (JGoogleAds.instance)
			JGoogleAds.instance.HideBanner();
	}

	public void NoAdsPurchasedSucc()
	{
		IsAdsdisable = true;
		PlayerPrefs.SetString("IsAdsdisable", "true");
		HideBanner();
	}
}
