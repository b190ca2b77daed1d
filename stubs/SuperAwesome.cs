// Stand-in for the SuperAwesome kids' ad SDK. There is no ad server here: a load prints what was
// asked for and nothing is ever available, so no callback comes back and no ad plays.
using System;
using UnityEngine;

namespace SuperAwesome {
	public enum SAEvent { adLoaded, adFailedToLoad, adShown, adFailedToShow, adClicked, adClosed }

	public class SABannerAd {
		public static SABannerAd createInstance () { return new SABannerAd (); }

		public void load (int placementId) { Debug.Log ("ads: banner load " + placementId); }

		public bool hasAdAvailable () { return false; }

		public void play () {}

		public void close () { Debug.Log ("ads: banner closed"); }
	}

	public static class SAInterstitialAd {
		public static void enableTestMode () {}

		public static void setOrientationLandscape () {}

		public static void load (int placementId) { Debug.Log ("ads: interstitial load " + placementId); }

		public static void setCallback (Action<int, SAEvent> callback) {}

		public static void play (int placementId) {}
	}

	public static class SAVideoAd {
		public static void enableTestMode () {}

		public static void setOrientationLandscape () {}

		public static void enableCloseButton () {}

		public static void load (int placementId) { Debug.Log ("ads: video load " + placementId); }

		public static void setCallback (Action<int, SAEvent> callback) {}

		public static void play (int placementId) {}
	}
}
