/*
 * Gives the left half minus half the margin: width 100, margin 10 gives 45.
 */
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class RectangleExtensionMethods
    {
        public static Rect DivideHorizontally(this Rect thisRect, float margin)
        {
            return new Rect(thisRect.x, thisRect.y, thisRect.width / 2f - margin / 2f, thisRect.height);
        }
    }
}
