/*
 * Credits close button: a click logs and raises the credits-close UI event.
 */
using UnityEngine;
using UnityEngine.UI;


public class CloseCreditsBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        Debug.Log("Click");
        UiActionsListener.RiseCreditsCloseButtonClicked();
    }

}
