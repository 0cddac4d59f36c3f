/*
 * Bottom-bar skip-level button. Its interactability is rechecked on each world recreation from the
 * current level's finish type and whether the next level is unlocked. A click raises the skip
 * event and plays the skip sound.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using UnityEngine.UI;

public class SkipLevelButtonBehaviour : UiBottomButtonBehaviourBase
{
    protected override void OnWorldRecreated()
    {
        base.OnWorldRecreated();
        CheckForLastSectionLevel();
    }

    private void CheckForLastSectionLevel()
    {
        LevelFinishType levelFinishType = GameData.CurrentLevelData.LevelFinishType;

        bool isLastLevelInSectionOrGame = levelFinishType == LevelFinishType.LastInSegment
                                    || levelFinishType == LevelFinishType.LastInGame;

        bool nextLevelIsUnlocked = false;

        LevelData nextLevel = GameData.GetNextLevelData();

        // A missing next level counts as locked.
        if (nextLevel != null)
        {
            nextLevelIsUnlocked = nextLevel.Unlocked;
        }

        // The button is disabled only when this is the last level of a segment or of the game and
        // the next level is not unlocked. For example, last in segment with the next level
        // unlocked stays enabled, while last in game with no next level is disabled.
        Button.interactable = !isLastLevelInSectionOrGame || nextLevelIsUnlocked;
    }

    protected override void OnClick()
    {
        UiActionsListener.RiseSkipLevelButtonClickedEvent();
        AudioManager.Instance.PlayButtonSound(ButtonSound.SkipLevel);
    }

}
