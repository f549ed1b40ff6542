using UnityEngine;
using SA.Common.Models;
using UnityEngine.UI;
 
using SA.Analytics.Google;
using SA.Analytics.Firebase;

/// <summary>
/// Sends Google Analytics hits; when useAnalytics is off every send is skipped, and tracking starts
/// in Awake only if it is on.
/// </summary>
public class JFirebaseAnalytics : MonoBehaviour 
{
	
	public static JFirebaseAnalytics instance = null;

	public bool useAnalytics = true;
	
	int watchCount = 0;
	
	void Awake () 
	{
		instance = this;

		if(useAnalytics)
		{
			Manager.StartTracking();
			Analytics.Init();
		}
	}

	
	void BuildEvent()
	{  
		Manager.Client.CreateHit(HitType.PAGEVIEW);
		
		//this method allows you to send current page location:
		Manager.Client.SetDocumentHostName("" + Application.identifier);
		
		//this method allows you to set document path:
		Manager.Client.SetDocumentPath("/home");
		
		//this method allows you to set document title:
		Manager.Client.SetDocumentTitle("homepage");
		Manager.Client.Send();
	}

	public void SocialHit(string atPage)
	{
		if(!useAnalytics)
			return;
		Manager.Client.SendSocialHit("like","facebook","/"+atPage); 
	}

	public void VideoWatched()
	{
		if(!useAnalytics)
			return;
		// The running count is sent as the event value, so the third video in a session reports 3.
		watchCount ++;
		Manager.Client.SendEventHit("video","play","Reward",watchCount,false);
	}

	public void UserAtPage(string atPage)
	{ 
		if(!useAnalytics)
			return;
		Manager.Client.SendScreenHit(atPage); 
	}


 
}
