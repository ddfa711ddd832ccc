// Stand-ins for the ad and analytics services: AdMob and GoogleMobileAds.Api, Unity Ads
// (UnityEngine.Advertisements), AppLovin, AdColony, Google Analytics and the cross-promotion prefab.
// No ad is ever served: nothing is ever loaded or ready, and each call prints what it would do.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner, IABBanner, Leaderboard, MediumRectangle, SmartBanner }
	public enum AdPosition { Top, Bottom }
}

public class AdMob
{
	/// <summary>The requested banner; null until a banner is requested.</summary>
	public object bannerView;
	public bool hideNative;

	public void RequestBanner(string id, AdSize size, AdPosition position)
	{
		bannerView = new { id, size, position };
		Debug.Log("AdMob: banner requested " + bannerView);
	}
	public void RequestNativeExpressAdView(string id, AdPosition position) => Debug.Log("AdMob: native requested " + id);
	public void RequestInterstitial(string id) => Debug.Log("AdMob: interstitial requested " + id);
	public void RequestHouseInterstitial(string id) => Debug.Log("AdMob: house interstitial requested " + id);
	/// <summary>False: nothing is loaded.</summary>
	public bool ShowInterstitial() { Debug.Log("AdMob: no interstitial loaded"); return false; }
	public bool ShowHouseInterstitial() { Debug.Log("AdMob: no house interstitial loaded"); return false; }
	public void ShowAdmobBanner() => Debug.Log("AdMob: banner shown");
	public void HideAdmobBanner() => Debug.Log("AdMob: banner hidden");
	public void ShowAdmobNative() => Debug.Log("AdMob: native shown");
	public void HideAdmobNative() => Debug.Log("AdMob: native hidden");
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() => false;
		public static bool IsReady(string placementId) => false;
		public static void Show() => Debug.Log("Unity Ads: show");
		public static void Show(string placementId, ShowOptions options) => Debug.Log("Unity Ads: show " + placementId);
	}
}

public static class AppLovin
{
	public static void InitializeSdk() => Debug.Log("AppLovin: initialized");
	/// <summary>The SDK sends its events by SendMessage to onAppLovinEventReceived on the named object.</summary>
	public static void SetUnityAdListener(string gameObjectName) => Debug.Log("AppLovin: listener " + gameObjectName);
	public static void PreloadInterstitial() => Debug.Log("AppLovin: interstitial preloading");
	public static bool HasPreloadedInterstitial() => false;
	public static void ShowInterstitial() => Debug.Log("AppLovin: show interstitial");
}

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	public static void Configure(string options, string appId, string[] zoneIds) => Debug.Log("AdColony: configured " + options);
	public static bool IsVideoAvailable(string zoneId) => false;
	public static void ShowVideoAd(string zoneId) => Debug.Log("AdColony: show " + zoneId);
}

/// <summary>Google Analytics: prints each hit it would send.</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode, IOSTrackingCode, otherTrackingCode;
	public string productName, bundleVersion, bundleIdentifier;
	public void LogScreen(string title) => Debug.Log("Analytics screen: " + title);
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
		Debug.Log($"Analytics event: {eventCategory} / {eventAction} / {eventLabel} / {value}");
}

/// <summary>The cross-promotion prefab's script: shows the house ad.</summary>
public class CrossPromo : MonoBehaviour
{
	public void showZalrefenAds() => Debug.Log("Cross promotion: house ad shown");
}
