/*
 * Runs the loading screen doors. ShowDoors plays the closing sequence and HideDoors the opening
 * one, each as a coroutine kept in _doorsMovingCoroutine so a new request stops the one still
 * running. Closing locks controls, raises Closing, shows the container, mutes music over the clip
 * length, waits, unlocks the buttons and raises Closed. Opening raises Opening, hides the ad
 * banner, triggers Open, waits a frame plus the clip length, hides the buttons and container,
 * restores controls and raises Opened.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LoadingScreenBehaviour : SingletonPersistantPrefabedMonoBehaviour<LoadingScreenBehaviour> {
    public event Action LoadingScreenDoorsClosing;
    public event Action LoadingScreenDoorsClosed;

    public event Action LoadingScreenDoorsOpenning;
    public event Action LoadingScreenDoorsOpened;

    [SerializeField] private GameObject _loadingObjectsContainer;

    [SerializeField] private GameObject _homeButtonParentGameObject;
    [SerializeField] private GameObject _nextLevelButtonParentGameObject;
    private Button _homeButton;
    private Button _nextLevelButton;

    [SerializeField] private Animator _doorsAnimator;
    private IEnumerator _doorsMovingCoroutine;

    /// <summary>
    /// True from the moment closing shows the container until opening hides it, and also after
    /// ShowClosedDoors.
    /// </summary>
    public bool LoadingScreenActive
    {
        get { return _loadingObjectsContainer.activeSelf; }
    }

    protected override void Awake() {
        base.Awake();

        _homeButton = _homeButtonParentGameObject.GetComponentInChildren<Button>();
        _nextLevelButton = _nextLevelButtonParentGameObject.GetComponentInChildren<Button>();

        DisableButtons();
    }

    /// <summary>
    /// The home button is shown whenever buttons are enabled; false keeps only the next-level
    /// button hidden.
    /// </summary>
    public void EnableButtons(bool showNextLevelButton)
    {
        _homeButtonParentGameObject.SetActive(true);
        _nextLevelButtonParentGameObject.SetActive(showNextLevelButton);
    }

    public void DisableButtons()
    {
        _homeButtonParentGameObject.SetActive(false);
        _nextLevelButtonParentGameObject.SetActive(false);
    }

    /// <summary>
    /// Jumps straight to shut doors with no events, sound or control lock; a later ShowDoors then
    /// returns at once because the container is already active.
    /// </summary>
    public void ShowClosedDoors()
    {
        _loadingObjectsContainer.SetActive(true);
        _doorsAnimator.SetTrigger("CloseImmediate");
    }

    public Coroutine ShowDoors()
    {
        // Only one doors coroutine runs at a time; an interrupted one raises no Closed or Opened
        // event.
        if (_doorsMovingCoroutine != null)
            StopCoroutine(_doorsMovingCoroutine);

        _doorsMovingCoroutine = CloseDoorsCoroutine();
        return StartCoroutine(_doorsMovingCoroutine);
    }

    public Coroutine HideDoors()
    {
        if (_doorsMovingCoroutine != null)
            StopCoroutine(_doorsMovingCoroutine);

        _doorsMovingCoroutine = OpenDoorsCoroutine();
        return StartCoroutine(_doorsMovingCoroutine);
    }

    private IEnumerator CloseDoorsCoroutine() {
        // An active container means the doors are already shut, so the close is skipped and the
        // stored coroutine cleared.
        if (_loadingObjectsContainer.activeSelf) {
            _doorsMovingCoroutine = null;
            yield break;
        }

        ControlsListener.DisableControls();
        
        if(LoadingScreenDoorsClosing != null)
            LoadingScreenDoorsClosing();

        AudioManager.Instance.PlayActionSound(ActionSoundType.DoorsClosing);


        // Buttons stay non-interactive while the doors are moving and become usable only after the
        // wait.
        _homeButton.interactable = false;
        _nextLevelButton.interactable = false;
        _loadingObjectsContainer.SetActive(true);

        float delay = _doorsAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        MusicManager.Instance.MuteCurrent(delay);
        
        yield return new WaitForSeconds(delay);

        _homeButton.interactable = true;
        _nextLevelButton.interactable = true;


        if (LoadingScreenDoorsClosed != null)
            LoadingScreenDoorsClosed();

        _doorsMovingCoroutine = null;
    }

    private IEnumerator OpenDoorsCoroutine() {

        if (LoadingScreenDoorsOpenning != null)
            LoadingScreenDoorsOpenning();

        AdsManager.Instance.HideBanner();

        _doorsAnimator.SetTrigger("Open");

        AudioManager.Instance.PlayActionSound(ActionSoundType.DoorsOpening);

        // Waits a frame so the animator has entered the Open clip before its length is read.
        yield return new WaitForEndOfFrame();
        float delay = _doorsAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        MusicManager.Instance.UnmuteCurrent(delay);

        yield return new WaitForSeconds(delay);
        // Buttons are hidden again, so they stay off after the next close until EnableButtons is
        // called.
        DisableButtons();
        _loadingObjectsContainer.SetActive(false);

        ControlsListener.EnableControls();

        if (LoadingScreenDoorsOpened != null)
            LoadingScreenDoorsOpened();

        _doorsMovingCoroutine = null;
    }
}
