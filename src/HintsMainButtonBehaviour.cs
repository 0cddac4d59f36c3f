/*
 * Bottom-bar toggle for the hint panel. The open or closed state lives in the _hintAnimator
 * "isActive" bool, which IsActive reads. A click raises a hint-panel event, cascades the bottom
 * button animators with a delay, and flips the state with a sound. The button is disabled when
 * hint mode starts and re-enabled when it finishes; on world recreation it follows whether the
 * world has a solution. It listens for options-panel toggles, subscribing at Start or on the
 * manager's NewInstance, to close the hint panel or mirror the options panel on the bottom
 * buttons.
 */
using System.Collections;
using Assets.Scripts.Options_Scripts;
using UnityEngine;
using UnityEngine.UI;

public class HintsMainButtonBehaviour : UiBottomButtonBehaviourBase
{
    [SerializeField]
    private GameObject HintButtonTutorial;
    [SerializeField]
    private Animator _hintAnimator;

    [SerializeField]
    private Animator[] _bottomButtonsAnimator;

    /// <summary>
    /// This is true only during OnClick. An options toggle raised synchronously by the click
    /// therefore does not start a second cascade.
    /// </summary>
    private bool _gotClicked;
    /// <summary>
    /// Any exception while reading the animator counts as closed.
    /// </summary>
    public bool IsActive { get { try { return _hintAnimator.GetBool("isActive"); } catch { return false; } } }

    protected override void OnWorldRecreated()
    {
        base.OnWorldRecreated();
        // A world without a solution leaves the hint button disabled.
        Button.interactable = WorldPresentationManager.Instance.World.hasSolution;
    }

    protected override void Start()
    {
        base.Start();

        if (OptionsPanelManager.IsInstantiated)
        {
            SetupOptionsPanelsEventsHandlers(true);
        }
        else
        {
            OptionsPanelManager.NewInstance += OnNewOptionsPanelManagerInstance;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        OptionsPanelManager.NewInstance -= OnNewOptionsPanelManagerInstance;
        SetupOptionsPanelsEventsHandlers(false);
    }

    void OnNewOptionsPanelManagerInstance(OptionsPanelManager optionsPanelManager)
    {
        // The handler removes itself, so only the first new instance is hooked through this path.
        OptionsPanelManager.NewInstance -= OnNewOptionsPanelManagerInstance;
        SetupOptionsPanelsEventsHandlers(true);
    }

    protected override void SetupHintsControllersEventsHandlers(bool assign)
    {
        base.SetupHintsControllersEventsHandlers(assign);
        if (assign)
        {
            HintsController.Instance.HintsModeStarted += OnHintModeStarted;
        }
        else if (HintsController.IsInstantiated)
        {
            HintsController.Instance.HintsModeStarted -= OnHintModeStarted;
        }
    }

    private void SetupOptionsPanelsEventsHandlers(bool assign)
    {
        if (assign)
        {
            OptionsPanelManager.Instance.OptionsPanelToggled += OnOptionsPanelToggled;
        }
        else if (OptionsPanelManager.IsInstantiated)
        {
            OptionsPanelManager.Instance.OptionsPanelToggled -= OnOptionsPanelToggled;
        }
    }

    protected override void OnClick()
    {
        _gotClicked = true;
        UiActionsListener.RiseHintPanelClicked();
        // The current state is read before SetState flips it. With the panel closed, the bottom
        // buttons switch off in reverse order while the hint panel opens. With it open, they
        // switch back on as it closes. The coroutine runs up to its first wait before SetState.
        StartCoroutine(HintPanelActivated(_bottomButtonsAnimator, IsActive));
        SetState(!IsActive);
        AudioManager.Instance.PlayButtonSound(ButtonSound.Hint);
        _gotClicked = false;
    }

    protected override void OnHintsModeFinished()
    {
        Button.interactable = true;
    }

    void OnHintModeStarted()
    {
        Button.interactable = false;
        SetState(false);
    }

    void OnOptionsPanelToggled(bool optionsPanelActive)
    {
        // An open hint panel is simply closed. On an inactive object, StartCoroutine cannot run,
        // so the animators are set directly. Otherwise the bottom buttons cascade with no delay
        // unless a click is in progress.
        if (IsActive)
        {
            _hintAnimator.SetBool("isActive", false);
        }
        else if (!this.gameObject.activeInHierarchy)
        {

            for (int i = 0; i < _bottomButtonsAnimator.Length; i++)
            {
                _bottomButtonsAnimator[i].SetBool("isActive", !optionsPanelActive);
            }

        }
        else if (!_gotClicked)
        {
            StartCoroutine(HintPanelActivated(_bottomButtonsAnimator, !optionsPanelActive, 0f));
        }
    }

    IEnumerator HintPanelActivated(Animator[] bottomButtonsAnimator, bool isActive, float cascadeDelay = 0.15f)
    {
        if (isActive)
        {
            // The buttons open in array order and close in reverse. For example, 3 animators with
            // the 0.15 s default take 0.45 s in total.
            for (int i = 0; i < bottomButtonsAnimator.Length; i++)
            {
                bottomButtonsAnimator[i].SetBool("isActive", isActive);
                // With no delay there is no yield, so all animators are set in the same frame, and
                // the tutorial's parent image is left unchanged.
                if (cascadeDelay > 0.0f)
                {
                    yield return new WaitForSeconds(cascadeDelay);
                    // After each wait, the image under the tutorial object's parent is shown on
                    // opening and hidden on closing.
                    HintButtonTutorial.transform.parent.GetComponent<Image>().enabled = true;
                }
            }
        }
        else
        {
            for (int i = bottomButtonsAnimator.Length - 1; i > -1; i--)
            {
                bottomButtonsAnimator[i].SetBool("isActive", isActive);
                if (cascadeDelay > 0.0f)
                {
                    yield return new WaitForSeconds(cascadeDelay);
                    HintButtonTutorial.transform.parent.GetComponent<Image>().enabled = false;
                }
            }
        }
    }

    void SetState(bool isActive)
    {
        AudioManager.Instance.PlayActionSound(isActive ? ActionSoundType.HintPanelShow : ActionSoundType.HintPanelHide);
        _hintAnimator.SetBool("isActive", isActive);
    }



}
