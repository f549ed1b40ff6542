using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : GameTest
{
	static string Popup { get { return Find("messageText").GetComponent<Text>().text; } }

	// Buying a car with coins takes the price and leaves the car unlocked and playable; without
	// enough coins nothing changes but the popup.
	[Fact]
	public void BuyingACarWithCoinsUnlocksIt()
	{
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level1\nwait 1\ntap Menu.OnNextPlayer\ntap Menu.BuyCarusingCoins");
		Assert.Equal("Not enough coins", Popup);
		Assert.False(GameData.IsVehicleUnlock(2, 1));

		PlayerPrefs.SetInt("Coins", 50100);
		Do("tap Menu.BuyCarusingCoins");
		Assert.Equal("Car is unlocked, enjoy the ride", Popup);
		Assert.Equal(100, Coins);
		Assert.True(GameData.IsVehicleUnlock(2, 1));
		Assert.Equal("100", Find("coinsTxt").GetComponent<Text>().text);
		Do("wait 0.4\ntap Menu.OnPlayAt_Player\nwait 5");
		Assert.Equal("InGame", Host.Scene);
		Assert.Equal(2, GameData.GetVehicleNo());
	}
}

public class FreeCoinsTests : GameTest
{
	// The free-credit page's subscribe pays 1,000 coins and marks the channel once the player
	// comes back after 3 s or more.
	[Fact]
	public void FreeCreditSubscribePaysOnReturn()
	{
		ToMenu();
		Do("tap Menu.FreeCredit\ntap JFreeCredit.OnYoutubeSubscribeBy\naway 3");
		Assert.Equal(1000, Coins);
		Assert.True(JAllCalls.IsSubscribeChannel());
		Assert.False(Find("subscribeYT").GetComponent<Button>().interactable);
	}
}
