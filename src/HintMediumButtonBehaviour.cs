using Assets.Scripts.Enumerators;

/// <summary>
/// Medium hint button: raises the medium-hint UI event and plays the hint sound.
/// </summary>
public class HintMediumButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseHintMediumButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Hint);
    }
}
