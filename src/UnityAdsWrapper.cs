/*
 * Implements the rewarded provider with Unity Ads, showing the rewardedVideo placement and raising
 * the closed and then the watched event only when the ad plays to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsWrapper : RewardedAdProvider
{
    public string IphoneId;
    public string AndroidId;
    public bool TestMode;

    private bool _providerInitialized;

    


    public override void PrepareVideo()
    {
        return;
    }

    public override bool AdIsReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public override void ShowVideo()
    {
        // Readiness is checked here as well, so a call when no ad is loaded shows nothing and
        // raises no event.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                HandleSuccess();
                break;
            // Skipped and failed results raise no events, so no reward follows them.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    private void HandleSuccess()
    {
        RaiseRewardVideoClosed();
        RaiseRewardVideoWatched();
    }

    public override bool ProviderReady()
    {
        // Reports only that InitializeProvider was called, not that an ad is loaded.
        return _providerInitialized;
    }

    public override void InitializeProvider()
    {
        Advertisement.Initialize(AndroidId, TestMode);
        _providerInitialized = true;
    }
}
