/*
 * Plays the intro animation with the overlay UI hidden, then leaves for the main menu. It leaves
 * either when the current clip's length has elapsed or on a click once the loading-screen doors
 * have opened. Leaving closes the doors, and only after they close is the UI restored and the main
 * menu loaded. Without a loading screen, clicks are never enabled and the scene stays put.
 */
using System.Collections;
using Assets.Scripts.Extensions;
using Assets.Scripts.SceneManagement;
using UnityEngine;

public class IntroSceneManager : MonoBehaviour
{
    [SerializeField]
    private Animator _introAnimator = null;

    private bool _leavingScene = false;
    /// <summary>
    /// Set by the doors-opened callback; clicks are ignored until then.
    /// </summary>
    private bool _sceneReady = false;

    private void Start()
    {
        if (!LoadingScreenBehaviour.IsInstantiated)
        {
            Debug.LogWarning("Loading screen behaviour is not instantiated during intro start.");
        }
        else
        {
            LoadingScreenBehaviour.Instance.LoadingScreenDoorsOpened += OnLoadingScreenDoorsOpened;
        }
        
        StartCoroutine(ManageSceneIntro());
    }

    private void OnLoadingScreenDoorsOpened()
    {
        if (LoadingScreenBehaviour.IsInstantiated)
        {
            LoadingScreenBehaviour.Instance.LoadingScreenDoorsOpened -= OnLoadingScreenDoorsOpened;
        }
        
        _sceneReady = true;
    }

    private void Update()
    {
        if (!_leavingScene && _sceneReady)
        {
            if (Input.GetMouseButtonDown(0))
            {
                LeaveIntroScene();
            }
        }
    }

    private void HideAllUi()
    {
        if (OverlayUiCanvasManager.IsInstantiated)
        {
            OverlayUiCanvasManager.Instance.SetAllUiState(false);
        }
    }

    private void ShowAllUi()
    {
        if (OverlayUiCanvasManager.IsInstantiated)
        {
            OverlayUiCanvasManager.Instance.SetAllUiState(true);
        }
    }
    
    private IEnumerator ManageSceneIntro()
    {
        HideAllUi();

        // Waits exactly one length of the clip playing on layer 0 at start, so a clip must already
        // be playing then.
        var animationLength = _introAnimator.GetCurrentAnimatorClipInfo(0).First().clip.length;
        yield return new WaitForSeconds(animationLength);

        _introAnimator.Stop();

        LeaveIntroScene();
    }

    private void LeaveIntroScene()
    {
        // Guards against running twice, since both the coroutine and a click can arrive here.
        if (_leavingScene)
        {
            return;
        }

        if (LoadingScreenBehaviour.IsInstantiated)
        {
            LoadingScreenBehaviour.Instance.LoadingScreenDoorsClosed += OnLoadingScreenDoorsClosed;
            LoadingScreenBehaviour.Instance.ShowDoors();

            // Set only when doors exist, so without a loading screen a later call tries again.
            _leavingScene = true;
        }
        else
        {
            Debug.LogWarning("Animation finished, but there are no doors to close. Use Splash Scene to get here to see the doors.");
        }
    }

    private void OnLoadingScreenDoorsClosed()
    {
        // Unsubscribes before loading so a later door close cannot load the menu again.
        LoadingScreenBehaviour.Instance.LoadingScreenDoorsClosed -= OnLoadingScreenDoorsClosed;
        ShowAllUi();
        LevelsLoadingManager.LoadScene(SceneNames.MainMenu);
    }
}
