/*
 * Drives the options panel: it opens and closes the panel through an animator bool, keeps the
 * animation-speed slider in step with GameSettings, and toggles a global mute of sound effects and
 * music. Start wires the slider, the mute button, an optional child toggle button, the loading
 * screen's doors-closing event and hint panel clicks; the last two only ever close the panel. The
 * open state lives in _isActive alone, and every open or close goes through
 * TogglePanelOptions(bool), which also swaps the button sprite, plays a popup sound and raises
 * OptionsPanelToggled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Options_Scripts
{
    public class OptionsPanelManager : SingletonMonoBehaviour<OptionsPanelManager>
    {
        public event Action<bool> OptionsPanelToggled;

        [SerializeField] private Slider _animationSpeedSlider;

        [SerializeField] private Button _optionsPanelButton;

        [SerializeField] private Button _muteButton;
        [SerializeField] private Sprite _muteButtonOnSprite;
        [SerializeField] private Sprite _muteButtonOffSprite;

        [SerializeField] private Sprite _optionsPanelDownSprite;
        [SerializeField] private Sprite _optionsPanelUpSprite;

        private Animator _optionAnimator;
        private bool _isActive;

        private void Start()
        {
            // The slider is set before its listener is attached, so this first assignment does not
            // write back into GameSettings.AnimationSpeedMultiplier.
            _animationSpeedSlider.value = GameSettings.GetRawAnimationSpeedMultiplier();
            _optionAnimator = GetComponentInChildren<Animator>();

            _animationSpeedSlider.onValueChanged.AddListener(OnAnimationSpeedValueChanged);
            _muteButton.onClick.AddListener(ToggleAudioMute);

            // Passing true also finds the toggle button on an inactive child; the button may be
            // absent, hence the null check.
            var togglePanelButtonBehaviour = GetComponentInChildren<OptionsPanelToggleButtonBehaviour>(true);
            if (togglePanelButtonBehaviour != null)
            {
                   togglePanelButtonBehaviour.ButtonClicked += TogglePanelOptions;
            }
           
            // LoadingScreenBehaviour.Instance must already exist here; OnDestroy checks
            // IsInstantiated before unsubscribing instead.
            LoadingScreenBehaviour.Instance.LoadingScreenDoorsClosing += OnLoadingScreenDoorsClosing;
            UiActionsListener.HintPanelClicked += OnHintPanelClicked;
        }

        private void OnEnable()
        {
            // The icon is decided by SfxVolume alone: zero shows the "on" (muted) sprite.
            _muteButton.image.sprite = GameSettings.SfxVolume == 0 ? _muteButtonOnSprite : _muteButtonOffSprite;
        }

        private void OnDestroy()
        {
            if (LoadingScreenBehaviour.IsInstantiated)
            {
                LoadingScreenBehaviour.Instance.LoadingScreenDoorsClosing -= OnLoadingScreenDoorsClosing;
            }

            UiActionsListener.HintPanelClicked -= OnHintPanelClicked;
        }

        private void OnHintPanelClicked()
        {
            // Only closes; a hint click while the panel is closed leaves it closed and plays no
            // sound.
            if(_isActive)
                TogglePanelOptions(false);
        }

        private void OnAnimationSpeedValueChanged(float newValue)
        {
            GameSettings.AnimationSpeedMultiplier = newValue;
        }

        private void OnLoadingScreenDoorsClosing()
        {
            // Closes without checking _isActive, so the hide sound plays and
            // OptionsPanelToggled(false) is raised even if the panel was already closed.
            TogglePanelOptions(false);
        }

        public void TogglePanelOptions()
        {
            TogglePanelOptions(!_isActive);
        }

        public void TogglePanelOptions(bool isActive)
        {
            _isActive = isActive;
            _optionsPanelButton.image.sprite = _isActive ? _optionsPanelUpSprite : _optionsPanelDownSprite;

            AudioManager.Instance.PlayActionSound(_isActive ? ActionSoundType.PopupShow : ActionSoundType.PopupHide);

            _optionAnimator.SetBool("isActive", _isActive);

            if(OptionsPanelToggled != null)
                OptionsPanelToggled(_isActive);
        }

        /// <summary>
        /// The choice looks only at SfxVolume: for example sfx 0.5 with music 0 mutes both, and sfx
        /// 0 with music 0.7 unmutes both.
        /// </summary>
        public void ToggleAudioMute()
        {
            if (GameSettings.SfxVolume > 0)
            {
                MuteVolume();
            }
            else
            {
                UnMuteVolume();
            }
        }

        private void MuteVolume()
        {
            GameSettings.SfxVolume = 0;

            GameSettings.MusicVolume = 0;

            _muteButton.image.sprite = _muteButtonOnSprite;
        }
        /// <summary>
        /// Sound effects come back at full volume 1 rather than any earlier level; music takes
        /// MusicManager's LastHeardVolume when a manager exists, otherwise 1.
        /// </summary>
        private void UnMuteVolume()
        {
            GameSettings.SfxVolume = 1;

            if (MusicManager.IsInstantiated)
            {
                GameSettings.MusicVolume = MusicManager.Instance.LastHeardVolume;
            }
            else
            {
                GameSettings.MusicVolume = 1f;
            }

            _muteButton.image.sprite = _muteButtonOffSprite;
        }
    }
}
