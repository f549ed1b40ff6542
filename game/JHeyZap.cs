/*
 * Wraps Heyzap mediation for interstitials, a top banner and incentivized video, with JUnityAds as
 * the fallback for rewards. Every display method returns early while isInitialize is false, and
 * the reward methods then pay out through GiveRewardsByUnity instead. Payout for Heyzap videos
 * happens in the display listener, which reads the static isForRewarded flag set by whichever
 * method started the video.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.SceneManagement;
public class JHeyZap : MonoBehaviour {
    public static JHeyZap instance;
	bool isInitialize = false;
	HZBannerShowOptions showOptions;
  HZShowOptions showOptionsIncentive;
    /// <summary>
    /// Static because the listener below is a field initializer and can only reach static members.
    /// </summary>
    public static bool isForRewarded = false;

	HZIncentivizedAd.AdDisplayListener listenerIncentive =
	(string adState, string adTag) =>
{
  // A completed video pays a reward only when GiveRewards started it; the flag is then cleared.
  if ( adState.Equals("incentivized_result_complete") )
            {
               // Prints "incentivized_result_complete" if the user completes an incentivized ad.
               // "incentivized_result_incomplete" if the user does not.
            if(JHeyZap.isForRewarded) {
              JUnityAds.instance.GiveSomeReward();
            }
            JHeyZap.isForRewarded = false;
            }

            if (adState.Equals("incentivized_result_incomplete") )
            {
            }
            };

    void Awake() {
        instance = this;
    }

	public void Initialize() {

		isInitialize = false;
	}

	void AddListener()
    {
		// Registers the listener that turns completed incentivized videos into rewards.
		HZIncentivizedAd.SetDisplayListener(listenerIncentive);
	}



	public void ShowSuit()
    {
		HeyzapAds.ShowMediationTestSuite();
	}

	public void ShowFullAd()
    {
		if(!isInitialize)
			return;
		HZInterstitialAd.Show();
	}

	public void CreateBanner()
    {
		if(!isInitialize)
			return;

		// ShowBanner passes these options, so CreateBanner has to run first.
		showOptions = new HZBannerShowOptions();
		showOptions.Position = HZBannerShowOptions.POSITION_TOP;
    }

    public void HideBanner()
    {
		if(!isInitialize)
			return;
        HZBannerAd.Hide();
    }

    public void ShowBanner()
    {
		if(!isInitialize)
			return;
        HZBannerAd.ShowWithOptions(showOptions);
    }

    public void ShowChartBoost() {
    }

	public void FetchAd() {
		if(!isInitialize)
			return;

		HZInterstitialAd.Fetch("post-level");

	}

	void GiveSomeReward() {
		if(!isInitialize){
			JUnityAds.instance.GiveRewardsByUnity();
			return;
		}
		JUnityAds.instance.GiveSomeReward();
	}

	public void GiveRewards() {

		if(!isInitialize){
			JUnityAds.instance.GiveRewardsByUnity();
			return;
		}
			// When no incentivized ad is ready for the post-level tag, the reward comes from Unity
			// Ads instead.
			if (HZIncentivizedAd.IsAvailable("post-level")) {
			HZIncentivizedShowOptions options_incentive = new HZIncentivizedShowOptions();

	    	options_incentive.Tag = "post-level";
	    	HZIncentivizedAd.ShowWithOptions(options_incentive);
        isForRewarded = true;
			}
			else {
			JUnityAds.instance.GiveRewardsByUnity();
			}

	}

    public void ShowVideoAd() {

        if (!isInitialize)
        {
            JUnityAds.instance.GiveRewardsByUnity();
            return;
        }
        if (HZIncentivizedAd.IsAvailable("post-level"))
        {
            HZIncentivizedShowOptions options_incentive = new HZIncentivizedShowOptions();
            options_incentive.Tag = "post-level";
            HZIncentivizedAd.ShowWithOptions(options_incentive);
            // Marks this video as unpaid, so the listener gives no reward on completion.
            isForRewarded = false;
        }
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {

			if(!isInitialize)
				return;

			// OnBackPressed reports whether Heyzap consumed the back key.
			if (HeyzapAds.OnBackPressed()){
              return;
		  }
	    }
	}
}
