/*
 * Wraps the SPFacebook plugin for sign-in, profile data, friends, invites and sharing. Start hooks
 * the init and focus events and begins init. Each request method adds a one-shot handler just
 * before its request, and that handler removes itself when the result arrives. A successful
 * user-data load chains into loading the large profile image, which becomes _UserProfileImage for
 * JAllCalls.GetFbProfileImage.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Models;

using SA.Common.values;
using SA.Common.Animation;
 

public class JFacebook : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the last JFacebook to wake is the one JAllCalls forwards to.
	/// </summary>
	public static JFacebook instance = null;
	bool IsAuthenticated = false;
	bool IsUserInfoLoaded = false; 
	[HideInInspector]
	public Image fbUserImage;
	[HideInInspector]
	public Sprite _UserProfileImage = null;
	
	void Awake () 
	{
		instance = this;
	}

	bool IsFriendsInfoLoaded = false; 
	public Texture2D icon;
	string title = "Hello";
	string message = "Play with me";

	void Start () 
	{
		SPFacebook.OnInitCompleteAction += OnInit;
		SPFacebook.OnFocusChangedAction += OnFocusChanged;
		SPFacebook.Instance.Init();
	}
	
	public void SignIn() 
	{
		
		
		// Before the plugin is initialised, this only retries init and does not log in, so the
		// caller must call SignIn again.
		if(SPFacebook.Instance.IsInited) 
		{
			// OnAuth removes itself, so each sign-in runs it once.
			SPFacebook.OnAuthCompleteAction += OnAuth;
			SPFacebook.Instance.Login();
		} 
		else 
		{
			OnInit();
		}

	}

	public void SignOut() 
	{ 
		SPFacebook.Instance.Logout();

	}

	public void LoadUserData() 
	{
		// When logged out, this starts sign-in instead, and the load must be requested again
		// afterwards.
		if(SPFacebook.Instance.IsLoggedIn) 
		{
			SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
			SPFacebook.Instance.LoadUserData();
		} 
		else 
		{
			SignIn();
		} 


	}

	public void LoadFriendsInfo(int limit) 
	{
		if(SPFacebook.Instance.IsLoggedIn) 
		{
			SPFacebook.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
			SPFacebook.Instance.LoadFrientdsInfo(limit);
		} 
		else 
		{
			SignIn();
		}
	}

	public void GetFriendsList()
	{
		foreach(FB_UserInfo _friend in SPFacebook.Instance.friendsList)
		{
		}
	}

	void Update() 
	{
		
	}

	/// <summary>
	/// Runs init again unless already logged in; also the handler for the plugin's init-complete
	/// event.
	/// </summary>
	public void OnInit()
	{
		if(SPFacebook.Instance.IsLoggedIn) 
		{
		} 
		else 
		{
			SPFacebook.Instance.Init();
		}
		
	}
	
	private void OnAuth(FB_Result result) 
	{
		SPFacebook.OnAuthCompleteAction -= OnAuth;

		
		if(SPFacebook.Instance.IsLoggedIn) 
		{
			IsAuthenticated = true;
		} 
		
	}
	
	
	/// <summary>
	/// Setting Time.timeScale to 0 stops scaled time while the app is out of focus, including
	/// WaitForSeconds delays such as the one in JAllCalls.ShowAd.
	/// </summary>
	private void OnFocusChanged(bool focus) 
	{
		if(!focus) 
		{
			Time.timeScale = 0f;
		} 
		else 
		{
			Time.timeScale = 1f;
		}
		
	}
	
	private void OnUserDataLoaded(FB_Result result) 
	{
		SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;

		// Only a load without an error goes on to request the image; on failure the sprite keeps
		// its previous value.
		if(result.Error == null) 
		{
			IsUserInfoLoaded = true;
			// The large image is read once its load has finished.
			SPFacebook.Instance.userInfo.OnProfileImageLoaded += OnProfileImageLoaded;
			SPFacebook.Instance.userInfo.LoadProfileImage(FB_ProfileImageSize.large);

		} 
		else 
		{
			Debug.Log("Opps, user data load failed, something was wrong");
		}
		
	}
	
	private void OnProfileImageLoaded(FB_UserInfo user) 
	{
		user.OnProfileImageLoaded -= OnProfileImageLoaded;
		ConvertTextureToSprite(user.GetProfileImage(FB_ProfileImageSize.large),out _UserProfileImage);
	}
	
	private void OnFriendsDataLoaded(FB_Result res) 
	{
		SPFacebook.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
		// Each friend's square image load is only started here; this method does not wait for any
		// of them to finish.
		if(res.Error == null) 
		{
			foreach(FB_UserInfo u in SPFacebook.Instance.friendsList) 
			{
				u.LoadProfileImage (FB_ProfileImageSize.square);
			}
			IsFriendsInfoLoaded = true;
		} 
		else 
		{
			Debug.Log("Opps, friends data load failed, something was wrong");
		}
		
	}

	public void InviteToPlayTheGame()
	{
		// Sends the invite and then subscribes the result handler, which removes itself after any
		// result.
		SPFacebook.Instance.SendInvite (title, message, string.Empty, null) ;

		SPFacebook.OnAppRequestCompleteAction += OnAppRequestCompleteAction;
	}


	void OnAppRequestCompleteAction (FB_AppRequestResult result)
	{
		if(result.IsSucceeded) 
		{
			Debug.Log("App request succeeded");
			Debug.Log("ReuqetsId: " + result.ReuqestId);
			
			// CallBackOnInviteSucc runs once per recipient, so inviting three friends notifies
			// Menu three times.
			foreach(string id in result.Recipients) 
			{
				if(JAllCalls.instance)
					JAllCalls.instance.CallBackOnInviteSucc();
			}
		}
		
		
		SPFacebook.OnAppRequestCompleteAction -= OnAppRequestCompleteAction;
	}
	
    void ConvertTextureToSprite(Texture2D fromTexture,out Sprite toSprite)
    {
        // Uses the whole texture as the sprite rectangle, with a centred pivot of 0.5, 0.5.
        toSprite = Sprite.Create(fromTexture,new Rect(0,0,fromTexture.width,fromTexture.height),new Vector2(0.5f,0.5f)); 
    }




	private string status = "Ready";
	protected string Status {
		get {
			return status;
		}
		set {
			status = value;
		}
	}
	protected Texture2D LastResponseTexture { get; set; }


	private string lastResponse = string.Empty;
	protected string LastResponse {
		get {
			return lastResponse;
		}
		set {
			lastResponse = value;
		}
	}

	public  void PostMsg() 
	{
		
		PostWithAuthCheck();
	}
	
	public  void PostWithAuthCheck() 
	{
		// The shared link is built from this app's identifier, and the image URL appends
		// feature.jpg to JAdController.fbImageLink.
		string linkShare = "https://play.google.com/store/apps/details?id="+Application.identifier;

		SPFacebook.Instance.FeedShare(string.Empty, linkShare, Application.productName,
		           	"I thought up a witty tagline about this Game ","Best #androidgames by "+Application.companyName, 
		           	JAdController.instance.fbImageLink+"feature.jpg", string.Empty, 
		           	string.Empty, string.Empty);
	}

	public void OnShareNative()
	{

		// Opens the Android share sheet with the store link, a message and the icon texture; the
		// WhatsApp reward flow in JAllCalls relies on this.
		AndroidSocialGate.StartShareIntent(Application.productName,
		                                   "https://play.google.com/store/apps/details?id="+Application.identifier+"\n"+"Try this awesome game, "+" I am Enjoying a lot playing this game with friends ",icon, string.Empty);

	}

}
