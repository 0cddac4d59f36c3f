using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Interface for Banner client in banner ad flow.
    internal interface IBannerClient
    {
        /// <summary>
        /// All events use EventHandler, so handlers receive the sender. Only OnAdFailedToLoad
        /// carries details, in AdFailedToLoadEventArgs; the other events pass plain EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner client.
        void CreateBannerView(string adUnitId, AdSize adSize,
                              AdPosition position);

        // Loads the banner view with their associated events.
        void LoadAd(AdRequest request);

        // Shows banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
