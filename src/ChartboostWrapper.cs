/*
 * Adapts the Chartboost SDK's static cache and show calls and its events to the RewardedAdProvider
 * base and to IInterstitialAd. Awake subscribes to the SDK events. Enabling the Chartboost
 * component through InitializeProvider leads to didInitialize, which marks the provider ready and
 * caches a first rewarded video. Two caching flags block repeat cache requests until the SDK
 * reports a cache or a load failure. Completing a rewarded video raises the watched event,
 * dismissing it raises the closed event, and dismissing an interstitial requests the next one.
 */
using ChartboostSDK;
using UnityEngine;

public class ChartboostWrapper : RewardedAdProvider, IInterstitialAd
{
    private bool _cachingInterstitial;
    private bool _cachingRewardedVideo;
    private bool _initialized;
    /// <summary>
    /// Taken from the same GameObject; its enabled state is part of ProviderReady.
    /// </summary>
    private Chartboost _chartboost;

    private void Awake()
    {
        _chartboost = GetComponent<Chartboost>();
        RegisterCallbacks();
    }

    private void RegisterCallbacks()
    {
        Chartboost.didCacheRewardedVideo += ChartboostOnDidCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += ChartboostOnDidCompleteRewardedVideo;
        Chartboost.didDismissRewardedVideo += ChartboostOnDidDismissRewardedVideo;

        Chartboost.didCacheInterstitial += ChartboostOnDidCacheInterstitial;
        Chartboost.didDismissInterstitial += ChartboostOnDidDismissInterstitial;
        Chartboost.didInitialize += ChartboostOnDidInitialize;
        Chartboost.didFailToLoadRewardedVideo += ChartboostOnDidFailToLoadRewardedVideo;
        Chartboost.didFailToLoadInterstitial += ChartboostOnDidFailToLoadInterstitial;
    }

    private void ChartboostOnDidFailToLoadRewardedVideo(CBLocation cbLocation, CBImpressionError error)
    {
        _cachingRewardedVideo = false;
    }

    private void ChartboostOnDidFailToLoadInterstitial(CBLocation cbLocation, CBImpressionError error)
    {
        _cachingInterstitial = false;
    }

    private void ChartboostOnDidInitialize(bool success)
    {
        if (success)
        {
            // A failed initialization leaves _initialized false, so ProviderReady stays false.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            _initialized = true;
        }
    }

    private void ChartboostOnDidDismissInterstitial(CBLocation cbLocation)
    {
        // This re-cache does not set _cachingInterstitial.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    private void ChartboostOnDidCacheInterstitial(CBLocation cbLocation)
    {
        _cachingInterstitial = false;
    }

    private void ChartboostOnDidDismissRewardedVideo(CBLocation cbLocation)
    {
        RaiseRewardVideoClosed();
    }

    private void ChartboostOnDidCompleteRewardedVideo(CBLocation cbLocation, int reward)
    {
        // The reward amount is ignored; completion alone raises the watched event.
        RaiseRewardVideoWatched();
    }

    private void ChartboostOnDidCacheRewardedVideo(CBLocation cbLocation)
    {
        _cachingRewardedVideo = false;
    }

    public override bool ProviderReady()
    {
        // An enabled component that has not yet seen didInitialize is not ready.
        return _chartboost.enabled && _initialized;
    }

    public override void InitializeProvider()
    {
        // Enabling the component is what starts SDK initialization; later calls do nothing.
        if (!_chartboost.enabled)
        {
            _chartboost.enabled = true;
        }
    }

    public override bool AdIsReady()
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }

    public override void PrepareVideo()
    {
        // The flag blocks duplicate cache requests until didCacheRewardedVideo or
        // didFailToLoadRewardedVideo clears it.
        if (AdIsReady() || _cachingRewardedVideo) return;
        _cachingRewardedVideo = true;
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    public override void ShowVideo()
    {
        // Without a cached video, nothing is shown and no event is raised.
        if (AdIsReady())
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
    }

    public bool CanShowInterstitial()
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    public void ShowInterstitial()
    {
        if (CanShowInterstitial())
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            // A failed show only starts caching; a later call is needed to show the ad.
            PrepareInterstitial();
        }
    }

    public void PrepareInterstitial()
    {
        // Same guard as PrepareVideo, using the interstitial flag.
        if (CanShowInterstitial() || _cachingInterstitial) return;
        _cachingInterstitial = true;
        Chartboost.cacheInterstitial(CBLocation.Default);
    }
}
