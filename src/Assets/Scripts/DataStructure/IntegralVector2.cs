using UnityEngine;

namespace Assets.Scripts.DataStructure
{
    /// <summary>
    /// A grid cell. A world position converts to the cell whose centre is nearest, tiles being
    /// centred on whole-number coordinates: 2.6 gives 3, 2.4 gives 2.
    /// </summary>
    public struct IntegralVector2
    {
        public int X;
        public int Y;

        public IntegralVector2(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator IntegralVector2(Vector3 position)
        {
            return new IntegralVector2(Mathf.FloorToInt(position.x + 0.5f), Mathf.FloorToInt(position.y + 0.5f));
        }
    }
}
