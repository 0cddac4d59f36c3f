/*
 * Home button: raises the home event, plays the options sound, then calls GoToMenu on
 * TutorialShowFreeFlagOnUI.instance.
 */
using Assets.Scripts.Enumerators;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        UiActionsListener.RiseHomeButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.Options);
        TutorialShowFreeFlagOnUI.instance.GoToMenu();
    }

}
