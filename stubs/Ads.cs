// Stand-ins for the ad services (Chartboost, Heyzap, AdController, and AdMob through its Android
// plugin and banner): they show no ads and print each call as "ad: ...".
using System;
using UnityEngine;

namespace Chartboost {
	public static class CBBinding {
		public static void init(string appId, string appSignature) { Console.WriteLine("ad: chartboost init " + appId); }
		public static void showInterstitial(string location) { Console.WriteLine("ad: chartboost interstitial " + location); }
	}
}

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options) { Console.WriteLine("ad: heyzap start " + publisherId); }
}

public static class HZInterstitialAd {
	public static void show(string tag) { Console.WriteLine("ad: heyzap interstitial"); }
}

public static class AdController {
	public const int TYPE_DISPLAY = 1;

	public static void initAdWithSectionId(string sectionId, int type) { Console.WriteLine("ad: adcontroller init " + sectionId); }
	public static void loadAd() { Console.WriteLine("ad: adcontroller load"); }
}

namespace com.example.googleplayplugin {
	// The Android ads plugin's class, reached through AndroidJavaObject.
	public class playads {
		bool loaded;

		public void playintads(string unitId) { loaded = true; Console.WriteLine("ad: admob interstitial loaded " + unitId); }
		public bool isInterstitialLoaded() { return loaded; }
		public void displayInterstitial() { Console.WriteLine("ad: admob interstitial shown"); }
	}
}

// The menu's AdMob banner, on its Admob object: shown from the start until HideBanner.
public class AdmobBanner : MonoBehaviour {
	public bool shown;

	void Start() { shown = true; Console.WriteLine("ad: admob banner shown"); }
	void HideBanner() { shown = false; Console.WriteLine("ad: admob banner hidden"); }
}
