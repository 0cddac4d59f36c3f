/*
 * Names the three editor actions: placing, removing and rotating tiles.
 */
namespace Assets.Scripts.Enumerators {
    public enum EditorActionType {
        Place,
        Remove,
        Rotate
    }
}
