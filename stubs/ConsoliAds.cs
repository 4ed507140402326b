// Stand-in for the ConsoliAds ad service: no ads are shown; each call prints what it was asked, and the
// app's settings are placeholder addresses on example.com.
using System;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public string supportEmail = "support@example.com";

	public string RateUsURL () { return "https://example.com/rate"; }
	public string MoreFunURL () { return "https://example.com/more-games"; }

	public void ShowAd (int sceneIndex) { Print("ShowAd", sceneIndex); }
	public void ShowBanner () { Print("ShowBanner"); }
	public void HideBanner () { Print("HideBanner"); }
	public void LogScreen (string screen) { Print("LogScreen", screen); }
	public void LogEvent (string category, string action, string label, int value) { Print("LogEvent", category, action, label, value); }

	static void Print (string call, params object[] args) {
		Console.WriteLine(("ConsoliAds " + call + " " + string.Join(" ", args)).TrimEnd());
	}
}
