/*
 * Bottom-bar restart button, interactable only while GameLogicManager reports a non-empty snapshot
 * list. It subscribes to NewInstance in every case and also hooks the current manager if one
 * exists, so a manager created later is tracked too. A click raises the restart event and plays
 * the restart sound.
 */
using Assets.Scripts.Enumerators;
using UnityEngine;
using UnityEngine.UI;

public class RestartButtonBehaviour : UiBottomButtonBehaviourBase
{
    protected override void Start()
    {
        base.Start();

        GameLogicManager.NewInstance += OnNewGameLogicManagerInstance;

        if (GameLogicManager.IsInstantiated)
        {
            SetupGameLogicManagerEventsHandlers(true);
        }

        // This is set after base.Start, so the button stays off until SnapshotsIsEmptyChanged
        // reports false.
        Button.interactable = false;
    }

    private void OnNewGameLogicManagerInstance(GameLogicManager gameLogicManager)
    {
        SetupGameLogicManagerEventsHandlers(true);
    }

    private void SetupGameLogicManagerEventsHandlers(bool assign)
    {
        if (assign)
        {
            GameLogicManager.Instance.SnapshotsIsEmptyChanged += OnSnapshotIsEmptyChanged;
        }
        else if (GameLogicManager.IsInstantiated)
        {
            GameLogicManager.Instance.SnapshotsIsEmptyChanged -= OnSnapshotIsEmptyChanged;
        }
    }

    private void OnSnapshotIsEmptyChanged(bool isEmpty)
    {
        // For example, isEmpty true disables the button, and false enables it.
        Button.interactable = !isEmpty;
    }

    protected override void OnClick()
    {
        UiActionsListener.RiseRestartButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.RestartLevel);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameLogicManager.NewInstance -= OnNewGameLogicManagerInstance;
        // The false path checks IsInstantiated itself before unsubscribing.
        SetupGameLogicManagerEventsHandlers(false);
    }
}
