namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An in app purchase received from an ad which must be resolved by the application.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The in app purchase product ID from the ad.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the final resolution of the purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
