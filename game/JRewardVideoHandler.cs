/*
 * Wraps the AppLovin SDK for rewarded and interstitial ads, and falls back to providers reached
 * through JAllCalls when AppLovin has nothing ready. Awake publishes the instance and initializes
 * the SDK. Start preloads both ad kinds and registers this GameObject's name as the listener, so
 * AppLovin events arrive as strings in onAppLovinEventReceived. That handler reloads the rewarded
 * ad after a load failure or after the ad is hidden, and passes approvals to
 * JUnityAds.GiveSomeReward.
 */
using UnityEngine;
using System;

public class JRewardVideoHandler : MonoBehaviour {
    public static JRewardVideoHandler instance;

    private bool isLoaded;    

    void Awake()
    {
        instance = this;
        AppLovin.InitializeSdk();
    }
	void Start () {
        AppLovin.PreloadInterstitial();

        AppLovin.LoadRewardedInterstitial();
        // The SDK is given the object's name rather than a reference, so events reach whichever
        // GameObject carries that name.
        AppLovin.SetUnityAdListener(this.gameObject.name);
    }

    public void ShowRewardedAdApplovin()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else
        {
            if (JAllCalls.instance)
                JAllCalls.instance.ShowRewardedAdGoolge();
        }
    }
    /// <summary>
    /// When tryDirectAdOnFail is false and no interstitial is preloaded, nothing is shown at all.
    /// </summary>
    public void ShowInterstitailAdAppLovin(bool tryDirectAdOnFail = true)
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else
        {
            if (JAllCalls.instance)
            {
                if (tryDirectAdOnFail)
                    JAllCalls.instance.ShowDirectAds();
            }
        }
    }
    /// <summary>
    /// Unlike ShowInterstitailAdAppLovin, this has no fallback when nothing is preloaded.
    /// </summary>
    public void ShowInterstitailAppLovin()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
    }

    /// <summary>
    /// Checks run in order with Contains, so "REWARDAPPROVEDINFO" must be tested before
    /// "REWARDAPPROVED", which it contains. Only an approval grants the reward.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            if (JUnityAds.instance)
                JUnityAds.instance.GiveSomeReward();
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // Requesting a new rewarded ad here keeps one loading for the next
            // ShowRewardedAdApplovin call.
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("REWARDAPPROVED"))
        {
            if (JUnityAds.instance)
                JUnityAds.instance.GiveSomeReward();
        }
        else if (ev.Contains("DISPLAYEDREWARDED"))
        {
            // Shown is not watched: the reward waits for the approval.
        }
    }

    // Update is called once per frame
    void Update () {		
	}
}
