/*
 * Shows the closed loading doors and waits half a second. It then sends the first run to the intro
 * scene and every later run to the main menu. The first-run flag is saved before the intro loads,
 * so the intro plays only once even if it is left early.
 */
using Assets.Scripts.SceneManagement;
using System.Collections;
using UnityEngine;

public class SplashSceneManager : MonoBehaviour
{
    private const float InitialSplashSceneWait = 0.5f;

    #region Unity Methods

    private void Start()
    {
        StartCoroutine(ManageGameRun());
    }

    #endregion

    #region Scene Management

    private IEnumerator ManageGameRun()
    {
        LoadingScreenBehaviour.Instance.ShowClosedDoors();
        yield return new WaitForSeconds(InitialSplashSceneWait);

        if (GameData.ProfileData.FirstRunCompleted)
            ManageSubsequentRuns();
        else
            ManageFirstRun();
    }

    private void ManageFirstRun()
    {
        SaveFirstRunCompleted();
        LevelsLoadingManager.LoadScene(SceneNames.IntroScene);
    }

    private void ManageSubsequentRuns()
    {
        LevelsLoadingManager.LoadScene(SceneNames.MainMenu);
    }

    private void SaveFirstRunCompleted()
    {
        GameData.ProfileData.FirstRunCompleted = true;
        GameData.ProfileData.SaveToFile();
    }

    #endregion
}
