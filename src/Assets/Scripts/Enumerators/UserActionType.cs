namespace Assets.Scripts.Enumerators {
    /// <summary>
    /// Enum identifying all possible logged user action types.
    /// </summary>
    public enum UserActionType {
        /// <summary>
        /// Undefined is zero, so an unassigned action stays distinguishable from logged ones.
        /// </summary>
        Undefined,
        Restart,
        UndoMove,
        SkipLevel,
        AnyHint,
        SmallHint,
        MediumHint,
        FullHint,
        LevelCompleted,
        LevelSelected
    }
}
