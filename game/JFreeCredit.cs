/*
 * Drives a free-coins panel. Its buttons are disabled for rewards already recorded in the
 * JAllCalls PlayerPrefs flags, and it runs its own leave-and-return check before granting coins.
 * Start methods store Time.time and a pending type, then open a URL; OnApplicationFocus judges the
 * return, clears the type and refreshes the buttons. Its timing state is separate from the one in
 * JAllCalls.
 */
using UnityEngine;
using SA.Common.Models;
using UnityEngine.UI;
 
using SA.Analytics.Google;
using SA.Analytics.Firebase;

public class JFreeCredit : MonoBehaviour 
{
	

	

	public Button subscribeYT;
	public Button signInG;
	public Button signInF;
	public Button watchBtn;
	string freeCreditType = string.Empty;
	float nativeOutTime  = 0;
	int subscriptionCount = 0;


	string[] youTubeVideoUrl = new string[]{"https://www.youtube.com/watch?v=mX4mWY0XWG4",
		"https://www.youtube.com/watch?v=xhEgOP-IhM8",
		"https://www.youtube.com/watch?v=tQqbMh_Fk4o",
		"https://www.youtube.com/watch?v=SbDHMDGfrSA",
		"https://www.youtube.com/watch?v=IwWALXVbvw8",
		"https://www.youtube.com/watch?v=jQ062bi3Ee8"};
	void Start () 
	{
		CheckCreditStuff();
	}
	/// <summary>
	/// Only ever disables buttons; nothing here turns them back on.
	/// </summary>
	public void CheckCreditStuff()
	{
		if(JAllCalls.IsSignInFacebookCreditGet())
			signInF.interactable = false;
		if(JAllCalls.IsSignInGoogleCreditGet())
			signInG.interactable = false;

		if(JAllCalls.IsSubscribeChannel())
			subscribeYT.interactable = false;
	}
	public void OnYoutubeSubscribeBy()
	{
		freeCreditType = "YouTubeBy";
		nativeOutTime = Time.time;
		Application.OpenURL(ZalviLin.youTubeSubUrl);
	}
	public void WatchYouTubeVideo()
	{
		nativeOutTime = Time.time;
		freeCreditType = "YouTubeVideo";
		// The integer Random.Range excludes its upper bound, so any of the six entries can be
		// picked.
		Application.OpenURL(youTubeVideoUrl[Random.Range(0,youTubeVideoUrl.Length)]);
	}

	void OnApplicationFocus(bool focus)
	{
		
		if(focus)
		{
			switch(freeCreditType)
			{ 
				case "YouTubeBy":
					// Passes after 3 seconds away, or on any return once an earlier attempt has
					// failed. For example, leaving at 5.0 and returning at 6.0 fails and raises
					// the count to 1, so the next attempt passes.
					if(Time.time >= nativeOutTime+3 || subscriptionCount>=1)
					{
						nativeOutTime = Time.time;
						JAllCalls.SetIsSubscribeChannelTo("true");
						if(JNotification.instance)
							JNotification.instance.ToastMessage("You just rewarded 1,000 coins for subscribing our channel");
						GameData.SetCoins(GameData.GetCoins()+1000);
						if(Menu.instance) 
							Menu.instance.UpdateCurrency();
						freeCreditType = string.Empty;
						
					}
					else
					{ 
						subscriptionCount++;
						
						
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Must subscribe to channel, Try Again");
						
					}
					break; 
				case "YouTubeVideo":
					// Needs at least 20 seconds away, with no allowance for quick returns.
					if(Time.time >= nativeOutTime+20)
					{
						nativeOutTime = Time.time;
						if(JNotification.instance)
							JNotification.instance.ToastMessage("You just rewarded 50 coins for subscribing our channel");
						GameData.SetCoins(GameData.GetCoins()+1000);
						if(Menu.instance) 
							Menu.instance.UpdateCurrency();
						freeCreditType = string.Empty;
						
					}
					else
					{
						if(JNotification.instance)
							JNotification.instance.ToastMessage("Must watch a video, Try again");
						
					}
					break; 
			}
	 
			// Clearing the type here ends the attempt on every focus regain, whether it succeeded
			// or not, before the button states are refreshed.
			freeCreditType = string.Empty;
			CheckCreditStuff();
		}
		
	 
	}

	void Update()
	{

	}
 
	 
}
