namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The ad format for a custom native ad request.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Request for Custom Native template adss.
        /// </summary>
        CustomTemplate,
    }
}
