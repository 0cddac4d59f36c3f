/// <summary>
/// Banner ad contract: a readiness check plus show, hide and release operations.
/// </summary>
public interface IBannerAd {

    bool BannerReady();

    void ShowBanner();

    void HideBanner();

    void ReleaseBanner();
}
