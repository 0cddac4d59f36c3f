/*
 * Show-ad button that plays a low-energy animation once energy falls to a randomly chosen
 * threshold. The threshold is picked at Start and again on each click, between
 * UserActionCostParameters' low-charge limits. The animator bool is refreshed on Start, on enable
 * and on every energy change.
 */
using Assets.Scripts.Settings;
using UnityEngine;

public class ShowAdButton : UiButtonBehaviourBase
{
    private const string LowEnergyAnimationKey = "LowEnergyLevel";

    private int _currentBatteryLevelIndicator;

    private EnergyData EnergyData => GameData.ProfileData.EnergyData;

    private void Start()
    {
        EnergyData.EnergyLevelChanged += OnEnergyLevelChanged;
        GetNewLowBatteryIndicatorLevel();
        OnEnergyLevelChanged();
    }

    private void OnEnable()
    {
        // On first activation this runs before Start, while the threshold is still its default 0.
        OnEnergyLevelChanged();
    }

    private void OnDestroy()
    {
        EnergyData.EnergyLevelChanged -= OnEnergyLevelChanged;
    }

    private void OnEnergyLevelChanged()
    {
        // For example, with threshold 2, energy 2 sets LowEnergyLevel true and energy 3 sets it
        // false.
        ButtonAnimator.SetBool(LowEnergyAnimationKey, EnergyData.EnergyLevel <= _currentBatteryLevelIndicator);
    }

    protected override void OnClick()
    {
        // A click picks a new threshold but does not refresh the animator until the next energy
        // change or enable.
        GetNewLowBatteryIndicatorLevel();
        UiActionsListener.RiseShowAdButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Advertisement);
    }

    private void GetNewLowBatteryIndicatorLevel()
    {
        // The integer Random.Range excludes its maximum, so the +1 lets the top limit itself be
        // chosen.
        _currentBatteryLevelIndicator = Random.Range(UserActionCostParameters.LowChargesIndicatorBottomLimit, UserActionCostParameters.LowChargesIndicatorTopLimit + 1);
    }
}
