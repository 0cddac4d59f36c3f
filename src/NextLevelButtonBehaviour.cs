/*
 * Next-level button: plays the skip-level sound, raises the next-level event, then calls GoToMenu
 * on the tutorial flag UI.
 */
using Assets.Scripts.Enumerators;

public class NextLevelButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        AudioManager.Instance.PlayButtonSound(ButtonSound.SkipLevel);

        UiActionsListener.RiseNextLevelButtonClickedEvent();

        TutorialShowFreeFlagOnUI.instance.GoToMenu();
    }

}
