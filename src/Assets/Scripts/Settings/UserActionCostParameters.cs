/*
 * Works out the charge cost of each user action. GetCostOfAction switches on the action type.
 * Restart and undo depend on the profile's ads flag. Skip and per-hint costs read the current
 * level's data from GameData through two helpers, and they return 0 when no level is loaded.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;

namespace Assets.Scripts.Settings
{
    public class UserActionCostParameters
    {
        public const int LowChargesIndicatorBottomLimit = 1;
        public const int LowChargesIndicatorTopLimit = 3;
        private const int Restart = 1;
        private const int UndoMove = 1;
        private const int SkipLevel = 5;
        private const int HintCost = 5;
        private const int LevelCompleted = 1;
        private const int LevelSelected = 1;

        /// <summary>
        /// Restart and UndoMove cost 1 only while the profile's AdsDisabled is false, and 0
        /// otherwise. AnyHint always costs 5, whatever hints were already used. Undefined and any
        /// unlisted value cost 0.
        /// </summary>
        public static int GetCostOfAction(UserActionType action)
        {
            var cost = 0;
            switch (action)
            {
                case UserActionType.Restart:
                    if (!GameData.ProfileData.AdsDisabled)
                        cost = Restart;
                    break;
                case UserActionType.UndoMove:
                    if (!GameData.ProfileData.AdsDisabled)
                        cost = UndoMove;
                    break;
                case UserActionType.SkipLevel:
                    cost = GetSkipCost();
                    break;
                case UserActionType.AnyHint:
                    cost = HintCost;
                    break;
                case UserActionType.SmallHint:
                    cost = GetHintCost(UserActionType.SmallHint);
                    break;
                case UserActionType.MediumHint:
                    cost = GetHintCost(UserActionType.MediumHint);
                    break;
                case UserActionType.FullHint:
                    cost = GetHintCost(UserActionType.FullHint);
                    break;
                case UserActionType.LevelCompleted:
                    cost = LevelCompleted;
                    break;
                case UserActionType.LevelSelected:
                    cost = LevelSelected;
                    break;
                case UserActionType.Undefined:
                default:
                    cost = 0;
                    break;
            }
            return cost;
        }

        /// <summary>
        /// Skipping costs 5 only for a level that is loaded and is neither skipped nor completed,
        /// so skipping it again, or skipping a finished level, is free.
        /// </summary>
        private static int GetSkipCost()
        {
            var levelData = GameData.CurrentLevelData;
            if (levelData == null)
                return 0;

            if (levelData.Skipped || levelData.Completed)
                return 0;

            return SkipLevel;
        }

        /// <summary>
        /// The price depends on the hint type and on how many hints the level already used. With
        /// HintsUsed 0, SmallHint costs 5. With HintsUsed 1, SmallHint costs 0 and MediumHint costs
        /// 5. With HintsUsed 2, MediumHint costs 0. FullHint returns -1 while HintsUsed is below 3
        /// and 0 after that. Any other type costs 0.
        /// </summary>
        private static int GetHintCost(UserActionType hintType)
        {
            var levelData = GameData.CurrentLevelData;
            if (levelData == null)
                return 0;

            var cost = 0;
            if (hintType == UserActionType.SmallHint && levelData.HintsUsed < 1)
                cost = HintCost;
            else if (hintType == UserActionType.MediumHint && levelData.HintsUsed < 2)
            {
                if (levelData.HintsUsed < 1)
                    cost = HintCost;
                cost = HintCost;
            }
            else if (hintType == UserActionType.FullHint && levelData.HintsUsed < 3)
                cost = -1;
            return cost;
        }
    }
}
