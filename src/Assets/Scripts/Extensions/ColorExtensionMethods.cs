using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class ColorExtensionMethods
    {
        public static Color32 ToColor32(this Color color)
        {
            return color;
        }

        /// <summary>
        /// Six hex digits, red, green and blue, as rich text colour tags take them: "00FF00".
        /// </summary>
        public static string ToHexRGB(this Color32 color)
        {
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }
    }
}
