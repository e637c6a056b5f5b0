// Stand-in for the AdMob plug-in: records the banner calls; no ad is shown.
using System.Collections.Generic;

public enum AdMobAndroidAd { phone320x50 }
public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
	public static List<string> calls = new List<string>();
	public static void init(string publisherId) { calls.Add("init"); }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { calls.Add("createBanner " + type + " " + placement); }
	public static void hideBanner(bool hide) { calls.Add("hideBanner " + hide.ToString().ToLower()); }
	public static void refreshAd() { calls.Add("refreshAd"); }
}
