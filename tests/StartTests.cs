using StandIn;
using Xunit;

public class StartTests : GameTest
{
	public StartTests() : base("start") { }

	// The splash for 4 s, then the sign-in page until the sign-in bonus was taken (a guest is
	// asked again on the next start), then the menu, from the stored prefs.
	[Fact]
	public void SplashLeadsToSignInUntilTheBonusWasTaken()
	{
		Do("wait 3.9");
		Assert.Equal("Splash", Host.Scene);
		Do("wait 0.2\ntap SignInPage.OnGuest\nwait 0.5");
		Assert.Equal("Menu", Host.Scene);

		Start(prefsFile);
		Do("wait 4.1");
		Assert.Equal("SignInPage", Host.Scene);
		Do("tap SignInPage.onSigIn\nwait 0.5");
		Assert.Equal("Menu", Host.Scene);

		Start(prefsFile);
		Do("wait 4.1");
		Assert.Equal("Menu", Host.Scene);
	}
}

public class SignInTests : GameTest
{
	// Google sign-in pays 250 coins once, with a toast, and opens the menu.
	[Fact]
	public void GoogleSignInPaysOnceAndOpensMenu()
	{
		Do("wait 4.1\ntap SignInPage.onSigIn\nwait 0.5");
		Assert.Contains("[toast] Successfully Get 250 Coins for Sign In", Said());
		Assert.Equal("Menu", Host.Scene);
		Assert.Equal(250, Coins);
		Do("tap Menu.SignInGoogle\nwait 0.5");
		Assert.Equal(250, Coins);
	}
}
