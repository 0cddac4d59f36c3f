/*
 * Undo button that is interactable only while GameLogicManager reports snapshots and hints mode is
 * off. It follows GameLogicManager instances through NewInstance, the same way the base class
 * follows its managers, and starts disabled. A click raises the undo event and plays the undo
 * sound.
 */
using UnityEngine.UI;

public class UndoMoveButtonBehaviour : UiBottomButtonBehaviourBase
{
    protected override void Start()
    {
        base.Start();

        GameLogicManager.NewInstance += OnNewGameLogicManagerInstance;
        if(GameLogicManager.IsInstantiated)
            SetupGameLogicManagerEventsHandlers(true);
        // Stays disabled until the first SnapshotsIsEmptyChanged arrives.
        Button.interactable = false;
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameLogicManager.NewInstance -= OnNewGameLogicManagerInstance;
        SetupGameLogicManagerEventsHandlers(false);
    }

    private void OnNewGameLogicManagerInstance(GameLogicManager gameLogicManager)
    {
        SetupGameLogicManagerEventsHandlers(true);
    }

    private void SetupGameLogicManagerEventsHandlers(bool assign)
    {
        if(assign)
            GameLogicManager.Instance.SnapshotsIsEmptyChanged += OnSnapshotIsEmptyChanged;
        else if(GameLogicManager.IsInstantiated)
            GameLogicManager.Instance.SnapshotsIsEmptyChanged -= OnSnapshotIsEmptyChanged;
    }

    private void OnSnapshotIsEmptyChanged(bool isEmpty)
    {
        // Active hints always win: with isEmpty false and hints active the button stays off.
        // HintsController.Instance must exist when this runs.
        if(HintsController.Instance.IsActive)
            Button.interactable = false;
        else
            Button.interactable = !isEmpty;
    }

    /// <summary>
    /// Replaces the empty base OnClick; ButtonClicked has already been raised by the base handler.
    /// </summary>
    protected override void OnClick()
    {
        UiActionsListener.RiseUndoMoveButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.UndoMove);
    }
}
