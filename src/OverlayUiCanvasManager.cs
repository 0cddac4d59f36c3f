/*
 * Switches the overlay UI between a main menu layout and a gameplay layout based on the scene
 * name. Start applies the layout for the active scene and subscribes to sceneLoaded for every
 * later load. The main menu hides the bottom panel and options home button, shows credits, and
 * shows the buy panel only while ads are not disabled; any other scene shows the gameplay pieces
 * and hides credits and the buy panel.
 */
using Assets.Scripts.SceneManagement;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverlayUiCanvasManager : SingletonMonoBehaviour<OverlayUiCanvasManager>
{
    [SerializeField]
    private GameObject _mainUiContainer;

    [SerializeField]
    private GameObject _bottomPanel;

    [SerializeField]
    private GameObject _optionsHomeButton;

    [SerializeField] 
    private GameObject _creditsButton;

    [SerializeField]
    private GameObject _bottomBuyPanel;

    private void Start()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        ManageNewSceneView(SceneManager.GetActiveScene());
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene newScene, LoadSceneMode loadSceneMode)
    {
        ManageNewSceneView(newScene);
    }
   
    private void ManageNewSceneView(Scene newScene)
    {
        // Exact, case-sensitive match against SceneNames.MainMenu; every other scene name counts
        // as gameplay.
        if (newScene.name.Equals(SceneNames.MainMenu, StringComparison.Ordinal))
            HideUnnecessaryMainMenuOptions();
        else
            ShowNeccessaryGameplayMenuOptions();

    }
    private void HideUnnecessaryMainMenuOptions()
    {
        _bottomPanel.SetActive(false);
        _optionsHomeButton.SetActive(false);
        _creditsButton.SetActive(true);

        // With ads disabled the buy panel is left in its current state, which is off after any
        // gameplay scene has been laid out.
        if (!GameData.ProfileData.AdsDisabled)
            _bottomBuyPanel.SetActive(true);
    }

    private void ShowNeccessaryGameplayMenuOptions()
    {
        _bottomPanel.SetActive(true);
        _optionsHomeButton.SetActive(true);
        _creditsButton.SetActive(false);
        _bottomBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Toggles the whole container, independent of the menu or gameplay layout underneath.
    /// </summary>
    public void SetAllUiState(bool newToggleState) {
        _mainUiContainer.SetActive(newToggleState);
    }
}
