namespace GoogleMobileAds.Common
{
    // This interface defines the callbacks for handling ad related events.  This interface is
    // intended for internal use.
    internal interface IAdListener
    {
        // The operation was successful and the ad was loaded.
        void FireAdLoaded();

        // The ad failed to load.
        void FireAdFailedToLoad(string message);

        // The ad is opening an overlay that covers the screen.
        void FireAdOpened();

        // The ad is closing the overlay that covers the screen.
        void FireAdClosing();

        // The ad closed the overlay that covered the screen.
        void FireAdClosed();

        // The user has clicked on an ad that will launch another application.
        void FireAdLeftApplication();
    }
}
