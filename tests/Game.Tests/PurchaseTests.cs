/*
 * Covers the in-app purchase and ad flow. PurchaseJobs.Build and PurchaseJobs.Ads each take
 * key=value strings, and the Build form returns an Upsell. The tests fire purchase events on u.iap
 * and advance time with Engine.Step and Engine.Run. They then read the label text, PlayerPrefs and
 * the call logs in Store.calls and AdMobAndroid.calls. Store.paid decides whether the next step
 * reports a successful or a failed purchase.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	[Fact]
	public void UnpaidPurchaseShowsTheFailureAndLeavesTheGameLocked()
	{
		Upsell u = PurchaseJobs.Build(new string[0]);
		// With no seed strings, Build records the Google store init and then an inventory query
		// for unlock_game, in that order.
		Assert.Equal(new[] { "GoogleIAB.init", "GoogleIAB.queryInventory unlock_game" }, Store.calls);
		u.iap.purchaseInAppProduct();
		// The label changes before any engine step. The store's answer only lands after the
		// Engine.Step that follows.
		Assert.Equal("Processing...", u.label.text);
		Engine.Step();
		Assert.Equal("Purchase failed", u.label.text);
		// With Store.paid unset, the purchase fails, the unlock pref stays 0 and the upsell ad
		// stays active.
		Assert.Equal(0, PlayerPrefs.GetInt("isGameUnlocked"));
		Assert.True(u.m.mc.upsellAd.activeSelf);
		Engine.Run(3);
		// Three seconds of engine time clear the failure message back to an empty label.
		Assert.Equal("", u.label.text);
		u.iap.removeAllListeners();
		// Every listener added by Build must be removed here, or the count stays above zero.
		Assert.Equal(0, GoogleIABManager.listeners);
	}

	[Fact]
	public void PaidPurchaseUnlocksTheGameHidesTheUpsellAndStopsTheAds()
	{
		Upsell u = PurchaseJobs.Build(new string[0]);
		// allowGoogleAd is set true before buying, so the empty AdMobAndroid.calls check below
		// runs with ads enabled.
		u.m.mc.allowGoogleAd = true;
		Store.paid = true;
		u.iap.purchaseInAppProduct();
		Engine.Step();
		Assert.Equal("Purchase successful", u.label.text);
		// The exact stored values are checked, not just that they are nonzero.
		Assert.Equal(123456789, PlayerPrefs.GetInt("isGameUnlocked"));
		Assert.Equal(11111, PlayerPrefs.GetInt("useUpsellAd"));
		Assert.False(u.m.mc.upsellAd.activeSelf);
		// Clearing the log keeps only the calls made by the point, the pause, the unpause and the
		// score pull-out that follow.
		AdMobAndroid.calls.Clear();
		PurchaseJobs.NextPoint(u.m);
		u.m.mc.pauseGame();
		u.m.mc.unpauseGame();
		u.m.mc.pullOutScore();
		Assert.Empty(AdMobAndroid.calls);
		Assert.False(u.m.mc.upsellAd.activeSelf);
	}

	[Fact]
	public void KindlePurchaseGoesToAmazon()
	{
		Upsell u = PurchaseJobs.Build(new[] { "isKindle=12345" });
		Assert.Equal(0, GoogleIABManager.listeners);
		u.iap.purchaseInAppProduct();
		Engine.Step();
		// The Kindle seed sends the request to AmazonIAP and registers no Google listeners.
		// Store.paid is still false, so the label ends at failure.
		Assert.Equal("AmazonIAP.initiatePurchaseRequest unlock_game", Store.calls.Last());
		Assert.Equal("Purchase failed", u.label.text);
	}

	[Fact]
	public void WithoutBillingSupportThePurchaseAsksToCheckTheSettings()
	{
		Upsell u = PurchaseJobs.Build(new string[0]);
		u.iap.billingNotSupportedEvent("unavailable");
		// Once billingNotSupportedEvent has fired, a purchase shows the settings message at once
		// and never sends purchaseProduct.
		u.iap.purchaseInAppProduct();
		Assert.Equal("Check your settings", u.label.text);
		Assert.DoesNotContain("GoogleIAB.purchaseProduct unlock_game", Store.calls);
	}

	[Fact]
	public void FreeBuildRefreshesTheBannerAndHidesItOnPause()
	{
		Match m = PurchaseJobs.Ads(new[] { "useUpsellAd=12345" });
		string[] points = Enumerable.Range(0, 4).Select(i => PurchaseJobs.NextPoint(m)).ToArray();
		// NextPoint returns the AdMob calls made during one point, in brackets. Each point hides
		// no banner, and only the fourth also refreshes the ad.
		Assert.Equal(new[] { "[hideBanner false]", "[hideBanner false]", "[hideBanner false]", "[hideBanner false; refreshAd]" }, points);
		m.mc.pauseGame();
		Assert.Equal("hideBanner true", AdMobAndroid.calls.Last());
		Assert.False(m.mc.upsellAd.activeSelf);
	}

	[Fact]
	public void AdSpaceShiftsThePauseAndScoreObjectsAndIsMadeAgainAfterAChallenge()
	{
		Match m = PurchaseJobs.Ads(new string[0]);
		Transform pause = GameObject.FindWithTag("pauseScale").transform, score = GameObject.FindWithTag("scoreWaypoint").transform;
		m.mc.adViewDidChange(true);
		// A single adViewDidChange(true) moves the pause object to y 250 and the score object to y
		// 230.
		Assert.Equal(250, pause.localPosition.y);
		Assert.Equal(230, score.localPosition.y);
		m.mc.iADtestToggle();
		m.mc.iADtestToggle();
		// Two toggles do not cancel out: the pause object ends at 300, 50 above where
		// adViewDidChange put it.
		Assert.Equal(300, pause.localPosition.y);
		m.mc.startChallenge();
		m.mc.adViewDidChange(true);
		// tryAgainToMakeRoom is read by name through m.Get. It is set when the ad view changes
		// after startChallenge.
		Assert.True(m.Get<bool>(m.mc, "tryAgainToMakeRoom"));
	}
}
