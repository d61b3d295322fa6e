// Stand-in for the AdMob plug-in (not the service): nothing is fetched or shown; it says on the
// console what it would show or remove. A loaded interstitial is ready; showing it uses it up and,
// as nothing is on screen, closes it at once. Native banners are kept by tag.
using System;
using System.Collections.Generic;

namespace admob {

	public delegate void AdmobEventHandler (string eventName, string msg);

	public class Admob {
		static Admob instance;
		bool interstitialReady;
		readonly HashSet<string> nativeBanners = new HashSet<string> ();

		public event AdmobEventHandler interstitialEventHandler;

		public static Admob Instance () {
			if (instance == null) {
				instance = new Admob ();
			}
			return instance;
		}

		public void initAdmob (string bannerId, string interstitialId) {
			Console.WriteLine ("Admob: init");
		}

		public void loadInterstitial () {
			interstitialReady = true;
		}

		public bool isInterstitialReady () {
			return interstitialReady;
		}

		public void showInterstitial () {
			if (!interstitialReady) {
				return;
			}
			interstitialReady = false;
			Console.WriteLine ("Admob: interstitial shown");
			if (interstitialEventHandler != null) {
				interstitialEventHandler (AdmobEvent.onAdClosed, "");
			}
		}

		public void showNativeBannerRelative (AdSize size, int position, int marginY, string instanceId, string nativeBannerTag) {
			if (nativeBanners.Add (nativeBannerTag)) {
				Console.WriteLine ("Admob: native banner " + nativeBannerTag + " shown");
			}
		}

		public void removeNativeBanner (string nativeBannerTag) {
			if (nativeBanners.Remove (nativeBannerTag)) {
				Console.WriteLine ("Admob: native banner " + nativeBannerTag + " removed");
			}
		}
	}

	public static class AdmobEvent {
		public const string onAdClosed = "onAdClosed";
	}

	public class AdSize {
		public AdSize (int width, int height) {
		}
	}

	public static class AdPosition {
		public const int TOP_LEFT = 1;
		public const int TOP_RIGHT = 3;
	}
}
