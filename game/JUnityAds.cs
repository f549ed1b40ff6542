/*
 * Drives Unity Ads. It initializes lazily with ZalviLin.unityAndroidId, shows the "display"
 * placement as an interstitial and the "rewardedVideo" placement for rewards, and falls back to
 * JAllCalls when no ad is ready. GiveSomeReward is the common reward sink: it is reached from a
 * finished rewarded view here and from AppLovin approvals in JRewardVideoHandler, and it notifies
 * Menu and GameManager when they exist. Each show method that finds the SDK uninitialized only
 * starts initialization and returns, so the first call after launch shows no ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class JUnityAds : MonoBehaviour
{
    public static JUnityAds instance;
    private bool isInitialized;
    private bool isRewarded;

    private string zoneId = "rewardedVideo";

    string gameId = string.Empty;

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        gameId = ZalviLin.unityAndroidId;
        if (Advertisement.isSupported)
        {
            // The flag is set only when the platform supports ads. On an unsupported platform,
            // every show call runs Initialize again and returns without showing.
            isInitialized = true;
            Advertisement.Initialize(ZalviLin.unityAndroidId);
        }
    }

    public bool ShowInterstialAd()
    {
        if (!isInitialized)
        {
            Initialize();
            return false;
        }
        // The boolean result tells the caller whether an interstitial was actually shown.
        if (Advertisement.IsReady("display"))
        {
            Advertisement.Show("display");
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool isReadyAds()
    {
        return Advertisement.IsReady();
    }

    public void GiveRewards()
    {
        isRewarded = true;
        JHeyZap.instance.GiveRewards();
    }

    public void GiveRewardsByUnity()
    {
        if (!isInitialized)
        {
            Initialize();
            return;
        }
        if (Advertisement.IsReady())
        {
            isRewarded = true;
            var options = new UnityEngine.Advertisements.ShowOptions();
            options.resultCallback = HandleShowResults;
            UnityEngine.Advertisements.Advertisement.Show(zoneId, options);
        }
        else if (!Advertisement.IsReady())
        {
            if (JAllCalls.instance)
                JAllCalls.instance.ShowRewardedAdApplovin();
        }
    }

    public void ShowAds()
    {
        if (!isInitialized)
        {
            Initialize();
            return;
        }
        isRewarded = false;

        if (Advertisement.IsReady())
        {
            var options = new UnityEngine.Advertisements.ShowOptions();
            options.resultCallback = HandleShowResultsJustAds;
            UnityEngine.Advertisements.Advertisement.Show(zoneId, options);
        }
        else
        {
            if (JAllCalls.instance)
                JAllCalls.instance.ShowDirectAds();
        }
    }

    IEnumerator ShowAd(string at, float minDelay, float maxDelay)
    {
        yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
    }
    private void HandleShowResultsJustAds(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
                break;
        }
    }

    private void HandleShowResults(ShowResult result)
    {
        // Only Finished grants the reward; Skipped and Failed give nothing.
        switch (result)
        {
            case ShowResult.Failed:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
                GiveSomeReward();
                break;
        }
    }
    public void GiveSomeReward()
    {
        if (Menu.instance)
            Menu.instance.OnCallBackVideo();
        if (GameManager.instance)
            GameManager.instance.OnCallBackVideo();
    }
}
