namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This interface defines the functions required to be implemented for requesting
    // and showing banner ads on the screen.  This interface is intended for internal use.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create a banner view with the specified ad unit ID, ad size, ad position and
        // convert the banner to Android native view then add the native view to the main activity.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Send a request for asynchronously loading a banner ad.
        void LoadAd(AdRequest request);

        // Show banner ad on the screen.
        void ShowBannerView();

        // Hide banner ad from the screen.
        void HideBannerView();

        // Clean up banner ad.
        void DestroyBannerView();
    }
}
