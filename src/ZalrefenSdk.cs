/*
 * Holds one persistent ad and analytics object: the first instance initializes once, survives
 * scene loads and destroys later copies. Setup copies the Amazon or Google Play IDs into working
 * fields, creates the cross-promo object, starts AppLovin, requests the AdMob banner and native
 * views if enabled, and prepares each network named in any ad sequence. ShowSequence rotates
 * through a sequence's networks one per call. When a network reports it could not show, it tries
 * the sequence's two failover networks.
 */
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;


public class ZalrefenSdk : MonoBehaviour {
	public AdMob adMob = new AdMob ();

	[Tooltip("Android Store")]
	public AndroidStore androidStore;

	[Header("Google Play")]
	[Tooltip("Google Play: Rate Us URL")]
	string gpRateUsURL = "https://play.google.com/store/apps/details?id=";
	[Tooltip("Google Play: More Fun URL")]
	public string gpMoreFunURL;
	[Tooltip("Google Play: Admob Banner ID")]
	public string gpAdmobBannerID;
	[Tooltip("Google Play: Admob Interstitial ID")]
	public string gpAdmobInterstitialID;
	[Tooltip("Google Play: Admob Native Large ID")]
	public string gpAdmobNativeID;
	[Tooltip("Google Play: Admob House Interstitial ID")]
	public string gpAdmobHouseInterstitialID;
	[Tooltip("Google Play: AdColony App ID")]
	public string gpAdColonyAppID;
	[Tooltip("Google Play: AdColony Zone ID")]
	public string gpAdColonyZoneID;

	[Header("Amazon Store")]
	string amRateUsURL = "http://www.amazon.com/gp/mas/dl/android?p=";
	[HideInInspector]
	public string amAdmobBannerID;
	[Tooltip("Amazon Store: Admob Interstitial ID")]
	[HideInInspector]
	public string amAdmobInterstitialID;
	[HideInInspector]
	public string amAdmobNativeID;
	[HideInInspector]
	public string amAdmobHouseInterstitialID;
	[HideInInspector]
	[Tooltip("Amazon Store: AdColony App ID")]
	public string amAdColonyAppID;
	[HideInInspector]
	[Tooltip("Amazon Store: AdColony Zone ID")]
	public string amAdColonyZoneID;

	[Header("Apple Store")]
	public string aSMoreFunURL;
	[Tooltip("Apple Store: Rate Us URL")]
	public string aSRateUsURL; 
	[Tooltip("Apple IOS: Admob Banner ID")]
	public string aSAdmobBannerID;
	[Tooltip("Apple IOS: Admob Interstitial ID")]
	public string aSAdmobInterstitialID;
	[Tooltip("Apple IOS: Admob Native Large ID")]
	public string aSAdmobNativeID;
	[Tooltip("Apple IOS: Admob House Interstitial ID")]
	public string aSAdmobHouseInterstitialID;
	[Tooltip("Apple IOS: AdColony App ID")]
	public string aSAdColonyAppID;
	[Tooltip("Apple IOS: AdColony Zone ID")]
	public string aSAdColonyZoneID;

	[Header("Google Analytics")]
	public string gPAnalyticsTrackingCode;

	[Tooltip("Apple Store: Analyitcs tracking code.")]
	public string aSAnalyticsTrackingCode;

	[Header("ZalrefenSDK Version 1.8 beta")]
	[Space(30f)]
	[Header("AppLovin 4.0.2,    admob v1.3.3,    GooglePlayGamesPlugin-0.9.36,    Native Ads,    house interstitial,    Google Achievements! ")]
	public AdSequence[] adSequences;

	public bool admobBanner;
	public bool admobNative;
	public BannerSize admobBannerSize = BannerSize.SmartBanner;

	public bool hideNativeOnStart;

	public AdPosition admobBannerPosition;
	public AdPosition admobNativePosition;

	/// <summary>
	/// Set only at the end of initialize, which is reached from Awake and from every Instance
	/// access; it keeps the one-time setup from repeating.
	/// </summary>
	bool initialized = false;

	[Tooltip("The application identifier. Example value: com.company.app.")]
	public string bundleIdentifier;

	[Tooltip("Support Email Address")]
	public string supportEmail;

	string moreFunURL;
	string rateUsURL;
	string admobBannerID;
	string admobNativeID;
	string admobInterstitialID;
	string admobHouseInterstitialID;
	string adColonyAppID;
	string adColonyZoneID;

	/// <summary>
	/// These flags make each first AdMob request in the initialize methods happen once, however
	/// many sequences name the same network.
	/// </summary>
	bool initAdmobBanner;
	bool initAdmobNative;
	bool initAdmobInterstitial;
	bool initAdmobHouseInterstitial;


	public	Dictionary<string,string> revmobIds;
	
	[ContextMenu("break")]
	public void Start() { }

	void Awake() {
		// If Instance was read earlier, _instance already points here, so neither branch runs; the
		// getter has already called initialize and DontDestroyOnLoad.
		if(_instance == null) {	//If I am the first instance, make me the Singleton
			_instance = this;
			initialize();
			DontDestroyOnLoad(this);
		} else if(this != _instance) {
		Destroy(gameObject);
		}

	}

	string store;

	private static ZalrefenSdk _instance;

	/// <summary>
	/// Lazy lookup for callers whose Awake runs before this object's; every access calls
	/// initialize, which after the first time only resets the other tracking code.
	/// </summary>
	public static ZalrefenSdk Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ZalrefenSdk> ();
				if (_instance && _instance.gameObject) {
					DontDestroyOnLoad (_instance.gameObject);
				}
			} 
			if (_instance != null) {
				_instance.initialize ();
			}
			return _instance;
		}
	}

	public GoogleAnalyticsV4 googleAnalytics;

	/// <summary>
	/// Both analytics methods do nothing when no analytics component is assigned.
	/// </summary>
	public void LogScreen (string title)
	{
		if (googleAnalytics) {
			googleAnalytics.LogScreen (title);
		}
	}

	public void LogEvent (string category, string label, string action, long value)
	{
		if (googleAnalytics) {
			googleAnalytics.LogEvent (category, action, label, value);
		}
	}

	public string MoreFunURL() {
		return moreFunURL;
	}

	public string SupportEmail() {
		return supportEmail;
	}

	public string RateUsURL() {
		return rateUsURL;
	}

	public GameObject ZalrefenCrossPromo;

	private CrossPromo crossPromo;

	void initialize() {
		// This assignment sits outside the guard, so it runs on every Instance access.
		googleAnalytics.otherTrackingCode = gPAnalyticsTrackingCode;
		if (!initialized) {
			googleAnalytics.androidTrackingCode = gPAnalyticsTrackingCode;
			googleAnalytics.IOSTrackingCode = aSAnalyticsTrackingCode;

			googleAnalytics.productName = Application.productName;
			googleAnalytics.bundleVersion = Application.version;
			googleAnalytics.bundleIdentifier = bundleIdentifier;

			// Any store value other than Amazon takes the Google Play branch; the Amazon more-fun
			// link is the rate link with an extra query parameter appended.
			if (androidStore == AndroidStore.Amazon) {
				store = "amazon";
				rateUsURL = amRateUsURL + bundleIdentifier;
				moreFunURL = rateUsURL + "&showAll=1";
				admobBannerID = amAdmobBannerID;
				admobNativeID = amAdmobNativeID;
				admobInterstitialID = amAdmobInterstitialID;
				admobHouseInterstitialID = amAdmobHouseInterstitialID;
				adColonyAppID = amAdColonyAppID;
				adColonyZoneID = amAdColonyZoneID;
			} else {
				store = "google";
				moreFunURL = gpMoreFunURL;
				rateUsURL = gpRateUsURL + bundleIdentifier;
				admobBannerID = gpAdmobBannerID;
				admobNativeID = gpAdmobNativeID;
				admobInterstitialID = gpAdmobInterstitialID;
				admobHouseInterstitialID = gpAdmobHouseInterstitialID;
				adColonyAppID = gpAdColonyAppID;
				adColonyZoneID = gpAdColonyZoneID;
			}



			// showZalrefenInterstitial uses this.crossPromo, so the prefab must hold a CrossPromo
			// component before SABLOINTERSTITIAL appears in a sequence.
			GameObject crossPromo = Instantiate (ZalrefenCrossPromo, Vector3.zero, Quaternion.identity); 
			crossPromo.transform.SetParent (transform);
			this.crossPromo = crossPromo.GetComponentInChildren<CrossPromo>();
			// SetUnityAdListener registers this object's name, so the plugin's event messages
			// reach onAppLovinEventReceived on this object.
			AppLovin.InitializeSdk ();
			AppLovin.SetUnityAdListener (this.gameObject.name);
			
			if (admobBanner) {
				initializeAdmobBanner ();
			}

			if(admobNative){
				initializeAdmobNative ();
			}

			adMob.hideNative = hideNativeOnStart;

			// Failover networks are prepared too, so a failover can show without its own setup. A
			// network named in several sequences is guarded by the init flags, except AdColony and
			// AppLovin, which repeat their setup each time.
			foreach (AdSequence adSequence in adSequences) {
				foreach (AdNetwork item in adSequence.adSequence) {
					initAdNetwork (item);
				}
				initAdNetwork (adSequence.failOver);
				initAdNetwork (adSequence.failOver2);
			}
			initialized = true;
		}
	}

	void initAdNetwork (AdNetwork adNetwork)
	{
		// EMPTY, UNITYREWARDEDADS and SABLOINTERSTITIAL need no setup here, and UNITYADS maps to
		// an empty method.
		switch (adNetwork) {
		case AdNetwork.EMPTY:
			break;
		case AdNetwork.ADMOBINTERSTITIAL:
			initializeAdmobInterstitial ();
			break;
		case AdNetwork.ADMOBHOUSEINTERSTITIAL:
			initializeAdmobHouseInterstitial ();
			break;
		case AdNetwork.UNITYADS:
			initializeUnityAds ();
			break;
		case AdNetwork.UNITYREWARDEDADS:
			break;
		case AdNetwork.ADCOLONY:			
			initializeAdColony ();
			break;
		case AdNetwork.SABLOINTERSTITIAL:
			break;
		case AdNetwork.APPLOVIN:
			initializeApplovin ();
			break;
		default:
			break;
		}
	}

	public void ShowSequence (int sequenceId)
	{
		// Ids past the end of adSequences are ignored, so GameManager's calls with 1 and 2 need at
		// least three sequences to show anything.
		if (adSequences.Length - 1 >= sequenceId) {
			var adSeq = adSequences [sequenceId];
			// The network is read before Count advances, so with [A, B, C] and Count 0 the call
			// shows A and sets Count to 1, and the fourth call shows A again.
			var currNetwork = adSeq.adSequence [adSeq.Count];

			// When skipFirst is set and IsFirst is true, nothing is shown and Count is left as it
			// was.
			if (adSeq.skipFirst && adSeq.IsFirst) {

			} else {

				adSeq.Count = (adSeq.Count + 1) % adSeq.adSequence.Length;
				Debug.Log (adSeq.Count);
				Debug.Log (currNetwork);
				if (!showAdNetwork (currNetwork)) {
					ShowFailover (currNetwork, adSeq.failOver, adSeq.failOver2);
				}
			}
		}
	}

	public bool showAdNetwork (AdNetwork currNetwork)
	{
		// EMPTY and unknown values count as shown, so they never trigger failover.
		bool status = true;
		switch (currNetwork) {
		case AdNetwork.EMPTY:
			break;
		case AdNetwork.ADMOBINTERSTITIAL:
			status = ShowAdmobInterstitial ();
			break;
		case AdNetwork.ADMOBHOUSEINTERSTITIAL:
			status = ShowAdmobHouseInterstitial ();
			break;
		case AdNetwork.UNITYADS:
			status = ShowUnityAd ();
			break;
		case AdNetwork.UNITYREWARDEDADS:
			status = ShowUnityRewardedAd ();
			break;
		case AdNetwork.ADCOLONY:
			status = ShowAdColonyInterstitial ();
			break;
		case AdNetwork.SABLOINTERSTITIAL:
			status = showZalrefenInterstitial ();
			break;
		case AdNetwork.APPLOVIN:
			status = ShowApplovin();
			break;
		default:
			break;
		}		
		return status;

	}

	public void initializeAdmobBanner ()
	{
		// A size outside the switch requests nothing yet still sets the flag, so later calls won't
		// request again.
		if (!initAdmobBanner) {
			switch (admobBannerSize) {
			case BannerSize.Banner:
				adMob.RequestBanner (admobBannerID, AdSize.Banner, admobBannerPosition);
				break;
			case BannerSize.IABBanner:
				adMob.RequestBanner (admobBannerID, AdSize.IABBanner, admobBannerPosition);
				break;
			case BannerSize.Leaderboard:
				adMob.RequestBanner (admobBannerID, AdSize.Leaderboard, admobBannerPosition);
				break;
			case BannerSize.MediumRectangle:
				adMob.RequestBanner (admobBannerID, AdSize.MediumRectangle, admobBannerPosition);
				break;
			case BannerSize.SmartBanner:
				adMob.RequestBanner (admobBannerID, AdSize.SmartBanner, admobBannerPosition);
				break;
			default:
				break;
			}
			initAdmobBanner = true;
		}

	}

	public void initializeAdmobNative ()
	{
		if (!initAdmobNative) {
			initAdmobNative = true;
			adMob.RequestNativeExpressAdView (admobNativeID, admobNativePosition);
		}

	}

	bool showZalrefenInterstitial()
	{
		// Always reports success, so a cross-promo slot never falls through to failover; the
		// banner is hidden first.
		bool status = true;
		HideBanner ();
		crossPromo.showZalrefenAds ();
		return status;
	}

	void initializeAdmobInterstitial ()
	{
		if (!initAdmobInterstitial) {
			adMob.RequestInterstitial (admobInterstitialID);
			initAdmobInterstitial = true;
		}

	}

	void initializeAdmobHouseInterstitial ()
	{
		if (!initAdmobHouseInterstitial) {
			adMob.RequestHouseInterstitial (admobHouseInterstitialID);
			initAdmobHouseInterstitial = true;
		}

	}

	void initializeUnityAds ()
	{

	}

	void initializeApplovin ()
	{
		Debug.Log("Initializeaplovin");
		AppLovin.PreloadInterstitial ();
	}

	#region admob
	bool ShowAdmobInterstitial ()
	{
		// The next interstitial is requested right after showing, whatever the result, so one is
		// loading for the next call.
		bool status = adMob.ShowInterstitial ();
		adMob.RequestInterstitial (admobInterstitialID);
		return status;
	}

	bool ShowAdmobHouseInterstitial ()
	{
		bool status = adMob.ShowHouseInterstitial ();
		adMob.RequestHouseInterstitial (admobHouseInterstitialID);
		return status;
	}

	public void HideBanner ()
	{
		if (adMob != null) {
			// Banner calls act only when a banner view exists; ShowBanner's initialize call is
			// then a no-op once initAdmobBanner is set.
			if (adMob.bannerView != null) {
				adMob.HideAdmobBanner ();
			}
		}
	}

	public void ShowBanner ()
	{
		if (adMob != null) {
			if (adMob.bannerView != null) {
				initializeAdmobBanner ();
				adMob.ShowAdmobBanner ();
			}
		}
	}

	/// <summary>
	/// HideNative calls through without checks, while ShowNative requests the native view once
	/// before showing it.
	/// </summary>
	public void HideNative ()
	{
		adMob.HideAdmobNative ();
	}

	public void ShowNative ()
	{	
		initializeAdmobNative ();
		adMob.ShowAdmobNative ();
	}
	#endregion


	#region unityAds
	public bool ShowUnityAd ()
	{
		bool status = true;

		// Uses the default placement; a false result lets ShowSequence try the failovers.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			status = false;
		}

		return status;
	}

	public bool isUnityRewardedAvailable ()
	{
		bool status = true;
		if (Advertisement.IsReady ("rewardedVideo")) {
			status = true;
		} else {
			status = false;
		}

		return status;
	}

	public bool ShowUnityRewardedAd ()
	{
		bool status = true;
		if (Advertisement.IsReady ("rewardedVideo")) {
			// HandleShowResult receives the outcome once the rewarded video ends.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		} else {
			status = false;
		}
		return status;
	}


	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			// Only Finished and Failed notify the game manager object; DontRequireReceiver means
			// no error if it lacks the method, and a skip sends nothing.
			GameObject.Find ("Game Manager").SendMessage ("RewardDone", SendMessageOptions.DontRequireReceiver);

			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			GameObject.Find ("Game Manager").SendMessage ("RewardFailed", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	#endregion





	public bool ShowApplovin ()
	{
		bool status = true;
		// True only when an interstitial is already preloaded; preloading happens in
		// initializeApplovin and again after each one is closed.
		if (AppLovin.HasPreloadedInterstitial ()) {

			AppLovin.ShowInterstitial ();
			Debug.Log ("showApplovin");
		} else {
			status = false;
		}		
		return status;
	}

	void onAppLovinEventReceived (string ev)
	{
		if (ev.Contains ("DISPLAYEDINTER")) {
			Debug.Log ("DISPLAYEDINTER");
			// An interstitial has been displayed.
		} else if (ev.Contains ("HIDDENINTER")) {
			Debug.Log ("HIDDENINTER");
			// An interstitial has been closed (dismissed).
			// A new interstitial can be preloaded.
			initializeApplovin ();
		} else if (ev.Contains ("LOADEDINTER")) {
			// An interstitial has been loaded.
			Debug.Log ("LOADEDINTER");
		} else if (string.Equals (ev, "LOADINTERFAILED")) {
			Debug.Log ("LOADINTERFAILED");
			// An interstitial failed to load.
		}
	}

	public void initializeAdColony()
	{
		// Configure runs at setup and again each time no video is available, so the zone is set up
		// anew for later calls; the finish callback only logs.
		AdColony.OnVideoFinished = OnAdColonyVideoFinished;
		AdColony.Configure (
			"version:" + Application.version + ",store:" + store,
			adColonyAppID,
			new string[] { adColonyZoneID }
		);
		Debug.Log ("AdColony Configured");
	}
	
	bool ShowAdColonyInterstitial ()
	{
		// Returns false when no video is ready, so ShowSequence moves on to the failovers.
		if(AdColony.IsVideoAvailable(adColonyZoneID)){
			Debug.Log("Play AdColony Video");
			AdColony.ShowVideoAd(adColonyZoneID);
		}
		else{
			initializeAdColony();
			Debug.Log("AdColony: Video Not Available");
			return false;
		}
		return true;
	}

	void OnAdColonyVideoFinished(bool ad_was_shown) {
		Debug.Log("AdColony: On Video Finished");
	}

	void ShowFailover (AdNetwork current, AdNetwork failOver, AdNetwork failOver2)
	{
		Debug.Log ("Failed: " + current);
		// A failover equal to the failed network is skipped along with everything after it: if
		// failOver matches current, failOver2 is never tried. failOver2 runs only when failOver
		// failed and differs from it. For example, with current ADMOBINTERSTITIAL and failOver
		// APPLOVIN with nothing preloaded, failOver2 ADCOLONY is tried.
		if (current != failOver) {
			bool result = showAdNetwork (failOver);
			Debug.Log ("fail over result " + result);
			if (failOver != failOver2) {
				if (!result) {
					showAdNetwork (failOver2);
				}
			}
		}
	}

}
