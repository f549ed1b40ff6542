/// <summary>
/// Holds public static settings for image and data locations, store and social links, ad unit IDs,
/// leaderboards and achievements. Every value is a mutable field rather than a constant, so code
/// can reassign it at run time and all later readers see the new value. Android and iOS values sit
/// side by side, and the caller picks the one for its platform.
/// </summary>
public class ZalviLin
{
	/// <summary>
	/// Both image base paths end with a slash, so a file name can be appended without adding a
	/// separator.
	/// </summary>
	public static string imagePathUrl = "https://sites.google.com/a/studio.example/studio_lab/allurl-mg/";
	public static string imagePathAtrUrl = "http://games.example/mobilegames/datagames/adspic/";
	/// <summary>
	/// Android and iOS each have their own data feed, so a change to one leaves the other platform
	/// untouched.
	/// </summary>
	public static string xmlUrlAndroid = "http://games.example/mobilegames/datagames/extremedriftcardrivingchallengecargames.xml";
	public static string xmlUrlIOS = "http://games.example/mobilegames/datagames/extremedriftcardrivingchallengecargamesios.xml";
	public static string moreGameUrlAndroid = "https://play.google.com/store/apps/developer?id=Example+Studio";
	
	public static string unityAndroidId = "YOUR_UNITY_ANDROID_GAME_ID";
	public static string unityIOSId = "YOUR_UNITY_IOS_GAME_ID";
	
	public static string googleAndroidAppId = "YOUR_ADMOB_ANDROID_APP_ID";
	
	public static string googleAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static string googleAndroidInterestitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	public static string googleAndroidRewardedVideoId = "YOUR_ADMOB_ANDROID_REWARDED_ID";

	public static string googleIOSAppId = "YOUR_ADMOB_IOS_APP_ID";
	public static string googleIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
	public static string googleIOSInterestitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
	public static string googleIOSRewardedVideoId = "YOUR_ADMOB_IOS_REWARDED_ID";

	public static string rateUrlIOS = "itms-apps://itunes.apple.com/app/YOUR_APP_STORE_ID";

	public static string googleLeaderBoardAndroidName = "leaderboard_best_drift_player";
	public static string googleLeaderBoardAndroidID = "YOUR_ANDROID_LEADERBOARD_ID";
	/// <summary>
	/// The array has ten entries and the last four are empty strings, so some in-range indices
	/// return an empty ID.
	/// </summary>
	public static string[] googleAchievementIDs = new string[]
	{
		"YOUR_ACHIEVEMENT_ID_1","YOUR_ACHIEVEMENT_ID_2","YOUR_ACHIEVEMENT_ID_3","YOUR_ACHIEVEMENT_ID_4","YOUR_ACHIEVEMENT_ID_5","YOUR_ACHIEVEMENT_ID_5","","","",""
	};

	public static string iosleaderBoardID = "leaderboard_best_mega_ramp_player";
	/// <summary>
	/// The iOS list also has ten entries with the last four empty.
	/// </summary>
	public static string[] iosAchievementIDs = new string[]
	{
		"achievement_mega_jump","achievement_extreme_rider","achievement_biggest_jumper","achievement_best_ramp_master","achievement_extreme_challenge","achievement_extreme_challenge","","","",""
	};
	
	public static string cloudId = "YOUR_CLOUD_PROJECT_ID";
	public static string youTubeSubUrl = "https://www.youtube.com/channel/YOUR_CHANNEL_ID";
	public static string fbpage = "https://www.facebook.com/examplestudio/";
	public static string heyId = "YOUR_HEY_ID";

}
