// Stand-in for Unity Ads (UnityEngine.Advertisements): supported, ready once initialized, plays a
// video and reports its result to the callback on a later frame. Tests can make it not ready.
using System;
using StandIn;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool Available = true;
		static bool initialized;

		internal static void Reset() { Available = true; initialized = false; }

		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady() { return initialized && Available; }
		public static bool IsReady(string placementId) { return IsReady(); }
		public static void Show(string placementId) { Show(placementId, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
			if (result == ShowResult.Finished) Console.WriteLine("[ad] Unity Ads " + placementId);
			if (options != null && options.resultCallback != null) Host.Later(() => options.resultCallback(result));
		}
	}
}
