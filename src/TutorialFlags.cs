/// <summary>
/// Five lowercase tutorial flags: none, reset, hint, next and back.
/// </summary>
public enum TutorialFlags {
    none,
    reset,
    hint,
    next,
    back,
}
