/// <summary>
/// The ad networks a sequence can name.
/// </summary>
public enum AdNetwork
{
	EMPTY,
	ADMOBINTERSTITIAL,
	ADMOBHOUSEINTERSTITIAL,
	UNITYADS,
	UNITYREWARDEDADS,
	ADCOLONY,
	SABLOINTERSTITIAL,
	APPLOVIN
}

public enum BannerSize
{
	Banner,
	IABBanner,
	Leaderboard,
	MediumRectangle,
	SmartBanner
}

public enum AndroidStore
{
	GooglePlay,
	Amazon
}

/// <summary>
/// One interstitial rotation for ZalrefenSdk.ShowSequence: the networks in turn, and the two
/// failovers tried when the current one has no fill.
/// </summary>
[System.Serializable]
public class AdSequence
{
	public AdNetwork[] adSequence;
	public AdNetwork failOver;
	public AdNetwork failOver2;
	public bool skipFirst;

	/// <summary>
	/// Index of the next network to show, starting at 0.
	/// </summary>
	public int Count;

	bool requested;

	/// <summary>
	/// True for the sequence's first request only; each read is a request.
	/// </summary>
	public bool IsFirst {
		get {
			bool first = !requested;
			requested = true;
			return first;
		}
	}
}
