/// <summary>
/// Button that raises the credits-button-clicked UI event on click.
/// </summary>
public class CreditsButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseCreditsButtonClicked();
    }


}
