namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This interface defines the functions required to be implemented for requesting
    // and showing interstitial ads.  This interface is intended for internal use.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial ad with the specified ad unit ID.
        void CreateInterstitialAd(string adUnitId);

        // Send a request for asynchronously loading an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns whether an ad has loaded.
        bool IsLoaded();

        // Display the interstitial ad on the screen.
        void ShowInterstitial();

        // Clean up interstitial ad.
        void DestroyInterstitial();
    }
}
