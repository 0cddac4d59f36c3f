/*
 * Defines the contract for a rewarded video provider: readiness checks, initialization,
 * preparation and display. The events are backed by protected delegates so subclasses can raise
 * them through the Raise methods.
 */
using System;
using UnityEngine;

public abstract class RewardedAdProvider : MonoBehaviour
{
    protected Action _rewardVideoWatched;
    protected Action _rewardVideoClosed;

    public event Action RewardVideoWatched
    {
        add { _rewardVideoWatched += value; }
        remove { _rewardVideoWatched -= value; }
    }

    public event Action RewardVideoClosed
    {
        add { _rewardVideoClosed += value; }
        remove { _rewardVideoClosed -= value; }
    }

    public abstract bool ProviderReady();

    public abstract void InitializeProvider();

    public abstract bool AdIsReady();
    public abstract void PrepareVideo();
    public abstract void ShowVideo();

    protected virtual void RaiseRewardVideoWatched()
    {
        // Does nothing when no handler is subscribed; subclasses may override to add behaviour.
        if (_rewardVideoWatched != null)
            _rewardVideoWatched();
    }

    protected virtual void RaiseRewardVideoClosed()
    {
        if (_rewardVideoClosed != null)
            _rewardVideoClosed();
    }
}
