namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender specification for publisher provided demographic information used
    /// while serving ads.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is zero, so unset demographic data reports Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
