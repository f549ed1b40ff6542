/*
 * Acts as one scene-wide entry point for UI and other scripts. Most public methods check that a
 * target singleton exists and forward the call to it, so a call is quietly dropped when that
 * component is missing or destroyed. Result callbacks go back to Menu, SignInPage or GameManager
 * in the same way. One-time reward flags are kept in PlayerPrefs. Share and YouTube rewards take
 * two steps: a start method stores Time.time and a pending reward type, then opens an outside app,
 * and OnApplicationFocus judges the return and clears the pending type.
 */
using UnityEngine;
using SA.Common.Models;
using UnityEngine.UI;
using SA.IOSNative.StoreKit;
using SA.Common.Pattern;
using SA.Analytics.Google;
using SA.Analytics.Firebase;

public class JAllCalls : MonoBehaviour 
{
	
	/// <summary>
	/// Set in Awake with no duplicate check, so the last JAllCalls to wake is the one other scripts
	/// reach.
	/// </summary>
	public static JAllCalls instance = null;
	/// <summary>
	/// Pending reward type, set by a start method and read on the next focus regain; empty means no
	/// reward is pending.
	/// </summary>
	string freeCreditType = string.Empty;
	public bool isRewardedJustWatched = false;

	bool isInitializeStore = false;

	/// <summary>
	/// Counts focus returns that came back too fast for the group and normal WhatsApp rewards; held
	/// in memory only, so they start at zero again with each new instance.
	/// </summary>
	int whatsAppNCount = 0;
	int whatsAppGCount = 0; 

	/// <summary>
	/// Time.time when the player was sent out to share or subscribe; OnApplicationFocus compares
	/// the return time with this value plus 3 seconds.
	/// </summary>
	float nativeOutTime  = 0;
	int subscriptionCount = 0;
	void Awake () 
	{
		instance = this;
	}


	//GOOGLE PART


	public void SignInGoogle()
	{
		// Unity's bool test on an object is false for both null and destroyed objects, which is
		// why each forwarder checks the instance this way.
		if(JGameServices.instance)
			JGameServices.instance.SignIn ();
	}

	public bool IsConnectedWithGoogle()
	{
		if(JGameServices.instance)
			return	JGameServices.instance.IsConnected();
		return false;
	}

	public void CallBackSignInGoogle()
	{
		if(Menu.instance)
			Menu.instance.OnCallBackSignWithGoogle();

		if(SignInPage.instance)
			SignInPage.instance.OnCallBackSignWithGoogle();

	}

	public void SignOutGoogle()
	{
		if(JGameServices.instance)
			JGameServices.instance.SignOut();
	}

	public void ShowLeaderboard()
	{
		if(JGameServices.instance)
			JGameServices.instance.ShowLeaderBoard ();
	}
	public void ShowAchivements()
	{ 
		if(JGameServices.instance)
			JGameServices.instance.ShowAchivements();
	}
	public void SubmitScore(int _score)
	{
		if(JGameServices.instance)
			JGameServices.instance.SubmitScore (_score);
	}

	public void UnlockAchivments(int n)
	{
		if(JGameServices.instance)
			JGameServices.instance.UnlockAchivements (n);
	}

	public void ResetAllAchivements()
	{
		if(JGameServices.instance)
			JGameServices.instance.ResetAllAchivements ();
	}
// GOOGLE ENDS


	//GOOGLE PLUS PART
	public void ShowGPlus()
	{

	}
	public void HideGPlus()
	{

	}

	public void SetGPlus()
	{

	}

	public void SetGPlus(float x,float y)
	{

	}

	//GOOGLE PLUS END


	// FACEBOOK PART
	public void InitFacebook()
	{		
		if(JFacebook.instance)
			JFacebook.instance.OnInit();
	}

	public void SignInFacebook()
	{		
		if(JFacebook.instance)
			JFacebook.instance.SignIn();
	} 

	public void SignOutFacebook()
	{		
		if(JFacebook.instance)
			JFacebook.instance.SignOut();
	}

	/// <summary>
	/// When not logged in, this only starts sign-in; the post needs a second Share call after login
	/// succeeds.
	/// </summary>
	public void Share()
	{		
		if(JFacebook.instance)
		{
			if(! SPFacebook.Instance.IsLoggedIn)
				JFacebook.instance.SignIn();
			else
				JFacebook.instance.PostMsg();
		}
	}
	/// <summary>
	/// Returns null until JFacebook has loaded the user data and then the large profile image, so
	/// GetUserData must run first.
	/// </summary>
	public UnityEngine.Sprite  GetFbProfileImage()
	{
		if(JFacebook.instance)
			return JFacebook.instance._UserProfileImage;
		return null;
	}

	public void  GetUserData()
	{
		if(JFacebook.instance)
			JFacebook.instance.LoadUserData();
	}
	public void  LoadFriendsApps()
	{
		if(JFacebook.instance)
			JFacebook.instance.LoadFriendsInfo(5);
	}
	public void  GetFriendList()
	{
		if(JFacebook.instance)
			JFacebook.instance.GetFriendsList();
	}
	public void  OnInviteFriends()
	{
		if(JFacebook.instance)
			JFacebook.instance.InviteToPlayTheGame();

	}
	public void CallBackOnInviteSucc()
	{
		if(Menu.instance)
			Menu.instance.CallBackInvite();
	}
	
	
	public void  LikeFBPage()
	{
		// The analytics hit is sent first, and the page URL from ZalviLin.fbpage opens whether or
		// not analytics is present.
		if(JFirebaseAnalytics.instance)
			JFirebaseAnalytics.instance.SocialHit("Button");
		
		Application.OpenURL(ZalviLin.fbpage);
	}

	public bool IsConnectedWithFacebook()
	{
		return SPFacebook.Instance.IsLoggedIn;
	}

	public void CallBackSignInFacebook()
	{
		if(Menu.instance)
			Menu.instance.OnCallBackSignWithFacebook();
	} 
	public void OnWhatsAppShare()
	{
		if(JFacebook.instance)
			JFacebook.instance.OnShareNative();

	}

	// FB End
	
	//COMMON PART
	 
	
	public void SendAnalyticsUserAt(string page)
	{
		if(JFirebaseAnalytics.instance)
			JFirebaseAnalytics.instance.UserAtPage(page);
	}


	public void ShowCSmallBanner()
	{  
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowCBannerAds();
	}


	public void ShowBigAd()
	{  
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowCBigAds();
		 
	} 
	 
	
	public void ShowMoreGames()
	{
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowMoreGame ();
 	}	
	
	public void HideAll()
	{  
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.HideAll();
	} 
	

	public void ShowExitPage()
	{  
		 
		 
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowExitPage();
	}
	 

	public void ShowExitPage2()
	{  
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowExitPage2();
	}


	public void OnRate()
	{
		// Builds the store address from this app's own identifier, so no app id is written into
		// the code.
		Application.OpenURL("market://details?id="+Application.identifier);
	}
	

	public void ShowAdAt(string at,float minDelay,float maxDelay)
	{
		StartCoroutine(ShowAd(at,minDelay,maxDelay));
	}

	public void ShowRewardedAdGoolge()
	{ 
		if(JAdController.instance)
			JAdController.instance.ShowRewardedAdGoolge();
	}
	public void ShowRewardedAdApplovin()
	{ 
		if(JAdController.instance)
			JAdController.instance.ShowRewardedAdApplovin ();
	}
	public void ShowAfterFailRewardAds()
	{   
		if(JAdController.instance)
			JAdController.instance.ShowInterstialAppLovin (true);
	}
	public void ShowDirectAds()
	{   
		if(JAdController.instance)
			JAdController.instance.ShowDirectAds ();
	}
	System.Collections.IEnumerator ShowAd(string at,float minDelay,float maxDelay)
	{
		// The float Random.Range picks a delay between minDelay and maxDelay; for example, 1 and 3
		// might give 2.4 s. WaitForSeconds counts scaled time, so the wait stalls while
		// Time.timeScale is 0.
		yield return new WaitForSeconds(Random.Range(minDelay,maxDelay));
		// The controller is checked after the wait, so the ad is skipped if the controller was
		// destroyed in the meantime.
		if(JAdController.instance)
			JAdController.instance.ShowAd(at);
	}	

	public void ShowBanner()
	{
		if(JAdController.instance)
			JAdController.instance.ShowBanner();
	}


	public void HideBanner()
	{		
		
		if(JAdController.instance)
			JAdController.instance.HideBanner();	
	}

	public void GiveRewards()
	{
		if(JAdController.instance)
			JAdController.instance.GiveRewards();
	}

	public void PurchaseItem(string id)
	{
		if(JInApp.instance)
			JInApp.instance.PurchaseItem(id);
	}

	public bool IsAdsDisable()
	{
		// True only when the controller exists and its static ads-disabled flag is set; a missing
		// controller reads as ads enabled.
		if(JAdController.instance && JAdController.IsAdsdisable)
			return true;
		return false;
	}
	public void PurchaseItem(int no)
	{
		// Products already owned stop here with a toast, so the store is never asked to sell them
		// again.
		if(JInApp.IsProductPurchased(no))
		{
			JNotification.instance.ToastMessage("Already Purchased");
			return;
		}


		if(JInApp.instance)
			JInApp.instance.PurchaseItem(no);
	}
	
	public void CallBackItemPurchased(int _itemNo)
	{
		// Product number 1 also switches the ad controller to its no-ads state; every product
		// number is then passed on to Menu.
		if(_itemNo==1)
		{
			if (JAdController.instance) 
			{ 
				JAdController.instance.NoAdsPurchasedSucc();
			}
			
			
		}

		if(Menu.instance)
			Menu.instance.OnCallBackPurchasedItem(_itemNo);
	}
	
	
	public void InitStore()
	{
		// The flag is set before the JInApp check, so this runs at most once per instance, even if
		// JInApp was absent on the first call.
		if(isInitializeStore)
			return;
		isInitializeStore = true;
		if(JInApp.instance)
			JInApp.instance.InitializeStore();
	}

	// STORE END




	public static bool IsWhatsAppGroupCreditGet()
	{
		// Only the exact string "true" counts; a missing key or any other value reads as not yet
		// credited.
		if(PlayerPrefs.GetString("IsWhatsAppGroupCreditGet")=="true")
			return true;
		return false;
	}
	public static bool IsWhatsAppNormalCreditGet()
	{
		if(PlayerPrefs.GetString("IsWhatsAppNormalCreditGet")=="true")
			return true;
		return false;
	}
	public static void SetIsWhatsAppGroupCreditGet(string _val)
	{ 
		PlayerPrefs.SetString("IsWhatsAppGroupCreditGet",_val);
	}
	public static void SetIsWhatsAppNormalCreditGet(string _val)
	{ 
		PlayerPrefs.SetString("IsWhatsAppNormalCreditGet",_val);
	}


	public void WhatsAppNormalShareToGetCoins()
	{
		// A share that was already credited stops here with a toast, and no share sheet opens.
		if(IsWhatsAppNormalCreditGet())
		{
			if(JNotification.instance)
				JNotification.instance.ToastMessage("Already Rewarded for sharing");
			return;
		}

		// Recording the time and the pending type before the share sheet opens lets
		// OnApplicationFocus measure how long the player was away.
		nativeOutTime = Time.time;
		freeCreditType = "WhatsAppNormal" ;
		OnWhatsAppShare();
	} 
	public void WhatsAppGroupShareToGetCoins()
	{
		if(IsWhatsAppGroupCreditGet())
		{
			if(JNotification.instance)
				JNotification.instance.ToastMessage("Already Rewarded for sharing");
			return;
		}

		nativeOutTime = Time.time;
		freeCreditType = "WhatsAppGroup" ;
		OnWhatsAppShare();
	} 

	public void ShowFreeCredit()
	{
		if(ZalviLinHandler.instance)
			ZalviLinHandler.instance.ShowFreeCredit();
	}

	public static bool IsSubscribeChannel()
	{
		if(PlayerPrefs.GetString("IsSubscribeChannel")=="true")
			return true;
		return false;
	}
	public static void SetIsSubscribeChannelTo(string _val)
	{ 
		PlayerPrefs.SetString("IsSubscribeChannel",_val);
	}


	public static bool IsSignInGoogleCreditGet()
	{
		if(PlayerPrefs.GetString("IsSignInGoogleCreditGet")=="true")
			return true;
		return false;
	}
	public static void SetIsSignInGoogleCreditGet(string _val)
	{ 
		PlayerPrefs.SetString("IsSignInGoogleCreditGet",_val);
	}
	public static bool IsSignInFacebookCreditGet()
	{
		if(PlayerPrefs.GetString("IsSignInFacebookCreditGet")=="true")
			return true;
		return false;
	}
	public static void SetIsSignInFacebookCreditGet(string _val)
	{ 
		PlayerPrefs.SetString("IsSignInFacebookCreditGet",_val);
	}
	public void OnYoutubeSubscribeBy()
	{
		nativeOutTime = Time.time;
		freeCreditType = "YouTubeBy";
		Application.OpenURL(ZalviLin.youTubeSubUrl);
	}
	public void OnYoutubeSubscribeClick()
	{
		nativeOutTime = Time.time;
		freeCreditType = "YouTube";
		Application.OpenURL(ZalviLin.youTubeSubUrl);
	} 

	/// <summary>
	/// Runs on every focus change, but only a regain with a pending type does anything.
	/// freeCreditType is cleared at the end of every regain, so each attempt is judged once and the
	/// player must press the button again to retry.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		
		if(focus)
		{
			switch(freeCreditType)
			{
			case "WhatsAppGroup" :
				// A return at least 3 seconds after leaving counts as shared. For example, leaving
				// at 10.0 and returning at 12.5 fails the test 12.5 >= 13.0 and goes to the
				// quick-return branch.
				if(Time.time >= nativeOutTime+3)
				{ 
					nativeOutTime = Time.time;
					SetIsWhatsAppGroupCreditGet("true");
					GameData.SetCoins(GameData.GetCoins()+1000);
					if(Menu.instance)
						Menu.instance.OnCallBackWhatsAppGroupShare();
					if(JNotification.instance)
						JNotification.instance.ToastMessage("Successfully Rewarded 1000 Coins");
				}
				else
				{
					// A quick return still pays on the second try. The first quick return finds
					// the count at 0 and only gets the retry toast; the count then becomes 1, so
					// the next quick return is rewarded.
					if(whatsAppGCount>=1)
					{
						SetIsWhatsAppGroupCreditGet("true");
						GameData.SetCoins(GameData.GetCoins()+1000);
						if(Menu.instance)
							Menu.instance.OnCallBackWhatsAppGroupShare();
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Successfully Rewarded 1000 Coins");
					}
					else
					{
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Must Share With Group, Try Again");
					}
					whatsAppGCount++;
				}
				break;
			case "WhatsAppNormal" :
				// Same rule as the group share, but with 200 coins and its own counter.
				if(Time.time >= nativeOutTime+3)
				{
					SetIsWhatsAppNormalCreditGet("true");
					nativeOutTime = Time.time;
					GameData.SetCoins(GameData.GetCoins()+200);
					if(Menu.instance)
						Menu.instance.OnCallBackWhatsAppGroupShare();
					if(JNotification.instance)
						JNotification.instance.ToastMessage("Successfully Rewarded 200 Coins");
				}
				else
				{
					if(whatsAppNCount>=1)
					{
						SetIsWhatsAppNormalCreditGet("true");
						GameData.SetCoins(GameData.GetCoins()+200);
						if(Menu.instance)
							Menu.instance.OnCallBackWhatsAppGroupShare();
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Successfully Rewarded 200 Coins");
					}	
					else
					{
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Must Share With Group, Try Again");
					} 
					whatsAppNCount++;
				}
				break; 
			case "YouTube":
				if(Time.time >= nativeOutTime+3)
				{ 
					nativeOutTime = Time.time;
					if(JNotification.instance)
						JNotification.instance.ToastMessage("You just rewarded 1,000 coins for subscribing our channel");
					
					GameData.SetCoins(GameData.GetCoins()+1000);
					SetIsSubscribeChannelTo("true");
					
					if(Menu.instance)
						Menu.instance.CallBackOnYouTubeSubscripe();
					freeCreditType = string.Empty;
				}
				else
				{
					// On a second quick return the channel is marked subscribed without coins. The
					// counter is reset to 0 and then incremented to 1, so the next quick return
					// does the same again.
					if(subscriptionCount>=1)
					{
						SetSubscriptionOnOverCount ();
						subscriptionCount = 0;
					}
					subscriptionCount++;
					
					
					if(JNotification.instance)
						JNotification.instance.ToastMessage("Must subscribe to channel, Try Again");
					
				}
				break; 
			case "YouTubeBy":
				if(Time.time >= nativeOutTime+3)
				{ 
					nativeOutTime = Time.time;
					if(JNotification.instance)
						JNotification.instance.ToastMessage("You just rewarded 1,000 coins for subscribing our channel");
					
					GameData.SetCoins(GameData.GetCoins()+1000);
					SetIsSubscribeChannelTo("true");
					
					if(Menu.instance)
						Menu.instance.CallBackOnYouTubeSubscripe();

					freeCreditType = string.Empty;
				}
				else
				{
					if(subscriptionCount>=1)
					{
						SetSubscriptionOnOverCount ();
						subscriptionCount=0;
					}
					subscriptionCount++;
					if(JNotification.instance)
						JNotification.instance.ToastMessage("Must subscribe to channel, Try Again");
		 
				}
				break; 
				
			}

		 

			freeCreditType = string.Empty;
		}
		 

	}
	/// <summary>
	/// Marks the channel as subscribed and notifies Menu and GameManager, but adds no coins, unlike
	/// the timed success branches.
	/// </summary>
	void SetSubscriptionOnOverCount()
	{
		SetIsSubscribeChannelTo("true");
		
		if(Menu.instance)
			Menu.instance.CallBackOnYouTubeSubscripe();
		if(GameManager.instance)
			GameManager.instance.CallBackOnYouTubeSubscripe();
	}



	public void ToastMessage(string msg)
	{
		if(JNotification.instance)
			JNotification.instance.ToastMessage(msg);
	}
}
