/// <summary>
/// Names the nine button sound variants, with Default first.
/// </summary>
public enum ButtonSound {
    Default,
    Options,
    Advertisement,
    Hint,
    RestartLevel,
    UndoMove,
    SkipLevel,
    Play,
    LevelSelect
}
