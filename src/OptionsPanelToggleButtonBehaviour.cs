/*
 * Options toggle button; its click handling here only plays the options sound.
 */
using Assets.Scripts.Enumerators;

public class OptionsPanelToggleButtonBehaviour : UiButtonBehaviourBase
{
    protected override void OnClick()
    {
        PlaySound(ButtonSound.Options);
    }

}
