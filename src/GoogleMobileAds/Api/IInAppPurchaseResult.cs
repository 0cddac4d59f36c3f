namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface is passed to a <see cref="IDefaultInAppPurchaseProcessor"/>
    /// when an in app purchase has been received in the ad and must be resolved by
    /// the application. Call the <see cref="IInAppPurchaseResult.FinishPurchase"/> method
    /// to unlock the purchase in the shown ad.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The in app purchase product ID from the ad to purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Call this method to unlock a successful transaction.
        /// </summary>
        void FinishPurchase();
    }
}
