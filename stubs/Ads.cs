// Stand-in for the ads network: no ads are shown, but each ad kind keeps its state. A fetch makes an
// ad available and tells the listener "available"; show of an available ad tells it "show" (a
// rewarded ad also "incentivized_result_complete"), then "hide", and the ad is used up. Once start
// has run, the network fetches interstitials by itself: one is available after start and a new one
// after each is shown; before start, none is.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;
	internal static bool started;

	static HeyzapAds() { Engine.OnReset += () => started = false; }

	public static void start(string publisherId, int options) {
		started = true;
		HZInterstitialAd.fetch();
	}
}

public class HZAd<T> {
	public delegate void AdDisplayListener(string adState, string adTag);

	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();
	static readonly bool rewarded = typeof(T) == typeof(HZIncentivizedAd);
	/// <summary>How many ads of this kind were shown.</summary>
	public static int shows { get; private set; }

	static HZAd() { Engine.OnReset += () => { available.Clear(); listener = null; shows = 0; }; }

	public static void setDisplayListener(AdDisplayListener value) { listener = value; }

	static void tell(string state, string tag) { if (listener != null) listener(state, tag); }

	public static void fetch(string tag = "default") {
		available.Add(tag);
		tell("available", tag);
	}

	public static bool isAvailable(string tag = "default") { return available.Contains(tag); }

	public static void show(string tag = "default") {
		if (!available.Remove(tag)) return;
		shows++;
		tell("show", tag);
		if (rewarded) tell("incentivized_result_complete", tag);
		tell("hide", tag);
		if (typeof(T) == typeof(HZInterstitialAd) && HeyzapAds.started) fetch(tag);
	}
}

public class HZIncentivizedAd : HZAd<HZIncentivizedAd> {}

public class HZVideoAd : HZAd<HZVideoAd> {}
public class HZInterstitialAd : HZAd<HZInterstitialAd> {}
