using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	public MenuTests() : base("menu") { }

	static Menu Menu { get { return Menu.instance; } }
	static float Scale(GameObject g) { return g.transform.localScale.x; }
	static float X(GameObject g) { return g.transform.localPosition.x; }

	// Play, settings, shop and back to the page it came from, the exit page with its
	// promotion on the back key, the big promotion on the first visit, quit.
	[Fact]
	public void MenuPagesOpenAndClose()
	{
		ToMenu();
		Assert.True(ZalviLinHandler.instance.cBigAd.activeSelf);
		Do("tap Menu.OnSettingOpen\nwait 1");
		Assert.Equal(1, Scale(Menu.settingPanel));
		Do("tap Menu.HandleBackEvent\nwait 1.2");
		Assert.Equal(0, Scale(Menu.settingPanel));
		Assert.Equal(1, Scale(Menu.playBtn_Menu));
		Do("tap Menu.OnPlayAtMenu\nwait 1\ntap Menu.OnShop\nwait 1");
		Assert.Equal(0, X(Menu.storePage));
		Do("tap Menu.OnShopClose\nwait 1");
		Assert.Equal(2500, X(Menu.storePage));
		Assert.Equal(0, X(Menu.levelSelectPage));
		Do("key Escape");
		Assert.True(Menu.exitPage.activeSelf && ZalviLinHandler.instance.exitPage.activeSelf);
		Do("key Escape");
		Assert.False(Menu.exitPage.activeSelf || ZalviLinHandler.instance.exitPage.activeSelf);
		Do("tap Menu.OnQuit");
		Assert.True(Host.QuitRequested);
	}

	// A second tap within 0.35 s of the last accepted one is refused.
	[Fact]
	public void TapGuardRefusesASecondTapWithin035Seconds()
	{
		ToMenu();
		Do("tap Menu.OnSettingOpen\ntap Menu.OnShop\nwait 1");
		Assert.False(Menu.storePage.activeSelf);
		Do("tap Menu.OnShop\nwait 1");
		Assert.True(Menu.storePage.activeSelf);
	}

	[Fact]
	public void BigPromotionOnFirstMenuVisitAndFromTheFifthOn()
	{
		ToMenu();
		Do("key Escape\nkey Escape");
		for (int visit = 2; visit <= 5; visit++)
		{
			Assert.False(ZalviLinHandler.instance.cBigAd.activeSelf);
			Do("tap Menu.OnPlayAtMenu\nwait 1\ntap Menu.HandleBackEvent\nwait 1");
		}
		Assert.True(ZalviLinHandler.instance.cBigAd.activeSelf);
	}

	// Lock, stars, best and "Watch NX" on each button; a locked level plays its count of
	// videos, less those watched at an earlier start, then opens with a popup; an open level leads
	// to car selection.
	[Fact]
	public void LockedLevelsOpenAfterTheirVideos()
	{
		PlayerPrefs.SetInt("CurrentLevelStar1OfMode1", 2);
		PlayerPrefs.SetInt("LevelBest1OffMode1", 500);
		GameData.SetAlreadyWatchVideo(5, 1, "Level");
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1");
		LevelButtons one = Level(1), three = Level(3);
		Assert.Equal(2, one.stars.Count(s => s.activeSelf));
		Assert.Equal("500", one.levelBest.text);
		Assert.True(three.lockObj.activeSelf);
		Assert.Equal("Watch 3X", three.watchText.text);
		Assert.Equal("Watch 3X", Level(5).watchText.text);

		Do("click Level3\nwait 0.1");
		Assert.False(GameData.IsLevelUnlock(3, 1));
		Do("wait 3");
		Assert.True(three.unlockObj.activeSelf);
		Assert.Equal("Level is unlocked", Find("messageText").GetComponent<Text>().text);
		Do("tap PopUpManager.OnClosePopUP\nclick Level4\nwait 0.6");
		Assert.False(GameData.IsLevelUnlock(4, 1));
		Do("wait 2");
		Assert.True(Level(4).unlockObj.activeSelf);
		Assert.Equal(3, GameData.AlreadyWatchVideo(4, "Level"));
		Do("tap PopUpManager.OnClosePopUP\nclick Level5\nwait 2.6");
		Assert.True(GameData.IsLevelUnlock(5, 1));
		Assert.Equal(4, GameData.AlreadyWatchVideo(5, "Level"));

		Do("wait 0.4\nclick Level1\nwait 1");
		Assert.Equal(1, Menu.cam.GetComponent<Animator>().GetInteger("Index"));
	}

	static LevelButtons Level(int n) { return Object.FindObjectsOfType<LevelButtons>().Single(b => b.levelNo == n); }

	// Cars within their class, the class tabs, a locked car's price and videos, unlocking
	// by videos (pressed again midway, still six in all), a locked car's play asking for item 3,
	// the deal popup on the second entry, and play with an open car through the loading tip into
	// the level.
	[Fact]
	public void CarSelection()
	{
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level1\nwait 1");
		Assert.True(Menu.unlockItem.activeSelf);
		for (int i = 0; i < 15; i++) Do("tap Menu.OnNextPlayer\nwait 0.4");
		Assert.True(Menu.rallyCars[14].activeSelf);
		Do("tap Menu.OnTapCars 2\nwait 0.4");
		Assert.True(Menu.messagePlayerUnlock.activeSelf);
		Do("tap Menu.OnTapCars 1\nwait 0.4");
		for (int i = 0; i < 12; i++) Do("tap Menu.OnPrePlayer\nwait 0.4");
		Assert.True(Menu.rallyCars[2].activeSelf && Menu.lockItem.activeSelf);
		Assert.Equal("50000", Menu.priceText.text);
		Assert.Equal("6X", Menu.watchToUnlockCarNText.text);
		Said();

		Do("tap Menu.OnPlayAt_Player\nwait 0.4");
		Assert.Contains("[store] buy unlockallcars: not paid", Said());
		Do("tap Menu.OnWatchToUnlockCar\nwait 1.1\ntap Menu.OnWatchToUnlockCar\nwait 5");
		Assert.True(GameData.IsVehicleUnlock(2, 1) && Menu.unlockItem.activeSelf);
		Assert.Equal(5, GameData.AlreadyWatchVideo(2, "Car"));

		Do("tap PopUpManager.OnClosePopUP\ntap Menu.HandleBackEvent\nwait 1\nclick Level1\nwait 1");
		Assert.Equal("A special deal is waiting in the shop", Find("messageText").GetComponent<Text>().text);
		Do("tap Menu.OnPlayAt_Player\nwait 1");
		Assert.True(Menu.loadingPage.activeSelf);
		Assert.NotEqual("", Menu.loadingMsg.text);
		Do("wait 4");
		Assert.Equal("InGame", Host.Scene);
		Assert.Equal(2, GameData.GetVehicleNo());
	}

	// Every item goes through the store; unpaid grants nothing, paid grants the item,
	// and an item bought before answers "Already Purchased".
	[Fact]
	public void ShopGrantsOnlyWhatIsPaid()
	{
		ToMenu();
		Do("tap Menu.OnShop\nwait 1");
		for (int item = 1; item <= 9; item++) Do("tap Menu.PurchaseItem " + item + "\nwait 0.2");
		Assert.Equal(0, Coins);
		Assert.False(GameData.IsLevelUnlock(2, 1) || GameData.IsVehicleUnlock(2, 1) || GameData.IsVIP() || JAdController.IsAdsdisable);

		AndroidInAppPurchaseManager.Paying = true;
		Do("tap Menu.PurchaseItem 9\nwait 0.2\ntap Menu.PurchaseItem 4\nwait 0.2");
		Assert.True(GameData.IsVIP());
		Assert.Equal(30000, Coins);
		Do("tap Menu.PurchaseItem 2\nwait 0.2\ntap Menu.PurchaseItem 3\nwait 0.6\ntap Menu.PurchaseItem 1\nwait 0.2");
		Assert.True(GameData.IsLevelUnlock(20, 1) && GameData.IsVehicleUnlock(14, 1) && GameData.IsVehicleUnlock(5, 2));
		Assert.True(JAdController.IsAdsdisable);
		Assert.Equal("true", PlayerPrefs.GetString("IsAdsdisable"));
		Said();
		Do("tap Menu.PurchaseItem 1\nwait 0.2");
		Assert.Contains("[toast] Already Purchased", Said());
	}

	// A video for 500 coins, the WhatsApp shares once each (a quick return asks again, the
	// next pays), Facebook (game time stops while its dialog is up), the page, rate and more games.
	[Fact]
	public void FreeCoinsAndSocial()
	{
		ToMenu();
		Do("tap Menu.OnWatchToGetCoins\nwait 0.2");
		Assert.Equal(500, Coins);
		Do("tap JAllCalls.WhatsAppGroupShareToGetCoins\naway 4\ntap JAllCalls.WhatsAppNormalShareToGetCoins\naway 4");
		Assert.Equal(1700, Coins);
		Said();
		Do("tap JAllCalls.WhatsAppGroupShareToGetCoins\naway 4");
		Assert.Equal(1700, Coins);
		Assert.Contains("Already Rewarded for sharing", Said());

		Start(null);
		ToMenu();
		Do("tap JAllCalls.WhatsAppGroupShareToGetCoins\naway 1");
		Assert.Contains("Must Share With Group, Try Again", Said());
		Assert.Equal(0, Coins);
		Do("tap JAllCalls.WhatsAppGroupShareToGetCoins\naway 1");
		Assert.Equal(1000, Coins);

		Do("tap Menu.SignInFacebook");
		Assert.Equal(0f, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Do("tap Menu.OnShare\ntap JAllCalls.GetUserData\ntap JAllCalls.LoadFriendsApps\ntap JAllCalls.OnInviteFriends\nwait 0.2");
		Assert.NotNull(JAllCalls.instance.GetFbProfileImage());
		Do("tap JAllCalls.LikeFBPage\ntap Menu.OnRate\ntap Menu.OnMoreGame");
		string said = Said();
		foreach (string line in new[] { "[facebook] logged in", "[facebook] posted: Car Parking", "feature.jpg", "[facebook] user data loaded", "[facebook] friends loaded: 0", "[facebook] invite sent", "[url] https://www.facebook.com/", "[url] market://details?id=", "[url] " + ZalviLin.moreGameUrlAndroid })
			Assert.Contains(line, said);
	}

	// The menu offers the subscribe entry until the channel is subscribed and the free-credit entry
	// from then on. Subscribing pays 1,000 after 3 s away; a quick return asks again, and a second
	// quick return marks the channel without coins.
	[Fact]
	public void YouTubeSubscribeNeedsThreeSecondsAway()
	{
		ToMenu();
		Assert.NotNull(Find("youtubeSubs_LS"));
		Do("tap Menu.YouTubeScribeClick\naway 3");
		Assert.Equal(1000, Coins);
		Assert.True(JAllCalls.IsSubscribeChannel());

		Start(prefsFile);
		ToMenu();
		Assert.NotNull(Find("freecredit_LS"));

		Start(null);
		ToMenu();
		Do("tap Menu.YouTubeScribeClick\naway 1");
		Assert.Contains("Must subscribe to channel, Try Again", Said());
		Assert.False(JAllCalls.IsSubscribeChannel());
		Do("tap Menu.YouTubeScribeClick\naway 1");
		Assert.True(JAllCalls.IsSubscribeChannel());
		Assert.Equal(0, Coins);
	}

	// The free-credit page's subscribe pays 1,000 coins once the player comes back after 3 s or
	// more; its video pays after 20 s away, not before.
	[Fact]
	public void FreeCreditPagePaysOnReturn()
	{
		ToMenu();
		Do("tap Menu.FreeCredit\ntap JFreeCredit.OnYoutubeSubscribeBy\naway 3");
		Assert.Equal(1000, Coins);
		Assert.True(JAllCalls.IsSubscribeChannel());
		Assert.False(Find("subscribeYT").GetComponent<Button>().interactable);
		Do("tap JFreeCredit.WatchYouTubeVideo\naway 5");
		Assert.Equal(1000, Coins);
		Do("tap JFreeCredit.WatchYouTubeVideo\naway 20");
		Assert.Equal(2000, Coins);
	}

	// Buying a car with coins takes the price and leaves the car unlocked and playable; without
	// enough coins nothing changes but the popup.
	[Fact]
	public void BuyingACarWithCoinsUnlocksIt()
	{
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level1\nwait 1\ntap Menu.OnNextPlayer\ntap Menu.BuyCarusingCoins");
		Assert.Equal("Not enough coins", Find("messageText").GetComponent<Text>().text);
		Assert.False(GameData.IsVehicleUnlock(2, 1));

		PlayerPrefs.SetInt("Coins", 50100);
		Do("tap Menu.BuyCarusingCoins");
		Assert.Equal("Car is unlocked, enjoy the ride", Find("messageText").GetComponent<Text>().text);
		Assert.Equal(100, Coins);
		Assert.True(GameData.IsVehicleUnlock(2, 1));
		Assert.Equal("100", Menu.coinsTxt.text);
		Do("wait 0.4\ntap Menu.OnPlayAt_Player\nwait 5");
		Assert.Equal("InGame", Host.Scene);
		Assert.Equal(2, GameData.GetVehicleNo());
	}
}

public class SettingsTests : GameTest
{
	public SettingsTests() : base("settings") { }

	// Sound off is stored and applied at the next start; the daily reward schedules a
	// reminder; the control layout places the brake and sets which controls work.
	[Fact]
	public void SoundDailyRewardAndControls()
	{
		ToMenu();
		Do("tap Menu.OnSettingOpen\nwait 1\ntap SoundOnOff.SwitchSound\ntap Menu.OnClaimDailyReward");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("Today Reward is Available", Said());

		Start(prefsFile);
		ToMenu();
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("OffTexture", Find("SoundButton").GetComponent<Image>().sprite.name);
		ToLevel(1);
		Do("tap GameManager.ChangeController 1");
		GameManager game = GameManager.instance;
		Assert.Equal(173, game.brakeNormal.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.False(game.accelBtn.interactable);
		Assert.True(game.arrowBtn.interactable && game.steeringBtn.interactable);
	}
}
