using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Interface for AdLoader client in ad loader flow.
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Only custom native template loads are reported; there is no generic loaded event.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Load the ad that has been set up.
        void LoadAd(AdRequest request);
    }
}
