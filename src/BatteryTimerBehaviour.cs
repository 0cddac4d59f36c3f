/*
 * Shows an energy-recovery countdown while FreeToPlayManager's recovery timer runs. When the timer
 * starts, the timer object is activated, its Show trigger fires, and it subscribes to per-tick
 * changes that rewrite the text in minutes. When the timer finishes, it unsubscribes, fires Hide,
 * and a coroutine deactivates the object once the hide clip has played. A new start cancels any
 * pending deactivation so a freshly shown timer is not switched off.
 */
using Assets.Scripts.Advertisments;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BatteryTimerBehaviour : MonoBehaviour
{

    [SerializeField]
    private GameObject _timerGameObject;

    /// <summary>
    /// Points to whichever instance ran Start most recently.
    /// </summary>
    public static BatteryTimerBehaviour inastance;

    private Text _batteryChargeTimer;
    private Animator _timerAnimator;

    private IEnumerator _timerOffCorutine;

    void Start()
    {
        inastance = this;
        // GetComponentInChildren also checks this object itself and finds only active components
        // by default.
        _batteryChargeTimer = GetComponentInChildren<Text>();
        _timerAnimator = _timerGameObject.GetComponent<Animator>();

        FreeToPlayManager.Instance.RecoveryTimerStarted += OnRecoveryTimerStarted;
        FreeToPlayManager.Instance.RecoveryTimerFinished += OnRecoveryTimerFinished;

        // The timer starts hidden and is shown only by OnRecoveryTimerStarted.
        _timerGameObject.SetActive(false);
        // If energy is already empty when this starts, the timer is shown at once instead of
        // waiting for a RecoveryTimerStarted event.
        if (GameData.EnergyData.EnergyLevel < 1)
        {
            OnRecoveryTimerStarted();
        }
    }

    void OnDestroy()
    {
        // The guard skips unsubscribing when the manager no longer exists.
        if (FreeToPlayManager.IsInstantiated)
        {
            FreeToPlayManager.Instance.RecoveryTimerStarted -= OnRecoveryTimerStarted;
            FreeToPlayManager.Instance.RecoveryTimerFinished -= OnRecoveryTimerFinished;
            FreeToPlayManager.Instance.RecoveryTimerChanged -= OnTimerChanged;
        }
    }

    [ContextMenu("startCOunting")]
    public void OnRecoveryTimerStarted()
    {
        _timerGameObject.SetActive(true);
        _timerAnimator.SetTrigger("Show");
        FreeToPlayManager.Instance.RecoveryTimerChanged += OnTimerChanged;
        // This cancels a TimerOff left over from an earlier finish, which would otherwise
        // deactivate the timer just shown.
        if (_timerOffCorutine != null)
        {
            StopCoroutine(_timerOffCorutine);
        }
    }


    void OnRecoveryTimerFinished()
    {
        FreeToPlayManager.Instance.RecoveryTimerChanged -= OnTimerChanged;
        _timerAnimator.SetTrigger("Hide");

        _timerOffCorutine = TimerOff();
        StartCoroutine(_timerOffCorutine);
    }

    void OnTimerChanged(float time)
    {
        _batteryChargeTimer.text = Converter.ToTimeMinute(Converter.ToMinute(time));
    }

    IEnumerator TimerOff()
    {
        // Waits a frame for the Hide trigger to take effect, then for the length of the clip now
        // playing on layer 0, so the object is deactivated only after the hide animation.
        yield return null;
        float animationClipLenght = _timerAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        yield return new WaitForSeconds(animationClipLenght);
        _timerGameObject.SetActive(false);
        _timerOffCorutine = null;
    }


}
