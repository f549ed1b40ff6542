// Stand-in for the Facebook plug-in (SPFacebook, FB_*) and Android Native's share sheet
// (AndroidSocialGate): init, login, user data, friends (none here), invites and feed posts answer
// through the plug-in's events on a later frame, each printing what was sent. The login, invite and
// feed dialogs take the focus when they open and give it back when they answer. Profile pictures
// are blank placeholders, each size there only once its load has finished on a later frame.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public enum FB_ProfileImageSize { square, large }

public class FB_Result
{
	public string Error { get; internal set; }
}

public class FB_AppRequestResult
{
	public bool IsSucceeded { get; internal set; }
	public string ReuqestId { get; internal set; }
	public List<string> Recipients { get; } = new List<string>();
}

public class FB_UserInfo
{
	readonly Dictionary<FB_ProfileImageSize, Texture2D> images = new Dictionary<FB_ProfileImageSize, Texture2D>();

	public event Action<FB_UserInfo> OnProfileImageLoaded;

	public void LoadProfileImage(FB_ProfileImageSize size)
	{
		Host.Later(() =>
		{
			images[size] = size == FB_ProfileImageSize.large ? new Texture2D(200, 200) : new Texture2D(50, 50);
			if (OnProfileImageLoaded != null) OnProfileImageLoaded(this);
		});
	}

	public Texture2D GetProfileImage(FB_ProfileImageSize size) { return images.TryGetValue(size, out Texture2D image) ? image : null; }
}

public class SPFacebook
{
	bool initializing;
	int requests;

	public static SPFacebook Instance { get; private set; } = new SPFacebook();
	public static event Action OnInitCompleteAction;
	public static event Action<bool> OnFocusChangedAction;
	public static event Action<FB_Result> OnAuthCompleteAction;
	public static event Action<FB_Result> OnUserDataRequestCompleteAction;
	public static event Action<FB_Result> OnFriendsDataRequestCompleteAction;
	public static event Action<FB_AppRequestResult> OnAppRequestCompleteAction;

	public bool IsInited { get; private set; }
	public bool IsLoggedIn { get; private set; }
	public FB_UserInfo userInfo { get; private set; }
	public List<FB_UserInfo> friendsList { get; } = new List<FB_UserInfo>();

	internal static void Reset()
	{
		Instance = new SPFacebook();
		OnInitCompleteAction = null;
		OnFocusChangedAction = null;
		OnAuthCompleteAction = OnUserDataRequestCompleteAction = OnFriendsDataRequestCompleteAction = null;
		OnAppRequestCompleteAction = null;
	}

	// Raises the init event only when it really initializes; a second call does nothing.
	public void Init()
	{
		if (IsInited || initializing) return;
		initializing = true;
		Host.Later(() =>
		{
			IsInited = true;
			if (OnInitCompleteAction != null) OnInitCompleteAction();
		});
	}

	// A dialog of the plug-in: it has the focus until it answers on a later frame.
	static void Dialog(Action answer)
	{
		if (OnFocusChangedAction != null) OnFocusChangedAction(false);
		Host.Later(() =>
		{
			if (OnFocusChangedAction != null) OnFocusChangedAction(true);
			answer();
		});
	}

	public void Login()
	{
		Dialog(() =>
		{
			IsLoggedIn = true;
			userInfo = new FB_UserInfo();
			Console.WriteLine("[facebook] logged in");
			if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FB_Result());
		});
	}

	public void Logout()
	{
		IsLoggedIn = false;
		userInfo = null;
		Console.WriteLine("[facebook] logged out");
	}

	public void LoadUserData()
	{
		Host.Later(() =>
		{
			Console.WriteLine("[facebook] user data loaded");
			if (OnUserDataRequestCompleteAction != null) OnUserDataRequestCompleteAction(new FB_Result { Error = IsLoggedIn ? null : "not logged in" });
		});
	}

	public void LoadFrientdsInfo(int limit)
	{
		Host.Later(() =>
		{
			Console.WriteLine("[facebook] friends loaded: " + friendsList.Count);
			if (OnFriendsDataRequestCompleteAction != null) OnFriendsDataRequestCompleteAction(new FB_Result());
		});
	}

	public void SendInvite(string title, string message, string to, object data)
	{
		Console.WriteLine("[facebook] invite sent: " + title + " - " + message);
		string id = "request" + ++requests;
		Dialog(() => { if (OnAppRequestCompleteAction != null) OnAppRequestCompleteAction(new FB_AppRequestResult { IsSucceeded = true, ReuqestId = id }); });
	}

	public void FeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
	{
		Dialog(() => Console.WriteLine("[facebook] posted: " + linkName + ", " + link + ", picture " + picture));
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Console.WriteLine("[share] " + caption + ": " + message.Replace("\n", " "));
	}
}
