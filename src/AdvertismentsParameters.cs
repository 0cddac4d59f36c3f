/// <summary>
/// These are constants, so their values are compiled into callers, and changing them requires
/// recompiling dependents.
/// </summary>
public static class AdvertismentsParameters {
    /// <summary>
    /// The number of events in a level which need to occur to trigger 
    /// showing an interstitial video advertisement.
    /// </summary>
    public const int LevelEventsInterstitialTrigger = 8;

    public const int LevelsCompletedToShowAd = 4;
}
