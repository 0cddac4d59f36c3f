using UnityEngine;

/// <summary>
/// Keeps the tutorial in step with the level: a restart of a tutorial level shows its hints again
/// from the first move, and a skip ends the running tutorial.
/// </summary>
public static class TutorialManager
{
    public static void ResetSeceen()
    {
        if (!SingletonPerSceneMonoBehaviour<WorldPresentationManager>.IsInstantiated ||
            !SingletonPerSceneMonoBehaviour<WorldPresentationManager>.Instance.World.IsTutorial)
            return;

        SingletonPerSceneMonoBehaviour<WorldPresentationManager>.Instance.RestartCompleted += StartTutorialAfterRestart;
    }

    public static void Skip()
    {
        if (SingletonPerSceneMonoBehaviour<HintsController>.IsInstantiated &&
            SingletonPerSceneMonoBehaviour<HintsController>.Instance.IsActive)
            UiActionsListener.RiseHintStoppedClicked();
    }

    private static void StartTutorialAfterRestart()
    {
        SingletonPerSceneMonoBehaviour<WorldPresentationManager>.Instance.RestartCompleted -= StartTutorialAfterRestart;
        SingletonPerSceneMonoBehaviour<HintsController>.Instance.StartTutorialMode();
    }
}
