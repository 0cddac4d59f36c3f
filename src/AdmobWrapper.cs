using System;
using GoogleMobileAds.Api;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class AdmobWrapper : MonoBehaviour, IBannerAd, IInterstitialAd
{
    private const string AndroidBannerAdUnit = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    private const string AndroidInterstitialAdUnit = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    private const string IOSBannerAdUnit = "YOUR_IOS_BANNER_AD_UNIT_ID";
    private const string IOSInterstitalAdUnit = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

    [SerializeField]private string BannerAdUnit;
    [SerializeField]private string InterstitialAdUnit;
    [SerializeField]private string RewardedAdUnit; 

    private BannerView _bannerView;
    private bool _bannerReady;
    private bool _bannerShown;
    private InterstitialAd _interstitialAd;

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
#if UNITY_IOS
        BannerAdUnit = IOSBannerAdUnit;
        InterstitialAdUnit = IOSInterstitalAdUnit;
#elif UNITY_ANDROID

        BannerAdUnit = AndroidBannerAdUnit;
        InterstitialAdUnit = AndroidInterstitialAdUnit;
#endif

        PrepareInterstitial();
    }

    //-------------------------------------------------------START OF BANNER AD INILEMENTATIOn
    public bool BannerReady()
    {
        return _bannerReady;
    }

    public void ShowBanner()
    {
        if (_bannerView != null && BannerReady())
        {
            _bannerView.Show();
            _bannerShown = true;

        }
        else
        {
            PrepareBanner();
        }
    }

    public void HideBanner()
    {
        if (!_bannerShown) return;
        if (_bannerView != null)
        {
            _bannerView.Hide();
        }
    }

    public void ReleaseBanner()
    {
        if (_bannerView != null)
        {
            _bannerView.Destroy();
            _bannerView = null;
        }
        _bannerReady = false;
        _bannerShown = false;
        PrepareBanner();
    }

    private void PrepareBanner()
    {
        if (_bannerView == null)
        {
            _bannerView = new BannerView(BannerAdUnit, AdSize.Banner, AdPosition.Bottom);
            _bannerView.OnAdLoaded += (sender, args) =>
            {
                _bannerReady = true;
                _bannerView.Hide();
            };
        }

        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        _bannerView.LoadAd(request);
    }


    //-------------------------------------------START OF INTERSTITIAL AD IMPLEMENTAtIOn------------------------
    public bool CanShowInterstitial()
    {
        return _interstitialAd != null && _interstitialAd.IsLoaded();
    }

    public void PrepareInterstitial()
    {
        if (_interstitialAd == null)
        {
            _interstitialAd = new InterstitialAd(InterstitialAdUnit);
            _interstitialAd.OnAdClosed += InterstitialAdOnOnAdClosed;
        }

        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        _interstitialAd.LoadAd(request);
    }

    private void InterstitialAdOnOnAdClosed(object sender, EventArgs eventArgs)
    {
        _interstitialAd.Destroy();
        _interstitialAd = null;
        PrepareInterstitial();
    }

    public void ShowInterstitial()
    {
        if (CanShowInterstitial())
        {
            _interstitialAd.Show();
        }
        else
        {
            PrepareInterstitial();
        }
    }

    //-------------------------------------------START OF REWARDED AD IMPLEMENTAtIOn------------------------

    private void RegisterRewardedEvents()
    {
    }
}
