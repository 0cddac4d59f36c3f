/// <summary>
/// Options button that opens the disable-ads popup. It deactivates at Start when ads are already
/// disabled; otherwise it deactivates once the purchase succeeds. A click opens the popup only when
/// IapManager is initialized, and otherwise reports no connection through AdsManager.
/// </summary>
public class DisableAdsOptionsButton : UiButtonBehaviourBase
{
    private void Start()
    {
        if (GameData.ProfileData.AdsDisabled)
            this.gameObject.SetActive(false);
        else
        {
            IapManager.Instance.DisableAdsPurchaseSuccessful += OnDisableAdsPurchaseSuccessful;
        }
    }

    private void OnDestroy()
    {
        if (IapManager.IsInstantiated)
            IapManager.Instance.DisableAdsPurchaseSuccessful -= OnDisableAdsPurchaseSuccessful;
    }

    private void OnDisableAdsPurchaseSuccessful()
    {
        this.gameObject.SetActive(false);
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (IapManager.Instance.IsInitialized)
        {
            var adsPopup = AdsPopupBehaviour.Instance;

            adsPopup.ShowDisableAdPopup();
        }
        else
        {
            AdsManager.Instance.RaiseNoConnectionEvent();
        }
    }

  
}
