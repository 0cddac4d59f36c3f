/*
 * Runs the energy recharge timers and the rewarded-ad refill. A quick-charge countdown starts when
 * energy drops below one and, on reaching zero, adds one unit if energy is still zero. A
 * full-charge countdown runs until the stored next full-charge time and then refills energy, and a
 * successful rewarded video refills it at once. The remaining quick-charge seconds are written to
 * the TimeLeft preference on quit and reused when the countdown next starts. Timer values are
 * published through change events each frame.
 */
using System;
using System.Collections;
using Assets.Scripts.Settings;
using UnityEngine;

namespace Assets.Scripts.Advertisments
{
public class FreeToPlayManager : SingletonMonoBehaviour<FreeToPlayManager>
{
    private IEnumerator _quickChargeCoroutine;
    private IEnumerator _fullChargeCoroutine;

    /// <summary>
    /// Seconds left in the quick-charge countdown; zero or less means no countdown is running.
    /// </summary>
    private float _recoveryTimer;
    private float _dayTimer;
    /// <summary>
    /// Unix time of the last rewarded video in this session, zero until the first one.
    /// </summary>
    private int _lastAdTime;

    public event Action<float> RecoveryTimerChanged;
    public event Action<float> DayTimerChanged;
    public event Action RecoveryTimerFinished;
    public event Action RecoveryTimerStarted;
    public event Action RewardVideoSucess;



    public float RecoveryTime
    {
        get
        {
            return _recoveryTimer;
        }

        private set
        {
            _recoveryTimer = value;
            if (RecoveryTimerChanged != null)
                RecoveryTimerChanged(_recoveryTimer);
        }
    }

    public float DayTimer
    {
        get
        {
            return _dayTimer;
        }

        private set
        {
            _dayTimer = value;
            if (DayTimerChanged != null)
                DayTimerChanged(_dayTimer);
        }
    }
    

    public override void OnApplicationQuit()
    {
        Debug.Log("MAKE time save " + RecoveryTime);
        // Only a positive remainder is worth restoring; otherwise zero is stored so the next
        // countdown starts from the full duration.
        if (RecoveryTime>0)
        {
            PlayerPrefs.SetFloat("TimeLeft", RecoveryTime);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetFloat("TimeLeft", 0);
        }
        PlayerPrefs.Save();
    }


    private void Start()
    {
        if (!PlayerPrefs.HasKey("TimeLeft"))
        {
            Debug.Log("Has not");
            PlayerPrefs.SetFloat("TimeLeft", 0);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log("Has not");
        }

        // Handlers are subscribed before Initialize because initialization can raise
        // EnergyLevelChanged, which must reach OnEnergyLevelChange.
        UiActionsListener.ShowAdButtonClicked += TryShowAdvertisment;
        GameData.EnergyData.EnergyLevelChanged += OnEnergyLevelChange;
        Initialize();
    }



    private void OnDestroy()
    {
        UiActionsListener.ShowAdButtonClicked -= TryShowAdvertisment;
        GameData.EnergyData.EnergyLevelChanged -= OnEnergyLevelChange;
        GameData.ProfileData.SaveToFile();
    }


    private void Initialize()
    {
        InitializeQuickChargeTimer();
        InitializeFullChargeTimer();
    }

    private void TryShowAdvertisment()
    {
        AdsManager adsManager = AdsManager.Instance;
        adsManager.ShowRewardedAd(OnRewardedVideoSucess);
    }

    private void OnRewardedVideoSucess()
    {
        // Analytics runs first because it measures from the previous _lastAdTime, which is
        // overwritten on the next line.
        RaiseRewardedVideoWatchAnalyticsEvent();
        _lastAdTime = DateTime.Now.ToUnixTimestamp();
        GameData.EnergyData.FullCharge();
        GameData.EnergyData.RaiseEnergyLevelChangedEvent();
        GameData.ProfileData.SaveToFile();
        RewardVideoSucess?.Invoke();
    }



    private void OnEnergyLevelChange()
    {
        Debug.Log("OnEnergyLevelChange" + _recoveryTimer);
        // Acts only when no countdown is running or energy is above zero, so a further drop while
        // a countdown runs does not restart it.
        if (_recoveryTimer <= 0 || GameData.EnergyData.EnergyLevel > 0)
        {
            if (GameData.EnergyData.EnergyLevel < 1)
            {

                _recoveryTimer = TimerParameters.RecoveryTimerSecond;
                if (PlayerPrefs.HasKey("TimeLeft"))
                {
                    Debug.Log("settimer");
                    // A positive remainder saved from an earlier session replaces the full
                    // duration.
                    if (PlayerPrefs.GetFloat("TimeLeft") > 0)
                    {
                        _recoveryTimer = PlayerPrefs.GetFloat("TimeLeft");
                    }
                }

                _quickChargeCoroutine = QuickChargeCoroutine();
                StartCoroutine(_quickChargeCoroutine);
                GameData.EnergyData.SetLastQuickChargeTimer();
                GameData.ProfileData.SaveToFile();
            }
            else
            {
                PlayerPrefs.SetFloat("TimeLeft", 0);
                PlayerPrefs.Save();
                _recoveryTimer = 0;
                // Energy is back above zero, so a running countdown is stopped and listeners are
                // told it finished.
                if (_quickChargeCoroutine != null)
                {
                    if (RecoveryTimerFinished != null)
                    {
                        RecoveryTimerFinished();
                        PlayerPrefs.SetFloat("TimeLeft", 0);
                        PlayerPrefs.Save();
                    }

                    StopCoroutine(_quickChargeCoroutine);
                    _quickChargeCoroutine = null;
                }
            }
        }
    }

    private void InitializeFullChargeTimer()
    {
        int now = DateTime.Now.ToUnixTimestamp();
        // If the stored full-charge time has already passed, energy is refilled and a new time is
        // stored before the remaining seconds are computed.
        if (GameData.EnergyData.NextFullChargeTime < now)
        {
            GameData.EnergyData.FullCharge();
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            GameData.ProfileData.SaveToFile();
            GameData.EnergyData.SetNextFullChargeTime();
        }

        DayTimer = GameData.EnergyData.NextFullChargeTime - now;
        if (_fullChargeCoroutine != null)
            StopCoroutine(_fullChargeCoroutine);
        _fullChargeCoroutine = FullChargeTimer();
        StartCoroutine(_fullChargeCoroutine);
    }

    private void InitializeQuickChargeTimer()
    {

        if (GameData.EnergyData.EnergyLevel > 0)
        {
            return;
        }
        // Example: if RecoveryTimerSecond were 600 and the last countdown started 200 seconds ago,
        // 200 < 600 and the countdown resumes; at 700 seconds the wait has passed and one unit is
        // added directly.
        int timeDifferenceSinceLastQuickChargeTimerStart = DateTime.Now.ToUnixTimestamp() - GameData.EnergyData.StartQuickChargeTimerDateTime;
        if (GameData.EnergyData.EnergyLevel == 0 && timeDifferenceSinceLastQuickChargeTimerStart < TimerParameters.RecoveryTimerSecond)
        {
            OnEnergyLevelChange();
        }
        else if (GameData.EnergyData.EnergyLevel == 0)
        {
            GameData.EnergyData.AddEnergy(1);
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            GameData.ProfileData.SaveToFile();
        }
    }

    private IEnumerator QuickChargeCoroutine()
    {
        if (RecoveryTimerStarted != null)
        {
            RecoveryTimerStarted();
        }
        while (RecoveryTime > 0)
        {
            yield return null;
            // The decrement goes through RecoveryTime so RecoveryTimerChanged fires every frame.
            RecoveryTime -= Time.deltaTime;
        }

        // Energy may have been restored meanwhile, for example by an ad, so a unit is added only
        // if it is still zero.
        if (GameData.EnergyData.EnergyLevel == 0)
        {
            GameData.EnergyData.AddEnergy(1);
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            GameData.ProfileData.SaveToFile();
        }

        GameAnalitic.QuickCharge();
        if (RecoveryTimerFinished != null)
        {
            RecoveryTimerFinished();
        }
    }

    private IEnumerator FullChargeTimer()
    {
        while (DayTimer > 0)
        {
            yield return null;
            DayTimer -= Time.deltaTime;
        }

        GameData.EnergyData.FullCharge();
        GameData.EnergyData.RaiseEnergyLevelChangedEvent();
        GameData.ProfileData.SaveToFile();
        _fullChargeCoroutine = null;
    }

    private void RaiseRewardedVideoWatchAnalyticsEvent()
    {
        float timeBetweenLoadedBattery = 0f;
        if (_lastAdTime != 0)
        {
            // The seconds between the two Unix timestamps are converted to minutes by ToMinute.
            timeBetweenLoadedBattery = (DateTime.Now.ToUnixTimestamp() - _lastAdTime).ToMinute();
        }

        GameAnalitic.BatteryLoad(timeBetweenLoadedBattery);
    }
}
}
