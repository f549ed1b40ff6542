/*
 * Drives AdMob banner, interstitial and rewarded video ads through a plugin controller.
 * InitializeAll must run first: it copies the unit ids from ZalviLin, initialises the plugin if
 * needed and points the controller at each ad type's unit id. The banner is created lazily, kept
 * in a static registry keyed by game object name, and shown or hidden on request. Rewarded video
 * loads are retried after failures and after each close, and completed views are paid out through
 * JUnityAds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class JGoogleAds : MonoBehaviour {

  public static JGoogleAds instance;

  private string BannersUnitId = string.Empty;
  public GADBannerSize size = GADBannerSize.SMART_BANNER;
  public TextAnchor anchor = TextAnchor.LowerCenter;
  /// <summary>
  /// Shared by every JGoogleAds instance; created on first access through registerdBanners.
  /// </summary>
  private static Dictionary<string, GoogleMobileAdBanner> _registerdBanners;
  GoogleMobileAdBanner banner;

private string InterstitialUnitId = string.Empty;

private string RewardedUnitId = string.Empty;
/// <summary>
/// Set true when a rewarded video finishes loading and false when a load fails; ShowRewardedVideoAd
/// reads it to decide between showing and the fallbacks.
/// </summary>
public bool isRewardedAvailable;

  public void Awake() {
    instance = this;
  }

  public void InitializeAll()
    {
        BannersUnitId = ZalviLin.googleAndroidBannerId;
        InterstitialUnitId = ZalviLin.googleAndroidInterestitialId;

        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }

        InitBanner();
        InitializeInterstisial();
        InitializeRewardedVideo();
    }

    public void InitBanner() {
    	// If the controller is already initialised, the unit id is replaced only when it differs;
    	// otherwise Init is called with this id. The interstitial and rewarded setup methods
    	// follow the same pattern with their own ids.
    	if(AndroidAdMobController.Instance.IsInited) {
			if(!AndroidAdMobController.Instance.BannersUunitId.Equals(BannersUnitId)) {
				AndroidAdMobController.Instance.SetBannersUnitID(BannersUnitId);
			}
		} else {
			AndroidAdMobController.Instance.Init(BannersUnitId);
		}
    }

    public void CreateBanner() {

    	// Creates at most one banner per component; ShowOnLoad false keeps it hidden after it
    	// loads until ShowBanner is called.
    	if(banner == null) {
			banner = AndroidAdMobController.Instance.CreateAdBanner(anchor, size);
      registerdBanners[sceneBannerId] = banner;
      banner.ShowOnLoad = false;
		}
    }

    public void ShowBanner() {
      if (banner == null)
      {
        banner = AndroidAdMobController.Instance.CreateAdBanner(anchor, size);
        registerdBanners[sceneBannerId] = banner;
      }
        // Only a loaded banner that is not already on screen is shown; while it is still loading,
        // this call shows nothing.
        if (banner != null && banner.IsLoaded && !banner.IsOnScreen)
        {
      		banner.Show();
    	}
    }

    public void HideBanner() {
    	if(banner!=null && banner.IsLoaded){
            if (banner.IsOnScreen)
            {
                banner.Hide();
            }
      }
      else if(banner != null) {
    		banner.ShowOnLoad = false;
    	}
    }

public static Dictionary<string, GoogleMobileAdBanner> registerdBanners {
      get {
        if(_registerdBanners == null) {
          _registerdBanners = new Dictionary<string, GoogleMobileAdBanner>();
        }
        return _registerdBanners;
      }
    }

public string sceneBannerId {
      get {
        // Example: a component on an object named AdsManager registers under banner_AdsManager;
        // objects sharing a name overwrite each other's entry in the static dictionary.
        return "banner_" + gameObject.name;
      }
    }

    public void InitializeInterstisial()
    {
        if (AndroidAdMobController.Instance.IsInited)
        {
            if (!AndroidAdMobController.Instance.InterstisialUnitId.Equals(InterstitialUnitId))
            {
                AndroidAdMobController.Instance.SetInterstisialsUnitID(InterstitialUnitId);
            }
        }
        else
        {
            AndroidAdMobController.Instance.Init(InterstitialUnitId);
        }
    }

    public bool ShowInterstitialAd()
    {
        // Returns true only when an ad was shown; otherwise it starts a load and returns false, so
        // a later call can show it.
        if (AndroidAdMobController.Instance.isInterestitalLoaded)
        {
            AndroidAdMobController.Instance.ShowInterstitialAd();
            return true;
        }
        else
        {
            AndroidAdMobController.Instance.LoadInterstitialAd();
            return false;
        }
    }


    public void InitializeRewardedVideo()
    {
        RewardedUnitId = ZalviLin.googleAndroidRewardedVideoId;
        if (AndroidAdMobController.Instance.IsInited)
        {
            if (!AndroidAdMobController.Instance.RewardedVideoAdUnitId.Equals(RewardedUnitId))
            {
                AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(RewardedUnitId);
            }
        }
        else
        {
            AndroidAdMobController.Instance.Init(RewardedUnitId);
        }
        // These handlers are added on every call, so calling this method twice makes each event
        // run its handler twice.
        GoogleMobileAd.OnRewardedVideoAdFailedToLoad += OnHandleFailedToLoad;
        GoogleMobileAd.OnRewarded += HandleOnRewarded;
        GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
        GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
        GoogleMobileAd.LoadRewardedVideo();
    }

    private void OnHandleFailedToLoad(int n)
    {
        isRewardedAvailable = false;
        // Invoke finds LoadRewardedVideo by name, so renaming that method stops the retry; the
        // half-second delay spaces out retries after repeated failures.
        Invoke("LoadRewardedVideo", 0.5f);
    }
    void HandleOnRewarded(string it, int count){

		if (JUnityAds.instance) {
			JUnityAds.instance.GiveSomeReward();
		} else {
			// Without a static JUnityAds instance, a JUnityAds component is expected on this same
			// object.
			GetComponent<JUnityAds>().GiveSomeReward();
		}

	}
    void HandleOnRewardedVideoLoaded()
    {
        isRewardedAvailable = true;
    }
    void HandleOnRewardedVideoAdClosed()
    {
        // Queues the next rewarded video 0.25 seconds after the current one closes, so another is
        // loading for the next request.
        Invoke("LoadRewardedVideo", 0.25f);
        
    }

    public void ShowRewardedVideoAd()
    {
        if (isRewardedAvailable)
        {
            GoogleMobileAd.ShowRewardedVideo();
        }
        else
        {
            // Both fallbacks are optional and each runs only when its instance exists.
            if (JNotification.instance)
            {
                JNotification.instance.ToastMessage("Rewarded Video Unavailable");
            }
            if (JAllCalls.instance)
            {
                JAllCalls.instance.ShowAfterFailRewardAds();
            }
        }
    }

    public void LoadRewardedVideo()
    {
        GoogleMobileAd.LoadRewardedVideo();
    }
}
