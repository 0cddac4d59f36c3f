/*
 * Turns game-screen button events into game actions. Awake subscribes one handler to each
 * UiActionsListener event it uses, and OnDestroy removes the same set. Restart, undo, skip and
 * paid hints first go through SpendActionEnergy, which opens the ads popup and cancels the action
 * when energy cannot be spent. Actions that leave or reset the level also stop any running hint
 * and set GameAnalitic.UndoCounter back to zero, so the counter only covers the level in play.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.SceneManagement;
using Assets.Scripts.Settings;
using UnityEngine;

namespace Assets.Scripts.UI {
    public class UiActionsHandler : MonoBehaviour {
        private bool CanRestart
        {
            get { return WorldPresentationManager.Instance.CanRestart; }
        }

        /// <summary>
        /// The events are static and hold a reference to this instance. Every line added here
        /// therefore needs a matching removal in OnDestroy.
        /// </summary>
        private void Awake() {

            UiActionsListener.RestartButtonClicked += OnRestartButtonClicked;
            UiActionsListener.UndoMoveButtonClicked += OnUndoMoveButtonClicked;
            UiActionsListener.SkipLevelButtonClicked += OnSkipLevelButtonClicked;
            UiActionsListener.HintSmallButtonClicked += OnHintSmallButtonClicked;
            UiActionsListener.HintMediumButtonClicked += OnHintMediumButtonClicked;
            UiActionsListener.HintFullButtonClicked += OnHintFullButtonClicked;
            UiActionsListener.HomeButtonClicked += OnHomeButtonClicked;
            UiActionsListener.CloseAdsButtonClicked += OnCloseAdsButtonCliCked;
            UiActionsListener.NextLevelButtonClicked += OnNextLevelButtonClicked;
            UiActionsListener.CreditsButtonClicked += OnCreditsButtonClicked;
            UiActionsListener.CreditsCloseButtonClicked += OnCreditsCloseButtonClicked;

            GameAnalitic.UndoCounter = 0;

        }

        /// <summary>
        /// This must mirror Awake exactly. A handler left on a static event would still run after
        /// this object is destroyed, for example after a scene change.
        /// </summary>
        private void OnDestroy() {
            UiActionsListener.RestartButtonClicked -= OnRestartButtonClicked;
            UiActionsListener.UndoMoveButtonClicked -= OnUndoMoveButtonClicked;
            UiActionsListener.SkipLevelButtonClicked -= OnSkipLevelButtonClicked;
            UiActionsListener.HintSmallButtonClicked -= OnHintSmallButtonClicked;
            UiActionsListener.HintMediumButtonClicked -= OnHintMediumButtonClicked;
            UiActionsListener.HintFullButtonClicked -= OnHintFullButtonClicked;
            UiActionsListener.HomeButtonClicked -= OnHomeButtonClicked;
            UiActionsListener.CloseAdsButtonClicked -= OnCloseAdsButtonCliCked;
            UiActionsListener.NextLevelButtonClicked -= OnNextLevelButtonClicked;
            UiActionsListener.CreditsButtonClicked -= OnCreditsButtonClicked;
            UiActionsListener.CreditsCloseButtonClicked -=OnCreditsCloseButtonClicked;
        }

        private void OnCreditsButtonClicked() {
            CreditsPopupBehaviour.Instance.ShowPopup();
        }
        
        private void OnCreditsCloseButtonClicked() {
            CreditsPopupBehaviour.Instance.ClosePopup();
        }
        private void OnCloseAdsButtonCliCked() {
            AdsPopupBehaviour.Instance.ClosePopup();
        }

        /// <summary>
        /// The level is being abandoned. It gets the same hint stop, GameAnalitic.UndoMove call and
        /// counter reset used on restart and on level change.
        /// </summary>
        private void OnHomeButtonClicked() {

            if (HintsController.IsInstantiated) {
                UiActionsListener.RiseHintStoppedClicked();
            }

            LevelsLoadingManager.LoadScene(SceneNames.MainMenu);
            GameAnalitic.UndoMove();
            GameAnalitic.UndoCounter = 0;
        }

        private void OnHintSmallButtonClicked() {
            UseHint(UserActionType.SmallHint);
        }  
        
        private void OnHintMediumButtonClicked() {
            UseHint(UserActionType.MediumHint);
        }  
        
        private void OnHintFullButtonClicked() {
            UseHint(UserActionType.FullHint);
        }

        /// <summary>
        /// HintsUsed stores the hint tier bought on this level: 1 small, 2 medium, 3 full. While it
        /// is below 3, a full hint is paid for with a rewarded ad, and the tips are shown by
        /// FullHintShowAdHandler. Other hints cost energy. A cost of 0 skips spending, saving and
        /// the energy event but still shows the tips.
        /// </summary>
        private void UseHint(UserActionType hintType) {
            LevelData levelData = GameData.CurrentLevelData;
            if(levelData == null) {
                Debug.LogWarning("Using hints: No current level data available");
                return;
            }

            // Example: after a medium hint HintsUsed is 2, so a full hint opens the ad and returns
            // here. Once the ad callback sets it to 3, later full hints take the energy path
            // below.
            if(hintType == UserActionType.FullHint && levelData.HintsUsed < 3) {
                AdsManager.Instance.ShowRewardedAd(FullHintShowAdHandler);
                return;
            }
            
            var cost = UserActionCostParameters.GetCostOfAction(hintType);
            
            if(cost > 0) {
                if(!SpendActionEnergy(cost)) {
                    return;
                }

                // Only the small and medium tiers are written here. A full hint that reaches this
                // point already has HintsUsed of at least 3.
                switch (hintType) {
                    case UserActionType.SmallHint:
                        levelData.HintsUsed = 1;
                        break;
                    case UserActionType.MediumHint:
                        levelData.HintsUsed = 2;
                        break;
                }

                GameData.EnergyData.RaiseEnergyLevelChangedEvent();
                GameData.ProfileData.SaveToFile();
            }

            GameAnalitic.UndoMove();
            GameAnalitic.UndoCounter = 0;

            HintsController.Instance.ShowTips(hintType);
        }

        /// <summary>
        /// Callback passed to ShowRewardedAd. It grants the full tier without spending energy and
        /// reads the current level data again when it runs.
        /// </summary>
        private void FullHintShowAdHandler() {
            LevelData levelData = GameData.CurrentLevelData;
            if(levelData == null) {
                Debug.LogWarning("Using hints: No current level data available");
                return;
            }
            
            levelData.HintsUsed = 3;
            GameData.ProfileData.SaveToFile();
            
            HintsController.Instance.ShowTips(UserActionType.FullHint);
        }

        /// <summary>
        /// Energy is spent before anything is reset, so a failed spend leaves the level as it was
        /// and only shows the ads popup. The energy-changed event is skipped when the profile has
        /// ads disabled.
        /// </summary>
        private void OnRestartButtonClicked() {
            if (CanRestart) {
                if (!SpendActionEnergy(UserActionType.Restart)) {
                    return;
                }
                if (HintsController.IsInstantiated) {
                    UiActionsListener.RiseHintStoppedClicked();
                }
                
                if (!GameData.ProfileData.AdsDisabled) {
                    GameData.EnergyData.RaiseEnergyLevelChangedEvent();
                }
                GameData.ProfileData.SaveToFile();

                WorldPresentationManager.Instance.ReloadLevel();
                GameLogicManager.Instance.Game.ClearSnapshots();

                GameAnalitic.UndoMove();
                GameAnalitic.UndoCounter = 0;

                TutorialManager.ResetSeceen();
            }
        }
        private void OnUndoMoveButtonClicked() {
            if (!SpendActionEnergy(UserActionType.UndoMove)) {
                return;
            }

            // The counter only goes up after energy has been spent, so it counts paid undos.
            GameAnalitic.UndoCounter++;      

            GameLogicManager.Instance.Game.UndoMove();

            if (!GameData.ProfileData.AdsDisabled) {
                GameData.EnergyData.RaiseEnergyLevelChangedEvent();
            }
            GameData.ProfileData.SaveToFile();
        }

        /// <summary>
        /// Skipping costs energy only for a level that is neither completed nor already skipped;
        /// otherwise it is free. On every path that gets past the spend, the next level is
        /// unlocked, saved and loaded.
        /// </summary>
        private void OnSkipLevelButtonClicked() {

            var levelData = GameData.CurrentLevelData;
            if(!levelData.Completed && !levelData.Skipped) {
                if (!SpendActionEnergy(UserActionType.SkipLevel)) {
                    return;
                }

                levelData.Skipped = true;

                if (HintsController.IsInstantiated) {
                    UiActionsListener.RiseHintStoppedClicked();
                }
            }

            var nextLevelData = GameData.GetNextLevelData();
            nextLevelData.Unlocked = true;

            GameData.EnergyData.RaiseEnergyLevelChangedEvent();

            GameData.ProfileData.SaveToFile();

            LevelsLoadingManager.LoadLevel(nextLevelData.Name);

            GameAnalitic.UndoMove();
            GameAnalitic.UndoCounter = 0;

            TutorialShowFreeFlagOnUI.ShowFreeFlag(TutorialFlags.none);
            TutorialManager.Skip();
        }

        /// <summary>
        /// Loads the next level without unlocking it or spending energy. It then turns on every
        /// object in ObjectToTurnON and sets the "isActive" Animator bool on those that have an
        /// Animator.
        /// </summary>
        private void OnNextLevelButtonClicked() {
            var nextLevelData = GameData.GetNextLevelData();
            LevelsLoadingManager.LoadLevel(nextLevelData.Name);
            GameAnalitic.UndoMove();
            GameAnalitic.UndoCounter = 0;

            TutorialShowFreeFlagOnUI.ShowFreeFlag(TutorialFlags.none);

            TutorialManager.Skip();

            foreach (var item in TutorialShowFreeFlagOnUI.instance.ObjectToTurnON) {
                item.SetActive(true);
                if (item.GetComponent<Animator>()) {
                    item.GetComponent<Animator>().SetBool("isActive", true);
                }
            }
        }

        /// <summary>
        /// Looks up the action's cost and tries to spend it. On failure it shows the ads popup and
        /// returns false, and the caller must then abandon its action.
        /// </summary>
        private bool SpendActionEnergy(UserActionType actionType) {
            var cost = UserActionCostParameters.GetCostOfAction(actionType);
            var result = GameData.EnergyData.SpendEnergy(cost);

            if (!result) {
                AdsPopupBehaviour.Instance.ShowAdPopup();
            }

            return result;
        }

        /// <summary>
        /// Takes a cost that has already been looked up. A cost of 0 succeeds at once without
        /// touching energy data or the popup.
        /// </summary>
        private bool SpendActionEnergy(int cost) {
            if(cost == 0) {
                return true;
            }
            var result = GameData.EnergyData.SpendEnergy(cost);

            if (!result) {
                AdsPopupBehaviour.Instance.ShowAdPopup();
            }

            return result;
        }
    }
}
