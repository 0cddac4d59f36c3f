namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for listening to when an in app purchase
    /// intent scheme is clicked from an ad for a specific app url scheme.
    /// Each listener instance should be created per unique app url scheme.
    /// Multiple such listeners should be added to the request.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked when an app intent has been received from an ad and
        /// needs to be processed in the app. If using the Google Unity
        /// IAP plugin then use the <see cref="IAPListener"/> implementation.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
