using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Interface for NativeExpressAdView client in native express ad flow.
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// This is the same event set as the banner client. Only OnAdFailedToLoad carries failure
        /// details; loaded, opening, closed and leaving-application receive plain EventArgs, so
        /// they carry no data.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView instance with given specifications.
        // The NativeExpressAdView is initially hidden.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                AdPosition position);

        // Loads the ad into native express view instance.
        void LoadAd(AdRequest request);

        // Shows NativeExpressAdView.
        void ShowNativeExpressAdView();

        // Hides the NativeExpressAdView.
        void HideNativeExpressAdView();

        // Destroys the NativeExpressAdView to free up memory.
        void DestroyNativeExpressAdView();
    }
}
