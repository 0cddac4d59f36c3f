using UnityEngine;

/// <summary>
/// Keeps the tutorial in step with the level: a restart of a tutorial level shows its hints again
/// from the first move, and a skip ends the running tutorial.
/// </summary>
public static class TutorialManager
{
    public static void ResetSeceen()
    {
        if (!WorldPresentationManager.IsInstantiated ||
            !WorldPresentationManager.Instance.World.IsTutorial)
            return;

        WorldPresentationManager.Instance.RestartCompleted += StartTutorialAfterRestart;
    }

    public static void Skip()
    {
        if (HintsController.IsInstantiated &&
            HintsController.Instance.IsActive)
            UiActionsListener.RiseHintStoppedClicked();
    }

    private static void StartTutorialAfterRestart()
    {
        WorldPresentationManager.Instance.RestartCompleted -= StartTutorialAfterRestart;
        HintsController.Instance.StartTutorialMode();
    }
}
