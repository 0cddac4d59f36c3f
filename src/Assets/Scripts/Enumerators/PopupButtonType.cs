/*
 * Lists eight popup button kinds, from Ok and Cancel through Apply.
 */
namespace Assets.Scripts.Enumerators {
    public enum PopupButtonType{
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
