/*
 * Picks rewarded-ad providers in turn, keeps the current one loaded through coroutine loops, and
 * passes banner and interstitial calls to components on the same GameObject. Start runs
 * Initialize, which selects the first provider, subscribes to every provider's watched event and
 * starts a buffering loop. BufferCurrentProvider checks connectivity, initializes all providers
 * once, then waits within a timeout for the current provider to become ready and its video to
 * load. On failure, OnBufferFailed either starts a connectivity monitor that retries every few
 * seconds or rotates to the next provider and buffers again. The _isBuffering and
 * _isMonitoringConnection flags make a newly started loop exit at once while one is already
 * flagged as running.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class AdsManager : SingletonMonoBehaviour<AdsManager>
{
    /// <summary>
    /// Raised when a rewarded ad is requested but no provider has one loaded, and also from
    /// RaiseNoConnectionEvent.
    /// </summary>
    public event Action NoConnectionAvailableEvent;

    /// <summary>
    /// Order here sets both the rotation order and which provider GetFirstAvailable prefers.
    /// </summary>
    [SerializeField] private RewardedAdProvider[] _adProviders;

    /// <summary>
    /// Both are looked up with GetComponent in Initialize; if one is absent an error is logged and
    /// the matching public calls do nothing.
    /// </summary>
    private IBannerAd _bannerAdProvider;
    private IInterstitialAd _interstitialAdProvider;

    /// <summary>
    /// ShowRewardedAd can switch _currendAdProvider without changing this index, so rotation
    /// continues from the index rather than from the provider last shown.
    /// </summary>
    private int _currentAdProviderIndex;
    private RewardedAdProvider _currendAdProvider;

    private bool _isBuffering;
    public bool _connectionAvailable;
    private bool _isMonitoringConnection;
    private bool _initializedProviders;
    /// <summary>
    /// Seconds between retries in ConnectivityMonitorCoroutine.
    /// </summary>
    private const int ConnectionCheckFrequency = 3;

    /// <summary>
    /// Set on each ShowRewardedAd call, replacing any earlier callback, and invoked by
    /// OnRewardVideoShowFinished.
    /// </summary>
    private Action _rewardVideoSuccessCallback;

    public string GetAdsInfo()
    {
        StringBuilder str = new StringBuilder();
        str.AppendLine("Connection available: " + _connectionAvailable);
        str.AppendLine("Is monitoring connection: " + _isMonitoringConnection);
        str.AppendLine("Buffering: " + _isBuffering);
        if (_currendAdProvider != null)
        {
            str.AppendLine("Current ad provider: " + _currendAdProvider.GetType().ToString());
            str.AppendLine("Provider ready: " + _currendAdProvider.ProviderReady());
            str.AppendLine("Reward video ready: " + _currendAdProvider.AdIsReady());
        }

        return str.ToString();
    }

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        Initialize();
    }

    private void Initialize()
    {
        _bannerAdProvider = GetComponent<IBannerAd>();
        _interstitialAdProvider = GetComponent<IInterstitialAd>();

        if (_bannerAdProvider == null)
        {
            Debug.LogError("Banner ad provider not setup!");
        }

        if (_interstitialAdProvider == null)
        {
            Debug.LogError("Interstitial ad provider not setup!");
        }

        if (_adProviders == null || _adProviders.Length == 0)
        {
            Debug.LogError("Rewarded ad providers not setup!");
        }
        else
        {
            _currendAdProvider = _adProviders[0];
            RegisterCallbacks();
            // The first buffer gets a 20-second timeout, against 5 or 10 seconds for later
            // retries.
            StartCoroutine(BufferCurrentProvider(20f));
        }
    }

    private void RegisterCallbacks()
    {
        for (int i = 0; i < _adProviders.Length; i++)
        {
            // All providers report to one handler, so whichever provider plays the video triggers
            // the stored callback.
            _adProviders[i].RewardVideoWatched += OnRewardVideoShowFinished;
        }
    }

    /// <summary>
    /// Select a different ad provider for next show video request 
    /// </summary>
    private void SetNextAdProvider()
    {
        // With 3 providers, index 2 becomes 3, which exceeds 2, so it wraps to 0.
        _currentAdProviderIndex++;
        if (_currentAdProviderIndex > _adProviders.Length - 1)
        {
            _currentAdProviderIndex = 0;
        }

        _currendAdProvider = _adProviders[_currentAdProviderIndex];
    }

    /// <summary>
    /// Returns first ad provider with ready ad
    /// </summary>
    private RewardedAdProvider GetFirstAvailable()
    {
        // Scans in array order and returns null when nothing is ready.
        for (int i = 0; i < _adProviders.Length; i++)
        {
            if (_adProviders[i].AdIsReady())
            {
                return _adProviders[i];
            }
        }

        return null;
    }

    public void TestRewarded()
    {
        ShowRewardedAd(() => { });
    }

    public void ShowRewardedAd(Action successCallback)
    {
        _rewardVideoSuccessCallback = successCallback;

        // In the editor or on desktop the reward is granted at once without any ad, and the
        // provider still rotates.
        if (Application.isEditor || !Application.isMobilePlatform)
        {
            Debug.Log("Trying to show rewarded ad on a non mobile device. Triggering callback");
            OnRewardVideoShowFinished();
            return;
        }

        if (_currendAdProvider.AdIsReady())
        {
            _currendAdProvider.ShowVideo();
        }
        else
        {
            RewardedAdProvider firsAvail = GetFirstAvailable();
            if (firsAvail != null)
            {
                _currendAdProvider = firsAvail;
                _currendAdProvider.ShowVideo();
            }
            else if (NoConnectionAvailableEvent != null)
            {
                NoConnectionAvailableEvent();
                // A 10-second buffer is started only on this branch, that is, when a listener is
                // subscribed.
                StartCoroutine(BufferCurrentProvider(10f));
            }
        }
    }

    private void OnRewardVideoShowFinished()
    {
        if (_rewardVideoSuccessCallback != null)
        {
            _rewardVideoSuccessCallback();
        }

        SetNextAdProvider();
    }

    /// <summary>
    /// Pings google.com
    /// </summary>
    private IEnumerator CheckConnectivity()
    {
        WWW www = new WWW("https://google.com");
        yield return www;

        // Any request error counts as offline; success only sets the flag and starts nothing.
        _connectionAvailable = www.error == null;
    }

    /// <summary>
    /// Checks for connection changes
    /// </summary>
    private IEnumerator ConnectivityMonitorCoroutine()
    {
        if (_isMonitoringConnection)
            yield break;

        _isMonitoringConnection = true;
        WWW www = new WWW("https://google.com");
        yield return www;

        // Retries until a request succeeds, disposing each failed request before making a new one.
        while (www.error != null)
        {
            yield return new WaitForSeconds(ConnectionCheckFrequency);
            www.Dispose();
            www = new WWW("https://google.com");
            yield return www;
        }

        _connectionAvailable = true;
        _isMonitoringConnection = false;
        // Once online, the current provider is buffered with a 5-second timeout.
        StartCoroutine(BufferCurrentProvider(5f));
    }


    /// <summary>
    /// Main provider buffering loop, checking and buffering every frame
    /// </summary>
    private IEnumerator BufferCurrentProvider(float timeout)
    {
        if (_isBuffering)
            yield break;
        if (!_connectionAvailable)
        {
            // Yielding the nested coroutine waits until the check has finished and set the flag.
            yield return CheckConnectivity();
        }

        if (!_connectionAvailable)
        {
            _isBuffering = false;
            OnBufferFailed();
            yield break;
        }

        // Providers are initialized once per online period; OnBufferFailed clears the flag when
        // offline, so they are initialized again after reconnecting.
        if (_connectionAvailable && !_initializedProviders)
        {
            InitializeProviders();
            _initializedProviders = true;
        }

        // Set only after the connectivity checks, so those checks run without this flag being set.
        _isBuffering = true;

        //Waiting for provider init
        float timePassed = 0;
        // Elapsed time is summed from frame deltas, so a 5-second timeout at 60 fps is about 300
        // frames.
        while (!_currendAdProvider.ProviderReady())
        {
            timePassed += Time.deltaTime;
            if (timePassed > timeout)
            {
                // Connectivity is checked again before failing, so OnBufferFailed can choose
                // between monitoring and rotating.
                yield return CheckConnectivity();
                _isBuffering = false;
                OnBufferFailed();
                yield break;
            }

            yield return null;
        }

        // The load phase gets its own full timeout.
        timePassed = 0;

        if (!_currendAdProvider.AdIsReady())
        {
            _currendAdProvider.PrepareVideo();
        }

        // This short wait is not counted toward the load timeout.
        yield return new WaitForSeconds(0.2f);

        while (!_currendAdProvider.AdIsReady())
        {
            if (timePassed > timeout)
            {
                _isBuffering = false;
                yield return CheckConnectivity();
                OnBufferFailed();
                yield break;
            }

            timePassed += Time.deltaTime;
            yield return null;
        }

        _isBuffering = false;
    }


    private void InitializeProviders()
    {
        for (int i = 0; i < _adProviders.Length; i++)
        {
            _adProviders[i].InitializeProvider();
        }
    }

    private void OnBufferFailed()
    {
        // When offline, providers are marked for reinitialization and the monitor waits for
        // connectivity before buffering resumes.
        if (!_connectionAvailable)
        {
            _initializedProviders = false;
            StartCoroutine(ConnectivityMonitorCoroutine());
        }
        else
        {
            // When online, the failed provider is nudged to initialize again, then the next
            // provider is buffered with a 5-second timeout.
            if (!_currendAdProvider.ProviderReady())
            {
                _currendAdProvider.InitializeProvider();
            }

            SetNextAdProvider();
            StartCoroutine(BufferCurrentProvider(5f));
        }
    }

    public void ShowBanner()
    {
        // HideBanner skips the AdsDisabled check, so a banner can still be hidden after ads are
        // disabled.
        if (Application.isEditor || !Application.isMobilePlatform || GameData.ProfileData.AdsDisabled)
            return;
        // Shows only a banner that is already loaded; this method never asks the provider to load
        // one.
        if (_bannerAdProvider != null && _bannerAdProvider.BannerReady())
        {
            _bannerAdProvider.ShowBanner();
        }
    }

    public void HideBanner()
    {
        if (Application.isEditor || !Application.isMobilePlatform)
            return;
        if (_bannerAdProvider != null)
        {
            _bannerAdProvider.HideBanner();
        }
    }

    public void ShowInterstitial()
    {
        if (Application.isEditor || !Application.isMobilePlatform || GameData.ProfileData.AdsDisabled)
            return;
        if (_interstitialAdProvider != null)
        {
            _interstitialAdProvider.ShowInterstitial();
        }
    }

    public void RaiseNoConnectionEvent()
    {
        if (NoConnectionAvailableEvent != null)
        {
            NoConnectionAvailableEvent();
        }
    }
}
