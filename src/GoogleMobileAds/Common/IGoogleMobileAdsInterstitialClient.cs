/*
 * Internal interstitial backend contract: create from a unit id, load a request, query readiness,
 * show and destroy.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();
	}
}
