namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This enumeration is passed to the
    /// <see cref="ICustomInAppPurchase.RecordResolution"/> method and represents
    /// the final resolution for a purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// A failure occurred attempting to resolve the purchase.
        /// </summary>
        Failure,

        /// <summary>
        /// Successfully unlocked the purchase.
        /// </summary>
        Success,

        /// <summary>
        /// The user-cancelled the purchase.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The purchase had an invalid product.
        /// </summary>
        InvalidProduct,
    }
}
