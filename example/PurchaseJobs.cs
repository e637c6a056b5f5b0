// The unlock purchase and the ads. The upsell screen: iapControl on its object, the label (UILocalize and UILabel
// on one object), matchController the match scene's. The ads: the match scene's own ad calls over a few points'
// serve set-ups, the pause, the scoreboard and the ad space.
using System;
using System.Linq;
using UnityEngine;

public class Upsell
{
	public Match m;
	public iapControl iap;
	public UILabel label;
}

public static class PurchaseJobs
{
	static iapControl shown;

	// The match scene in the free build with the upsell ad on (prefs added to those), and the upsell screen; runs
	// its Start and the store's answers about billing support. The previous scene's screen detaches its listeners.
	public static Upsell Build(string[] prefs)
	{
		if (shown != null) shown.removeAllListeners();
		var u = new Upsell { m = MatchScene.Start(new[] { "useUpsellAd=12345" }.Concat(prefs).ToArray()) };
		GameObject screen = Scene.Make("upsellScreen");
		u.iap = shown = screen.AddComponent<iapControl>();
		u.iap.skus = new string[1];
		GameObject label = Scene.Make("iapLabel", null, screen.transform);
		u.iap.iapLabelText = u.label = label.AddComponent<UILabel>();
		u.iap.iapLabel = label.AddComponent<UILocalize>();
		u.iap.matchController = u.m.mc;
		Engine.Run(0.04f);
		return u;
	}

	static string Unlock(Match m)
	{
		return "isGameUnlocked=" + PlayerPrefs.GetInt("isGameUnlocked") + " useUpsellAd=" + PlayerPrefs.GetInt("useUpsellAd") +
			", upsell ad shown " + m.mc.upsellAd.activeSelf + ", unlocked " + m.Get<bool>(m.mc, "isUnlockedApp");
	}

	[Job("purchase", "[kindle] [key=value ...]  press the purchase button; the store answers unpaid")]
	public static void Purchase(string[] args)
	{
		Upsell u = Build(args.Select(a => a == "kindle" ? "isKindle=12345" : a).ToArray());
		Console.WriteLine("store: " + string.Join("; ", Store.calls));
		Console.WriteLine("listeners: Google " + GoogleIABManager.listeners + ", Amazon " + AmazonIAPManager.listeners);
		Console.WriteLine(Unlock(u.m));
		Console.WriteLine("press purchase:");
		float t0 = Time.time;
		u.iap.purchaseInAppProduct();
		string last = u.label.text;
		Console.WriteLine("  0.00 s '" + last + "'");
		for (int i = 0; i < 200; i++)
		{
			Engine.Step();
			if (u.label.text != last) Console.WriteLine("  " + (Time.time - t0).ToString("F2") + " s '" + (last = u.label.text) + "'");
		}
		Console.WriteLine("store: " + string.Join("; ", Store.calls));
		Console.WriteLine(Unlock(u.m));
		u.iap.removeAllListeners();
		Console.WriteLine("removeAllListeners: Google " + GoogleIABManager.listeners + ", Amazon " + AmazonIAPManager.listeners);
	}

	// The match scene with the prefs given and allowGoogleAd on, as the Inspector set it (from the second point's set-up).
	public static Match Ads(string[] prefs)
	{
		Match m = MatchScene.Start(prefs);
		m.mc.allowGoogleAd = true;
		return m;
	}

	// Ends the point with no winner and runs until the next point is set up; returns the AdMob calls made.
	public static string NextPoint(Match m)
	{
		int n = AdMobAndroid.calls.Count;
		m.mc.resetPoint();
		Engine.Step();
		Engine.RunUntil(() => !m.mc.resetting, 5);
		return Calls(n);
	}

	static string Calls(int from) { return "[" + string.Join("; ", AdMobAndroid.calls.Skip(from)) + "]"; }

	static string Space(Match m)
	{
		return "camera " + Scene.F(m.camera.transform.position) + ", pauseScale y " + GameObject.FindWithTag("pauseScale").transform.localPosition.y +
			", scoreWaypoint y " + GameObject.FindWithTag("scoreWaypoint").transform.localPosition.y;
	}

	[Job("ads", "[isKindle=12345] [key=value ...]  a few points' serve set-ups, pause, ad space")]
	public static void RunAds(string[] args)
	{
		Match m = Ads(args);
		matchControlScript mc = m.mc;
		Console.WriteLine("start: unlocked " + m.Get<bool>(mc, "isUnlockedApp") + ", kindle " + m.Get<bool>(mc, "isKindle") + ", upsell " + m.Get<bool>(mc, "useUpsellAd") + ", AdMob " + Calls(0));
		for (int i = 1; i <= 5; i++)
			Console.WriteLine("point " + (i + 1) + " set-up: " + NextPoint(m) + ", upsell ad shown " + mc.upsellAd.activeSelf);
		int n = AdMobAndroid.calls.Count;
		mc.pauseGame();
		Console.WriteLine("pauseGame: " + Calls(n) + ", upsell ad shown " + mc.upsellAd.activeSelf);
		mc.unpauseGame();
		Console.WriteLine("unpauseGame: upsell ad shown " + mc.upsellAd.activeSelf);
		n = AdMobAndroid.calls.Count;
		mc.pullOutScore();
		Console.WriteLine("pullOutScore: " + Calls(n));
		n = AdMobAndroid.calls.Count;
		mc.destroyOtherAds();
		Console.WriteLine("destroyOtherAds: " + Calls(n));
		Console.WriteLine("ad space at start: " + Space(m));
		mc.adViewDidChange(true);
		Console.WriteLine("adViewDidChange(true): " + Space(m) + ", adShowing " + mc.adShowing);
		mc.adViewDidChange(false);
		Console.WriteLine("adViewDidChange(false): " + Space(m) + ", adShowing " + mc.adShowing);
		mc.iADtestToggle();
		Console.WriteLine("iADtestToggle: " + Space(m) + ", adShowing " + mc.adShowing);
		mc.iADtestToggle();
		Console.WriteLine("iADtestToggle: " + Space(m) + ", adShowing " + mc.adShowing);
		mc.startChallenge();
		mc.adViewDidChange(true);
		Console.WriteLine("challenge, adViewDidChange(true): " + Space(m) + ", make room again after it " + m.Get<bool>(mc, "tryAgainToMakeRoom"));
		mc.showControlsAfterChallenge();
		Console.WriteLine("showControlsAfterChallenge: " + Space(m) + ", make room again after it " + m.Get<bool>(mc, "tryAgainToMakeRoom"));
	}
}
