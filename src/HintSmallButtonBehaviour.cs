using Assets.Scripts.Enumerators;

/// <summary>
/// Small hint button: raises the small-hint UI event and plays the hint sound.
/// </summary>
public class HintSmallButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseHintSmallButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Hint);
    }
}
