// Stand-in for the Google Analytics client (SA.Analytics.Google) and Firebase analytics: hits are
// printed as they would be sent. Also the other Stan's Assets namespaces the game imports.
using System;

namespace SA.Analytics.Google
{
	public enum HitType { PAGEVIEW }

	public static class Manager
	{
		public static GA_Client Client { get; } = new GA_Client();
		public static void StartTracking() { }
	}

	public class GA_Client
	{
		HitType hit;
		string host, path, title;

		public void CreateHit(HitType type) { hit = type; }
		public void SetDocumentHostName(string name) { host = name; }
		public void SetDocumentPath(string documentPath) { path = documentPath; }
		public void SetDocumentTitle(string documentTitle) { title = documentTitle; }
		public void Send() { Console.WriteLine("[analytics] " + hit + " " + host + path + " " + title); }
		public void SendSocialHit(string action, string network, string target) { Console.WriteLine("[analytics] social " + action + " " + network + " " + target); }
		public void SendEventHit(string category, string action, string label, int value, bool nonInteraction) { Console.WriteLine("[analytics] event " + category + " " + action + " " + label + " " + value); }
		public void SendScreenHit(string screenName) { Console.WriteLine("[analytics] screen " + screenName); }
	}
}

namespace SA.Analytics.Firebase
{
	public static class Analytics
	{
		public static void Init() { }
	}
}

// Imported by the game; nothing from them is used.
namespace SA.Common.Models { public static class Namespace { } }
namespace SA.Common.values { public static class Namespace { } }
namespace SA.Common.Animation { public static class Namespace { } }
namespace SA.Common.Pattern { public static class Namespace { } }
namespace SA.IOSNative.StoreKit { public static class Namespace { } }
