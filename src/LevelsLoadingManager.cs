/*
 * Runs scene and level loads behind a loading screen. Both static entry points start the same
 * coroutine on the singleton instance. The coroutine closes the doors and records the level name,
 * then loads the scene only if it is not already active. For a gameplay load it passes the named
 * level's XML data to the WorldPresentationManager before opening the doors again.
 */
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.SceneManagement;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsLoadingManager : SingletonMonoBehaviour<LevelsLoadingManager>
{
    public static void LoadScene(string sceneName)
    {
        Instance.StartCoroutine(Instance.LoadLevelCoroutine(sceneName));
    }

    public static void LoadLevel(string levelName)
    {
        Instance.StartCoroutine(Instance.LoadLevelCoroutine(SceneNames.GameplayScene, levelName));
    }

    private IEnumerator LoadLevelCoroutine(string sceneName, string levelName = "")
    {
        yield return LoadingScreenBehaviour.Instance.ShowDoors();

        // This is set on every load, and LoadScene passes the empty default, so it clears the
        // current level name.
        GameData.CurrentLevelName = levelName;

        // The check ignores case, so loading another level while the gameplay scene is active
        // skips the scene load and only swaps the level.
        var isSceneLoaded = SceneManager.GetActiveScene().name.Equals(sceneName, StringComparison.OrdinalIgnoreCase);
        if (!isSceneLoaded)
        {
            yield return SceneManager.LoadSceneAsync(sceneName);
        }
        yield return new WaitForEndOfFrame();

        if (!string.IsNullOrEmpty(levelName))
        {
            if (SceneManager.GetActiveScene().name.Equals(SceneNames.GameplayScene, StringComparison.OrdinalIgnoreCase))
            {
                var instance = FindObjectOfType<WorldPresentationManager>();
                if (instance != null)
                {
                    instance.LoadLevelFromXml(LevelsProvider.GetLevelData(levelName));
                }
            }
        }
        // Garbage collection runs while the doors still cover the screen.
        GC.Collect();

        yield return LoadingScreenBehaviour.Instance.HideDoors();
    }
}
