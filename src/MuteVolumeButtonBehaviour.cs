/*
 * Mute button: raises the mute UI event and plays the options button sound.
 */
using Assets.Scripts.Enumerators;

public class MuteVolumeButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseMuteButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Options);
    }

}
