// Stand-in for Unity Ads (not the service): nothing is fetched or shown; it says on the console
// what it would show. An ad is ready once initialised; showing it uses it up.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool ready;

		public static void Initialize (string gameId) {
			ready = true;
		}

		public static bool IsReady () {
			return ready;
		}

		public static void Show () {
			if (ready) {
				ready = false;
				Console.WriteLine ("Unity Ads: ad shown");
			}
		}
	}
}
