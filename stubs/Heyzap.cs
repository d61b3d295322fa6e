// Stand-in for the Heyzap plug-in (not the service): nothing is fetched or shown; it says on the
// console what it would show. An interstitial tag is available once fetched; showing it uses it up.
using System;
using System.Collections.Generic;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start (string publisherId, int options) {
		Console.WriteLine ("Heyzap: start");
	}
}

public static class HZInterstitialAd {
	static readonly HashSet<string> fetched = new HashSet<string> ();

	public static void fetch (string tag) {
		fetched.Add (tag);
	}

	public static bool isAvailable (string tag) {
		return fetched.Contains (tag);
	}

	public static void show (string tag) {
		if (fetched.Remove (tag)) {
			Console.WriteLine ("Heyzap: interstitial " + tag + " shown");
		}
	}
}
