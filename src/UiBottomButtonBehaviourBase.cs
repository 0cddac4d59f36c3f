/*
 * Base for bottom-bar buttons that react to world recreation and to the end of hints mode.
 * WorldPresentationManager and HintsController announce new instances through NewInstance, so
 * Start subscribes to those and also hooks any instance already present. OnDestroy removes the
 * NewInstance subscriptions first and then unhooks whichever instances still exist.
 */
using UnityEngine;

public abstract class UiBottomButtonBehaviourBase : UiButtonBehaviourBase
{
    protected virtual void Start()
    {
        WorldPresentationManager.NewInstance += OnNewWorldPresentationManagerInstance;
        if (WorldPresentationManager.IsInstantiated)
            SetupWorldPresentationManagerEventsHandlers(true);
        HintsController.NewInstance += OnNewHintsControllerInstance;
        if (HintsController.IsInstantiated)
            SetupHintsControllersEventsHandlers(true);
    }

    /// <summary>
    /// Hooks whatever Instance returns; the argument itself is not used.
    /// </summary>
    private void OnNewWorldPresentationManagerInstance(WorldPresentationManager worldPresentationManager)
    {
        SetupWorldPresentationManagerEventsHandlers(true);
    }

    private void OnNewHintsControllerInstance(HintsController hintsController)
    {
        SetupHintsControllersEventsHandlers(true);
    }
    
    /// <summary>
    /// With assign true an instance must exist; removal checks IsInstantiated because the manager
    /// may already be destroyed.
    /// </summary>
    protected virtual void SetupWorldPresentationManagerEventsHandlers(bool assign)
    {
        if(assign)
            WorldPresentationManager.Instance.WorldRecreated += OnWorldRecreated;
        else if(WorldPresentationManager.IsInstantiated)
            WorldPresentationManager.Instance.WorldRecreated -= OnWorldRecreated;
    }
    protected virtual void SetupHintsControllersEventsHandlers(bool assign)
    {
        if(assign)
            HintsController.Instance.HintsModeFinished += OnHintsModeFinished;
        else if(HintsController.IsInstantiated)
            HintsController.Instance.HintsModeFinished -= OnHintsModeFinished;
    }

    protected virtual void OnDestroy()
    {
        WorldPresentationManager.NewInstance -= OnNewWorldPresentationManagerInstance;
        HintsController.NewInstance -= OnNewHintsControllerInstance;
        SetupWorldPresentationManagerEventsHandlers(false);
        SetupHintsControllersEventsHandlers(false);
    }
}
