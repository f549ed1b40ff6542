using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
	public ServicesTests() : base("services") { }

	// The leaderboard shows the player's score once there is one, also after a new start,
	// the achievements, and signing out (the next request signs in again).
	[Fact]
	public void PlayGamesLeaderboardAchievementsAndSignOut()
	{
		Do("wait 4.1\ntap SignInPage.onSigIn\nwait 1.5\ntap Menu.OnLeaderBoard\nwait 0.1");
		Assert.Contains("not found in leader boards list", Said());
		ToLevel(1);
		ParkAfter(0);
		Do("wait 16");
		Said();
		Do("tap GameManager.OnAchievements");
		Assert.Contains("[games] achievements: " + ZalviLin.googleAchievementIDs[1], Said());

		Start(prefsFile);
		Do("wait 5.6\ntap Menu.OnLeaderBoard\nwait 0.1\ntap Menu.OnLeaderBoard\nwait 0.1");
		Assert.Contains("[dialog] " + ZalviLin.googleLeaderBoardAndroidName + "  score: 240", Said());
		Do("tap JAllCalls.SignOutGoogle\ntap Menu.OnAchievements\nwait 0.1");
		string said = Said();
		Assert.Contains("[games] signed out", said);
		Assert.Contains("[games] signed in", said);
	}

	// At start the reminders of the start before are cleared, the VIP and car session
	// reminders follow the ads' start, then the four fresh reminders; the last one can be cancelled.
	[Fact]
	public void RemindersAtStart()
	{
		Do("wait 1");
		Said();
		Start(prefsFile);
		Do("wait 1");
		string said = Said();
		int cleared = said.IndexOf("[notify] #6 cancelled"), car = said.IndexOf("[notify] #7 in 28800 s: Bonus Car Session"), vip = said.IndexOf("VIP Session");
		int fresh = said.IndexOf("Are You Ready To Try"), last = said.IndexOf("[notify] #12 in 234000 s: More Friends are waiting");
		Assert.True(cleared >= 0 && cleared < car && car < vip && vip < fresh && fresh < last);
		Do("tap JNotification.CancleLastNotification");
		Assert.Contains("[notify] #12 cancelled", Said());
	}

	// A banner on the loading page and on pause, interstitials between pages; once ads are
	// bought off, no banner, interstitial or promotion banner, while rewarded videos stay.
	[Fact]
	public void AdsUntilBoughtOff()
	{
		ToMenu();
		ToLevel(1);
		string said = Said();
		Assert.Contains("[ad] AdMob banner shown", said);
		Assert.Contains("[ad] AdMob banner hidden", said);
		Assert.Contains("[ad] AppLovin interstitial", said);
		Assert.Contains("[ad] Unity Ads display", said);
		Do("tap GameManager.OnPauseBtn\nwait 0.5\ntap GameManager.OnHomePause\nwait 7");

		AndroidInAppPurchaseManager.Paying = true;
		Do("tap Menu.OnShop\nwait 1\ntap Menu.PurchaseItem 1\nwait 1\ntap Menu.OnShopClose\nwait 1");
		Said();
		ToLevel(1);
		Do("tap GameManager.OnPauseBtn\nwait 0.5\ntap GameManager.OnHidePause\nhit Car(Clone) Obstacle1\nwait 4");
		said = Said();
		Assert.DoesNotContain("shown", said);
		Assert.DoesNotContain("interstitial", said);
		Assert.DoesNotContain("display", said);
		Assert.False(ZalviLinHandler.instance.cBanner.activeSelf);
		Do("tap GameManager.OnWatchToGetCoins\nwait 0.2");
		Assert.Equal(500, Coins);
	}

	// The reward chain: Unity Ads, else AppLovin, else AdMob, else "Rewarded Video Unavailable".
	// A network made not ready still shows an ad it had loaded, but loads no new one.
	[Fact]
	public void RewardFallsBackWhenANetworkIsNotReady()
	{
		ToMenu();
		Advertisement.Available = false;
		AppLovin.Available = false;
		Do("tap Menu.OnWatchToGetCoins\nwait 0.2");
		Assert.Contains("[ad] AppLovin rewarded video", Said());
		Assert.Equal(500, Coins);
		Do("tap Menu.OnWatchToGetCoins\nwait 0.2");
		Assert.Contains("[ad] AdMob rewarded video", Said());
		Assert.Equal(1000, Coins);
		GoogleMobileAd.Available = false;
		Do("wait 1\ntap Menu.OnWatchToGetCoins\nwait 1");
		Assert.Contains("[toast] Rewarded Video Unavailable", Said());
		Assert.Equal(1000, Coins);
	}

	// The social hit when the page is liked, screen and video hits when called.
	[Fact]
	public void AnalyticsHits()
	{
		ToMenu();
		Do("tap JAllCalls.LikeFBPage\ntap JAllCalls.SendAnalyticsUserAt Shop\ntap JFirebaseAnalytics.VideoWatched\ntap JFirebaseAnalytics.VideoWatched");
		string said = Said();
		Assert.Contains("[analytics] social like facebook /Button", said);
		Assert.Contains("[analytics] screen Shop", said);
		Assert.Contains("[analytics] event video play Reward 2", said);
	}

	// The VIP badge, a bought item's button disabled, the random animator, and the effect
	// that removes itself after 2 s.
	[Fact]
	public void SmallParts()
	{
		PlayerPrefs.SetInt("IsVIP", 1);
		PlayerPrefs.SetString("IsProduct1Purchased", "true");
		ToMenu();
		Assert.Equal("vip", Find("VipBadge").GetComponent<Image>().sprite.name);
		Do("tap Menu.OnShop\nwait 1");
		Assert.False(Find("NoAdsButton").GetComponent<Button>().interactable);
		Do("tap Menu.OnShopClose\nwait 1");
		ToLevel(1);
		HashSet<bool> animators = new HashSet<bool>();
		for (int i = 0; i < 6; i++)
		{
			animators.Add(Find("RandomAnimator").GetComponent<Animator>().enabled);
			Do("tap GameManager.OnPauseBtn\ntap GameManager.OnRetryPause\nwait 5");
		}
		Assert.Equal(2, animators.Count);
		Do("enter Car(Clone) Finish\nwait 0.1");
		Assert.True(Find("FireEffect(Clone)"));
		Do("wait 2");
		Assert.False(Find("FireEffect(Clone)"));
	}
}
