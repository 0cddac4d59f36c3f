/*
 * Home button variant: plays the options sound and raises the home event, without calling
 * GoToMenu.
 */
using Assets.Scripts.Enumerators;
using UnityEngine.SceneManagement;

public class HomeMiddleButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        AudioManager.Instance.PlayButtonSound(ButtonSound.Options);

        UiActionsListener.RiseHomeButtonClickedEvent();
    }

}
