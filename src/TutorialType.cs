//this enum identifies all available tutorials
public enum TutorialType {
    /// <summary>
    /// Hint is zero, so an unset tutorial type defaults to Hint.
    /// </summary>
    Hint,
    Skip,
    Recharge,
    PreviousMove,
    Empty,
    TapToRelease,
    Restart,
    Movment,
    NormalBox,
    OneWay,
    Tank,
    Taxi,
    Magnet,
    Breaker
}
