/*
 * Two-valued layout axis: horizontal or vertical.
 */
namespace Assets.Scripts.Enumerators {
    public enum Orientation {
        Horizontal,
        Vertical
    }
}
