/*
 * Awake stores itself in Instance and makes an interstitial ad, which showAds shows.
 */
using UnityEngine;
using GoogleMobileAds.Api;

[System.Serializable]
public class AdsControl : MonoBehaviour {
	public static AdsControl Instance;
	InterstitialAd interstitial;

	public void Awake(){
		Instance=this;
		interstitial=new InterstitialAd();
	}
	public void showAds(){
		interstitial.Show();
	}
}
