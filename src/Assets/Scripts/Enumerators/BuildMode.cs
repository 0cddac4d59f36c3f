/*
 * Names four build categories: tiles, floor, props and animated props.
 */
namespace Assets.Scripts.Enumerators {
    public enum BuildMode {
        Tiles,
        Floor,
        Props,
        AnimatedProps
    }
}
