/*
 * Popup show-ad button. A click raises the show-ad UI event and plays the advertisement sound. A
 * successful rewarded video reported by FreeToPlayManager closes the ads popup. On destroy, the
 * subscription is removed only while the manager still exists.
 */
using Assets.Scripts.Advertisments;
using Assets.Scripts.Enumerators;

public class PopUpShowAdsButtonBehaviour : UiButtonBehaviourBase
{
    private void Start()
    {
        FreeToPlayManager.Instance.RewardVideoSucess += OnAdDisplayed;
    }

    private void OnDestroy()
    {
        if (!FreeToPlayManager.IsInstantiated)
        {
            return;
        }

        FreeToPlayManager.Instance.RewardVideoSucess -= OnAdDisplayed;
    }

    private void OnAdDisplayed()
    {
        AdsPopupBehaviour.Instance.ClosePopup();
    }

    protected override void OnClick()
    {
        UiActionsListener.RiseShowAdButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Advertisement);
    }

}
