// Stand-in for Heyzap ads. Plain: the game never initializes Heyzap, so these only print what they
// would show.
using System;
using System.Collections.Generic;
using StandIn;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void ShowMediationTestSuite() { Console.WriteLine("[ad] Heyzap test suite"); }
		public static bool OnBackPressed() { return false; }
	}

	public class HZShowOptions { }

	public class HZIncentivizedShowOptions : HZShowOptions
	{
		public string Tag { get; set; }
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public string Position { get; set; }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		internal static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

		// The game never fetches a rewarded video, so none is ever there to show.
		public static bool IsAvailable(string tag) { return false; }

		public static void ShowWithOptions(HZIncentivizedShowOptions options)
		{
			Console.WriteLine("[ad] Heyzap rewarded video");
			Host.Later(() => { if (listener != null) listener("incentivized_result_complete", options.Tag); });
		}
	}

	public static class HZInterstitialAd
	{
		static readonly HashSet<string> fetched = new HashSet<string>();

		internal static void Reset()
		{
			fetched.Clear();
			HZIncentivizedAd.listener = null;
		}

		public static void Show() { Console.WriteLine("[ad] Heyzap interstitial"); }
		public static void Fetch(string tag) { Host.Later(() => fetched.Add(tag)); }
		public static bool IsAvailable(string tag) { return fetched.Contains(tag); }
	}

	public static class HZBannerAd
	{
		public static void Hide() { Console.WriteLine("[ad] Heyzap banner hidden"); }
		/// <summary>
		/// The position in the options is ignored here, where Heyzap would place the banner at it.
		/// </summary>
		public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("[ad] Heyzap banner shown"); }
	}
}
