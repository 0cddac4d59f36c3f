/*
 * Names of the sorting layers as string constants, plus one array that lists them all together.
 */
namespace Assets.Scripts.Settings
{
    public static class SortingLayers
    {
        public const string MenuBackground = "MenuBackground";
        public const string MenuMiddleground = "MenuMiddleground";
        public const string MenuForeground = "MenuForeground";
        public const string Walls = "Walls";
        public const string Props = "Props";
        public const string Foreground = "Foreground";

        /// <summary>
        /// The array keeps the same order as the constants above, from the menu layers to the
        /// foreground.
        /// </summary>
        public static readonly string[] SortingLayersNames =
        {
            MenuBackground,
            MenuMiddleground,
            MenuForeground,
            Walls,
            Props,
            Foreground,
        };
    }
}
