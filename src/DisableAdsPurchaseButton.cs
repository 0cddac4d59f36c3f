/// <summary>
/// Button that starts the disable-ads in-app purchase after the base click handling.
/// </summary>
public class DisableAdsPurchaseButton: UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        base.OnClick();

        IapManager.Instance.PurchaseDisableAds();
    }
}
