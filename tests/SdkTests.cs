/*
 * Checks the SDK singleton. It stays one instance across reloads and forwards screens, events,
 * banners and native ads to the log. It also picks store-specific URLs and ad ids and walks ad
 * sequences with fail-over. Results are read from the log, so line counts taken before and after a
 * call show whether a network or the house ad was tried.
 */
using UnityEngine;
using Xunit;

public class SdkTests : Play
{
	[Fact]
	public void Sdk_stays_one_instance_across_scenes_and_reaches_analytics_banners_and_applovin()
	{
		GameScenes.Register();
		Host.LoadScene("Splash");
		// Loading Splash twice keeps the first instance, initialises AppLovin only once, and
		// leaves one CrossPromo child.
		ZalrefenSdk sdk = ZalrefenSdk.Instance;
		Host.LoadScene("Splash");
		Assert.Same(sdk, ZalrefenSdk.Instance);
		Assert.Equal(1, Count("AppLovin: initialized"));
		Assert.Equal(1, sdk.GetComponentsInChildren<CrossPromo>().Length);
		sdk.LogScreen("Shop");
		// In the logged line the second and third arguments come out swapped: "Shop / Coins / Buy
		// / 5".
		sdk.LogEvent("Shop", "Buy", "Coins", 5);
		Assert.Contains("Analytics screen: Shop", Log);
		Assert.Contains("Analytics event: Shop / Coins / Buy / 5", Log);
		sdk.ShowBanner();
		sdk.HideBanner();
		sdk.ShowNative();
		sdk.HideNative();
		// The four calls must log as consecutive lines in this order. Carriage returns are
		// stripped so either line ending matches.
		Assert.Contains("AdMob: banner shown\nAdMob: banner hidden\nAdMob: native shown\nAdMob: native hidden", Log.Replace("\r", ""));
		int preloads = Count("AppLovin: interstitial preloading");
		// A displayed-interstitial event preloads nothing; only the hidden event preloads the next
		// interstitial.
		GameObject.Find("ZalrefenSdk").SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER");
		Assert.Equal(preloads, Count("AppLovin: interstitial preloading"));
		GameObject.Find("ZalrefenSdk").SendMessage("onAppLovinEventReceived", "HIDDENINTER");
		Assert.Equal(preloads + 1, Count("AppLovin: interstitial preloading"));
	}

	[Theory]
	[InlineData(AndroidStore.GooglePlay, "https://play.google.com/store/apps/details?id=com.example.construction", "https://play.google.com/store/apps/developer?id=Example", "gp-")]
	[InlineData(AndroidStore.Amazon, "http://www.amazon.com/gp/mas/dl/android?p=com.example.construction", "http://www.amazon.com/gp/mas/dl/android?p=com.example.construction&showAll=1", "am-")]
	public void The_store_picks_the_urls_and_the_ids(AndroidStore store, string rate, string moreFun, string ids)
	{
		// The store passed to the SDK builder picks both URLs and the prefix of the requested
		// banner and interstitial ids.
		Scene(() => GameScenes.Sdk(store));
		Assert.Equal(rate, ZalrefenSdk.Instance.RateUsURL());
		Assert.Equal(moreFun, ZalrefenSdk.Instance.MoreFunURL());
		Assert.Contains("banner requested { id = " + ids + "banner", Log);
		Assert.Contains("interstitial requested " + ids + "interstitial", Log);
		Assert.Contains("store:" + (store == AndroidStore.Amazon ? "amazon" : "google"), Log);
	}

	[Fact]
	public void Sequences_rotate_skip_the_first_request_and_fail_over_by_their_rules()
	{
		Scene(() => GameScenes.Sdk());
		ZalrefenSdk sdk = ZalrefenSdk.Instance;
		// The first show of sequence 1 requests nothing. Later shows step through its two entries,
		// the interstitial and then APPLOVIN, and Count wraps back to 0. The failed interstitial
		// falls back to the house ad.
		AdSequence first = sdk.adSequences[1];
		sdk.ShowSequence(1);
		Assert.Equal(0, first.Count);
		Assert.DoesNotContain("Failed", Log);
		sdk.ShowSequence(1);
		Assert.Equal(1, first.Count);
		Assert.Contains("Failed: ADMOBINTERSTITIAL", Log);
		Assert.Contains("Cross promotion: house ad shown", Log);
		sdk.ShowSequence(1);
		Assert.Equal(0, first.Count);
		Assert.Contains("Failed: APPLOVIN", Log);
		// Three shows bring sequence 2 back to Count 0.
		sdk.ShowSequence(2);
		sdk.ShowSequence(2);
		sdk.ShowSequence(2);
		Assert.Equal(0, sdk.adSequences[2].Count);
		sdk.ShowSequence(3);

		// A missing video with a video fail-over logs "Video Not Available" and neither shows the
		// house ad nor uses failOver2. The next case shows the same miss through APPLOVIN's
		// fail-over.
		sdk.adSequences[2] = new AdSequence { adSequence = new[] { AdNetwork.ADCOLONY }, failOver = AdNetwork.ADCOLONY, failOver2 = AdNetwork.SABLOINTERSTITIAL };
		int promos = Count("house ad shown"), misses = Count("Video Not Available");
		sdk.ShowSequence(2);
		Assert.Equal((promos, misses + 1), (Count("house ad shown"), Count("Video Not Available")));
		sdk.adSequences[2] = new AdSequence { adSequence = new[] { AdNetwork.APPLOVIN }, failOver = AdNetwork.ADCOLONY, failOver2 = AdNetwork.ADCOLONY };
		sdk.ShowSequence(2);
		Assert.Equal(misses + 2, Count("Video Not Available"));
		// With a house-ad fail-over, a failed APPLOVIN shows the house ad and logs no video miss.
		sdk.adSequences[2] = new AdSequence { adSequence = new[] { AdNetwork.APPLOVIN }, failOver = AdNetwork.SABLOINTERSTITIAL, failOver2 = AdNetwork.ADCOLONY };
		sdk.ShowSequence(2);
		Assert.Equal((promos + 1, misses + 2), (Count("house ad shown"), Count("Video Not Available")));
		// An EMPTY entry triggers no fail-over, so the house-ad count stays the same.
		sdk.adSequences[2] = new AdSequence { adSequence = new[] { AdNetwork.EMPTY }, failOver = AdNetwork.SABLOINTERSTITIAL };
		sdk.ShowSequence(2);
		Assert.Equal(promos + 1, Count("house ad shown"));
	}
}
