namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for listening to when an in app purchase
    /// intent scheme is clicked from an ad for the specific app url scheme.
    /// Multiple such listeners should be added to the request.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked when an app intent has been received from an ad.
        /// If using the Unity IAP plugin then use the <see cref="IAPListener"/> implementation.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns true if an in app purchase is valid.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Android public key must be specified in order to allow consuming
        /// purchases.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
