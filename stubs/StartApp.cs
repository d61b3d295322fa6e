// Stand-in for the StartApp plug-in (not the service): nothing is fetched or shown; it says on the
// console what it would do.
using System;

namespace StartApp {

	public static class StartAppWrapper {
		public static void init () {
			Console.WriteLine ("StartApp: init");
		}

		public static void loadAd () {
			Console.WriteLine ("StartApp: ad loaded");
		}

		public static void showAd () {
			Console.WriteLine ("StartApp: ad shown");
		}
	}
}
