/// <summary>
/// Button that raises the close-ads UI event when clicked.
/// </summary>
public class ClosePopUpButtonBehaviour: UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseCloseAdsButtonClickedEvent();
    }



}
