/// <summary>
/// Interstitial ad contract: check availability, prepare, and show an interstitial.
/// </summary>
public interface IInterstitialAd {

    bool CanShowInterstitial();

    void PrepareInterstitial();

    void ShowInterstitial();
}
