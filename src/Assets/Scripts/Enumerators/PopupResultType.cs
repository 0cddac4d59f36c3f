/*
 * Popup results: one per button kind, preceded by Escape and Timeout.
 */
namespace Assets.Scripts.Enumerators {
    public enum PopupResultType {
        Escape,
        Timeout,
        Ok,
        Cancel,
        Yes,
        No,
        Retry,
        Abort,
        Ignore,
        Apply
    }
}
