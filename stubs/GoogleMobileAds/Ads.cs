// Stand-in for the mobile ads SDK's types that this project names. No ad is fetched: the
// interstitial only prints that it was shown.
using System;

namespace GoogleMobileAds.Api {
public class AdRequest {}

public class AdFailedToLoadEventArgs : EventArgs {}

public class CustomNativeEventArgs : EventArgs {}

public class InterstitialAd {
	public void Show(){ Console.WriteLine("Interstitial ad shown"); }
}
}
